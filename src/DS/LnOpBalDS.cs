/*
 * A DataSet built only from Common.Schema tables, nine in all: bill, voucher and voLoanDet tables,
 * logmast, dispTrack and voLnUsedDet.
 */
using System.Data;

namespace Loan.DS
{
    public class LnOpBalDS : System.Data.DataSet
    {
        public LnOpBalDS()
        {

            Common.Schema schema = new Common.Schema();
            Tables.Add(schema.billMast());
            Tables.Add(schema.voMast());
            Tables.Add(schema.billExtra());
            Tables.Add(schema.billOp());
            Tables.Add(schema.voLoanDet());
            Tables.Add(schema.voucher());
            Tables.Add(schema.logmast());
            Tables.Add(schema.dispTrack());
            Tables.Add(schema.voLnUsedDet());
        }
    }

}
