using System;
using System.Data;
using Common;
using Loan.DS;
using Xunit;

namespace Loan.Tests
{
  /// <summary>
  /// The loans the tests stand on, opened as the bank's loan screen opens them (LoanMast.insert),
  /// the vouchers posted on them, and the rows of the entries the tests make.
  /// </summary>
  static class Loans
  {
    public const string Section = "SEC1";
    public static readonly DateTime Issued = new DateTime(2024, 1, 1);

    /// <summary>
    /// A new loan {id} as the loan screen fills it, not yet posted: {amount} at {rate}% sanctioned
    /// on {sancDt} (Issued when none) to customer {party} under head {head}, paid out in one
    /// tranche and repayable in instalments of 1000 one and two months after the sanction. The head
    /// ({id}H when none: a loan head of type acActId with its number series) and the customer
    /// ({id}P, 'Borrower', when none) are made when they are new.
    /// </summary>
    public static LoanMastDS NewLoan(DbFixture db, string id, string acActId = "#LTL", string head = null, string party = null,
      DateTime? sancDt = null, decimal amount = 10000m, decimal rate = 12m)
    {
      head = head ?? id + "H";
      DateTime dt = sancDt ?? Issued;
      db.Sql("INSERT INTO Account (AcMastId, Account, AcSuperId, AcActId) VALUES (@p0, @p0, '#ACMASLOANSASSET', @p1) ON CONFLICT DO NOTHING", head, acActId);
      db.Sql("INSERT INTO Nomast (NomastId, AcMastId, LocID, SecID, Pfix, NoWidth) VALUES (@p0, @p1, @p2, @p3, @p1, 4) ON CONFLICT DO NOTHING",
        head + "N", head, DbFixture.Location, Section);
      if (party == null)
      {
        party = id + "P";
        db.Sql("INSERT INTO PartyMast (PartyMastId, PartyNo, Name, PinCode) VALUES (@p0, @p0, 'Borrower', '560001')", party);
      }

      LoanMastDS ds = new LoanMastDS();
      Add(ds, "Acmast", id, id, "AcParentId", head, "SecID", Section, "PartyMastId", party, "AcOpenDt", dt, "MID", "U1");
      Add(ds, "AcExtra", id + "X", id, "IgnorePayD", 1);
      Add(ds, "AcmastK", id + "K", id);
      Add(ds, "Loan", id + "L", id, "SancAmt", amount, "SancDt", dt, "Dt", dt, "IntRate", rate, "IsMultiRepay", 1);
      Add(ds, "DispMast", id + "D", id, "DispName", "1", "Amount", amount);
      Add(ds, "RPayMast", id, id, "AcParentId", head, "Mid", "U1", "FirstDt", dt.AddMonths(1));
      Add(ds, "RPayDet", id + "R1", id, "RPayMastId", id, "Dt", dt.AddMonths(1), "Amount", 1000m);
      Add(ds, "RPayDet", id + "R2", id, "RPayMastId", id, "Dt", dt.AddMonths(2), "Amount", 1000m);
      return ds;
    }

    /// <summary>
    /// Opens loan {id} (NewLoan) through LoanMast.insert; more first adds the loan's pledges,
    /// sureties, nominees, operators, tranches, schedule or CCL limit, or changes its rows. With
    /// issue, the sanction is paid out on the sanction date (voucher {id}BI).
    /// </summary>
    public static void Loan(DbFixture db, string id, string acActId = "#LTL", Action<LoanMastDS> more = null, string head = null,
      string party = null, DateTime? sancDt = null, decimal amount = 10000m, decimal rate = 12m, bool issue = true)
    {
      LoanMastDS ds = NewLoan(db, id, acActId, head, party, sancDt, amount, rate);
      more?.Invoke(ds);
      ErrorData err = new ErrorData();
      Assert.True(new LoanMast().insert(ds, err, DbFixture.Location, "2024-01-01", 1, "2020-04-01"), err.errorMessages);
      DataRow loan = ds.Tables["Loan"].Rows[0];
      if (issue)
        Voucher(db, id + "BI", id, (DateTime)loan["SancDt"], "#LNISSUE", (decimal)loan["SancAmt"], 0);
    }

    /// <summary>
    /// Posts voucher {id} on loan {loan} on {dt}: its bill, the voucher line on {account} (the
    /// loan's head when none) and the loan-detail line of the element, whose interest runs till dt
    /// where it is not principal. With bill, the lines join that bill instead of one of their own.
    /// </summary>
    public static void Voucher(DbFixture db, string id, string loan, DateTime dt, string trType, decimal dr, decimal cr,
      string element = "#PRINCIPLE", string account = null, string bill = null)
    {
      string head = DbFixture.Value("SELECT AcParentId FROM Acmast WHERE AcmastId = @p0", loan).ToString(), loc = DbFixture.Location;
      account = account ?? head;
      if (bill == null)
      {
        bill = id;
        db.Sql("INSERT INTO BillMast (BillMastId, LocID, EDt, PhID, SecID, BillNo, Dt, AcHeadId, AcSubId, TotDr, TotCr) VALUES (@p0, @p1, @p2, @p1, @p3, @p0, @p2, @p4, @p5, @p6, @p7)",
          id, loc, dt, Section, head, loan, dr, cr);
      }
      db.Sql("INSERT INTO Voucher (VoucherId, LocID, EDt, PhID, SecID, BillMastId, Dt, VoTrTypeId, AcMastId, AcHeadId, AcSubId, Dr, Cr) VALUES (@p0, @p1, @p2, @p1, @p3, @p4, @p2, @p5, @p6, @p7, @p8, @p9, @p10)",
        id, loc, dt, Section, bill, trType, account, head, loan, dr, cr);
      db.Sql("INSERT INTO VoLoanDet (VoLoanDetId, LocID, EDt, PhID, SecID, BillMastId, VoucherID, AcMastID, AcHeadID, AcSubID, ElementID, EffectDt, TillDt, Amount, Dr, Cr) VALUES (@p0, @p1, @p2, @p1, @p3, @p4, @p0, @p5, @p6, @p7, @p8, @p2, @p9, @p10, @p11, @p12)",
        id, loc, dt, Section, bill, account, head, loan, element, element == "#PRINCIPLE" ? (object)DBNull.Value : dt, dr + cr, dr, cr);
    }

    /// <summary>Adds a row keyed key to the table, with the links of every entry's row (LocID, PhID, EDt) and the given column values.</summary>
    public static DataRow Row(DataTable table, string key, params object[] values)
    {
      DataRow row = table.NewRow();
      row[table.PrimaryKey.Length > 0 ? table.PrimaryKey[0] : table.Columns[0]] = key;
      row["LocID"] = DbFixture.Location;
      row["PhID"] = DbFixture.Location;
      row["EDt"] = DateTime.Now;
      for (int i = 0; i < values.Length; i += 2) row[(string)values[i]] = values[i + 1];
      table.Rows.Add(row);
      return row;
    }

    /// <summary>Adds a row keyed key to a table of the loan's DataSet, linked to the account.</summary>
    public static DataRow Add(DataSet ds, string table, string key, string acmastId, params object[] values)
    {
      return Row(ds.Tables[table], key, ["AcmastId", acmastId, .. values]);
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
