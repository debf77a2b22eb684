/*
 * Builds the limitCCLMast and limitCCLDet tables in one of two ways: a dedicated DataSet that also
 * carries logmast, or LimitCCLTable, which adds them to an existing DataSet.
 */
using System.Data;

namespace Loan.DS
{
    public class LimitCCLDS:DataSet
    {
        public LimitCCLDS() 
        {
            Schema schema = new Schema();

            Tables.Add(schema.limitCCLMast());

            Tables.Add(schema.limitCCLDet());
            
            Common.Schema comSchema = new Common.Schema();

            Tables.Add(comSchema.logmast());
        }
    }

    public class LimitCCLTable
    {
        /// <summary>
        /// Adds only the two limit tables to the caller's DataSet, not logmast.
        /// </summary>
        public void addLimitCCLTables(DataSet sourceDataSet)
        {
            Schema schema = new Schema();

            sourceDataSet.Tables.Add(schema.limitCCLMast());

            sourceDataSet.Tables.Add(schema.limitCCLDet());
        }
    }
}
