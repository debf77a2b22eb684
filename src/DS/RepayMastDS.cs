/*
 * A DataSet holding only rPayMast and rPayDet, with no logmast table.
 */
using System.Data;
namespace Loan.DS
{
    public class RepayMastDS : DataSet
    {

        public RepayMastDS()
        {
            Schema schema = new Schema();
            this.Tables.Add(schema.rPayMast());
            this.Tables.Add(schema.rPayDet());
        }
    }
}
