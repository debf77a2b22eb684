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
  /// it, through LoanMast and LoanMastDB.post. The static helpers open loans for other tests.
  /// </summary>
  [Collection("db")]
  public class LoanAccountTests
  {
    public const string Section = "SEC1";
    readonly DbFixture db;
    public LoanAccountTests(DbFixture db) { this.db = db; }

    /// <summary>A head of term loans (#ACMASLOANSASSET, #LTL) and its number series at the fixture's location and Section: pfix and 4 digits.</summary>
    public static void addLoanHead(DbFixture db, string headId, string pfix)
    {
      db.Sql("INSERT INTO Account (AcMastId, Account, AcSuperId, AcActId) VALUES (@p0, @p0, '#ACMASLOANSASSET', '#LTL')", headId);
      db.Sql("INSERT INTO Nomast (NomastId, AcMastId, LocID, SecID, Pfix, NoWidth) VALUES (@p0, @p1, @p2, @p3, @p4, 4)",
        headId + "N", headId, DbFixture.Location, Section, pfix);
    }

    public static void addMember(DbFixture db, string partyId, string name)
    {
      db.Sql("INSERT INTO PartyMast (PartyMastId, PartyNo, Name) VALUES (@p0, @p0, @p1)", partyId, name);
    }

    /// <summary>
    /// A new loan as the loan screen fills it: the account of the member under the head, opened
    /// on the sanction date; the loan (penal rate 2, gold security, one repayment on dueDt); one
    /// disbursement of the whole sanction; and a gold chain pledged for the sanction's worth.
    /// </summary>
    public static LoanMastDS newGoldLoan(string acmastId, string headId, string partyId, decimal amount, decimal rate, DateTime sancDt, DateTime dueDt)
    {
      LoanMastDS ds = new LoanMastDS();
      add(ds, "Acmast", acmastId, acmastId, "AcParentId", headId, "SecID", Section, "PartyMastId", partyId, "AcOpenDt", sancDt, "MID", "U1");
      add(ds, "AcExtra", acmastId + "X", acmastId, "IgnorePayD", 1);
      add(ds, "AcmastK", acmastId + "K", acmastId);
      add(ds, "Loan", acmastId + "L", acmastId, "SancAmt", amount, "SancDt", sancDt, "Dt", sancDt, "IntRate", rate, "PintRate", 2,
        "SecurityType", (int)Common.Loan.SecurityType.Gold);
      add(ds, "DispMast", acmastId + "D", acmastId, "DispName", "1", "Amount", amount);
      add(ds, "RPayMast", acmastId + "R", acmastId, "AcParentId", headId, "Mid", "U1", "FirstDt", dueDt);
      add(ds, "PledgeGold", acmastId + "G", acmastId, "GoldDesc", "Chain", "GrossWt", 20, "NetWt", 19, "Amount", amount);
      return ds;
    }

    /// <summary>A loan as the screen loads it for view or edit.</summary>
    public static LoanMastDS load(string acmastId)
    {
      LoanMastDS ds = new LoanMastDS();
      new LoanMast().fillByID(ds, acmastId);
      new LoanMast().fillExtraTablesByID(ds, acmastId);
      return ds;
    }

    /// <summary>Adds a row keyed key to a table of the loan's DataSet, linked to the account.</summary>
    public static void add(DataSet ds, string table, string key, string acmastId, params object[] values)
    {
      DataTable t = ds.Tables[table];
      DataRow row = t.NewRow();
      row[t.PrimaryKey[0]] = key;
      row["AcmastId"] = acmastId;
      row["LocID"] = DbFixture.Location;
      row["PhID"] = DbFixture.Location;
      row["EDt"] = DateTime.Now;
      for (int i = 0; i < values.Length; i += 2) row[(string)values[i]] = values[i + 1];
      t.Rows.Add(row);
    }

    [Fact]
    public void OpenLoadModifyAndDeleteAGoldLoan()
    {
      addLoanHead(db, "A1H1", "GL");
      addMember(db, "A1P1", "Ravi");
      ErrorData err = new ErrorData();
      LoanMastDS ds = newGoldLoan("A1L1", "A1H1", "A1P1", 10000, 12, new DateTime(2024, 4, 1), new DateTime(2025, 4, 1));
      Assert.True(new LoanMast().insert(ds, err, DbFixture.Location, "2024-04-01", 1, "2020-04-01"), err.errorMessages);

      LoanMastDS loan = load("A1L1");
      Assert.Equal("GL0001", loan.Tables["Acmast"].Rows[0]["Account"]);
      Assert.Equal("Ravi", loan.Tables["Acmast"].Rows[0]["Name"]);
      DataRow repay = Assert.Single(loan.Tables["RPayDet"].Select());
      Assert.Equal((10000m, 1200m, new DateTime(2025, 4, 1)), ((decimal)repay["Amount"], (decimal)repay["IntAmt"], (DateTime)repay["Dt"]));
      DataRow track = Assert.Single(loan.Tables["DispTrack"].Select());
      Assert.Equal((10000m, 0m), ((decimal)track["Amount"], (decimal)track["FulfillAmount"]));
      Assert.Equal(12m, loan.Tables["IntTran"].Select("ElementID = '#INT-NORMAL'")[0]["IntRate"]);
      Assert.Equal(2m, loan.Tables["IntTran"].Select("ElementID = '#INT-PENAL'")[0]["IntRate"]);
      Assert.Equal(2, loan.Tables["IntTran"].Rows.Count);
      Assert.Equal(10000m, loan.Tables["Loan"].Rows[0]["TotSancAmt"]);

      loan.Tables["Loan"].Rows[0]["SancAmt"] = 15000m;
      loan.Tables["DispMast"].Rows[0]["Amount"] = 15000m;
      loan.Tables["PledgeGold"].Rows[0]["Amount"] = 15000m;
      Assert.True(new LoanMast().update(loan, err, DbFixture.Location, "2024-04-01", 1, "2020-04-01"), err.errorMessages);
      loan = load("A1L1");
      Assert.Equal((15000m, 15000m), ((decimal)loan.Tables["Loan"].Rows[0]["SancAmt"], (decimal)loan.Tables["Loan"].Rows[0]["TotSancAmt"]));
      Assert.Equal(15000m, Assert.Single(loan.Tables["RPayDet"].Select())["Amount"]);

      Assert.True(new LoanMast().delete(loan, err));
      DataRow gone = new LoanMastDB().getloanMastByAcMastID("A1L1").Tables[0].Rows[0];
      Assert.Equal(((short)5, 0m), ((short)gone["R"], (decimal)gone["TotSancAmt"]));
      Assert.Equal(0, load("A1L1").Tables["Acmast"].Rows.Count);
    }

    [Fact]
    public void ADisbursementOtherThanTheSanctionIsRefused()
    {
      addLoanHead(db, "A1H2", "GM");
      addMember(db, "A1P2", "Mala");
      LoanMastDS ds = newGoldLoan("A1L2", "A1H2", "A1P2", 10000, 12, new DateTime(2024, 4, 1), new DateTime(2025, 4, 1));
      ds.Tables["DispMast"].Rows[0]["Amount"] = 9000m;
      ErrorData err = new ErrorData();
      Assert.False(new LoanMast().insert(ds, err, DbFixture.Location, "2024-04-01", 1, "2020-04-01"));
      Assert.Equal("Loan Sanction & disbursement Amount is not equal", err.errorMessages);
      Assert.Equal(0, load("A1L2").Tables["Acmast"].Rows.Count);
    }

    [Fact]
    public void AVehicleAndPolicyReplacedOnModifyTakeTheLoansLinks()
    {
      addLoanHead(db, "A1H3", "VL");
      addMember(db, "A1P3", "Anu");
      LoanMastDS ds = newGoldLoan("A1L3", "A1H3", "A1P3", 10000, 12, new DateTime(2024, 4, 1), new DateTime(2025, 4, 1));
      ds.Tables["Loan"].Rows[0]["SecurityType"] = (int)Common.Loan.SecurityType.VL;
      add(ds, "PledgeVL", "A1V1", "A1L3", "VehicleName", "Car", "VehicleNo", "KA01", "Amount", 12000m);
      add(ds, "LnInsuMast", "A1I1", "A1L3", "PolicyNo", "P1", "MID", "U1", "AcHeadId", "A1H3");
      ErrorData err = new ErrorData();
      Assert.True(new LoanMast().insert(ds, err, DbFixture.Location, "2024-04-01", 1, "2020-04-01"), err.errorMessages);

      LoanMastDS loan = load("A1L3");
      loan.Tables["PledgeVL"].Rows[0].Delete();
      loan.Tables["LnInsuMast"].Rows[0].Delete();
      add(loan, "PledgeVL", "A1V2", "A1L3", "VehicleName", "Van", "VehicleNo", "KA02", "Amount", 12000m);
      add(loan, "LnInsuMast", "A1I2", "A1L3", "PolicyNo", "P2", "MID", "U1", "AcHeadId", "A1H3");
      Assert.True(new LoanMast().update(loan, err, DbFixture.Location, "2024-04-01", 1, "2020-04-01"), err.errorMessages);
      loan = load("A1L3");
      Assert.Equal("KA02", Assert.Single(loan.Tables["PledgeVL"].Select())["VehicleNo"]);
      Assert.Equal("P2", Assert.Single(loan.Tables["LnInsuMast"].Select())["PolicyNo"]);
    }
  }
}
