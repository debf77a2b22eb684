/*
 * Drives the loan screen's save paths end to end: each test builds a LoanMastDS as the screen
 * would, saves it with LoanMast.insert or update, reads it back with load and checks the stored
 * rows. newGoldLoan gives every test the same gold-loan data under its own id. The cases cover
 * opening, modifying and deleting a loan, an insert refused when the disbursement differs from the
 * sanction, and a pledged vehicle and insurance policy replaced on modify.
 */
using System;
using System.Data;
using Common;
using Loan.DAL;
using Loan.DS;
using Xunit;

namespace Loan.Tests
{
  /// <summary>
  /// A1, A2: a loan account opened, loaded, modified and deleted as the bank's loan screen does
  /// it, through LoanMast and LoanMastDB.post.
  /// </summary>
  [Collection("db")]
  public class LoanAccountTests
  {
    readonly DbFixture db;
    public LoanAccountTests(DbFixture db) { this.db = db; }

    /// <summary>
    /// A new gold loan as the loan screen fills it: one repayment of the whole sanction on
    /// 01/04/2025, penal rate 2, and a gold chain pledged for the sanction's worth.
    /// </summary>
    static LoanMastDS newGoldLoan(DbFixture db, string id)
    {
      LoanMastDS ds = Loans.NewLoan(db, id, sancDt: new DateTime(2024, 4, 1));
      DataRow loan = ds.Tables["Loan"].Rows[0];
      // SecurityType Gold matches the PledgeGold row added at 504.
      loan["IsMultiRepay"] = 0; loan["PintRate"] = 2; loan["SecurityType"] = (int)Common.Loan.SecurityType.Gold;
      // With the details cleared, the single RPayDet row checked after the insert has to be built
      // from the master's FirstDt.
      ds.Tables["RPayDet"].Clear();
      ds.Tables["RPayMast"].Rows[0]["FirstDt"] = new DateTime(2025, 4, 1);
      Loans.Add(ds, "PledgeGold", id + "G", id, "GoldDesc", "Chain", "GrossWt", 20, "NetWt", 19, "Amount", 10000m);
      return ds;
    }

    /// <summary>A loan as the screen loads it for view or edit.</summary>
    static LoanMastDS load(string acmastId)
    {
      LoanMastDS ds = new LoanMastDS();
      // Both fills go into one data set, since the checks read Acmast and RPayDet alongside
      // DispTrack, IntTran and the pledge and insurance tables.
      new LoanMast().fillByID(ds, acmastId);
      new LoanMast().fillExtraTablesByID(ds, acmastId);
      return ds;
    }

    [Fact]
    public void OpenLoadModifyAndDeleteAGoldLoan()
    {
      ErrorData err = new ErrorData();
      LoanMastDS ds = newGoldLoan(db, "A1L1");
      // On failure, err.errorMessages becomes the assertion's message.
      Assert.True(new LoanMast().insert(ds, err, DbFixture.Location, "2024-04-01", 1, "2020-04-01"), err.errorMessages);

      LoanMastDS loan = load("A1L1");
      Assert.Equal("A1L1H0001", loan.Tables["Acmast"].Rows[0]["Account"]);
      Assert.Equal("Borrower", loan.Tables["Acmast"].Rows[0]["Name"]);
      DataRow repay = Assert.Single(loan.Tables["RPayDet"].Select());
      // 10000 at the 12% normal rate for the year from 01/04/2024 to 01/04/2025 gives 1200
      // interest.
      Assert.Equal((10000m, 1200m, new DateTime(2025, 4, 1)), ((decimal)repay["Amount"], (decimal)repay["IntAmt"], (DateTime)repay["Dt"]));
      DataRow track = Assert.Single(loan.Tables["DispTrack"].Select());
      // The disbursement is tracked at the full 10000, with nothing fulfilled yet.
      Assert.Equal((10000m, 0m), ((decimal)track["Amount"], (decimal)track["FulfillAmount"]));
      Assert.Equal(12m, loan.Tables["IntTran"].Select("ElementID = '#INT-NORMAL'")[0]["IntRate"]);
      Assert.Equal(2m, loan.Tables["IntTran"].Select("ElementID = '#INT-PENAL'")[0]["IntRate"]);
      Assert.Equal(2, loan.Tables["IntTran"].Rows.Count);
      Assert.Equal(10000m, loan.Tables["Loan"].Rows[0]["TotSancAmt"]);

      // Sanction, disbursement and pledge are raised together so that the amounts stay equal to
      // one another.
      loan.Tables["Loan"].Rows[0]["SancAmt"] = 15000m;
      loan.Tables["DispMast"].Rows[0]["Amount"] = 15000m;
      loan.Tables["PledgeGold"].Rows[0]["Amount"] = 15000m;
      Assert.True(new LoanMast().update(loan, err, DbFixture.Location, "2024-04-01", 1, "2020-04-01"), err.errorMessages);
      loan = load("A1L1");
      Assert.Equal((15000m, 15000m), ((decimal)loan.Tables["Loan"].Rows[0]["SancAmt"], (decimal)loan.Tables["Loan"].Rows[0]["TotSancAmt"]));
      // The schedule is rebuilt from the new 15000 sanction.
      Assert.Equal(15000m, Assert.Single(loan.Tables["RPayDet"].Select())["Amount"]);

      Assert.True(new LoanMast().delete(loan, err));
      DataRow gone = new LoanMastDB().getloanMastByAcMastID("A1L1").Tables[0].Rows[0];
      // After delete the loan row is still read, with R 5 and TotSancAmt 0, while load finds no
      // Acmast row.
      Assert.Equal(((short)5, 0m), ((short)gone["R"], (decimal)gone["TotSancAmt"]));
      Assert.Equal(0, load("A1L1").Tables["Acmast"].Rows.Count);
    }

