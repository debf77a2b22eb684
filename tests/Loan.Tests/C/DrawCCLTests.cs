/*
 * Enters a drawing power for a cash-credit loan and checks what the insert writes to the loan and
 * what the lookups give by date. A second drawing on the same date is rejected, and deleting the
 * first brings the lookups back to nothing.
 */
using System;
using System.Data;
using Common;
using Loan.DS;
using Xunit;

namespace Loan.Tests
{
  /// <summary>C8: a cash-credit drawing power entered and looked up.</summary>
  [Collection("db")]
  public class DrawCCLTests
  {
    readonly DbFixture db;
    public DrawCCLTests(DbFixture db) { this.db = db; }

    /// <summary>
    /// Builds one master row and one detail row that share the id, with a fixed DrawRate of 75; the
    /// NPA tests also use it to overdraw a cash credit.
    /// </summary>
    internal static DrawCCLDS drawing(string id, string acmastId, DateTime dt, decimal amount, decimal limit)
    {
      DrawCCLDS ds = new DrawCCLDS();
      Loans.Row(ds.Tables["DrawCCLMast"], id, "AcmastId", acmastId, "AcHeadId", acmastId + "H", "Dt", dt, "MID", "U1");
      Loans.Row(ds.Tables["DrawCCLDet"], id + "D", "DrawCCLMastID", id, "Amount", amount, "DrawRate", 75m, "DrawLimit", limit);
      return ds;
    }

    [Fact]
    public void EnterDrawingPowerAndLookItUp()
    {
      Loans.Loan(db, "C8L1", "#LCCL", ds => ds.Tables["Loan"].Rows[0]["LoanType"] = 3, sancDt: new DateTime(2024, 4, 1), amount: 100000m, rate: 11m);
      DrawCCL drawCCL = new DrawCCL();
      Assert.True(drawCCL.insert(drawing("C8D1", "C8L1", new DateTime(2024, 5, 1), 80000m, 60000m), new ErrorData()));
      // The insert copies the drawing Amount into the loan's TotSecuAmt and the loan's LoanType 3
      // into the detail row.
      Assert.Equal(80000m, DbFixture.Value("SELECT TotSecuAmt FROM Loan WHERE AcmastId = @p0", "C8L1"));
      Assert.Equal((short)3, DbFixture.Value("SELECT LoanType FROM DrawCCLDet WHERE DrawCCLMastID = @p0", "C8D1"));
      Assert.Equal(60000m, drawCCL.getCCLDrawLimitAmount("C8L1", "2024-05-31"));
      // The limit applies from the drawing's date, 1 May, onward: 31 May gives 60000, and 30
      // April, before it, gives 0.
      Assert.Equal(0m, drawCCL.getCCLDrawLimitAmount("C8L1", "2024-04-30"));
      Assert.Equal("U1", drawCCL.getDrawCCLList("C8L1").Tables[0].Rows[0]["MID"]);
      Assert.Equal("C8D1", drawCCL.getCCLRenewalList("DrawCCLMast.AcmastId = 'C8L1'").Tables[0].Rows[0]["DrawCCLMastID"]);
      Assert.Single(drawCCL.getLastDrawSecurity("C8L1", "2024-06-01").Tables[0].Rows);

      ErrorData errorData = new ErrorData();
      Assert.False(drawCCL.insert(drawing("C8D2", "C8L1", new DateTime(2024, 5, 1), 90000m, 70000m), errorData));
      Assert.Contains("Invalid Effect Date", errorData.errorMessages);

      DrawCCLDS ds = new DrawCCLDS();
      drawCCL.fillByID(ds, "C8D1");
      Assert.Single(ds.Tables["DrawCCLDet"].Rows);
      Assert.True(drawCCL.delete(ds, new ErrorData()));
      Assert.Equal(0, drawCCL.getEntityproperty("C8D1").Tables[0].Rows.Count);
      Assert.Equal(0m, drawCCL.getCCLDrawLimitAmount("C8L1", "2024-05-31"));
    }
  }
}
