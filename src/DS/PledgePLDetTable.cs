/*
 * Defines the PledgePLDet table in code, column by column, and attaches it to a caller's DataSet.
 * The private builder creates a fresh thirty-column DataTable keyed on PledgePLDetID. The public
 * method is the only member that hands it out, so each call attaches a new, empty table. Most
 * required columns carry defaults, so a new row must still be given PledgePLDetID, LocID, EDt,
 * PhID, AcmastId and PledgePLbaseId.
 */
using System;
using System.Data;

namespace Loan.DS
{
    public class PledgePLDetTable
    {
        /// <summary>
        /// Builds a new table on every call, because a DataTable can belong to only one DataSet at
        /// a time.
        /// </summary>
        private System.Data.DataTable getPledgePLDetTable()
        {
            // This name is the key under which the table is found in a DataSet's Tables
            // collection, so it must not clash with another table there.
            DataTable t = new DataTable("PledgePLDet");
            // One variable is reused, but each block assigns it a new DataColumn before setting
            // it, so no column object is added twice.
            DataColumn dc;
            #region populating TABLE node
            //(Table - PledgePLDet)
            //(1 - Column PledgePLDetID)
            dc = new DataColumn();
            dc.ColumnName = "PledgePLDetID";
            // Type.GetType resolves these core type names from the base library, giving the same
            // types as typeof would.
            dc.DataType = System.Type.GetType("System.String");
            // Required with no default: a row left without this value makes Rows.Add throw
            // NoNullAllowedException.
            dc.AllowDBNull = false;
            t.Columns.Add(dc);
            //(2 - Column R)
            dc = new DataColumn();
            // R, T and SlNo are required Int32 columns, each defaulting to 0, so rows that never
            // set them still pass the non-null rule.
            dc.ColumnName = "R";
            dc.DataType = System.Type.GetType("System.Int32");
            dc.AllowDBNull = false;
            dc.DefaultValue = 0;
            t.Columns.Add(dc);
            //(3 - Column T)
            dc = new DataColumn();
            dc.ColumnName = "T";
            dc.DataType = System.Type.GetType("System.Int32");
            dc.AllowDBNull = false;
            dc.DefaultValue = 0;
            t.Columns.Add(dc);
            //(4 - Column SlNo)
            dc = new DataColumn();
            dc.ColumnName = "SlNo";
            dc.DataType = System.Type.GetType("System.Int32");
            dc.AllowDBNull = false;
            dc.DefaultValue = 0;
            t.Columns.Add(dc);
            //(5 - Column LocID)
            dc = new DataColumn();
            // LocID, EDt and PhID are required with no default, so every row must be given values
            // for them before it is added.
            dc.ColumnName = "LocID";
            dc.DataType = System.Type.GetType("System.String");
            dc.AllowDBNull = false;
            t.Columns.Add(dc);
            //(6 - Column EDt)
            dc = new DataColumn();
            dc.ColumnName = "EDt";
            dc.DataType = System.Type.GetType("System.DateTime");
            dc.AllowDBNull = false;
            t.Columns.Add(dc);
            //(7 - Column PhID)
            dc = new DataColumn();
            dc.ColumnName = "PhID";
            dc.DataType = System.Type.GetType("System.String");
            dc.AllowDBNull = false;
            t.Columns.Add(dc);
            //(8 - Column TNo)
            dc = new DataColumn();
            dc.ColumnName = "TNo";
            dc.DataType = System.Type.GetType("System.String");
            dc.AllowDBNull = false;
            // TNo defaults to an empty string rather than null, which keeps the non-null rule
            // satisfied for rows that leave it unset.
            dc.DefaultValue = System.String.Empty;
            t.Columns.Add(dc);
            //(9 - Column PledgePLId)
            dc = new DataColumn();
            dc.ColumnName = "PledgePLId";
            dc.DataType = System.Type.GetType("System.String");
            // PledgePLId may be null, unlike PledgePLbaseId further down, which is required and
            // has no default.
            dc.AllowDBNull = true;
            t.Columns.Add(dc);
            //(10 - Column AcmastId)
            dc = new DataColumn();
            dc.ColumnName = "AcmastId";
            dc.DataType = System.Type.GetType("System.String");
            // AcmastId is required with no default, so each detail row must name its account.
            dc.AllowDBNull = false;
            t.Columns.Add(dc);
            //(11 - Column BillMastId)
            dc = new DataColumn();
            dc.ColumnName = "BillMastId";
            dc.DataType = System.Type.GetType("System.String");
            // BillMastId and BillDetId both accept null, so a row may exist without any bill
            // reference.
            dc.AllowDBNull = true;
            t.Columns.Add(dc);
            //(12 - Column BillDetId)
            dc = new DataColumn();
            dc.ColumnName = "BillDetId";
            dc.DataType = System.Type.GetType("System.String");
            dc.AllowDBNull = true;
            t.Columns.Add(dc);
            //(13 - Column Dt)
            dc = new DataColumn();
            // Dt may be null, while EDt above may not.
            dc.ColumnName = "Dt";
            dc.DataType = System.Type.GetType("System.DateTime");
            dc.AllowDBNull = true;
            t.Columns.Add(dc);
            //(14 - Column Dr)
            dc = new DataColumn();
            dc.ColumnName = "Dr";
            dc.DataType = System.Type.GetType("System.Decimal");
            dc.AllowDBNull = false;
            // DataType is already decimal when the Int32 literal 0 is assigned, and DataColumn
            // converts the default to the column type, so new rows hold decimal 0.
            dc.DefaultValue = 0;
            t.Columns.Add(dc);
            //(15 - Column Cr)
            dc = new DataColumn();
            dc.ColumnName = "Cr";
            dc.DataType = System.Type.GetType("System.Decimal");
            dc.AllowDBNull = false;
            dc.DefaultValue = 0;
            t.Columns.Add(dc);
            //(16 - Column ItMastId)
            dc = new DataColumn();
            dc.ColumnName = "ItMastId";
            dc.DataType = System.Type.GetType("System.String");
            dc.AllowDBNull = true;
            t.Columns.Add(dc);
            //(17 - Column Rate)
            dc = new DataColumn();
            dc.ColumnName = "Rate";
            dc.DataType = System.Type.GetType("System.Decimal");
            dc.AllowDBNull = false;
            dc.DefaultValue = 0;
            t.Columns.Add(dc);
            //(18 - Column Rateper)
            dc = new DataColumn();
            dc.ColumnName = "Rateper";
            dc.DataType = System.Type.GetType("System.String");
            dc.AllowDBNull = false;
            // The default here is the char literal 'P' on a string column; it is converted when
            // assigned, so new rows hold the one-character string "P".
            dc.DefaultValue = 'P';
            t.Columns.Add(dc);
            //(19 - Column Qty)
            dc = new DataColumn();
            dc.ColumnName = "Qty";
            dc.DataType = System.Type.GetType("System.Decimal");
            dc.AllowDBNull = false;
            dc.DefaultValue = 0;
            t.Columns.Add(dc);
            //(20 - Column Amount)
            dc = new DataColumn();
            dc.ColumnName = "Amount";
            dc.DataType = System.Type.GetType("System.Decimal");
            dc.AllowDBNull = false;
            dc.DefaultValue = 0;
            t.Columns.Add(dc);
            //(21 - Column PurchQty)
            dc = new DataColumn();
            dc.ColumnName = "PurchQty";
            dc.DataType = System.Type.GetType("System.Decimal");
            dc.AllowDBNull = false;
            dc.DefaultValue = 0;
            t.Columns.Add(dc);
            //(22 - Column SalesQty)
            dc = new DataColumn();
            dc.ColumnName = "SalesQty";
            dc.DataType = System.Type.GetType("System.Decimal");
            dc.AllowDBNull = false;
            dc.DefaultValue = 0;
            t.Columns.Add(dc);
            //(23 - Column RefType)
            dc = new DataColumn();
            dc.ColumnName = "RefType";
            dc.DataType = System.Type.GetType("System.Int32");
            dc.AllowDBNull = false;
            // RefType is required and starts at 0 on new rows.
            dc.DefaultValue = 0;
            t.Columns.Add(dc);
            //(24 - Column RackId)
            dc = new DataColumn();
            dc.ColumnName = "RackId";
            dc.DataType = System.Type.GetType("System.String");
            dc.AllowDBNull = true;
            t.Columns.Add(dc);
            //(25 - Column PledgePLbaseId)
            dc = new DataColumn();
            dc.ColumnName = "PledgePLbaseId";
            dc.DataType = System.Type.GetType("System.String");
            // PledgePLbaseId is required with no default, unlike the nullable PledgePLId above.
            dc.AllowDBNull = false;
            t.Columns.Add(dc);
            //(26 - Column UnitId)
            dc = new DataColumn();
            dc.ColumnName = "UnitId";
            dc.DataType = System.Type.GetType("System.String");
            dc.AllowDBNull = true;
            t.Columns.Add(dc);
            //(27 - Column VcTypeId)
            dc = new DataColumn();
            dc.ColumnName = "VcTypeId";
            dc.DataType = System.Type.GetType("System.String");
            dc.AllowDBNull = true;
            t.Columns.Add(dc);
            //(28 - Column VcTypeSubId)
            dc = new DataColumn();
            dc.ColumnName = "VcTypeSubId";
            dc.DataType = System.Type.GetType("System.String");
            dc.AllowDBNull = true;
            t.Columns.Add(dc);
            //(29 - Column SecurityOutID)
            dc = new DataColumn();
            dc.ColumnName = "SecurityOutID";
            dc.DataType = System.Type.GetType("System.String");
            dc.AllowDBNull = true;
            t.Columns.Add(dc);
            //(30 - Column FactAcmastId)
            dc = new DataColumn();
            dc.ColumnName = "FactAcmastId";
            dc.DataType = System.Type.GetType("System.String");
            dc.AllowDBNull = true;
            t.Columns.Add(dc);
            //(Primary Key: PledgePLDetID )
            DataColumn[] ColArr = new DataColumn[1];
            ColArr[0] = t.Columns["PledgePLDetID"];
            t.PrimaryKey = ColArr;
            #endregion
            return t;
        }


        /// <summary>
        /// Attaches a newly built PledgePLDet table. If the DataSet already has a table with that
        /// name, Tables.Add throws DuplicateNameException, so call this once per DataSet.
        /// </summary>
        public void addPledgePLDetTables(DataSet sourceDataSet)
        {
            sourceDataSet.Tables.Add(getPledgePLDetTable());
        }
    }
}