    [Fact]
    public void ADisbursementOtherThanTheSanctionIsRefused()
    {
      LoanMastDS ds = newGoldLoan(db, "A1L2");
      // 9000 against the 10000 sanction must make the insert fail.
      ds.Tables["DispMast"].Rows[0]["Amount"] = 9000m;
      ErrorData err = new ErrorData();
      Assert.False(new LoanMast().insert(ds, err, DbFixture.Location, "2024-04-01", 1, "2020-04-01"));
      Assert.Equal("Loan Sanction & disbursement Amount is not equal", err.errorMessages);
      // The refused insert leaves no account behind.
      Assert.Equal(0, load("A1L2").Tables["Acmast"].Rows.Count);
    }

    [Fact]
    public void AVehicleAndPolicyReplacedOnModifyTakeTheLoansLinks()
    {
      LoanMastDS ds = newGoldLoan(db, "A1L3");
      // The security type switches to VL to go with the PledgeVL row added next.
      ds.Tables["Loan"].Rows[0]["SecurityType"] = (int)Common.Loan.SecurityType.VL;
      Loans.Add(ds, "PledgeVL", "A1V1", "A1L3", "VehicleName", "Car", "VehicleNo", "KA01", "Amount", 12000m);
      Loans.Add(ds, "LnInsuMast", "A1I1", "A1L3", "PolicyNo", "P1", "MID", "U1", "AcHeadId", "A1L3H");
      ErrorData err = new ErrorData();
      Assert.True(new LoanMast().insert(ds, err, DbFixture.Location, "2024-04-01", 1, "2020-04-01"), err.errorMessages);

      LoanMastDS loan = load("A1L3");
      // Delete only marks the rows; the update has to remove them and add the replacements, which
      // have new ids.
      loan.Tables["PledgeVL"].Rows[0].Delete();
      loan.Tables["LnInsuMast"].Rows[0].Delete();
      Loans.Add(loan, "PledgeVL", "A1V2", "A1L3", "VehicleName", "Van", "VehicleNo", "KA02", "Amount", 12000m);
      Loans.Add(loan, "LnInsuMast", "A1I2", "A1L3", "PolicyNo", "P2", "MID", "U1", "AcHeadId", "A1L3H");
      Assert.True(new LoanMast().update(loan, err, DbFixture.Location, "2024-04-01", 1, "2020-04-01"), err.errorMessages);
      loan = load("A1L3");
      // Assert.Single shows that the old KA01 row is gone, not merely joined by the new one.
      Assert.Equal("KA02", Assert.Single(loan.Tables["PledgeVL"].Select())["VehicleNo"]);
      Assert.Equal("P2", Assert.Single(loan.Tables["LnInsuMast"].Select())["PolicyNo"]);
    }
  }
}
