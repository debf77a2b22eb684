/*
 * A DataSet pairing the loan Schema's lnInsuMast table with the logmast table from Common.Schema.
 */
using System.Data;

namespace Loan.DS
{
    public class LnInsuMastDS : System.Data.DataSet
    {
        public LnInsuMastDS()
        {
            Schema schema = new Schema();
            Tables.Add(schema.lnInsuMast());

            Common.Schema comSchema = new Common.Schema();
            Tables.Add(comSchema.logmast());
        }
    }
}
