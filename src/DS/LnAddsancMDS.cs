/*
 * Assembles a DataSet around lnAddsancM, adding the dispMast, dispTrack, rPayMast, rPayDet and
 * logmast tables from the loan Schema and Common.Schema.
 */
using System.Data;

namespace Loan.DS
{
    public class LnAddsancMDS : System.Data.DataSet
    {
        public LnAddsancMDS()
        {
            Schema schema = new Schema();
            Tables.Add(schema.lnAddsancM());

            Tables.Add(schema.dispMast());
            Common.Schema comSchema = new Common.Schema();
            Tables.Add(comSchema.dispTrack());
            Tables.Add(schema.rPayMast());
            Tables.Add(schema.rPayDet());
            Tables.Add(comSchema.logmast());
        }
    }
}
