using Xunit;

namespace Loan.Tests
{
  public class BuildTests
  {
    [Fact]
    public void LibraryLoads()
    {
      Assert.Equal("Loan", typeof(Loan.Properties.Settings).Assembly.GetName().Name);
    }
  }
}
