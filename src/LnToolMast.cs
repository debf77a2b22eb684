/*
 * Lists loan tool names through LnToolMastDB, either all rows via the always-true filter 1=1 or
 * only rows whose LnUsedClassCode matches, with single quotes doubled.
 */
using System;
using System.Data;

using Loan.DAL;

namespace Loan
{
    public class LnToolMast
    {
        public DataSet getLnToolNames()
        {
            LnToolMastDB lnUsedMastDB = new LnToolMastDB();
            return lnUsedMastDB.getLnToolNames("1=1");
        }

        public DataSet getLnToolNamesByClassCode(string lnUsedClassCode)
        {
            LnToolMastDB lnUsedMastDB = new LnToolMastDB();
            return lnUsedMastDB.getLnToolNames("LnUsedClassCode ='" + (lnUsedClassCode ?? String.Empty).Replace("'", "''") + "'");
        }
    }
}
