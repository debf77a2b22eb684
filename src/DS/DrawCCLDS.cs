/*
 * A DataSet holding the DrawCCLMast and DrawCCLDet tables from the loan Schema, plus the logmast
 * table from Common.Schema.
 */
using System.Data;

namespace Loan.DS
{
    public class DrawCCLDS : DataSet
    {
         public DrawCCLDS()
        {   
            Schema schema = new Schema();

            Tables.Add(schema.drawCCLMast());
            Tables.Add(schema.drawCCLDet());

            Common.Schema comSchema = new Common.Schema();
            Tables.Add(comSchema.logmast());
        }
    }
}
