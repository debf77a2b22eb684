using System;
using System.Data;
using Xunit;

namespace Loan.Tests
{
  /// <summary>C3: the interest-subsidy statement: interest on each disbursement until it is repaid.</summary>
  [Collection("db")]
  public class IntSubsidyTests
  {
    readonly DbFixture db;
    public IntSubsidyTests(DbFixture db) { this.db = db; }

    void principal(string id, DateTime dt, decimal dr, decimal cr)
    {
      db.Sql("INSERT INTO BillMast (BillMastId, LocID, EDt, PhID, Dt, BillNo) VALUES (@p0, 'LOC1', @p1, 'LOC1', @p1, @p0)", id, dt);
      db.Sql("INSERT INTO VoLoanDet (VoLoanDetId, LocID, EDt, PhID, BillMastId, AcMastID, AcHeadID, AcSubID, ElementID, EffectDt, Dr, Cr) VALUES (@p0, 'LOC1', @p1, 'LOC1', @p0, 'C3H1', 'C3H1', 'C3L1', '#PRINCIPLE', @p1, @p2, @p3)",
        id, dt, dr, cr);
    }

    [Fact]
    public void InterestOnDisbursementUntilRepaid()
    {
      CData.loan(db, "C3H1", "C3L1", 1, new DateTime(2024, 4, 1), 100000m, 7m);
      principal("C3B1", new DateTime(2024, 4, 10), 100000m, 0m);
      principal("C3B2", new DateTime(2024, 10, 10), 0m, 100000m);

      LnIntSubSidy subsidy = new LnIntSubSidy();
      subsidy.RecoverDtType = 1;
      subsidy.issueUptodate = "2025-03-31";
      subsidy.rcptUptoDate = "2025-03-31";
      DataSet ds = subsidy.loanIntSubSidyList("ACSUBSUM.ACPARENTID='C3H1'", "ACSUBSUM.DT<='2025-03-31'", "2024-04-01", null, "2024-04-01");
      Assert.Single(ds.Tables[0].Rows);
      DataTable interest = ds.Tables[1];
      Assert.Single(interest.Rows);
      Assert.Equal(183, interest.Rows[0]["DiffDays"]);
      Assert.Equal(100000m, interest.Rows[0]["AdjustedAmt"]);
      Assert.Equal(3509.59m, Math.Round((decimal)interest.Rows[0]["IntAmount"], 2));
    }
  }
}
