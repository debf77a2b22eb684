using System;

namespace Loan.Tests
{
  /// <summary>Loan accounts and their vouchers for the pledge reports (group D).</summary>
  static class DLoans
  {
    /// <summary>A live loan account under a loan head, opened and sanctioned on a date.</summary>
    public static void open(DbFixture db, string loan, string head, DateTime openDt, decimal sancAmt)
    {
      db.Sql("INSERT INTO Account (AcMastId, Account, AcSuperId) SELECT @p0, @p0, '#ACMASLOANSASSET' WHERE NOT EXISTS (SELECT 1 FROM Account WHERE AcMastId = @p0)", head);
      db.Sql("INSERT INTO Acmast (AcmastId, LocID, EDt, PhID, AcParentId, Account, Name, Vcno, AcOpenDt) VALUES (@p0, 'LOC1', @p2, 'LOC1', @p1, @p0, @p0, 1, @p2)", loan, head, openDt);
      db.Sql("INSERT INTO Loan (LoanId, AcmastId, LocId, EDT, PhId, SancDt, SancAmt) VALUES (@p0, @p0, 'LOC1', @p1, 'LOC1', @p1, @p2)", loan, openDt, sancAmt);
    }

    /// <summary>A principal line of a loan voucher (#LNISSUE, #LNRECEIPT, ...) and its ledger row.</summary>
    public static void principal(DbFixture db, string id, string loan, string head, string trType, DateTime dt, decimal dr, decimal cr)
    {
      db.Sql("INSERT INTO Voucher (VoucherId, LocID, EDt, PhID, Dt, VoTrTypeId, AcMastId, AcHeadId, AcSubId, Dr, Cr) VALUES (@p0, 'LOC1', @p4, 'LOC1', @p4, @p3, @p2, @p2, @p1, @p5, @p6)",
        id, loan, head, trType, dt, dr, cr);
      db.Sql("INSERT INTO VoLoanDet (VoLoanDetId, LocID, EDt, PhID, VoucherID, AcMastID, AcHeadID, AcSubID, ElementID, EffectDt, Dr, Cr) VALUES (@p0, 'LOC1', @p3, 'LOC1', @p0, @p1, @p2, @p1, '#PRINCIPLE', @p3, @p4, @p5)",
        id, loan, head, dt, dr, cr);
    }

    public static void gold(DbFixture db, string id, string loan, decimal netWt, decimal amount)
    {
      db.Sql("INSERT INTO PledgeGold (PledgeGoldId, AcmastId, LocId, EDT, PhId, GoldDesc, GrossWt, NetWt, Amount) VALUES (@p0, @p1, 'LOC1', now(), 'LOC1', 'Chain', @p2 + 1, @p2, @p3)",
        id, loan, netWt, amount);
    }
  }
}
