using System;
using System.Data;
using Common;
using Loan.DS;
using Xunit;

namespace Loan.Tests
{
  /// <summary>D20: vehicle tax/insurance renewal – a renewal links to the latest earlier entry of
  /// the loan, must fall due after it, and an account's due date is taken once.</summary>
  [Collection("db")]
  public class VehicleTaxTests
  {
    readonly DbFixture db;
    public VehicleTaxTests(DbFixture db) { this.db = db; }

    static LnVLTaxMastDS renewal(string id, DateTime dt, DateTime matDt)
    {
      LnVLTaxMastDS ds = new LnVLTaxMastDS();
      Loans.Row(ds.Tables["PledgeVL"], id, "AcmastId", "D20L1", "AP", "", "Dt", dt, "MatDt", matDt, "VehicleNo", "KA01");
      return ds;
    }

    [Fact]
    public void RenewalLinksToLatestEarlierEntry()
    {
      // The loan's vehicle, its tax due on 31/12/2024.
      Loans.Loan(db, "D20L1", more: ds => Loans.Add(ds, "PledgeVL", "D20V0", "D20L1", "VehicleName", "Van", "VehicleNo", "KA01", "MatDt", new DateTime(2024, 12, 31)));

      ErrorData err = new ErrorData();
      Assert.True(new LnVLTaxMast().insert(renewal("D20V1", new DateTime(2024, 12, 20), new DateTime(2025, 12, 31)), err));
      DataRow v1 = new LnVLTaxMast().getEntityproperty("D20V1").Tables[0].Rows[0];
      Assert.Equal("D20V0", v1["ParentID"]);
      Assert.Equal(Loans.Section, v1["SecID"]);
      DataTable due = new LnVLTaxMast().getLnVLTaxMastStatus("PledgeVL.AcmastId = 'D20L1'", "PledgeVL.MatDt <= '2025-12-31'", null).Tables[0];
      Assert.Equal("D20V1", Assert.Single(due.Select())["PledgeVLId"]);

      // Later than the parent's due date but the account already has an entry due then.
      Exception dup = Assert.Throws<Exception>(() => new LnVLTaxMast().insert(renewal("D20V2", new DateTime(2024, 6, 1), new DateTime(2025, 12, 31)), err));
      Assert.Equal("DUPLICATE RENEWAL ENTRY", dup.Message);
      // Due on the parent's (D20V1's) date.
      Assert.False(new LnVLTaxMast().insert(renewal("D20V3", new DateTime(2024, 12, 25), new DateTime(2025, 12, 31)), err));
      Assert.Contains("31/12/2025", err.errorMessages);
      Assert.False(new LnVLTaxMast().validateDelete(renewal("D20V0", DateTime.Today, DateTime.Today)));

      // A loan's first entry has no earlier entry to fall due after.
      Loans.Loan(db, "D20L2");
      LnVLTaxMastDS first = renewal("D20V4", new DateTime(2024, 1, 1), new DateTime(2024, 12, 31));
      first.Tables["PledgeVL"].Rows[0]["AcmastId"] = "D20L2";
      Assert.True(new LnVLTaxMast().insert(first, new ErrorData()));
    }
  }
}
