/*
 * Gathers the data for one loan application into a single DataSet made of several tables. The
 * account's party id is looked up first, because the machine, house and crop-statement queries are
 * keyed by party rather than by account. Each query is built by string concatenation with quotes
 * doubled. All of them then run over one shared connection: the first query creates the DataSet,
 * and each FillDataset call after it adds a named table. The connection is disposed in finally
 * even when a query throws.
 */
using System;
using System.Data;

namespace Loan.DAL
{
    public class LnApplicationDB
    {
        public DataSet getLoanApplicationDetailByAcMastId(string strAcMastID, string strDT)
        {
            
            DataAccess.SubAccountDB sDB = new DataAccess.SubAccountDB();
            // The raw account id is passed to the lookup, and the returned party id is escaped
            // before it goes into the SQL text.
            string strPartyMastID = EscapeSql(sDB.getPartyMastID(strAcMastID));
            strAcMastID = EscapeSql(strAcMastID);
            strDT = EscapeSql(strDT);
            // Left joins keep the account row even when it has no partymastk or AcExtra match, in
            // which case those columns come back null. AcExtra.InstAmt is returned as BudgetAmt.
            string sqlLoanApp = "SELECT loanviewall.partymastid, loanviewall.AcMastID,Account,Name,loanviewall.MemHdId,loanviewall.MemID, "+
                "Prelation,Pname ,DoorNo, Add1, Add2,Add3,Post,PinCode,AcOpenDt,MobileNo,Sex,AreaName,occupationName,DesignationName,BirthDt,"+
                "MemAcPfix, MemShortAc,AcParentName,LnPurpDesc,Dt,IntRate,PintRate,SancAmt,PArtyNo,LoanPurposeName,LoanPurposeNameK "+
                "  ,placenamek,TalukNamek,DistrictNamek,StateNamek,CountryNameK,AreaNameK,Partymastk.Namek, Partymastk.pnamek,Partymastk.add1k,"+
                "Partymastk.add2k,Partymastk.PostK,AcExtra.InstAmt as BudgetAmt " +
                " from loanviewall left join partymastk  on loanviewall.partymastid = partymastk.partymastid " + 
                " Left Join AcExtra on LoanViewAll.AcmastID = AcExtra.AcMastId " + 
                " where loanviewall.acmastid = '" + strAcMastID + "' ";
            
            string sqlPlegland = "SELECT pledgeland.*,village.Placename as VillageName,village.PlacenameK as VillageNameK "+
                "from pledgeland " +
                " left join village on pledgeland.villageid = village.villageid " +
                " where acMastId = '" + strAcMastID + "' and pledgeland.R =0 and pledgeland.T = 0 ";
            // The account id is selected as a literal AcMastID column, so machine rows found by
            // party still carry the account they belong to.
            string sqPartyAllLand = "SELECT '" + strAcMastID + "' as AcMastID, partymachine.*, allmast.name as MachItem " +
                                     "from partymachine " +
                                     " inner join allmast on partyMachine.MachItemId = allmast.AllMastId " +
                                     "  where PartyMachine.R = 0 and PartyMachine.PartyMastID = '" + strPartyMastID + "'";
            // The house rows are tagged with the account id in the same way.
            string sqlPartyAllHouse = "SELECT '" + strAcMastID  + "' as AcMastID, partyhouse.* " +
                                        "from partyhouse " +
                                        "  where partyhouse.R = 0 and partyhouse.PartyMastID = '" + strPartyMastID + "'";
            string sqSuretyList = " SELECT SurityViewAll.* ,partymastk.SaluteK,partymastk.NameK,partymastk.PnameK,partymastk.Add1k, "+
                                " partymastk.Add2k,partymastk.Add3K,partymastk.PostK from SurityViewAll " +
                                " left join  PartyMastK " +
                                " On SurityViewAll.PartyMastID = PartyMastK.PartyMastID where SurityViewAll.AcMastID = '" + strAcMastID + "'";
            string sqlAcNote = "SELECT * from AcNote  where AcMastID = '" + strAcMastID + "'";
            // The inner joins mean a statement appears only when it has detail rows with matching
            // crop and unit entries. Statements are kept while Todt is on or after strDT, which is
            // compared as a quoted literal, and they come back latest FromDt first.
            string sqlNcs = "  SELECT Ncsmast.ncsmastid,  Ncsmast.FromDT, Ncsmast.todt, (Ncsmast.refno) as refno, Ncsmast.acres," +
                         "NcsMast.TotAmount , ncsDet.Qty,NcsDet.Rate,NcsDet.Amount,ncsCrop.name as CropName, ncsCrop.NameK as CropNameK, "+
                         "ncsUnit.name as UnitName, ncsUnit.NameK as UnitNameK " +
                         " FROM ncsmast   "+
                         " INNER join ShareViewAll  on ncsmast.AcSubid = ShareViewAll.acMastID  "+
                         " inner join ncsdet on NcsMast.NcsMastid = ncsDet.NcsMastID " +
                         " inner join ncsCrop on ncsdet.NcsCropID = ncsCrop.NcsCropID " +
                         " inner join ncsUnit on NcsDet.NcsUnitID = ncsunit.ncsunitid "  +
                         " where  ShareViewAll.PartyMastID = '" + strPartyMastID + "' and ncsmast.Todt>='" + strDT +
                           "'  and ncsDet.R = 0 and NcsDet.T = 0 and NcsMast.R = 0 and NcsMast.T = 0 order by FromDt desc ";
            string sqlRePaymast = "  SELECT  *  from Rpaymast where Acmastid = '" + strAcMastID + "' and  R = 0 and T = 0  ";


            DataAccess.DataBase objData = new DataAccess.DataBase();

            IDbConnection conn = objData.GetConnection();
            try
            {
                // Callers find the extra tables as Land, Machine, House, Surity, Note, NCS and
                // RePaymentMast. The first table keeps whatever name ExecuteDataset gives it.
                System.Data.DataSet ds = objData.ExecuteDataset(conn, CommandType.Text, sqlLoanApp);
                objData.FillDataset(conn, CommandType.Text, sqlPlegland, ds, new string[] { "Land" });
                objData.FillDataset(conn, CommandType.Text, sqPartyAllLand, ds, new string[] { "Machine" });
                objData.FillDataset(conn, CommandType.Text, sqlPartyAllHouse, ds, new string[] { "House" });
                objData.FillDataset(conn, CommandType.Text, sqSuretyList, ds, new string[] { "Surity" });
                objData.FillDataset(conn, CommandType.Text, sqlAcNote, ds, new string[] { "Note" });
                objData.FillDataset(conn, CommandType.Text, sqlNcs, ds, new string[] { "NCS" });
                objData.FillDataset(conn, CommandType.Text, sqlRePaymast, ds, new string[] { "RePaymentMast" });
                return ds;
            }
            finally
            {
                if (conn != null) conn.Dispose();
            }

        }

        /// <summary>
        /// Doubles single quotes, so a'b becomes a''b; null passes through as null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
