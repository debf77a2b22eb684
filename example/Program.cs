using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using Common;
using Loan;
using Loan.DS;
using Npgsql;

// The bank screen's part in opening a gold loan: a session logged in at branch LOC1 opens a loan
// for member M1 under the gold-loan head GLH (repaid in one instalment a year after the sanction),
// through LoanMast.insert, then loads it back and prints it.
// Usage: dotnet run --project example -- <amount> <rate %> <sanction date yyyy-MM-dd>
class Program
{
    const string Loc = "LOC1", Sec = "SEC1", Head = "GLH", Member = "M1";

    static int Main(string[] args)
    {
        if (args.Length != 3)
        {
            Console.Error.WriteLine("usage: dotnet run --project example -- <amount> <rate %> <sanction date yyyy-MM-dd>");
            return 2;
        }
        decimal amount = decimal.Parse(args[0], CultureInfo.InvariantCulture);
        decimal rate = decimal.Parse(args[1], CultureInfo.InvariantCulture);
        DateTime date = DateTime.ParseExact(args[2], "yyyy-MM-dd", CultureInfo.InvariantCulture);

        // The replacement for SQL Server, on database loan_example (made with the masters of a bank).
        string admin = Environment.GetEnvironmentVariable("LOAN_PG") ?? "Host=localhost;Username=loan;Password=loan;Database=postgres";
        string conn = new NpgsqlConnectionStringBuilder(admin) { Database = "loan_example" }.ConnectionString;
        makeDatabase(admin, conn);
        DbProviderFactories.RegisterFactory("System.Data.SqlClient", new SqlServer.SqlServerFactory(conn));

        // The session, as login sets it.
        Settings.companyInfo.ActivePHID = Loc;
        Settings.locationInfo.locationID = Loc;
        Settings.locationInfo.yearStartDt = date.Month >= 4 ? date.Year + "-04-01" : (date.Year - 1) + "-04-01";
        Settings.locationInfo.bookBeginDT = "2020-04-01";
        Settings.userInfo.today = date.ToString("yyyy-MM-dd");

        // The loan screen's entry.
        string id = Guid.NewGuid().ToString();
        LoanMastDS ds = new LoanMastDS();
        add(ds, "Acmast", id, id, "AcParentId", Head, "SecID", Sec, "PartyMastId", Member, "AcOpenDt", date, "MID", "U1");
        add(ds, "AcExtra", id, id, "IgnorePayD", 1);
        add(ds, "AcmastK", id, id);
        add(ds, "Loan", id, id, "SancAmt", amount, "SancDt", date, "Dt", date, "IntRate", rate, "PintRate", 2,
            "SecurityType", (int)Common.Loan.SecurityType.Gold);
        add(ds, "DispMast", id, id, "DispName", "1", "Amount", amount);
        add(ds, "RPayMast", id, id, "AcParentId", Head, "Mid", "U1", "FirstDt", date.AddYears(1));
        add(ds, "PledgeGold", id, id, "GoldDesc", "Chain", "GrossWt", 20, "NetWt", 19, "Amount", amount);

        ErrorData errors = new ErrorData();
        LoanMast loanMast = new LoanMast();
        if (!loanMast.insert(ds, errors, Loc, Settings.locationInfo.yearStartDt, 1, Settings.locationInfo.bookBeginDT))
        {
            Console.Error.WriteLine(errors.errorMessages);
            return 1;
        }

        LoanMastDS loan = new LoanMastDS();
        loanMast.fillByID(loan, id);
        loanMast.fillExtraTablesByID(loan, id);
        DataRow account = loan.Tables["Acmast"].Rows[0], loanRow = loan.Tables["Loan"].Rows[0];
        Console.WriteLine("Account  " + account["Account"] + "  " + account["Name"]);
        Console.WriteLine("Sanction " + loanRow["SancAmt"] + " on " + ((DateTime)loanRow["SancDt"]).ToString("yyyy-MM-dd") + " at " + loanRow["IntRate"] + "%");
        Console.WriteLine("Repayment schedule:");
        foreach (DataRow r in loan.Tables["RPayDet"].Select("", "Dt"))
            Console.WriteLine("  " + ((DateTime)r["Dt"]).ToString("yyyy-MM-dd") + "  principal " + r["Amount"] + "  interest " + r["IntAmt"]);
        return 0;
    }

    static void add(DataSet ds, string table, string key, string acmastId, params object[] values)
    {
        DataTable t = ds.Tables[table];
        DataRow row = t.NewRow();
        row[t.PrimaryKey[0]] = table == "Acmast" ? key : Guid.NewGuid().ToString();
        row["AcmastId"] = acmastId;
        row["LocID"] = Loc;
        row["PhID"] = Loc;
        row["EDt"] = DateTime.Now;
        for (int i = 0; i < values.Length; i += 2) row[(string)values[i]] = values[i + 1];
        t.Rows.Add(row);
    }

    // Makes loan_example when it isn't there: compat.sql, db/schema.sql, and a bank's masters: the
    // gold-loan head, its number series at LOC1/SEC1 (GL and five digits) and one member.
    static void makeDatabase(string admin, string conn)
    {
        using (NpgsqlConnection c = new NpgsqlConnection(admin))
        {
            c.Open();
            if (new NpgsqlCommand("SELECT 1 FROM pg_database WHERE datname = 'loan_example'", c).ExecuteScalar() != null)
                return;
            new NpgsqlCommand("CREATE DATABASE loan_example", c).ExecuteNonQuery();
        }
        string root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "Loan.sln")))
            root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
        using (NpgsqlConnection c = new NpgsqlConnection(conn))
        {
            c.Open();
            new NpgsqlCommand(File.ReadAllText(Path.Combine(root, "stubs", "SqlServer", "compat.sql")), c).ExecuteNonQuery();
            new NpgsqlCommand(File.ReadAllText(Path.Combine(root, "db", "schema.sql")), c).ExecuteNonQuery();
            new NpgsqlCommand("INSERT INTO Account (AcMastId, Account, AcSuperId, AcActId) VALUES ('GLH', 'Gold loans', '#ACMASLOANSASSET', '#LTL');"
                + " INSERT INTO Nomast (NomastId, Name, AcMastId, LocID, SecID, Pfix, NoWidth) VALUES ('GLN', 'Gold loans', 'GLH', 'LOC1', 'SEC1', 'GL', 5);"
                + " INSERT INTO PartyMast (PartyMastId, PartyNo, MemberNo, Name) VALUES ('M1', '1', '1', 'Ravi Kumar');", c).ExecuteNonQuery();
        }
    }
}
