/*
 * Reads tool rows from LnToolMast for pick lists by wrapping a caller's filter in a fixed query
 * and returning the rows as a DataSet.
 */
using System.Data;
using Loan.DS;
using DataAccess;
using Common;

namespace Loan.DAL
{
    class LnToolMastDB
    {
        

        /// <summary>
        /// filterConditions is inserted raw after AND, so it must be a complete SQL predicate; rows
        /// come back sorted by LnToolName.
        /// </summary>
        public DataSet getLnToolNames(string filterConditions)
        {
            string myCommandString;
            DataSet myDataset;
            DataBase dataBase;

            myCommandString = "SELECT LnToolMastID, LnToolName FROM LnToolMast "
                                + Settings.dbNoLockString +
                              " WHERE R = 0 AND T = 0  AND " + filterConditions + " ORDER BY LnToolName";

            dataBase = new DataBase();

            using (IDbConnection conn = dataBase.GetConnection())
            {
                myDataset = dataBase.ExecuteDataset(conn, CommandType.Text, myCommandString);
            }

            return myDataset;
        }
              


    }
}
