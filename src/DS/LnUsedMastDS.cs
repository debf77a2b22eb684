/*
 * A DataSet pairing the loan Schema's lnUsedMast table with the logmast table from Common.Schema.
 */
using System.Data;

namespace Loan.DS
{
    public partial class LnUsedMastDS : System.Data.DataSet
    {
        public LnUsedMastDS()
        {
            Schema schema = new Schema();
            Tables.Add(schema.lnUsedMast());

            Common.Schema comSchema = new Common.Schema();
            Tables.Add(comSchema.logmast());
        }
    }
}
