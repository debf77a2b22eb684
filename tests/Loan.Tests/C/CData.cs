using System;

namespace Loan.Tests
{
  /// <summary>Rows the C jobs' tests stand on: a loan head, a loan account and its sanction.</summary>
  static class CData
  {
    /// <summary>A loan sub-account acmastId under head headId, with its Loan row.</summary>
    public static void loan(DbFixture db, string headId, string acmastId, short loanType, DateTime sancDt, decimal sancAmt, decimal intRate, string actId = "#LTERM")
    {
      db.Sql("INSERT INTO Account (AcMastId, Account, AcActId, AcSuperId) SELECT @p0, @p0, @p1, '#ACMASLOANSASSET' WHERE NOT EXISTS (SELECT 1 FROM Account WHERE AcMastId = @p0)", headId, actId);
      db.Sql("INSERT INTO Acmast (AcmastId, LocID, EDt, PhID, AcParentId, Account, Name, Vcno, AcOpenDt) VALUES (@p0, 'LOC1', @p2, 'LOC1', @p1, @p0, @p0, 1, @p2)", acmastId, headId, sancDt);
      db.Sql("INSERT INTO Loan (LoanId, AcmastId, LocId, EDT, PhId, SancDt, Dt, SancAmt, TotSancAmt, IntRate, LoanType) VALUES (@p0, @p0, 'LOC1', @p1, 'LOC1', @p1, @p1, @p2, @p2, @p3, @p4)",
        acmastId, sancDt, sancAmt, intRate, loanType);
    }
  }
}
