/*
 * A DataSet that, whatever its name suggests, carries the loan Schema's pledgeVL table plus
 * Common.Schema's logmast.
 */
using System.Data;

namespace Loan.DS
{
    public partial class LnVLTaxMastDS : System.Data.DataSet
    {
        public LnVLTaxMastDS()
        {
            Schema schema = new Schema();
            Tables.Add(schema.pledgeVL());

            Common.Schema comSchema = new Common.Schema();
            Tables.Add(comSchema.logmast());
        }
    }
}
