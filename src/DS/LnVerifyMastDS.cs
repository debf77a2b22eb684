/*
 * A DataSet holding the lnVerifyMast and lnVerifyDet tables from the loan Schema, together with
 * Common.Schema's logmast table.
 */
using System.Data;

namespace Loan.DS
{
    public partial class LnVerifyMastDS : System.Data.DataSet
    {
        public LnVerifyMastDS()
        {
            Schema schema = new Schema();
            Tables.Add(schema.lnVerifyMast());
            Tables.Add(schema.lnVerifyDet());
            Common.Schema comSchema = new Common.Schema();
            Tables.Add(comSchema.logmast());
        }
    }
}
