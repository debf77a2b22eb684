/*
 * A DataSet holding the paySalDmd master and detail tables with logmast, and exposing the detail
 * table through a property.
 */
using System.Data;
namespace Loan.DS
{
    public class PaySalDmdMastDS : DataSet
    {
        public PaySalDmdMastDS()
        {
            Schema schema = new Schema();
            Tables.Add(schema.paySalDmdMast());
            Tables.Add(schema.paySalDmdDet());

            Common.Schema comSchema = new Common.Schema();
            Tables.Add(comSchema.logmast());
        }
        /// <summary>
        /// Looks the table up by name on each read and yields null if no table is named
        /// PaySalDmdDet.
        /// </summary>
        public DataTable PaySalDmdDet { get { return Tables["PaySalDmdDet"]; } }

    }
}
