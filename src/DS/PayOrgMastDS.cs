/*
 * A DataSet of four payOrg tables from the loan Schema plus logmast, with named shortcuts to two
 * of them.
 */
using System.Data;


namespace Loan.DS
{
    public class PayOrgMastDS : DataSet
    {
        public PayOrgMastDS()
        {
            Schema schema = new Schema();
            Tables.Add(schema.payOrgMast());
            Tables.Add(schema.payOrgMastK());
            Tables.Add(schema.payOrgExtra());
            Tables.Add(schema.payOrgEmp());

            Common.Schema comSchema = new Common.Schema();
            Tables.Add(comSchema.logmast());
        }
        /// <summary>
        /// Each read looks the table up by name, and the DataTableCollection indexer returns null
        /// when no table is named PayOrgMast.
        /// </summary>
        public DataTable PayOrgMast { get { return Tables["PayOrgMast"]; } }
        public DataTable PayOrgMastK { get { return Tables["PayOrgMastK"]; } }

    }
}
