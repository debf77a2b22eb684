/*
 * A DataSet gathering the account-level tables in one place. Account, member, nominee, surity and
 * pledge tables come from Common.Schema, followed by interest, draw, limit, insurance, repayment
 * and further pledge tables from the loan Schema. Table names must be distinct across both lists,
 * because a DataSet rejects a second table with the same name.
 */
using System.Data;

namespace Loan.DS
{
    public class LoanMastDS : System.Data.DataSet
    {
        public LoanMastDS()
        {
            // Common.Schema contributes eleven tables here, among them logmast and dispTrack,
            // which the loan Schema list below does not repeat.
            Common.Schema schema = new Common.Schema();
            Tables.Add(schema.acmast());
            Tables.Add(schema.acExtra());
            Tables.Add(schema.acmastK());
            Tables.Add(schema.acMem());
            Tables.Add(schema.logmast());
            Tables.Add(schema.acNote());
            Tables.Add(schema.nominee());
            Tables.Add(schema.dispTrack());
            Tables.Add(schema.pledgeDP());
            Tables.Add(schema.surity());
            Tables.Add(schema.pledgeOthr());

            // The loan Schema adds nineteen tables, including the drawCCL, limitCCL and rPay
            // master and detail pairs that the smaller DataSets in this folder also build.
            Schema loanSchema = new Schema();
            Tables.Add(loanSchema.acIntDet());
            Tables.Add(loanSchema.loan());
            Tables.Add(loanSchema.drawCCLMast());
            Tables.Add(loanSchema.drawCCLDet());
            Tables.Add(loanSchema.lnInsuMast());
            Tables.Add(loanSchema.pledgeGold());
            Tables.Add(loanSchema.pledgeVL());
            Tables.Add(loanSchema.pledgeLand());
            Tables.Add(loanSchema.pledgeSalary());
            Tables.Add(loanSchema.pledgeCrop());
            Tables.Add(loanSchema.intTran());
            Tables.Add(loanSchema.limitCCLMast());
            Tables.Add(loanSchema.dispMast());
            Tables.Add(loanSchema.limitCCLDet());
            Tables.Add(loanSchema.pledgePL());
            Tables.Add(loanSchema.pledgePlDet());
            Tables.Add(loanSchema.rPayMast());
            Tables.Add(loanSchema.rPayDet());
            Tables.Add(loanSchema.pledgeLN());
        }
    }
}
