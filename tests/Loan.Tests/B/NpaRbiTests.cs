/*
 * Checks NPA classification by the RBI method. It adds a period-slab set of type B7T dated
 * 01/01/2024 with two slabs, points the status config at that type, and reads the NPA list as at
 * 30/06/2024. It expects the loan to be NPA, placed in the first slab.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace Loan.Tests
{
  /// <summary>B7: NPA classification by the RBI method (overdue for longer than the slab set's period).</summary>
  [Collection("db")]
  public class NpaRbiTests
  {
    readonly DbFixture db;
    public NpaRbiTests(DbFixture db) { this.db = db; }

    [Fact]
    public void NpaClassification()
    {
      Loans.Loan(db, "B7L1");
      db.Sql("INSERT INTO PrdSlabTr (PrdSlabTrId, PrdSlabTypeId, Dt, IntwlPrd, IntwlPrdtype) VALUES ('B7S', 'B7T', '2024-01-01', 3, 1)");
      // The two slabs are Sub-standard (up to 12, provision 10, sub-type 2) and Doubtful (up to
      // 36, provision 20, sub-type 3). The asserts below expect the first, so PRDSLABSUBID is 2
      // and Provision1 is 10.
      db.Sql("INSERT INTO PrdSlabTrDet (PrdSlabTrDetId, PrdSlabTrId, SlNo, Name, PrdSlSubType, UptoValue, IntwlPrdtype, Provision1) VALUES ('B7S1', 'B7S', 1, 'Sub-standard', 2, 12, 1, 10), ('B7S2', 'B7S', 2, 'Doubtful', 3, 36, 1, 20)");

      LnStatusConfig cfg = Loans.Config("2024-06-30");
      cfg.prdSlabTrID = "B7T";
      DataRow r = Assert.Single(new LnNpa().getNpaList("LoanViewAll.AcParentId='B7L1H'", "#ALL", "2024-06-30", "1=1", "1=1", cfg,
        DbFixture.Location, "2024-04-01", "2020-04-01").Tables[0].Rows.Cast<DataRow>());
      Assert.Equal(1, Convert.ToInt32(r["IsNPA"]));
      Assert.Equal(new DateTime(2024, 5, 1), Convert.ToDateTime(r["NpaDt"]));
      Assert.Equal("B7S1", r["PRDSLABID"]);
      Assert.Equal(2, Convert.ToInt32(r["PRDSLABSUBID"]));
      Assert.Equal(10m, Convert.ToDecimal(r["Provision1"]));
    }
  }
}
