using System;
using System.Data;
using Common;
using Loan.DS;
using Xunit;

namespace Loan.Tests
{
  /// <summary>
  /// The loan the B tests report on, opened as the loan screen opens it (LoanMast.insert): a loan
  /// of 10000 under head {id}H to party {id}P, sanctioned on 01/01/2024 at 12%, repayable in
  /// instalments of 1000 on 01/02 and 01/03/2024 (more can be added); its issue of 10000 is
  /// posted on 01/01/2024.
  /// </summary>
  static class LoanStatusData
  {
    public static readonly DateTime Issued = new DateTime(2024, 1, 1);

    public static void Loan(DbFixture db, string id, string acActId = "#LTL", Action<LoanMastDS> more = null)
    {
      string head = id + "H", loc = DbFixture.Location;
      db.Sql("INSERT INTO LocSec (LocSecId, BrName, BookBeginDt) VALUES (@p0, 'Main', '2020-04-01') ON CONFLICT DO NOTHING", loc);
      db.Sql("INSERT INTO Account (AcMastId, Account, AcSuperId, AcActId) VALUES (@p0, @p0, '#ACMASLOANSASSET', @p1)", head, acActId);
      db.Sql("INSERT INTO Nomast (NomastId, AcMastId, LocID, SecID, Pfix, NoWidth) VALUES (@p0, @p1, @p2, @p3, @p4, 4)",
        head + "N", head, loc, LoanAccountTests.Section, id);
      db.Sql("INSERT INTO PartyMast (PartyMastId, PartyNo, Name, PinCode) VALUES (@p0, @p0, 'Borrower', '560001')", id + "P");

      LoanMastDS ds = new LoanMastDS();
      LoanAccountTests.add(ds, "Acmast", id, id, "AcParentId", head, "SecID", LoanAccountTests.Section, "PartyMastId", id + "P", "AcOpenDt", Issued, "MID", "U1");
      LoanAccountTests.add(ds, "AcExtra", id + "X", id, "IgnorePayD", 1);
      LoanAccountTests.add(ds, "AcmastK", id + "K", id);
      LoanAccountTests.add(ds, "Loan", id + "L", id, "SancAmt", 10000m, "SancDt", Issued, "Dt", Issued, "IntRate", 12m, "IsMultiRepay", 1);
      LoanAccountTests.add(ds, "DispMast", id + "D", id, "DispName", "1", "Amount", 10000m);
      LoanAccountTests.add(ds, "RPayMast", id, id, "AcParentId", head, "Mid", "U1", "FirstDt", new DateTime(2024, 2, 1));
      LoanAccountTests.add(ds, "RPayDet", id + "R1", id, "RPayMastId", id, "Dt", new DateTime(2024, 2, 1), "Amount", 1000m);
      LoanAccountTests.add(ds, "RPayDet", id + "R2", id, "RPayMastId", id, "Dt", new DateTime(2024, 3, 1), "Amount", 1000m);
      more?.Invoke(ds);
      ErrorData err = new ErrorData();
      Assert.True(new LoanMast().insert(ds, err, loc, "2024-01-01", 1, "2020-04-01"), err.errorMessages);
      Voucher(db, id, "I", "#LNISSUE", Issued, 10000, 0);
    }

    public static void Instalment(DbFixture db, string id, int no, DateTime dt, decimal amount)
    {
      db.Sql("INSERT INTO RPayDet (RPayDetID, RPayMastId, AcmastId, Dt, Amount, LocId, EDT, PhId) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p3, @p5)",
        id + "R" + no, id, id, dt, amount, DbFixture.Location);
    }

    /// <summary>A principal voucher on the loan: the bill, its voucher line and the loan detail.</summary>
    public static void Voucher(DbFixture db, string id, string no, string trType, DateTime dt, decimal dr, decimal cr)
    {
      string head = id + "H", bill = id + "B" + no, loc = DbFixture.Location;
      db.Sql("INSERT INTO BillMast (BillMastId, LocID, EDt, PhID, Dt, AcHeadId, AcSubId, TotDr, TotCr) VALUES (@p0, @p1, @p2, @p1, @p2, @p3, @p4, @p5, @p6)",
        bill, loc, dt, head, id, dr, cr);
      db.Sql("INSERT INTO Voucher (VoucherId, LocID, EDt, PhID, BillMastId, Dt, VoTrTypeId, AcMastId, AcHeadId, AcSubId, Dr, Cr) VALUES (@p0, @p1, @p2, @p1, @p0, @p2, @p3, @p4, @p4, @p5, @p6, @p7)",
        bill, loc, dt, trType, head, id, dr, cr);
      db.Sql("INSERT INTO VoLoanDet (VoLoanDetId, LocID, EDt, PhID, BillMastId, VoucherID, AcMastID, AcHeadID, AcSubID, ElementID, EffectDt, Dr, Cr) VALUES (@p0, @p1, @p2, @p1, @p0, @p0, @p3, @p3, @p4, '#PRINCIPLE', @p2, @p5, @p6)",
        bill, loc, dt, head, id, dr, cr);
    }

    public static LnStatusConfig Config(string upTo)
    {
      LnStatusConfig cfg = new LnStatusConfig();
      cfg.processInterest = true;
      cfg.lnStatusUpToDate = upTo;
      return cfg;
    }
  }
}
