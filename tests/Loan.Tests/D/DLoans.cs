namespace Loan.Tests
{
  /// <summary>Gold pledged on a loan account (group D; the accounts and vouchers are LoanRows').</summary>
  static class DLoans
  {
    public static void gold(DbFixture db, string id, string loan, decimal netWt, decimal amount)
    {
      db.Sql("INSERT INTO PledgeGold (PledgeGoldId, AcmastId, LocId, EDT, PhId, GoldDesc, GrossWt, NetWt, Amount) VALUES (@p0, @p1, 'LOC1', now(), 'LOC1', 'Chain', @p2 + 1, @p2, @p3)",
        id, loan, netWt, amount);
    }
  }
}
