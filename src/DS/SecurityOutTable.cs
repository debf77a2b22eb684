/*
 * Builds the in-memory schema of a DataTable named "SecurityOut" and attaches it to a caller's
 * DataSet. getSecurityOutTable sets each column's type, nullability, maximum string length and
 * default, then makes SecurityOutID the single primary-key column. addSecurityOutTables is the
 * only public entry and adds a newly built table on every call. No rows are loaded here; other
 * code fills the table.
 */
using System;
using System.Data;

namespace Loan.DS
{
    public class SecurityOutTable
    {

        /// <summary>
        /// Columns are added in a fixed order, so any code reading rows by position depends on it.
        /// MaxLength is enforced by the DataTable when a value is set, so a longer string raises an
        /// exception instead of being cut.
        /// </summary>
        private DataTable getSecurityOutTable()
        {

            // "SecurityOut" is the key callers use to find this table in the DataSet's Tables
            // collection.
            DataTable dt = new DataTable("SecurityOut");

            // Non-null, at most 40 characters, and made the primary key below, so rows with a
            // duplicate value are rejected when added.
            DataColumn dcSecurityOutID = new DataColumn("SecurityOutID");
            dcSecurityOutID.DataType = System.Type.GetType("System.String");
            dcSecurityOutID.AllowDBNull = false;
            dcSecurityOutID.MaxLength = 40;
            dt.Columns.Add(dcSecurityOutID);

            // "R" and "T" are non-null Int16 columns that default to 0, so a row from NewRow
            // already holds 0 in both without the caller setting them.
            DataColumn dcRowStatus = new DataColumn("R");
            dcRowStatus.DataType = System.Type.GetType("System.Int16");
            dcRowStatus.AllowDBNull = false;
            dcRowStatus.DefaultValue = 0;
            dt.Columns.Add(dcRowStatus);

            DataColumn dcTransactionStatus = new DataColumn("T");
            dcTransactionStatus.DataType = System.Type.GetType("System.Int16");
            dcTransactionStatus.AllowDBNull = false;
            dcTransactionStatus.DefaultValue = 0;
            dt.Columns.Add(dcTransactionStatus);

            // Defaults to 0, so rows that never set SlNo still pass the non-null rule.
            DataColumn dcSlNo = new DataColumn("SlNo");
            dcSlNo.DataType = System.Type.GetType("System.Int32");
            dcSlNo.AllowDBNull = false;
            dcSlNo.DefaultValue = 0;
            dt.Columns.Add(dcSlNo);

            DataColumn dcLocId = new DataColumn("LocID");
            dcLocId.DataType = System.Type.GetType("System.String");
            dcLocId.AllowDBNull = false;
            dcLocId.MaxLength = 40;
            dt.Columns.Add(dcLocId);

            // EDt is non-null with no default, so every row must set it before Rows.Add, or the
            // add fails with a null-not-allowed error.
            DataColumn dcEDt = new DataColumn("EDt");
            dcEDt.DataType = System.Type.GetType("System.DateTime");
            dcEDt.AllowDBNull = false;
            dt.Columns.Add(dcEDt);

            DataColumn dcPhId = new DataColumn("PhID");
            dcPhId.DataType = System.Type.GetType("System.String");
            dcPhId.AllowDBNull = false;
            dcPhId.MaxLength = 40;
            dt.Columns.Add(dcPhId);

            DataColumn dcMid = new DataColumn("MID");
            dcMid.DataType = System.Type.GetType("System.String");
            dcMid.AllowDBNull = false;
            dcMid.MaxLength = 40;
            dt.Columns.Add(dcMid);

            // UID is nullable, while the UN column after it is non-null with an empty-string
            // default. UCID/UC and AID/AP repeat this shape: a nullable 40-character column
            // followed by a non-null 20-character one.
            DataColumn dcUId = new DataColumn("UID");
            dcUId.DataType = System.Type.GetType("System.String");
            dcUId.AllowDBNull = true;
            dcUId.MaxLength = 40;
            dt.Columns.Add(dcUId);

            DataColumn dcUN = new DataColumn("UN");
            dcUN.DataType = System.Type.GetType("System.String");
            dcUN.AllowDBNull = false;
            dcUN.MaxLength = 20;
            dcUN.DefaultValue = string.Empty;
            dt.Columns.Add(dcUN);

            DataColumn dcUCID = new DataColumn("UCID");
            dcUCID.DataType = System.Type.GetType("System.String");
            dcUCID.AllowDBNull = true;
            dcUCID.MaxLength = 40;
            dt.Columns.Add(dcUCID);

            DataColumn dcUC = new DataColumn("UC");
            dcUC.DataType = System.Type.GetType("System.String");
            dcUC.AllowDBNull = false;
            dcUC.MaxLength = 20;
            dcUC.DefaultValue = string.Empty;
            dt.Columns.Add(dcUC);

            DataColumn dcAID = new DataColumn("AID");
            dcAID.DataType = System.Type.GetType("System.String");
            dcAID.AllowDBNull = true;
            dcAID.MaxLength = 40;
            dt.Columns.Add(dcAID);

            DataColumn dcAP = new DataColumn("AP");
            dcAP.DataType = System.Type.GetType("System.String");
            dcAP.AllowDBNull = false;
            dcAP.MaxLength = 20;
            dcAP.DefaultValue = string.Empty;
            dt.Columns.Add(dcAP);

            // SecID may stay null; unlike most ID columns here, it has no non-null rule.
            DataColumn dcSecID = new DataColumn("SecID");
            dcSecID.DataType = System.Type.GetType("System.String");
            dcSecID.AllowDBNull = true;
            dcSecID.MaxLength = 40;            
            dt.Columns.Add(dcSecID);

            // TNo allows up to 30 characters and starts as an empty string.
            DataColumn dcTNo = new DataColumn("TNo");
            dcTNo.DataType = System.Type.GetType("System.String");
            dcTNo.AllowDBNull = false;
            dcTNo.MaxLength = 30;
            dcTNo.DefaultValue = string.Empty;
            dt.Columns.Add(dcTNo);

            DataColumn dcBillmastId = new DataColumn("BillmastId");
			dcBillmastId.DataType = System.Type.GetType("System.String");
			dcBillmastId.AllowDBNull = true;
			dcBillmastId.MaxLength = 40;
			dt.Columns.Add(dcBillmastId);

            // AcmastId and AcHeadId are non-null with no default, so each row must supply both
            // before it is added.
            DataColumn dcAcmastId = new DataColumn("AcmastId");
            dcAcmastId.DataType = System.Type.GetType("System.String");
            dcAcmastId.AllowDBNull = false;
            dcAcmastId.MaxLength = 40;
            dt.Columns.Add(dcAcmastId);

            DataColumn dcAcHeadId = new DataColumn("AcHeadId");
            dcAcHeadId.DataType = System.Type.GetType("System.String");
            dcAcHeadId.AllowDBNull = false;
            dcAcHeadId.MaxLength = 40;
            dt.Columns.Add(dcAcHeadId);

            // Dt, like EDt, has no default and must be set on every row.
            DataColumn dcDt = new DataColumn("Dt");
            dcDt.DataType = System.Type.GetType("System.DateTime");
            dcDt.AllowDBNull = false;
            dt.Columns.Add(dcDt);

            DataColumn dcVomastId = new DataColumn("VomastId");
            dcVomastId.DataType = System.Type.GetType("System.String");
            dcVomastId.AllowDBNull = true;
            dcVomastId.MaxLength = 40;
            dt.Columns.Add(dcVomastId);

            // Non-null Int16 that starts at 0.
            DataColumn dcIsSecuirtyOut = new DataColumn("IsSecuirtyOut");
            dcIsSecuirtyOut.DataType = System.Type.GetType("System.Int16");
            dcIsSecuirtyOut.AllowDBNull = false;
            dcIsSecuirtyOut.DefaultValue = 0;
            dt.Columns.Add(dcIsSecuirtyOut);
                        
            // The integer 0 is assigned after DataType is set to Decimal, so the default is stored
            // in the column's own type.
            DataColumn dcBalQty = new DataColumn("BalQty");
            dcBalQty.DataType = System.Type.GetType("System.Decimal");
            dcBalQty.AllowDBNull = false;
            dcBalQty.DefaultValue = 0;
            dt.Columns.Add(dcBalQty);

            // SecurityType is capped at 5 characters, so longer codes are rejected when assigned.
            DataColumn dcSecurityType = new DataColumn("SecurityType");
            dcSecurityType.DataType = System.Type.GetType("System.String");
            dcSecurityType.AllowDBNull = false;
            dcSecurityType.MaxLength = 5;
            dcSecurityType.DefaultValue = string.Empty;
            dt.Columns.Add(dcSecurityType);

            DataColumn dcOID = new DataColumn("OID");
            dcOID.DataType = System.Type.GetType("System.String");
            dcOID.AllowDBNull = true;
            dcOID.MaxLength = 40;
            dt.Columns.Add(dcOID);

            DataColumn dcOutModeId = new DataColumn("OutModeId");
            dcOutModeId.DataType = System.Type.GetType("System.String");
            dcOutModeId.AllowDBNull = true;
            dcOutModeId.MaxLength = 40;
            dt.Columns.Add(dcOutModeId);     

            // Remark holds up to 100 characters and defaults to empty, so it is never null.
            DataColumn dcRemark = new DataColumn("Remark");
            dcRemark.DataType = System.Type.GetType("System.String");
            dcRemark.AllowDBNull = false;
            dcRemark.MaxLength =100;
            dcRemark.DefaultValue = string.Empty;
            dt.Columns.Add(dcRemark);
            
            // A one-column key means Rows.Find takes a single SecurityOutID value, and the column
            // also becomes unique.
            DataColumn[] PrimaryKeyColumns = new DataColumn[1];
            PrimaryKeyColumns[0] = dt.Columns["SecurityOutID"];
            dt.PrimaryKey = PrimaryKeyColumns;

            return dt;
        }


        /// <summary>
        /// A table named "SecurityOut" is added each time, so calling this twice on the same
        /// DataSet fails because the name already exists.
        /// </summary>
        public void addSecurityOutTables(DataSet sourceDataSet)
        {
            sourceDataSet.Tables.Add(getSecurityOutTable());
        }

    }
}
