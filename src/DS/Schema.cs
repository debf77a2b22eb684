/*
 * Builds empty ADO.NET DataTable schemas, one public method per table. Each method creates a
 * DataTable with a fixed TableName and adds typed DataColumns in a fixed order, setting
 * nullability, string MaxLength and default values as it goes. It then makes one string column the
 * primary key and returns the table. The class holds no state, so each call returns a new,
 * independent table, and the methods can run in any order or repeatedly. Several tables carry
 * string columns named after another table's key column, but no DataRelation or
 * ForeignKeyConstraint is created, so the returned tables never check those links.
 */
using System;


using System.Data ;
using Microsoft.CSharp ;


namespace Loan.DS
{
    /// <summary>
    /// Has no fields, constructor logic or static members, and every method builds and returns a
    /// local DataTable. A single Schema instance can therefore be shared and called any number of
    /// times without one returned table affecting another.
    /// </summary>
    public class Schema
    {
        
        #region PaySalDmdMast

        /// <summary>
        /// Returns a new, empty PaySalDmdMast table keyed on PaySalDmdMastID. Every string column
        /// here has a MaxLength, so over-long values are rejected when they are assigned to a row.
        /// A row from NewRow gets 0 or an empty string in each defaulted column. PaySalDmdMastID,
        /// LocID, EDt, PhID and MID have no default and are not nullable, so the caller must fill
        /// them before Rows.Add.
        /// </summary>
        public DataTable paySalDmdMast()
        {
            // The DataTable constructor sets TableName, which is the name a DataSet uses to find
            // this table once the caller adds it to one.
            DataTable paySalDmdMast = new DataTable("PaySalDmdMast");
            DataColumn paySalDmdMastID = new DataColumn("PaySalDmdMastID");
            // Type.GetType with a bare name such as System.String resolves because the type lives
            // in the core library. A type from another assembly would need an assembly-qualified
            // name, or GetType returns null.
            paySalDmdMastID.DataType = System.Type.GetType("System.String");
            paySalDmdMastID.AllowDBNull = false;
            // With MaxLength 40, assigning a 41-character string to this column throws
            // ArgumentException at the moment of assignment, while a 40-character string is stored
            // unchanged.
            paySalDmdMastID.MaxLength = 40;
            paySalDmdMast.Columns.Add(paySalDmdMastID);
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            // DefaultValue is assigned after DataType, so the setter converts the boxed int 0 to
            // Int16. Rows from NewRow then start with 0 instead of DBNull, and the
            // AllowDBNull=false check does not fail for callers that never touch R.
            R.AllowDBNull = false;
            R.DefaultValue = 0; 
            paySalDmdMast.Columns.Add(R);
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0; 
            paySalDmdMast.Columns.Add(T);
            DataColumn SlNo = new DataColumn("SlNo");
            // SlNo is Int32 while R and T are Int16. A value such as 40000 fits SlNo but exceeds
            // Int16's maximum of 32767, so storing it in R or T fails the row setter's conversion
            // and throws.
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0; 
            paySalDmdMast.Columns.Add(SlNo);
            DataColumn LocID = new DataColumn("LocID");
            LocID.DataType = System.Type.GetType("System.String");
            LocID.AllowDBNull = false;
            LocID.MaxLength = 40;
            paySalDmdMast.Columns.Add(LocID);
            // EDt is a non-null DateTime with no DefaultValue. NewRow leaves it DBNull, so adding
            // the row without assigning a date raises NoNullAllowedException while constraints are
            // enforced.
            DataColumn EDt = new DataColumn("EDt");
            EDt.DataType = System.Type.GetType("System.DateTime");
            EDt.AllowDBNull = false;
            paySalDmdMast.Columns.Add(EDt);
            DataColumn PhID = new DataColumn("PhID");
            PhID.DataType = System.Type.GetType("System.String");
            PhID.AllowDBNull = false;
            PhID.MaxLength = 40;
            paySalDmdMast.Columns.Add(PhID);
            DataColumn MID = new DataColumn("MID");
            MID.DataType = System.Type.GetType("System.String");
            MID.AllowDBNull = false;
            MID.MaxLength = 40;
            paySalDmdMast.Columns.Add(MID);
            DataColumn OID = new DataColumn("OID");
            // OID, UCID, AID, SecID and PayOrgMastId accept DBNull and have no default. Readers
            // must test IsNull before casting these values, because casting DBNull.Value to string
            // throws InvalidCastException.
            OID.DataType = System.Type.GetType("System.String");
            OID.AllowDBNull = true;
            OID.MaxLength = 40;
            paySalDmdMast.Columns.Add(OID);
            DataColumn UN = new DataColumn("UN");
            // UN, UC and AP are non-null but default to an empty string and are capped at 20
            // characters. An unset column therefore stores an empty string, and a 21-character
            // value is rejected on assignment.
            UN.DataType = System.Type.GetType("System.String");
            UN.AllowDBNull = false;
            UN.MaxLength = 20;
            UN.DefaultValue = String.Empty; 
            paySalDmdMast.Columns.Add(UN);
            DataColumn UCID = new DataColumn("UCID");
            UCID.DataType = System.Type.GetType("System.String");
            UCID.AllowDBNull = true;
            UCID.MaxLength = 40;
            paySalDmdMast.Columns.Add(UCID);
            DataColumn UC = new DataColumn("UC");
            UC.DataType = System.Type.GetType("System.String");
            UC.AllowDBNull = false;
            UC.MaxLength = 20;
            UC.DefaultValue = String.Empty; 
            paySalDmdMast.Columns.Add(UC);
            DataColumn AID = new DataColumn("AID");
            AID.DataType = System.Type.GetType("System.String");
            AID.AllowDBNull = true;
            AID.MaxLength = 40;
            paySalDmdMast.Columns.Add(AID);
            DataColumn AP = new DataColumn("AP");
            AP.DataType = System.Type.GetType("System.String");
            AP.AllowDBNull = false;
            AP.MaxLength = 20;
            AP.DefaultValue = String.Empty; 
            paySalDmdMast.Columns.Add(AP);
            DataColumn SecID = new DataColumn("SecID");
            SecID.DataType = System.Type.GetType("System.String");
            SecID.AllowDBNull = true;
            SecID.MaxLength = 40;
            paySalDmdMast.Columns.Add(SecID);
            DataColumn TNo = new DataColumn("TNo");
            // TNo has a 30-character cap, narrower than the 40 used by the ID columns. Its
            // empty-string default satisfies AllowDBNull=false on rows that never set it.
            TNo.DataType = System.Type.GetType("System.String");
            TNo.AllowDBNull = false;
            TNo.MaxLength = 30;
            TNo.DefaultValue = String.Empty; 
            paySalDmdMast.Columns.Add(TNo);
            DataColumn PayOrgMastId = new DataColumn("PayOrgMastId");
            // PayOrgMastId holds a string of the same type as the PayOrgMastID key built by
            // payOrgMast. It is nullable and no relation is declared, so a value that matches no
            // PayOrgMast row is not rejected by this table.
            PayOrgMastId.DataType = System.Type.GetType("System.String");
            PayOrgMastId.AllowDBNull = true;
            PayOrgMastId.MaxLength = 40;
            paySalDmdMast.Columns.Add(PayOrgMastId);
            DataColumn Name = new DataColumn("Name");
            Name.DataType = System.Type.GetType("System.String");
            Name.AllowDBNull = false;
            Name.MaxLength = 40;
            Name.DefaultValue = String.Empty; 
            paySalDmdMast.Columns.Add(Name);
            DataColumn PMFieldType = new DataColumn("PMFieldType");
            // PMFieldType is Int16 with default 0, so a row that never sets it reads back 0 rather
            // than DBNull. A stored 0 and an unset value cannot be told apart afterwards.
            PMFieldType.DataType = System.Type.GetType("System.Int16");
            PMFieldType.AllowDBNull = false;
            PMFieldType.DefaultValue = 0; 
            paySalDmdMast.Columns.Add(PMFieldType);
            DataColumn PMFieldName = new DataColumn("PMFieldName");
            PMFieldName.DataType = System.Type.GetType("System.String");
            PMFieldName.AllowDBNull = false;
            PMFieldName.MaxLength = 40;
            PMFieldName.DefaultValue = String.Empty; 
            paySalDmdMast.Columns.Add(PMFieldName);
            // Assigning PrimaryKey adds a unique constraint on PaySalDmdMastID and forces that
            // column's AllowDBNull to false. Rows.Find can then look rows up by ID, and adding a
            // second row with an equal ID throws ConstraintException. A standalone table compares
            // case-insensitively by default, so IDs that differ only in letter case also collide.
            DataColumn[] paySalDmdMastPrimaryKey = new DataColumn[1];
            // The key column is fetched by its column name, not through the local variable. The
            // string must match a column added above, because the collection's string indexer
            // returns null for a name it cannot find.
            paySalDmdMastPrimaryKey[0] = paySalDmdMast.Columns["PaySalDmdMastID"];
            paySalDmdMast.PrimaryKey = paySalDmdMastPrimaryKey;
            // The table is returned with no rows and outside any DataSet, and ownership passes to
            // the caller. Calling the method again builds a separate table rather than returning
            // this one.
            return paySalDmdMast;
        }
        #endregion PaySalDmdMast


        #region PaySalDmdDet

        /// <summary>
        /// Builds the PaySalDmdDet table keyed on PaySalDmdDetID. Unlike paySalDmdMast, no string
        /// column here sets a MaxLength, so strings of any length are accepted. PaySalDmdDetID,
        /// LocID, PhID, PaySalDmdMastId and the EDt date are non-null with no default, so the
        /// caller must assign them before each row is added.
        /// </summary>
        public DataTable paySalDmdDet()
        {
            DataTable paySalDmdDet = new DataTable("PaySalDmdDet");
            DataColumn paySalDmdDetID = new DataColumn("PaySalDmdDetID");
            paySalDmdDetID.DataType = System.Type.GetType("System.String");
            paySalDmdDetID.AllowDBNull = false;
            // No MaxLength is set, so the column keeps the DataColumn default of -1 and accepts a
            // key string of any length.
            paySalDmdDet.Columns.Add(paySalDmdDetID);
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0; 
            paySalDmdDet.Columns.Add(R);
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0; 
            paySalDmdDet.Columns.Add(T);
            DataColumn SlNo = new DataColumn("SlNo");
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0; 
            paySalDmdDet.Columns.Add(SlNo);
            DataColumn LocID = new DataColumn("LocID");
            LocID.DataType = System.Type.GetType("System.String");
            LocID.AllowDBNull = false;
            paySalDmdDet.Columns.Add(LocID);
            DataColumn EDt = new DataColumn("EDt");
            EDt.DataType = System.Type.GetType("System.DateTime");
            EDt.AllowDBNull = false;
            paySalDmdDet.Columns.Add(EDt);
            DataColumn PhID = new DataColumn("PhID");
            PhID.DataType = System.Type.GetType("System.String");
            PhID.AllowDBNull = false;
            paySalDmdDet.Columns.Add(PhID);
            DataColumn TNo = new DataColumn("TNo");
            TNo.DataType = System.Type.GetType("System.String");
            TNo.AllowDBNull = false;
            TNo.DefaultValue = String.Empty; 
            paySalDmdDet.Columns.Add(TNo);
            // PaySalDmdMastId is non-null here, so every row must name a value. Its spelling
            // differs in case from PaySalDmdMast's PaySalDmdMastID column and no relation ties the
            // two, so matching rows across the tables is left entirely to the caller.
            DataColumn PaySalDmdMastId = new DataColumn("PaySalDmdMastId");
            PaySalDmdMastId.DataType = System.Type.GetType("System.String");
            PaySalDmdMastId.AllowDBNull = false;
            paySalDmdDet.Columns.Add(PaySalDmdMastId);
            DataColumn PaySalDmdColId = new DataColumn("PaySalDmdColId");
            PaySalDmdColId.DataType = System.Type.GetType("System.String");
            PaySalDmdColId.AllowDBNull = true;
            paySalDmdDet.Columns.Add(PaySalDmdColId);
            DataColumn AcmastId = new DataColumn("AcmastId");
            // AcmastId is nullable with no default, so a row may leave it DBNull. Code reading it
            // must check IsNull first.
            AcmastId.DataType = System.Type.GetType("System.String");
            AcmastId.AllowDBNull = true;
            paySalDmdDet.Columns.Add(AcmastId);
            DataColumn AmountType = new DataColumn("AmountType");
            AmountType.DataType = System.Type.GetType("System.Int16");
            AmountType.AllowDBNull = false;
            AmountType.DefaultValue = 0; 
            paySalDmdDet.Columns.Add(AmountType);
            DataColumn Amount = new DataColumn("Amount");
            // The DefaultValue setter converts the boxed int 0 to decimal 0. The column applies no
            // scale or rounding, so an amount such as 1234.565 keeps all three decimals unless the
            // caller rounds it before storing.
            Amount.DataType = System.Type.GetType("System.Decimal");
            Amount.AllowDBNull = false;
            Amount.DefaultValue = 0; 
            paySalDmdDet.Columns.Add(Amount);
            DataColumn RcptAdjOrder = new DataColumn("RcptAdjOrder");
            // RcptAdjOrder and PrintOrder are Int16 columns that both default to 0. Rows that
            // never set them share the value 0, so a sort on either column alone cannot
            // distinguish those rows.
            RcptAdjOrder.DataType = System.Type.GetType("System.Int16");
            RcptAdjOrder.AllowDBNull = false;
            RcptAdjOrder.DefaultValue = 0; 
            paySalDmdDet.Columns.Add(RcptAdjOrder);
            DataColumn PrintOrder = new DataColumn("PrintOrder");
            PrintOrder.DataType = System.Type.GetType("System.Int16");
            PrintOrder.AllowDBNull = false;
            PrintOrder.DefaultValue = 0; 
            paySalDmdDet.Columns.Add(PrintOrder);
            DataColumn DmdElementCode = new DataColumn("DmdElementCode");
            // DmdElementCode is non-null with an empty-string default and no length cap. An unset
            // row therefore reads as an empty string, never as DBNull.
            DmdElementCode.DataType = System.Type.GetType("System.String");
            DmdElementCode.AllowDBNull = false;
            DmdElementCode.DefaultValue = String.Empty; 
            paySalDmdDet.Columns.Add(DmdElementCode);
            // Only PaySalDmdDetID forms the key. Several detail rows may carry the same
            // PaySalDmdMastId, and nothing here limits how many rows share one.
            DataColumn[] paySalDmdDetPrimaryKey = new DataColumn[1];
            paySalDmdDetPrimaryKey[0] = paySalDmdDet.Columns["PaySalDmdDetID"];
            paySalDmdDet.PrimaryKey = paySalDmdDetPrimaryKey;
            return paySalDmdDet;
        }
        #endregion PaySalDmdDet


        #region AcIntDet

        /// <summary>
        /// Builds AcIntDet keyed on AcIntDetId. Here the shared-looking columns are spelled Edt,
        /// LocId, PhId and Tno rather than the EDt, LocID, PhID and TNo of some other tables.
        /// Column lookups by name fall back to a case-insensitive match, so Columns["EDt"] still
        /// finds Edt here, but an ordinal string comparison of ColumnName would not.
        /// </summary>
        public DataTable acIntDet()
        {
            DataTable acIntDet = new DataTable("AcIntDet");
            DataColumn AcIntDetId = new DataColumn("AcIntDetId");
            AcIntDetId.DataType = System.Type.GetType("System.String");
            AcIntDetId.AllowDBNull = false;
            acIntDet.Columns.Add(AcIntDetId);
            DataColumn AcmastId = new DataColumn("AcmastId");
            AcmastId.DataType = System.Type.GetType("System.String");
            AcmastId.AllowDBNull = true;
            acIntDet.Columns.Add(AcmastId);
            DataColumn Dt = new DataColumn("Dt");
            // Dt is a nullable DateTime while Edt further down is not. A row may omit Dt but must
            // carry an Edt before it is added.
            Dt.DataType = System.Type.GetType("System.DateTime");
            Dt.AllowDBNull = true;
            acIntDet.Columns.Add(Dt);
            DataColumn IntSlabItemID = new DataColumn("IntSlabItemID");
            IntSlabItemID.DataType = System.Type.GetType("System.String");
            IntSlabItemID.AllowDBNull = true;
            acIntDet.Columns.Add(IntSlabItemID);
            DataColumn IntRate = new DataColumn("IntRate");
            // IntRate defaults to 0, so a row created with NewRow and never given a rate carries 0
            // rather than DBNull. A zero rate and a missing rate look the same to readers.
            IntRate.DataType = System.Type.GetType("System.Decimal");
            IntRate.AllowDBNull = false;
            IntRate.DefaultValue = 0; 
            acIntDet.Columns.Add(IntRate);
            DataColumn Remark = new DataColumn("Remark");
            Remark.DataType = System.Type.GetType("System.String");
            Remark.AllowDBNull = false;
            Remark.DefaultValue = String.Empty; 
            acIntDet.Columns.Add(Remark);
            DataColumn Pt = new DataColumn("Pt");
            // Pt, R and T are Int16 with default 0, so each holds values from -32768 to 32767. A
            // larger value fails conversion when stored.
            Pt.DataType = System.Type.GetType("System.Int16");
            Pt.AllowDBNull = false;
            Pt.DefaultValue = 0; 
            acIntDet.Columns.Add(Pt);
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0; 
            acIntDet.Columns.Add(R);
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0; 
            acIntDet.Columns.Add(T);
            DataColumn SlNo = new DataColumn("SlNo");
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0; 
            acIntDet.Columns.Add(SlNo);
            DataColumn Edt = new DataColumn("Edt");
            // Edt is non-null with no DefaultValue, so NewRow leaves it DBNull. It must be
            // assigned before the row is added, or NoNullAllowedException is raised.
            Edt.DataType = System.Type.GetType("System.DateTime");
            Edt.AllowDBNull = false;
            acIntDet.Columns.Add(Edt);
            DataColumn LocId = new DataColumn("LocId");
            LocId.DataType = System.Type.GetType("System.String");
            LocId.AllowDBNull = false;
            acIntDet.Columns.Add(LocId);
            DataColumn PhId = new DataColumn("PhId");
            PhId.DataType = System.Type.GetType("System.String");
            PhId.AllowDBNull = false;
            acIntDet.Columns.Add(PhId);
            DataColumn Tno = new DataColumn("Tno");
            Tno.DataType = System.Type.GetType("System.String");
            Tno.AllowDBNull = false;
            // Tno defaults to an empty string and has no length cap in this table, unlike the
            // 30-character Tno columns in loan and pledgeGold.
            Tno.DefaultValue = String.Empty; 
            acIntDet.Columns.Add(Tno);
            // The key is the AcIntDetId column alone. Several rows may share an AcmastId or a Dt,
            // and only a repeated AcIntDetId is rejected.
            DataColumn[] acIntDetPrimaryKey = new DataColumn[1];
            acIntDetPrimaryKey[0] = acIntDet.Columns["AcIntDetId"];
            acIntDet.PrimaryKey = acIntDetPrimaryKey;
            return acIntDet;
        }
        #endregion AcIntDet

        #region Loan
        /// <summary>
        /// Builds the Loan table, the widest in the class, keyed on LoanId. String caps range from
        /// 5 characters on NpaLnCode to 250 on DiscrReason, and every Int16 and Decimal column
        /// defaults to 0. The non-null columns with no default are LoanId, LocId, EDT and PhId, so
        /// these four must be set on each row before it is added.
        /// </summary>
        public DataTable loan()
        {
            DataTable loan = new DataTable("Loan");
            DataColumn LoanId = new DataColumn("LoanId");
            LoanId.DataType = System.Type.GetType("System.String");
            LoanId.AllowDBNull = false;
            // LoanId is capped at 40 characters. Because it becomes the primary key below, it is
            // also unique and non-null.
            LoanId.MaxLength = 40;
            loan.Columns.Add(LoanId);
            DataColumn AcmastId = new DataColumn("AcmastId");
            // AcmastId is nullable even though it carries a 40-character cap. A row may leave it
            // DBNull, but any string stored must fit in 40 characters.
            AcmastId.DataType = System.Type.GetType("System.String");
            AcmastId.AllowDBNull = true;
            AcmastId.MaxLength = 40;
            loan.Columns.Add(AcmastId);
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0; 
            loan.Columns.Add(R);
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0; 
            loan.Columns.Add(T);
            DataColumn BID = new DataColumn("BID");
            // BID accepts DBNull with no default. This table has BID where several other tables
            // have no such column, so code copying common columns between tables must allow for
            // it.
            BID.DataType = System.Type.GetType("System.String");
            BID.AllowDBNull = true;
            BID.MaxLength = 40;
            loan.Columns.Add(BID);
            DataColumn SlNo = new DataColumn("SlNo");
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0; 
            loan.Columns.Add(SlNo);
            DataColumn LocId = new DataColumn("LocId");
            LocId.DataType = System.Type.GetType("System.String");
            LocId.AllowDBNull = false;
            LocId.MaxLength = 40;
            loan.Columns.Add(LocId);
            DataColumn EDT = new DataColumn("EDT");
            EDT.DataType = System.Type.GetType("System.DateTime");
            EDT.AllowDBNull = false;
            loan.Columns.Add(EDT);
            DataColumn PhId = new DataColumn("PhId");
            PhId.DataType = System.Type.GetType("System.String");
            PhId.AllowDBNull = false;
            PhId.MaxLength = 40;
            loan.Columns.Add(PhId);
            DataColumn LnTermType = new DataColumn("LnTermType");
            // LnTermType and the other Int16 type-style columns here are plain numbers. The schema
            // adds no check of their values, so any Int16 is stored.
            LnTermType.DataType = System.Type.GetType("System.Int16");
            LnTermType.AllowDBNull = false;
            LnTermType.DefaultValue = 0; 
            loan.Columns.Add(LnTermType);
            DataColumn SancDt = new DataColumn("SancDt");
            // SancDt is a nullable date, so an unsanctioned or not-yet-filled row can hold DBNull
            // here while still satisfying every constraint.
            SancDt.DataType = System.Type.GetType("System.DateTime");
            SancDt.AllowDBNull = true;
            loan.Columns.Add(SancDt);
            DataColumn IsAgriCulture = new DataColumn("IsAgriCulture");
            // IsAgriCulture, like the other Is columns in this table, is Int16 rather than
            // Boolean. It can hold any value from -32768 to 32767, and the column does not
            // restrict it to 0 and 1.
            IsAgriCulture.DataType = System.Type.GetType("System.Int16");
            IsAgriCulture.AllowDBNull = false;
            IsAgriCulture.DefaultValue = 0; 
            loan.Columns.Add(IsAgriCulture);
            DataColumn LnPurpId = new DataColumn("LnPurpId");
            LnPurpId.DataType = System.Type.GetType("System.String");
            LnPurpId.AllowDBNull = true;
            LnPurpId.MaxLength = 40;
            loan.Columns.Add(LnPurpId);
            DataColumn LnPurpDesc = new DataColumn("LnPurpDesc");
            // LnPurpDesc is non-null with an empty-string default and a 50-character cap. A
            // 51-character description is rejected on assignment, while leaving it unset stores an
            // empty string.
            LnPurpDesc.DataType = System.Type.GetType("System.String");
            LnPurpDesc.AllowDBNull = false;
            LnPurpDesc.MaxLength = 50;
            LnPurpDesc.DefaultValue = String.Empty; 
            loan.Columns.Add(LnPurpDesc);
            DataColumn LnPriorityType = new DataColumn("LnPriorityType");
            LnPriorityType.DataType = System.Type.GetType("System.Int16");
            LnPriorityType.AllowDBNull = false;
            LnPriorityType.DefaultValue = 0; 
            loan.Columns.Add(LnPriorityType);
            DataColumn IntToPr = new DataColumn("IntToPr");
            // IntToPr and IntTrPrdType are independent Int16 columns with default 0. No Expression
            // or constraint links them to each other or to the date columns.
            IntToPr.DataType = System.Type.GetType("System.Int16");
            IntToPr.AllowDBNull = false;
            IntToPr.DefaultValue = 0; 
            loan.Columns.Add(IntToPr);
            DataColumn IntTrPrdType = new DataColumn("IntTrPrdType");
            IntTrPrdType.DataType = System.Type.GetType("System.Int16");
            IntTrPrdType.AllowDBNull = false;
            IntTrPrdType.DefaultValue = 0; 
            loan.Columns.Add(IntTrPrdType);
            DataColumn IntwlPrd = new DataColumn("IntwlPrd");
            // IntwlPrd and IntwlPrdtype are stored as two separate Int16 columns with no link
            // between them in the schema. Both default to 0, so a row that sets only one leaves
            // the other at 0.
            IntwlPrd.DataType = System.Type.GetType("System.Int16");
            IntwlPrd.AllowDBNull = false;
            IntwlPrd.DefaultValue = 0; 
            loan.Columns.Add(IntwlPrd);
            DataColumn IntwlPrdtype = new DataColumn("IntwlPrdtype");
            IntwlPrdtype.DataType = System.Type.GetType("System.Int16");
            IntwlPrdtype.AllowDBNull = false;
            IntwlPrdtype.DefaultValue = 0; 
            loan.Columns.Add(IntwlPrdtype);
            DataColumn IntToPrStartDt = new DataColumn("IntToPrStartDt");
            // IntToPrStartDt and Dt accept DBNull with no default, so both read as DBNull on a new
            // row until the caller stores a date.
            IntToPrStartDt.DataType = System.Type.GetType("System.DateTime");
            IntToPrStartDt.AllowDBNull = true;
            loan.Columns.Add(IntToPrStartDt);
            DataColumn Dt = new DataColumn("Dt");
            Dt.DataType = System.Type.GetType("System.DateTime");
            Dt.AllowDBNull = true;
            loan.Columns.Add(Dt);
            DataColumn IntRate = new DataColumn("IntRate");
            // IntRate, PintRate, AcHdIntRate, DiscriIntRate and RIntRate are five separate Decimal
            // columns, each defaulting to 0. The table keeps no rule between them.
            IntRate.DataType = System.Type.GetType("System.Decimal");
            IntRate.AllowDBNull = false;
            IntRate.DefaultValue = 0; 
            loan.Columns.Add(IntRate);
            DataColumn PintRate = new DataColumn("PintRate");
            PintRate.DataType = System.Type.GetType("System.Decimal");
            PintRate.AllowDBNull = false;
            PintRate.DefaultValue = 0; 
            loan.Columns.Add(PintRate);
            DataColumn SancAmt = new DataColumn("SancAmt");
            // SancAmt and TotSancAmt are separate stored columns. No Expression is set, so the
            // table never computes TotSancAmt from SancAmt and the caller must write both.
            SancAmt.DataType = System.Type.GetType("System.Decimal");
            SancAmt.AllowDBNull = false;
            SancAmt.DefaultValue = 0; 
            loan.Columns.Add(SancAmt);
            DataColumn IsMultiRepay = new DataColumn("IsMultiRepay");
            IsMultiRepay.DataType = System.Type.GetType("System.Int16");
            IsMultiRepay.AllowDBNull = false;
            IsMultiRepay.DefaultValue = 0; 
            loan.Columns.Add(IsMultiRepay);
            DataColumn IntType = new DataColumn("IntType");
            IntType.DataType = System.Type.GetType("System.Int16");
            IntType.AllowDBNull = false;
            IntType.DefaultValue = 0; 
            loan.Columns.Add(IntType);
            DataColumn BmrNo = new DataColumn("BmrNo");
            // BmrNo is capped at 20 characters with an empty-string default, while its companion
            // date BmrDt is nullable. An unset pair therefore reads as an empty string and DBNull.
            BmrNo.DataType = System.Type.GetType("System.String");
            BmrNo.AllowDBNull = false;
            BmrNo.MaxLength = 20;
            BmrNo.DefaultValue = String.Empty; 
            loan.Columns.Add(BmrNo);
            DataColumn BmrDt = new DataColumn("BmrDt");
            BmrDt.DataType = System.Type.GetType("System.DateTime");
            BmrDt.AllowDBNull = true;
            loan.Columns.Add(BmrDt);
            DataColumn IsMultiDisp = new DataColumn("IsMultiDisp");
            IsMultiDisp.DataType = System.Type.GetType("System.Int16");
            IsMultiDisp.AllowDBNull = false;
            IsMultiDisp.DefaultValue = 0; 
            loan.Columns.Add(IsMultiDisp);
            DataColumn AcHdIntRate = new DataColumn("AcHdIntRate");
            AcHdIntRate.DataType = System.Type.GetType("System.Decimal");
            AcHdIntRate.AllowDBNull = false;
            AcHdIntRate.DefaultValue = 0; 
            loan.Columns.Add(AcHdIntRate);
            DataColumn DiscriIntRate = new DataColumn("DiscriIntRate");
            DiscriIntRate.DataType = System.Type.GetType("System.Decimal");
            DiscriIntRate.AllowDBNull = false;
            DiscriIntRate.DefaultValue = 0; 
            loan.Columns.Add(DiscriIntRate);
            DataColumn DiscrReason = new DataColumn("DiscrReason");
            // DiscrReason allows up to 250 characters, the widest cap in this table. A
            // 251-character reason throws on assignment.
            DiscrReason.DataType = System.Type.GetType("System.String");
            DiscrReason.AllowDBNull = false;
            DiscrReason.MaxLength = 250;
            DiscrReason.DefaultValue = String.Empty; 
            loan.Columns.Add(DiscrReason);
            DataColumn SecurityType = new DataColumn("SecurityType");
            SecurityType.DataType = System.Type.GetType("System.Int16");
            SecurityType.AllowDBNull = false;
            SecurityType.DefaultValue = 0; 
            loan.Columns.Add(SecurityType);
            DataColumn Tno = new DataColumn("Tno");
            Tno.DataType = System.Type.GetType("System.String");
            Tno.AllowDBNull = false;
            Tno.MaxLength = 30;
            Tno.DefaultValue = String.Empty; 
            loan.Columns.Add(Tno);
            DataColumn LoanType = new DataColumn("LoanType");
            // LoanType is an Int16 with default 0. The same column name and type also appear in
            // drawCCLDet.
            LoanType.DataType = System.Type.GetType("System.Int16");
            LoanType.AllowDBNull = false;
            LoanType.DefaultValue = 0; 
            loan.Columns.Add(LoanType);
            DataColumn TotBags = new DataColumn("TotBags");
            // TotBags is Int16, so its largest storable value is 32767. Storing 40000 makes the
            // row setter fail its conversion and throw.
            TotBags.DataType = System.Type.GetType("System.Int16");
            TotBags.AllowDBNull = false;
            TotBags.DefaultValue = 0; 
            loan.Columns.Add(TotBags);
            DataColumn DPNno = new DataColumn("DPNno");
            // DPNno is non-null with an empty-string default and a 40-character cap.
            DPNno.DataType = System.Type.GetType("System.String");
            DPNno.AllowDBNull = false;
            DPNno.MaxLength = 40;
            DPNno.DefaultValue = String.Empty; 
            loan.Columns.Add(DPNno);
            DataColumn IsJointAc = new DataColumn("IsJointAc");
            IsJointAc.DataType = System.Type.GetType("System.Int16");
            IsJointAc.AllowDBNull = false;
            IsJointAc.DefaultValue = 0; 
            loan.Columns.Add(IsJointAc);
            DataColumn LnSourceId = new DataColumn("LnSourceId");
            LnSourceId.DataType = System.Type.GetType("System.String");
            LnSourceId.AllowDBNull = true;
            LnSourceId.MaxLength = 40;
            loan.Columns.Add(LnSourceId);
            DataColumn NpaLnCode = new DataColumn("NpaLnCode");
            // NpaLnCode has the tightest cap here, 5 characters. For example, ABCDE is stored and
            // ABCDEF is rejected when assigned.
            NpaLnCode.DataType = System.Type.GetType("System.String");
            NpaLnCode.AllowDBNull = false;
            NpaLnCode.MaxLength = 5;
            NpaLnCode.DefaultValue = String.Empty; 
            loan.Columns.Add(NpaLnCode);
            DataColumn TotSecuAmt = new DataColumn("TotSecuAmt");
            // TotSecuAmt is a stored Decimal with default 0. No Expression sums security values
            // into it, so it holds only what the caller stores.
            TotSecuAmt.DataType = System.Type.GetType("System.Decimal");
            TotSecuAmt.AllowDBNull = false;
            TotSecuAmt.DefaultValue = 0; 
            loan.Columns.Add(TotSecuAmt);
            DataColumn RIntRate = new DataColumn("RIntRate");
            RIntRate.DataType = System.Type.GetType("System.Decimal");
            RIntRate.AllowDBNull = false;
            RIntRate.DefaultValue = 0; 
            loan.Columns.Add(RIntRate);
            DataColumn TotSancAmt = new DataColumn("TotSancAmt");
            TotSancAmt.DataType = System.Type.GetType("System.Decimal");
            TotSancAmt.AllowDBNull = false;
            TotSancAmt.DefaultValue = 0; 
            loan.Columns.Add(TotSancAmt);
            DataColumn NpaExAmt = new DataColumn("NpaExAmt");
            NpaExAmt.DataType = System.Type.GetType("System.Decimal");
            NpaExAmt.AllowDBNull = false;
            NpaExAmt.DefaultValue = 0; 
            loan.Columns.Add(NpaExAmt);
            DataColumn NpaExRisId = new DataColumn("NpaExRisId");
            // NpaExRisId accepts DBNull with a 40-character cap, so a row without one reads as
            // DBNull rather than an empty string.
            NpaExRisId.DataType = System.Type.GetType("System.String");
            NpaExRisId.AllowDBNull = true;
            NpaExRisId.MaxLength = 40;
            loan.Columns.Add(NpaExRisId);
            DataColumn PayDmdInt = new DataColumn("PayDmdInt");
            // PayDmdInt and PayDmdPR are independent Decimal columns defaulting to 0, so a row
            // that never sets them reads 0 for both.
            PayDmdInt.DataType = System.Type.GetType("System.Decimal");
            PayDmdInt.AllowDBNull = false;
            PayDmdInt.DefaultValue = 0; 
            loan.Columns.Add(PayDmdInt);
            DataColumn PayDmdPR = new DataColumn("PayDmdPR");
            PayDmdPR.DataType = System.Type.GetType("System.Decimal");
            PayDmdPR.AllowDBNull = false;
            PayDmdPR.DefaultValue = 0; 
            loan.Columns.Add(PayDmdPR);
            DataColumn AcopMode = new DataColumn("AcopMode");
            // AcopMode is the last column added, so it has the highest ordinal. Code that reads
            // columns by position depends on this Add order.
            AcopMode.DataType = System.Type.GetType("System.Int16");
            AcopMode.AllowDBNull = false;
            AcopMode.DefaultValue = 0; 
            loan.Columns.Add(AcopMode);
            // The key covers LoanId only. Several Loan rows may share an AcmastId, and the table
            // does not stop that.
            DataColumn[] loanPrimaryKey = new DataColumn[1];
            loanPrimaryKey[0] = loan.Columns["LoanId"];
            loan.PrimaryKey = loanPrimaryKey;
            return loan;
        }
        #endregion Loan


        #region DrawCCLMast

        /// <summary>
        /// Builds DrawCCLMast keyed on DrawCCLMastID. No string column here sets a MaxLength, so
        /// lengths are unchecked. DrawCCLMastID, LocID, EDt, PhID and MID are non-null with no
        /// default and must be assigned before Rows.Add.
        /// </summary>
        public DataTable drawCCLMast()
        {
            DataTable drawCCLMast = new DataTable("DrawCCLMast");
            DataColumn DrawCCLMastID = new DataColumn("DrawCCLMastID");
            DrawCCLMastID.DataType = System.Type.GetType("System.String");
            DrawCCLMastID.AllowDBNull = false;
            drawCCLMast.Columns.Add(DrawCCLMastID);
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0; 
            drawCCLMast.Columns.Add(R);
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0; 
            drawCCLMast.Columns.Add(T);
            DataColumn SlNo = new DataColumn("SlNo");
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0; 
            drawCCLMast.Columns.Add(SlNo);
            DataColumn LocID = new DataColumn("LocID");
            LocID.DataType = System.Type.GetType("System.String");
            LocID.AllowDBNull = false;
            drawCCLMast.Columns.Add(LocID);
            DataColumn EDt = new DataColumn("EDt");
            EDt.DataType = System.Type.GetType("System.DateTime");
            EDt.AllowDBNull = false;
            drawCCLMast.Columns.Add(EDt);
            DataColumn PhID = new DataColumn("PhID");
            PhID.DataType = System.Type.GetType("System.String");
            PhID.AllowDBNull = false;
            drawCCLMast.Columns.Add(PhID);
            DataColumn MID = new DataColumn("MID");
            MID.DataType = System.Type.GetType("System.String");
            MID.AllowDBNull = false;
            // MID is non-null with no default in this table, unlike pledgeVL where MID defaults to
            // an empty string. Rows here fail to add if MID is left unset.
            drawCCLMast.Columns.Add(MID);
            DataColumn UID = new DataColumn("UID");
            // This table has a UID column where paySalDmdMast and lnInsuMast have OID. Code that
            // copies the common columns between tables by name has to account for that difference.
            UID.DataType = System.Type.GetType("System.String");
            UID.AllowDBNull = true;
            drawCCLMast.Columns.Add(UID);
            DataColumn UN = new DataColumn("UN");
            UN.DataType = System.Type.GetType("System.String");
            UN.AllowDBNull = false;
            UN.DefaultValue = String.Empty; 
            drawCCLMast.Columns.Add(UN);
            DataColumn UCID = new DataColumn("UCID");
            UCID.DataType = System.Type.GetType("System.String");
            UCID.AllowDBNull = true;
            drawCCLMast.Columns.Add(UCID);
            DataColumn UC = new DataColumn("UC");
            UC.DataType = System.Type.GetType("System.String");
            UC.AllowDBNull = false;
            UC.DefaultValue = String.Empty; 
            drawCCLMast.Columns.Add(UC);
            DataColumn AID = new DataColumn("AID");
            AID.DataType = System.Type.GetType("System.String");
            AID.AllowDBNull = true;
            drawCCLMast.Columns.Add(AID);
            DataColumn AP = new DataColumn("AP");
            AP.DataType = System.Type.GetType("System.String");
            AP.AllowDBNull = false;
            AP.DefaultValue = String.Empty; 
            drawCCLMast.Columns.Add(AP);
            DataColumn SecID = new DataColumn("SecID");
            SecID.DataType = System.Type.GetType("System.String");
            SecID.AllowDBNull = true;
            drawCCLMast.Columns.Add(SecID);
            DataColumn TNo = new DataColumn("TNo");
            TNo.DataType = System.Type.GetType("System.String");
            TNo.AllowDBNull = false;
            TNo.DefaultValue = String.Empty; 
            drawCCLMast.Columns.Add(TNo);
            DataColumn AcmastId = new DataColumn("AcmastId");
            // AcmastId, Dt, FactAcmastId and AcHeadId all accept DBNull with no default. A freshly
            // created row leaves all four DBNull, and readers must check IsNull before casting.
            AcmastId.DataType = System.Type.GetType("System.String");
            AcmastId.AllowDBNull = true;
            drawCCLMast.Columns.Add(AcmastId);
            DataColumn Dt = new DataColumn("Dt");
            Dt.DataType = System.Type.GetType("System.DateTime");
            Dt.AllowDBNull = true;
            drawCCLMast.Columns.Add(Dt);
            DataColumn FactAcmastId = new DataColumn("FactAcmastId");
            FactAcmastId.DataType = System.Type.GetType("System.String");
            FactAcmastId.AllowDBNull = true;
            drawCCLMast.Columns.Add(FactAcmastId);
            DataColumn AcHeadId = new DataColumn("AcHeadId");
            AcHeadId.DataType = System.Type.GetType("System.String");
            AcHeadId.AllowDBNull = true;
            drawCCLMast.Columns.Add(AcHeadId);
            // DrawCCLMastID becomes the unique key. Because drawCCLDet has a column of exactly the
            // same name and type, a caller can relate the two in a DataSet, though nothing here
            // does so.
            DataColumn[] drawCCLMastPrimaryKey = new DataColumn[1];
            drawCCLMastPrimaryKey[0] = drawCCLMast.Columns["DrawCCLMastID"];
            drawCCLMast.PrimaryKey = drawCCLMastPrimaryKey;
            return drawCCLMast;
        }
        #endregion DrawCCLMast


        #region DrawCCLDet

        /// <summary>
        /// Builds DrawCCLDet keyed on DrawCCLDetID, with no string length caps. DrawCCLDetID,
        /// LocID, EDt and PhID are non-null with no default, while the ID columns that point
        /// elsewhere accept DBNull.
        /// </summary>
        public DataTable drawCCLDet()
        {
            DataTable drawCCLDet = new DataTable("DrawCCLDet");
            DataColumn DrawCCLDetID = new DataColumn("DrawCCLDetID");
            DrawCCLDetID.DataType = System.Type.GetType("System.String");
            DrawCCLDetID.AllowDBNull = false;
            drawCCLDet.Columns.Add(DrawCCLDetID);
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0; 
            drawCCLDet.Columns.Add(R);
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0; 
            drawCCLDet.Columns.Add(T);
            DataColumn SlNo = new DataColumn("SlNo");
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0; 
            drawCCLDet.Columns.Add(SlNo);
            DataColumn LocID = new DataColumn("LocID");
            LocID.DataType = System.Type.GetType("System.String");
            LocID.AllowDBNull = false;
            drawCCLDet.Columns.Add(LocID);
            DataColumn EDt = new DataColumn("EDt");
            EDt.DataType = System.Type.GetType("System.DateTime");
            EDt.AllowDBNull = false;
            drawCCLDet.Columns.Add(EDt);
            DataColumn PhID = new DataColumn("PhID");
            PhID.DataType = System.Type.GetType("System.String");
            PhID.AllowDBNull = false;
            drawCCLDet.Columns.Add(PhID);
            DataColumn TNo = new DataColumn("TNo");
            TNo.DataType = System.Type.GetType("System.String");
            TNo.AllowDBNull = false;
            TNo.DefaultValue = String.Empty; 
            drawCCLDet.Columns.Add(TNo);
            DataColumn AcmastId = new DataColumn("AcmastId");
            AcmastId.DataType = System.Type.GetType("System.String");
            AcmastId.AllowDBNull = true;
            drawCCLDet.Columns.Add(AcmastId);
            DataColumn FactAcmastId = new DataColumn("FactAcmastId");
            FactAcmastId.DataType = System.Type.GetType("System.String");
            FactAcmastId.AllowDBNull = true;
            drawCCLDet.Columns.Add(FactAcmastId);
            DataColumn DrawCCLMastID = new DataColumn("DrawCCLMastID");
            // DrawCCLMastID here is nullable and carries no constraint. A detail row can exist
            // with no value or with a value that matches no DrawCCLMast row.
            DrawCCLMastID.DataType = System.Type.GetType("System.String");
            DrawCCLMastID.AllowDBNull = true;
            drawCCLDet.Columns.Add(DrawCCLMastID);
            DataColumn Dt = new DataColumn("Dt");
            // Dt and EffectDt are both nullable dates. Either can be DBNull independently, and the
            // table does not compare them.
            Dt.DataType = System.Type.GetType("System.DateTime");
            Dt.AllowDBNull = true;
            drawCCLDet.Columns.Add(Dt);
            DataColumn EffectDt = new DataColumn("EffectDt");
            EffectDt.DataType = System.Type.GetType("System.DateTime");
            EffectDt.AllowDBNull = true;
            drawCCLDet.Columns.Add(EffectDt);
            DataColumn SecurityType = new DataColumn("SecurityType");
            SecurityType.DataType = System.Type.GetType("System.Int16");
            SecurityType.AllowDBNull = false;
            SecurityType.DefaultValue = 0; 
            drawCCLDet.Columns.Add(SecurityType);
            DataColumn Remark = new DataColumn("Remark");
            Remark.DataType = System.Type.GetType("System.String");
            Remark.AllowDBNull = false;
            Remark.DefaultValue = String.Empty; 
            drawCCLDet.Columns.Add(Remark);
            DataColumn Amount = new DataColumn("Amount");
            // Amount, DrawRate and DrawLimit are Decimal columns defaulting to 0. None has an
            // Expression, so each holds only what the caller stores.
            Amount.DataType = System.Type.GetType("System.Decimal");
            Amount.AllowDBNull = false;
            Amount.DefaultValue = 0; 
            drawCCLDet.Columns.Add(Amount);
            DataColumn DrawRate = new DataColumn("DrawRate");
            DrawRate.DataType = System.Type.GetType("System.Decimal");
            DrawRate.AllowDBNull = false;
            DrawRate.DefaultValue = 0; 
            drawCCLDet.Columns.Add(DrawRate);
            DataColumn DrawLimit = new DataColumn("DrawLimit");
            DrawLimit.DataType = System.Type.GetType("System.Decimal");
            DrawLimit.AllowDBNull = false;
            DrawLimit.DefaultValue = 0; 
            drawCCLDet.Columns.Add(DrawLimit);
            DataColumn LoanType = new DataColumn("LoanType");
            // LoanType repeats the Int16 column of the same name in the Loan table. The two are
            // not linked, so a copy here is not updated when the Loan row changes.
            LoanType.DataType = System.Type.GetType("System.Int16");
            LoanType.AllowDBNull = false;
            LoanType.DefaultValue = 0; 
            drawCCLDet.Columns.Add(LoanType);
            // Only DrawCCLDetID is unique. Any number of detail rows may carry the same
            // DrawCCLMastID or AcmastId.
            DataColumn[] drawCCLDetPrimaryKey = new DataColumn[1];
            drawCCLDetPrimaryKey[0] = drawCCLDet.Columns["DrawCCLDetID"];
            drawCCLDet.PrimaryKey = drawCCLDetPrimaryKey;
            return drawCCLDet;
        }
        #endregion DrawCCLDet


        #region LnInsuMast

        /// <summary>
        /// Builds LnInsuMast keyed on LnInsuMastID, with no string length caps. AcmastId and
        /// AcHeadId are non-null without defaults here, unlike in drawCCLMast, where both are
        /// nullable. Rows in this table must therefore carry both, along with LnInsuMastID, LocID,
        /// EDt, PhID and MID.
        /// </summary>
        public DataTable lnInsuMast()
        {
            DataTable lnInsuMast = new DataTable("LnInsuMast");
            DataColumn LnInsuMastID = new DataColumn("LnInsuMastID");
            LnInsuMastID.DataType = System.Type.GetType("System.String");
            LnInsuMastID.AllowDBNull = false;
            lnInsuMast.Columns.Add(LnInsuMastID);
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0; 
            lnInsuMast.Columns.Add(R);
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0; 
            lnInsuMast.Columns.Add(T);
            DataColumn SlNo = new DataColumn("SlNo");
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0; 
            lnInsuMast.Columns.Add(SlNo);
            DataColumn LocID = new DataColumn("LocID");
            LocID.DataType = System.Type.GetType("System.String");
            LocID.AllowDBNull = false;
            lnInsuMast.Columns.Add(LocID);
            DataColumn EDt = new DataColumn("EDt");
            EDt.DataType = System.Type.GetType("System.DateTime");
            EDt.AllowDBNull = false;
            lnInsuMast.Columns.Add(EDt);
            DataColumn PhID = new DataColumn("PhID");
            PhID.DataType = System.Type.GetType("System.String");
            PhID.AllowDBNull = false;
            lnInsuMast.Columns.Add(PhID);
            DataColumn MID = new DataColumn("MID");
            MID.DataType = System.Type.GetType("System.String");
            MID.AllowDBNull = false;
            lnInsuMast.Columns.Add(MID);
            DataColumn OID = new DataColumn("OID");
            // OID is nullable with no default and sits where drawCCLMast has UID, so the two
            // tables' common columns do not match name for name.
            OID.DataType = System.Type.GetType("System.String");
            OID.AllowDBNull = true;
            lnInsuMast.Columns.Add(OID);
            DataColumn UN = new DataColumn("UN");
            UN.DataType = System.Type.GetType("System.String");
            UN.AllowDBNull = false;
            UN.DefaultValue = String.Empty; 
            lnInsuMast.Columns.Add(UN);
            DataColumn UCID = new DataColumn("UCID");
            UCID.DataType = System.Type.GetType("System.String");
            UCID.AllowDBNull = true;
            lnInsuMast.Columns.Add(UCID);
            DataColumn UC = new DataColumn("UC");
            UC.DataType = System.Type.GetType("System.String");
            UC.AllowDBNull = false;
            UC.DefaultValue = String.Empty; 
            lnInsuMast.Columns.Add(UC);
            DataColumn AID = new DataColumn("AID");
            AID.DataType = System.Type.GetType("System.String");
            AID.AllowDBNull = true;
            lnInsuMast.Columns.Add(AID);
            DataColumn AP = new DataColumn("AP");
            AP.DataType = System.Type.GetType("System.String");
            AP.AllowDBNull = false;
            AP.DefaultValue = String.Empty; 
            lnInsuMast.Columns.Add(AP);
            DataColumn SecID = new DataColumn("SecID");
            SecID.DataType = System.Type.GetType("System.String");
            SecID.AllowDBNull = true;
            lnInsuMast.Columns.Add(SecID);
            DataColumn TNo = new DataColumn("TNo");
            TNo.DataType = System.Type.GetType("System.String");
            TNo.AllowDBNull = false;
            TNo.DefaultValue = String.Empty; 
            lnInsuMast.Columns.Add(TNo);
            DataColumn Dt = new DataColumn("Dt");
            Dt.DataType = System.Type.GetType("System.DateTime");
            Dt.AllowDBNull = true;
            lnInsuMast.Columns.Add(Dt);
            DataColumn AcmastId = new DataColumn("AcmastId");
            // AcmastId is required here. A row created with NewRow and added without setting it
            // raises NoNullAllowedException while constraints are enforced.
            AcmastId.DataType = System.Type.GetType("System.String");
            AcmastId.AllowDBNull = false;
            lnInsuMast.Columns.Add(AcmastId);
            DataColumn AcHeadId = new DataColumn("AcHeadId");
            AcHeadId.DataType = System.Type.GetType("System.String");
            AcHeadId.AllowDBNull = false;
            lnInsuMast.Columns.Add(AcHeadId);
            DataColumn FactAcmastId = new DataColumn("FactAcmastId");
            FactAcmastId.DataType = System.Type.GetType("System.String");
            FactAcmastId.AllowDBNull = true;
            lnInsuMast.Columns.Add(FactAcmastId);
            DataColumn PolicyNo = new DataColumn("PolicyNo");
            // PolicyNo is non-null but defaults to an empty string, so an unset policy number
            // reads as an empty string rather than DBNull.
            PolicyNo.DataType = System.Type.GetType("System.String");
            PolicyNo.AllowDBNull = false;
            PolicyNo.DefaultValue = String.Empty; 
            lnInsuMast.Columns.Add(PolicyNo);
            DataColumn InsValue = new DataColumn("InsValue");
            // InsValue and Amount are separate Decimal columns defaulting to 0. Neither is derived
            // from the other by the table.
            InsValue.DataType = System.Type.GetType("System.Decimal");
            InsValue.AllowDBNull = false;
            InsValue.DefaultValue = 0; 
            lnInsuMast.Columns.Add(InsValue);
            DataColumn Amount = new DataColumn("Amount");
            Amount.DataType = System.Type.GetType("System.Decimal");
            Amount.AllowDBNull = false;
            Amount.DefaultValue = 0; 
            lnInsuMast.Columns.Add(Amount);
            DataColumn MatDt = new DataColumn("MatDt");
            // MatDt is a nullable date, so a row without one holds DBNull and passes every
            // constraint.
            MatDt.DataType = System.Type.GetType("System.DateTime");
            MatDt.AllowDBNull = true;
            lnInsuMast.Columns.Add(MatDt);
            DataColumn RcptNo = new DataColumn("RcptNo");
            // An unset RcptNo reads as an empty string, but an unset RcptDate reads as DBNull. The
            // two therefore need different checks: a comparison with an empty string for the
            // number and IsNull for the date.
            RcptNo.DataType = System.Type.GetType("System.String");
            RcptNo.AllowDBNull = false;
            RcptNo.DefaultValue = String.Empty; 
            lnInsuMast.Columns.Add(RcptNo);
            DataColumn RcptDate = new DataColumn("RcptDate");
            RcptDate.DataType = System.Type.GetType("System.DateTime");
            RcptDate.AllowDBNull = true;
            lnInsuMast.Columns.Add(RcptDate);
            DataColumn Remark = new DataColumn("Remark");
            Remark.DataType = System.Type.GetType("System.String");
            Remark.AllowDBNull = false;
            Remark.DefaultValue = String.Empty; 
            lnInsuMast.Columns.Add(Remark);
            DataColumn ParentID = new DataColumn("ParentID");
            // ParentID is a nullable string of the same type as the key, but no self-relation is
            // declared. A ParentID that names no row in this table is accepted.
            ParentID.DataType = System.Type.GetType("System.String");
            ParentID.AllowDBNull = true;
            lnInsuMast.Columns.Add(ParentID);
            // LnInsuMastID is the only unique column. Rows that share a PolicyNo or AcmastId are
            // allowed.
            DataColumn[] lnInsuMastPrimaryKey = new DataColumn[1];
            lnInsuMastPrimaryKey[0] = lnInsuMast.Columns["LnInsuMastID"];
            lnInsuMast.PrimaryKey = lnInsuMastPrimaryKey;
            return lnInsuMast;
        }
        #endregion LnInsuMast


        #region PledgeGold

        /// <summary>
        /// Builds PledgeGold keyed on PledgeGoldId. String columns carry caps from 30 on Tno up to
        /// 1000 on GoldDescK. PledgeGoldId, AcmastId, LocId, EDT and PhId are non-null with no
        /// default and must be set before a row is added.
        /// </summary>
        public DataTable pledgeGold()
        {
            DataTable pledgeGold = new DataTable("PledgeGold");
            DataColumn PledgeGoldId = new DataColumn("PledgeGoldId");
            PledgeGoldId.DataType = System.Type.GetType("System.String");
            PledgeGoldId.AllowDBNull = false;
            PledgeGoldId.MaxLength = 40;
            pledgeGold.Columns.Add(PledgeGoldId);
            DataColumn AcmastId = new DataColumn("AcmastId");
            AcmastId.DataType = System.Type.GetType("System.String");
            // AcmastId is required in this table and capped at 40 characters, so a row needs a
            // value of at most 40 characters here.
            AcmastId.AllowDBNull = false;
            AcmastId.MaxLength = 40;
            pledgeGold.Columns.Add(AcmastId);
            DataColumn GoldDesc = new DataColumn("GoldDesc");
            GoldDesc.DataType = System.Type.GetType("System.String");
            GoldDesc.AllowDBNull = false;
            // GoldDesc allows up to 500 characters and defaults to an empty string. A
            // 501-character description throws on assignment.
            GoldDesc.MaxLength = 500;
            GoldDesc.DefaultValue = String.Empty; 
            pledgeGold.Columns.Add(GoldDesc);
            DataColumn GrossWt = new DataColumn("GrossWt");
            // GrossWt, NetWt, Rate and Amount are independent Decimal columns, each defaulting to
            // 0. No Expression or check ties them, so Amount holds whatever the caller stores.
            GrossWt.DataType = System.Type.GetType("System.Decimal");
            GrossWt.AllowDBNull = false;
            GrossWt.DefaultValue = 0; 
            pledgeGold.Columns.Add(GrossWt);
            DataColumn NetWt = new DataColumn("NetWt");
            NetWt.DataType = System.Type.GetType("System.Decimal");
            NetWt.AllowDBNull = false;
            NetWt.DefaultValue = 0; 
            pledgeGold.Columns.Add(NetWt);
            DataColumn Rate = new DataColumn("Rate");
            Rate.DataType = System.Type.GetType("System.Decimal");
            Rate.AllowDBNull = false;
            Rate.DefaultValue = 0; 
            pledgeGold.Columns.Add(Rate);
            DataColumn Amount = new DataColumn("Amount");
            Amount.DataType = System.Type.GetType("System.Decimal");
            Amount.AllowDBNull = false;
            Amount.DefaultValue = 0; 
            pledgeGold.Columns.Add(Amount);
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0; 
            pledgeGold.Columns.Add(R);
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0; 
            pledgeGold.Columns.Add(T);
            DataColumn BID = new DataColumn("BID");
            BID.DataType = System.Type.GetType("System.String");
            BID.AllowDBNull = true;
            BID.MaxLength = 40;
            pledgeGold.Columns.Add(BID);
            DataColumn SLNo = new DataColumn("SLNo");
            // The serial column is spelled SLNo here. Name lookups fall back to a case-insensitive
            // match, so Columns["SlNo"] still finds it, but an ordinal comparison of ColumnName
            // does not.
            SLNo.DataType = System.Type.GetType("System.Int32");
            SLNo.AllowDBNull = false;
            SLNo.DefaultValue = 0; 
            pledgeGold.Columns.Add(SLNo);
            DataColumn LocId = new DataColumn("LocId");
            LocId.DataType = System.Type.GetType("System.String");
            LocId.AllowDBNull = false;
            LocId.MaxLength = 40;
            pledgeGold.Columns.Add(LocId);
            DataColumn EDT = new DataColumn("EDT");
            EDT.DataType = System.Type.GetType("System.DateTime");
            EDT.AllowDBNull = false;
            pledgeGold.Columns.Add(EDT);
            DataColumn PhId = new DataColumn("PhId");
            PhId.DataType = System.Type.GetType("System.String");
            PhId.AllowDBNull = false;
            PhId.MaxLength = 40;
            pledgeGold.Columns.Add(PhId);
            DataColumn Tno = new DataColumn("Tno");
            Tno.DataType = System.Type.GetType("System.String");
            Tno.AllowDBNull = false;
            Tno.MaxLength = 30;
            Tno.DefaultValue = String.Empty; 
            pledgeGold.Columns.Add(Tno);
            DataColumn GoldDescK = new DataColumn("GoldDescK");
            GoldDescK.DataType = System.Type.GetType("System.String");
            GoldDescK.AllowDBNull = false;
            // GoldDescK allows up to 1000 characters, twice GoldDesc's 500. The two strings are
            // stored separately and are not kept in step.
            GoldDescK.MaxLength = 1000;
            GoldDescK.DefaultValue = String.Empty; 
            pledgeGold.Columns.Add(GoldDescK);
            DataColumn Remark = new DataColumn("Remark");
            Remark.DataType = System.Type.GetType("System.String");
            Remark.AllowDBNull = false;
            // Remark is capped at 250 characters here, wider than the 100 in pledgeVL and narrower
            // than the 500 in pledgeLand.
            Remark.MaxLength = 250;
            Remark.DefaultValue = String.Empty; 
            pledgeGold.Columns.Add(Remark);
            DataColumn PuritRate = new DataColumn("PuritRate");
            // PuritRate and PuritWt are further Decimal columns defaulting to 0. The table does
            // not compute either from the weight columns.
            PuritRate.DataType = System.Type.GetType("System.Decimal");
            PuritRate.AllowDBNull = false;
            PuritRate.DefaultValue = 0; 
            pledgeGold.Columns.Add(PuritRate);
            DataColumn PuritWt = new DataColumn("PuritWt");
            PuritWt.DataType = System.Type.GetType("System.Decimal");
            PuritWt.AllowDBNull = false;
            PuritWt.DefaultValue = 0; 
            pledgeGold.Columns.Add(PuritWt);
            DataColumn TotNos = new DataColumn("TotNos");
            // TotNos is Int32, so it can hold counts above 32767, unlike Int16 counters such as
            // TotBags in the Loan table.
            TotNos.DataType = System.Type.GetType("System.Int32");
            TotNos.AllowDBNull = false;
            TotNos.DefaultValue = 0; 
            pledgeGold.Columns.Add(TotNos);
            // PledgeGoldId becomes the unique key. lnVerifyDet carries a non-null PledgeGoldId
            // column of the same name, but no relation is declared.
            DataColumn[] pledgeGoldPrimaryKey = new DataColumn[1];
            pledgeGoldPrimaryKey[0] = pledgeGold.Columns["PledgeGoldId"];
            pledgeGold.PrimaryKey = pledgeGoldPrimaryKey;
            return pledgeGold;
        }
        #endregion PledgeGold


        #region pledgePL

        /// <summary>
        /// Builds the pledgepl table keyed on PledgePLID, with a 40-character cap on nearly every
        /// string column. PledgePLID, LocID, EDt, PhID, MID, AcmastId and PledgePLBaseId are
        /// non-null without defaults, so each row needs all of them before it is added.
        /// </summary>
        public DataTable pledgePL()
        {
            // TableName is set to lowercase pledgepl, unlike the PascalCase names of the other
            // tables. DataSet table lookups by name fall back to a case-insensitive match when no
            // other table differs only by case, but the TableName property keeps this exact
            // spelling.
            DataTable pledgePL = new DataTable("pledgepl");
            DataColumn PledgePLID = new DataColumn("PledgePLID");
            PledgePLID.DataType = System.Type.GetType("System.String");
            PledgePLID.AllowDBNull = false;
            PledgePLID.MaxLength = 40;
            pledgePL.Columns.Add(PledgePLID);
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0; 
            pledgePL.Columns.Add(R);
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0; 
            pledgePL.Columns.Add(T);
            DataColumn SlNo = new DataColumn("SlNo");
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0; 
            pledgePL.Columns.Add(SlNo);
            DataColumn LocID = new DataColumn("LocID");
            LocID.DataType = System.Type.GetType("System.String");
            LocID.AllowDBNull = false;
            LocID.MaxLength = 40;
            pledgePL.Columns.Add(LocID);
            DataColumn EDt = new DataColumn("EDt");
            EDt.DataType = System.Type.GetType("System.DateTime");
            EDt.AllowDBNull = false;
            pledgePL.Columns.Add(EDt);
            DataColumn PhID = new DataColumn("PhID");
            PhID.DataType = System.Type.GetType("System.String");
            PhID.AllowDBNull = false;
            PhID.MaxLength = 40;
            pledgePL.Columns.Add(PhID);
            DataColumn MID = new DataColumn("MID");
            MID.DataType = System.Type.GetType("System.String");
            MID.AllowDBNull = false;
            MID.MaxLength = 40;
            pledgePL.Columns.Add(MID);
            DataColumn UID = new DataColumn("UID");
            UID.DataType = System.Type.GetType("System.String");
            UID.AllowDBNull = true;
            UID.MaxLength = 40;
            pledgePL.Columns.Add(UID);
            DataColumn UN = new DataColumn("UN");
            UN.DataType = System.Type.GetType("System.String");
            UN.AllowDBNull = false;
            UN.MaxLength = 20;
            UN.DefaultValue = String.Empty; 
            pledgePL.Columns.Add(UN);
            DataColumn UCID = new DataColumn("UCID");
            UCID.DataType = System.Type.GetType("System.String");
            UCID.AllowDBNull = true;
            UCID.MaxLength = 40;
            pledgePL.Columns.Add(UCID);
            DataColumn UC = new DataColumn("UC");
            UC.DataType = System.Type.GetType("System.String");
            UC.AllowDBNull = false;
            UC.MaxLength = 20;
            UC.DefaultValue = String.Empty; 
            pledgePL.Columns.Add(UC);
            DataColumn AID = new DataColumn("AID");
            AID.DataType = System.Type.GetType("System.String");
            AID.AllowDBNull = true;
            AID.MaxLength = 40;
            pledgePL.Columns.Add(AID);
            DataColumn AP = new DataColumn("AP");
            AP.DataType = System.Type.GetType("System.String");
            AP.AllowDBNull = false;
            AP.MaxLength = 20;
            AP.DefaultValue = String.Empty; 
            pledgePL.Columns.Add(AP);
            DataColumn SecID = new DataColumn("SecID");
            SecID.DataType = System.Type.GetType("System.String");
            SecID.AllowDBNull = true;
            SecID.MaxLength = 40;
            pledgePL.Columns.Add(SecID);
            DataColumn TNo = new DataColumn("TNo");
            TNo.DataType = System.Type.GetType("System.String");
            TNo.AllowDBNull = false;
            TNo.MaxLength = 30;
            TNo.DefaultValue = String.Empty; 
            pledgePL.Columns.Add(TNo);
            DataColumn ParentId = new DataColumn("ParentId");
            // ParentId, BillMastid, BillDetId and StockBookId all accept DBNull, so a row can
            // leave every one of these references empty.
            ParentId.DataType = System.Type.GetType("System.String");
            ParentId.AllowDBNull = true;
            ParentId.MaxLength = 40;
            pledgePL.Columns.Add(ParentId);
            DataColumn BillMastid = new DataColumn("BillMastid");
            BillMastid.DataType = System.Type.GetType("System.String");
            BillMastid.AllowDBNull = true;
            BillMastid.MaxLength = 40;
            pledgePL.Columns.Add(BillMastid);
            DataColumn BillDetId = new DataColumn("BillDetId");
            BillDetId.DataType = System.Type.GetType("System.String");
            BillDetId.AllowDBNull = true;
            BillDetId.MaxLength = 40;
            pledgePL.Columns.Add(BillDetId);
            DataColumn StockBookId = new DataColumn("StockBookId");
            StockBookId.DataType = System.Type.GetType("System.String");
            StockBookId.AllowDBNull = true;
            StockBookId.MaxLength = 40;
            pledgePL.Columns.Add(StockBookId);
            DataColumn AcmastId = new DataColumn("AcmastId");
            AcmastId.DataType = System.Type.GetType("System.String");
            // AcmastId is required here, unlike in several other tables where the same column is
            // nullable.
            AcmastId.AllowDBNull = false;
            AcmastId.MaxLength = 40;
            pledgePL.Columns.Add(AcmastId);
            DataColumn ItMastId = new DataColumn("ItMastId");
            ItMastId.DataType = System.Type.GetType("System.String");
            ItMastId.AllowDBNull = true;
            ItMastId.MaxLength = 40;
            pledgePL.Columns.Add(ItMastId);
            DataColumn Dt = new DataColumn("Dt");
            Dt.DataType = System.Type.GetType("System.DateTime");
            Dt.AllowDBNull = true;
            pledgePL.Columns.Add(Dt);
            DataColumn TrackNo = new DataColumn("TrackNo");
            TrackNo.DataType = System.Type.GetType("System.String");
            TrackNo.AllowDBNull = false;
            // TrackNo allows 50 characters, ten more than the ID columns. It defaults to an empty
            // string.
            TrackNo.MaxLength = 50;
            TrackNo.DefaultValue = String.Empty; 
            pledgePL.Columns.Add(TrackNo);
            DataColumn VcTypeId = new DataColumn("VcTypeId");
            VcTypeId.DataType = System.Type.GetType("System.String");
            VcTypeId.AllowDBNull = true;
            VcTypeId.MaxLength = 40;
            pledgePL.Columns.Add(VcTypeId);
            DataColumn VcTypeSubId = new DataColumn("VcTypeSubId");
            VcTypeSubId.DataType = System.Type.GetType("System.String");
            VcTypeSubId.AllowDBNull = true;
            VcTypeSubId.MaxLength = 40;
            pledgePL.Columns.Add(VcTypeSubId);
            DataColumn PledgePLBaseId = new DataColumn("PledgePLBaseId");
            PledgePLBaseId.DataType = System.Type.GetType("System.String");
            // PledgePLBaseId is non-null with no default, so besides the key it is the other ID
            // every row must supply. pledgePlDet spells its matching column PledgePLbaseId.
            PledgePLBaseId.AllowDBNull = false;
            PledgePLBaseId.MaxLength = 40;
            pledgePL.Columns.Add(PledgePLBaseId);
            DataColumn RefType = new DataColumn("RefType");
            // RefType is an Int16 defaulting to 0. The schema places no restriction on which
            // values are stored.
            RefType.DataType = System.Type.GetType("System.Int16");
            RefType.AllowDBNull = false;
            RefType.DefaultValue = 0; 
            pledgePL.Columns.Add(RefType);
            DataColumn FactAcmastId = new DataColumn("FactAcmastId");
            FactAcmastId.DataType = System.Type.GetType("System.String");
            FactAcmastId.AllowDBNull = true;
            FactAcmastId.MaxLength = 40;
            pledgePL.Columns.Add(FactAcmastId);
            DataColumn GodownNo = new DataColumn("GodownNo");
            // GodownNo and YadastuNo are 40-character strings with empty defaults, so rows that
            // never set them read as empty strings.
            GodownNo.DataType = System.Type.GetType("System.String");
            GodownNo.AllowDBNull = false;
            GodownNo.MaxLength = 40;
            GodownNo.DefaultValue = String.Empty; 
            pledgePL.Columns.Add(GodownNo);
            DataColumn YadastuNo = new DataColumn("YadastuNo");
            YadastuNo.DataType = System.Type.GetType("System.String");
            YadastuNo.AllowDBNull = false;
            YadastuNo.MaxLength = 40;
            YadastuNo.DefaultValue = String.Empty; 
            pledgePL.Columns.Add(YadastuNo);
            DataColumn ConsABillMID = new DataColumn("ConsABillMID");
            ConsABillMID.DataType = System.Type.GetType("System.String");
            ConsABillMID.AllowDBNull = true;
            ConsABillMID.MaxLength = 40;
            pledgePL.Columns.Add(ConsABillMID);
            DataColumn Amount = new DataColumn("Amount");
            // Amount is the only Decimal column here and defaults to 0. No Expression sums detail
            // rows into it.
            Amount.DataType = System.Type.GetType("System.Decimal");
            Amount.AllowDBNull = false;
            Amount.DefaultValue = 0; 
            pledgePL.Columns.Add(Amount);
            // PledgePLID is the key. pledgePlDet's PledgePLId column differs only in case and is
            // not linked to it.
            DataColumn[] pledgePLPrimaryKey = new DataColumn[1];
            pledgePLPrimaryKey[0] = pledgePL.Columns["PledgePLID"];
            pledgePL.PrimaryKey = pledgePLPrimaryKey;
            return pledgePL;
        }
        #endregion pledgePL


        #region PledgeVL

        /// <summary>
        /// Builds PledgeVL keyed on PledgeVLId. Every string column except RcptNo has a cap. MID
        /// here defaults to an empty string, unlike most other tables, so the only required columns
        /// without defaults are PledgeVLId, AcmastId, LocId, EDT and PhId.
        /// </summary>
        public DataTable pledgeVL()
        {
            DataTable pledgeVL = new DataTable("PledgeVL");
            DataColumn PledgeVLId = new DataColumn("PledgeVLId");
            PledgeVLId.DataType = System.Type.GetType("System.String");
            PledgeVLId.AllowDBNull = false;
            PledgeVLId.MaxLength = 40;
            pledgeVL.Columns.Add(PledgeVLId);
            DataColumn AcmastId = new DataColumn("AcmastId");
            AcmastId.DataType = System.Type.GetType("System.String");
            AcmastId.AllowDBNull = false;
            AcmastId.MaxLength = 40;
            pledgeVL.Columns.Add(AcmastId);
            DataColumn VehicleNo = new DataColumn("VehicleNo");
            // VehicleNo, ChaseNo and EngineNo are 40-character strings defaulting to empty. The
            // table keeps no uniqueness on them, so two rows can share the same values.
            VehicleNo.DataType = System.Type.GetType("System.String");
            VehicleNo.AllowDBNull = false;
            VehicleNo.MaxLength = 40;
            VehicleNo.DefaultValue = String.Empty; 
            pledgeVL.Columns.Add(VehicleNo);
            DataColumn FaceValue = new DataColumn("FaceValue");
            // FaceValue is a Decimal defaulting to 0, independent of Amount and SalesTax further
            // down.
            FaceValue.DataType = System.Type.GetType("System.Decimal");
            FaceValue.AllowDBNull = false;
            FaceValue.DefaultValue = 0; 
            pledgeVL.Columns.Add(FaceValue);
            DataColumn ChaseNo = new DataColumn("ChaseNo");
            ChaseNo.DataType = System.Type.GetType("System.String");
            ChaseNo.AllowDBNull = false;
            ChaseNo.MaxLength = 40;
            ChaseNo.DefaultValue = String.Empty; 
            pledgeVL.Columns.Add(ChaseNo);
            DataColumn EngineNo = new DataColumn("EngineNo");
            EngineNo.DataType = System.Type.GetType("System.String");
            EngineNo.AllowDBNull = false;
            EngineNo.MaxLength = 40;
            EngineNo.DefaultValue = String.Empty; 
            pledgeVL.Columns.Add(EngineNo);
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0; 
            pledgeVL.Columns.Add(R);
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0; 
            pledgeVL.Columns.Add(T);
            DataColumn SLNo = new DataColumn("SLNo");
            SLNo.DataType = System.Type.GetType("System.Int32");
            SLNo.AllowDBNull = false;
            SLNo.DefaultValue = 0; 
            pledgeVL.Columns.Add(SLNo);
            DataColumn LocId = new DataColumn("LocId");
            LocId.DataType = System.Type.GetType("System.String");
            LocId.AllowDBNull = false;
            LocId.MaxLength = 40;
            pledgeVL.Columns.Add(LocId);
            DataColumn EDT = new DataColumn("EDT");
            EDT.DataType = System.Type.GetType("System.DateTime");
            EDT.AllowDBNull = false;
            pledgeVL.Columns.Add(EDT);
            DataColumn PhId = new DataColumn("PhId");
            PhId.DataType = System.Type.GetType("System.String");
            PhId.AllowDBNull = false;
            PhId.MaxLength = 40;
            pledgeVL.Columns.Add(PhId);
            DataColumn BillNo = new DataColumn("BillNo");
            // BillNo is non-null with an empty default, so a row without a bill reads as an empty
            // string.
            BillNo.DataType = System.Type.GetType("System.String");
            BillNo.AllowDBNull = false;
            BillNo.MaxLength = 40;
            BillNo.DefaultValue = String.Empty; 
            pledgeVL.Columns.Add(BillNo);
            DataColumn Amount = new DataColumn("Amount");
            // Amount and SalesTax are separate stored Decimals. Neither has an Expression, so any
            // total of the two must be worked out by the caller.
            Amount.DataType = System.Type.GetType("System.Decimal");
            Amount.AllowDBNull = false;
            Amount.DefaultValue = 0; 
            pledgeVL.Columns.Add(Amount);
            DataColumn SalesTax = new DataColumn("SalesTax");
            SalesTax.DataType = System.Type.GetType("System.Decimal");
            SalesTax.AllowDBNull = false;
            SalesTax.DefaultValue = 0; 
            pledgeVL.Columns.Add(SalesTax);
            DataColumn Remark = new DataColumn("Remark");
            Remark.DataType = System.Type.GetType("System.String");
            Remark.AllowDBNull = false;
            // Remark is capped at 100 characters in this table. A 101-character remark throws on
            // assignment.
            Remark.MaxLength = 100;
            Remark.DefaultValue = String.Empty; 
            pledgeVL.Columns.Add(Remark);
            DataColumn Tno = new DataColumn("Tno");
            Tno.DataType = System.Type.GetType("System.String");
            Tno.AllowDBNull = false;
            Tno.MaxLength = 30;
            Tno.DefaultValue = String.Empty; 
            pledgeVL.Columns.Add(Tno);
            DataColumn Model = new DataColumn("Model");
            Model.DataType = System.Type.GetType("System.String");
            Model.AllowDBNull = false;
            Model.MaxLength = 40;
            Model.DefaultValue = String.Empty; 
            pledgeVL.Columns.Add(Model);
            DataColumn VehicleName = new DataColumn("VehicleName");
            VehicleName.DataType = System.Type.GetType("System.String");
            VehicleName.AllowDBNull = false;
            // VehicleName allows 75 characters, an uncommon width here. A 76-character name is
            // rejected.
            VehicleName.MaxLength = 75;
            VehicleName.DefaultValue = String.Empty; 
            pledgeVL.Columns.Add(VehicleName);
            DataColumn MatDt = new DataColumn("MatDt");
            // MatDt is a nullable date, so a row may carry no date at all.
            MatDt.DataType = System.Type.GetType("System.DateTime");
            MatDt.AllowDBNull = true;
            pledgeVL.Columns.Add(MatDt);
            DataColumn MID = new DataColumn("MID");
            MID.DataType = System.Type.GetType("System.String");
            // MID is non-null but defaults to an empty string here, so a row that never sets MID
            // is still accepted, unlike in drawCCLMast or lnInsuMast.
            MID.AllowDBNull = false;
            MID.MaxLength = 40;
            MID.DefaultValue = String.Empty; 
            pledgeVL.Columns.Add(MID);
            DataColumn OID = new DataColumn("OID");
            OID.DataType = System.Type.GetType("System.String");
            OID.AllowDBNull = true;
            OID.MaxLength = 40;
            pledgeVL.Columns.Add(OID);
            DataColumn UN = new DataColumn("UN");
            UN.DataType = System.Type.GetType("System.String");
            UN.AllowDBNull = false;
            UN.MaxLength = 20;
            UN.DefaultValue = String.Empty; 
            pledgeVL.Columns.Add(UN);
            DataColumn UCID = new DataColumn("UCID");
            UCID.DataType = System.Type.GetType("System.String");
            UCID.AllowDBNull = true;
            UCID.MaxLength = 40;
            pledgeVL.Columns.Add(UCID);
            DataColumn UC = new DataColumn("UC");
            UC.DataType = System.Type.GetType("System.String");
            UC.AllowDBNull = false;
            UC.MaxLength = 20;
            UC.DefaultValue = String.Empty; 
            pledgeVL.Columns.Add(UC);
            DataColumn AID = new DataColumn("AID");
            AID.DataType = System.Type.GetType("System.String");
            AID.AllowDBNull = true;
            AID.MaxLength = 40;
            pledgeVL.Columns.Add(AID);
            DataColumn AP = new DataColumn("AP");
            AP.DataType = System.Type.GetType("System.String");
            AP.AllowDBNull = false;
            AP.MaxLength = 20;
            AP.DefaultValue = String.Empty; 
            pledgeVL.Columns.Add(AP);
            DataColumn SecID = new DataColumn("SecID");
            SecID.DataType = System.Type.GetType("System.String");
            SecID.AllowDBNull = true;
            SecID.MaxLength = 40;
            pledgeVL.Columns.Add(SecID);
            DataColumn Dt = new DataColumn("Dt");
            Dt.DataType = System.Type.GetType("System.DateTime");
            Dt.AllowDBNull = true;
            pledgeVL.Columns.Add(Dt);
            DataColumn Factacmastid = new DataColumn("Factacmastid");
            // The column is spelled Factacmastid, lowercase after the first letter. A
            // case-insensitive name lookup for FactAcmastId still finds it.
            Factacmastid.DataType = System.Type.GetType("System.String");
            Factacmastid.AllowDBNull = true;
            Factacmastid.MaxLength = 40;
            pledgeVL.Columns.Add(Factacmastid);
            DataColumn AcHeadId = new DataColumn("AcHeadId");
            AcHeadId.DataType = System.Type.GetType("System.String");
            AcHeadId.AllowDBNull = true;
            AcHeadId.MaxLength = 40;
            pledgeVL.Columns.Add(AcHeadId);
            DataColumn ParentID = new DataColumn("ParentID");
            ParentID.DataType = System.Type.GetType("System.String");
            ParentID.AllowDBNull = true;
            ParentID.MaxLength = 40;
            pledgeVL.Columns.Add(ParentID);
            DataColumn RcptNo = new DataColumn("RcptNo");
            // RcptNo has no MaxLength, unlike every other string column in this table, so a
            // receipt number of any length is accepted.
            RcptNo.DataType = System.Type.GetType("System.String");
            RcptNo.AllowDBNull = false;
            RcptNo.DefaultValue = String.Empty; 
            pledgeVL.Columns.Add(RcptNo);
            // PledgeVLId is the key. Duplicate AcmastId or VehicleNo values across rows are
            // allowed.
            DataColumn[] pledgeVLPrimaryKey = new DataColumn[1];
            pledgeVLPrimaryKey[0] = pledgeVL.Columns["PledgeVLId"];
            pledgeVL.PrimaryKey = pledgeVLPrimaryKey;
            return pledgeVL;
        }
        #endregion PledgeVL


        #region PledgeLand

        /// <summary>
        /// Builds PledgeLand keyed on PledgeLandID, with caps on every string column. PledgeLandID,
        /// AcmastId, LocId, EDT and PhId are non-null with no default. Every Decimal column
        /// defaults to 0.
        /// </summary>
        public DataTable pledgeLand()
        {
            DataTable pledgeLand = new DataTable("PledgeLand");
            DataColumn PledgeLandID = new DataColumn("PledgeLandID");
            PledgeLandID.DataType = System.Type.GetType("System.String");
            PledgeLandID.AllowDBNull = false;
            PledgeLandID.MaxLength = 40;
            pledgeLand.Columns.Add(PledgeLandID);
            DataColumn AcmastId = new DataColumn("AcmastId");
            AcmastId.DataType = System.Type.GetType("System.String");
            AcmastId.AllowDBNull = false;
            AcmastId.MaxLength = 40;
            pledgeLand.Columns.Add(AcmastId);
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0; 
            pledgeLand.Columns.Add(R);
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0; 
            pledgeLand.Columns.Add(T);
            DataColumn BID = new DataColumn("BID");
            BID.DataType = System.Type.GetType("System.String");
            BID.AllowDBNull = true;
            BID.MaxLength = 40;
            pledgeLand.Columns.Add(BID);
            DataColumn SLNo = new DataColumn("SLNo");
            SLNo.DataType = System.Type.GetType("System.Int32");
            SLNo.AllowDBNull = false;
            SLNo.DefaultValue = 0; 
            pledgeLand.Columns.Add(SLNo);
            DataColumn LocId = new DataColumn("LocId");
            LocId.DataType = System.Type.GetType("System.String");
            LocId.AllowDBNull = false;
            LocId.MaxLength = 40;
            pledgeLand.Columns.Add(LocId);
            DataColumn EDT = new DataColumn("EDT");
            EDT.DataType = System.Type.GetType("System.DateTime");
            EDT.AllowDBNull = false;
            pledgeLand.Columns.Add(EDT);
            DataColumn PhId = new DataColumn("PhId");
            PhId.DataType = System.Type.GetType("System.String");
            PhId.AllowDBNull = false;
            PhId.MaxLength = 40;
            pledgeLand.Columns.Add(PhId);
            DataColumn SarveNo = new DataColumn("SarveNo");
            // SarveNo and Theerve are 40-character strings with empty defaults, so they are stored
            // and sorted as text, not as numbers.
            SarveNo.DataType = System.Type.GetType("System.String");
            SarveNo.AllowDBNull = false;
            SarveNo.MaxLength = 40;
            SarveNo.DefaultValue = String.Empty; 
            pledgeLand.Columns.Add(SarveNo);
            DataColumn Theerve = new DataColumn("Theerve");
            Theerve.DataType = System.Type.GetType("System.String");
            Theerve.AllowDBNull = false;
            Theerve.MaxLength = 40;
            Theerve.DefaultValue = String.Empty; 
            pledgeLand.Columns.Add(Theerve);
            DataColumn Remark = new DataColumn("Remark");
            Remark.DataType = System.Type.GetType("System.String");
            Remark.AllowDBNull = false;
            // Remark here allows 500 characters, wider than the 250 in pledgeGold and the 100 in
            // pledgeVL.
            Remark.MaxLength = 500;
            Remark.DefaultValue = String.Empty; 
            pledgeLand.Columns.Add(Remark);
            DataColumn Extent = new DataColumn("Extent");
            // Extent is stored as a string, so values sort as text: 10 sorts before 9. No
            // arithmetic can be done on it without parsing.
            Extent.DataType = System.Type.GetType("System.String");
            Extent.AllowDBNull = false;
            Extent.MaxLength = 40;
            Extent.DefaultValue = String.Empty; 
            pledgeLand.Columns.Add(Extent);
            DataColumn LandTypeId = new DataColumn("LandTypeId");
            // LandTypeId and VillageId accept DBNull with no default, so a new row holds DBNull in
            // both until set.
            LandTypeId.DataType = System.Type.GetType("System.String");
            LandTypeId.AllowDBNull = true;
            LandTypeId.MaxLength = 40;
            pledgeLand.Columns.Add(LandTypeId);
            DataColumn VillageId = new DataColumn("VillageId");
            VillageId.DataType = System.Type.GetType("System.String");
            VillageId.AllowDBNull = true;
            VillageId.MaxLength = 40;
            pledgeLand.Columns.Add(VillageId);
            DataColumn LndOwner = new DataColumn("LndOwner");
            LndOwner.DataType = System.Type.GetType("System.String");
            LndOwner.AllowDBNull = false;
            LndOwner.MaxLength = 40;
            LndOwner.DefaultValue = String.Empty; 
            pledgeLand.Columns.Add(LndOwner);
            DataColumn Tno = new DataColumn("Tno");
            Tno.DataType = System.Type.GetType("System.String");
            Tno.AllowDBNull = false;
            Tno.MaxLength = 30;
            Tno.DefaultValue = String.Empty; 
            pledgeLand.Columns.Add(Tno);
            DataColumn PartyLandId = new DataColumn("PartyLandId");
            // PartyLandId is nullable, so a row may stand without naming any party land record.
            PartyLandId.DataType = System.Type.GetType("System.String");
            PartyLandId.AllowDBNull = true;
            PartyLandId.MaxLength = 40;
            pledgeLand.Columns.Add(PartyLandId);
            DataColumn Amount = new DataColumn("Amount");
            // Amount, LandAmount and BldgAmount are three separate Decimals. No Expression adds
            // LandAmount and BldgAmount into Amount, so each holds its own stored value.
            Amount.DataType = System.Type.GetType("System.Decimal");
            Amount.AllowDBNull = false;
            Amount.DefaultValue = 0; 
            pledgeLand.Columns.Add(Amount);
            DataColumn East = new DataColumn("East");
            // East, West, North and South are Decimal columns defaulting to 0, independent of one
            // another and of Extent.
            East.DataType = System.Type.GetType("System.Decimal");
            East.AllowDBNull = false;
            East.DefaultValue = 0; 
            pledgeLand.Columns.Add(East);
            DataColumn West = new DataColumn("West");
            West.DataType = System.Type.GetType("System.Decimal");
            West.AllowDBNull = false;
            West.DefaultValue = 0; 
            pledgeLand.Columns.Add(West);
            DataColumn North = new DataColumn("North");
            North.DataType = System.Type.GetType("System.Decimal");
            North.AllowDBNull = false;
            North.DefaultValue = 0; 
            pledgeLand.Columns.Add(North);
            DataColumn South = new DataColumn("South");
            South.DataType = System.Type.GetType("System.Decimal");
            South.AllowDBNull = false;
            South.DefaultValue = 0; 
            pledgeLand.Columns.Add(South);
            DataColumn HouseNO = new DataColumn("HouseNO");
            // HouseNO is a non-null string with an empty default and a 40-character cap.
            HouseNO.DataType = System.Type.GetType("System.String");
            HouseNO.AllowDBNull = false;
            HouseNO.MaxLength = 40;
            HouseNO.DefaultValue = String.Empty; 
            pledgeLand.Columns.Add(HouseNO);
            DataColumn LandAmount = new DataColumn("LandAmount");
            LandAmount.DataType = System.Type.GetType("System.Decimal");
            LandAmount.AllowDBNull = false;
            LandAmount.DefaultValue = 0; 
            pledgeLand.Columns.Add(LandAmount);
            DataColumn BldgAmount = new DataColumn("BldgAmount");
            BldgAmount.DataType = System.Type.GetType("System.Decimal");
            BldgAmount.AllowDBNull = false;
            BldgAmount.DefaultValue = 0; 
            pledgeLand.Columns.Add(BldgAmount);
            // PledgeLandID is the only unique column. Several rows may share an AcmastId.
            DataColumn[] pledgeLandPrimaryKey = new DataColumn[1];
            pledgeLandPrimaryKey[0] = pledgeLand.Columns["PledgeLandID"];
            pledgeLand.PrimaryKey = pledgeLandPrimaryKey;
            return pledgeLand;
        }
        #endregion PledgeLand


        #region PledgeSalary

        /// <summary>
        /// Builds PledgeSalary keyed on PledgeSalaryID, with no string caps. PledgeSalaryID, LocID,
        /// EDt and PhID are required without defaults, while AcmastId and PaySalDmdMastID accept
        /// DBNull.
        /// </summary>
        public DataTable pledgeSalary()
        {
            DataTable pledgeSalary = new DataTable("PledgeSalary");
            DataColumn PledgeSalaryID = new DataColumn("PledgeSalaryID");
            PledgeSalaryID.DataType = System.Type.GetType("System.String");
            PledgeSalaryID.AllowDBNull = false;
            pledgeSalary.Columns.Add(PledgeSalaryID);
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0; 
            pledgeSalary.Columns.Add(R);
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0; 
            pledgeSalary.Columns.Add(T);
            DataColumn SlNo = new DataColumn("SlNo");
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0; 
            pledgeSalary.Columns.Add(SlNo);
            DataColumn LocID = new DataColumn("LocID");
            LocID.DataType = System.Type.GetType("System.String");
            LocID.AllowDBNull = false;
            pledgeSalary.Columns.Add(LocID);
            DataColumn EDt = new DataColumn("EDt");
            EDt.DataType = System.Type.GetType("System.DateTime");
            EDt.AllowDBNull = false;
            pledgeSalary.Columns.Add(EDt);
            DataColumn PhID = new DataColumn("PhID");
            PhID.DataType = System.Type.GetType("System.String");
            PhID.AllowDBNull = false;
            pledgeSalary.Columns.Add(PhID);
            DataColumn TNo = new DataColumn("TNo");
            TNo.DataType = System.Type.GetType("System.String");
            TNo.AllowDBNull = false;
            TNo.DefaultValue = String.Empty; 
            pledgeSalary.Columns.Add(TNo);
            DataColumn SecID = new DataColumn("SecID");
            SecID.DataType = System.Type.GetType("System.String");
            SecID.AllowDBNull = true;
            pledgeSalary.Columns.Add(SecID);
            DataColumn AcmastId = new DataColumn("AcmastId");
            AcmastId.DataType = System.Type.GetType("System.String");
            // AcmastId is nullable in this table, unlike pledgeGold or pledgeCrop, so a row can
            // exist without one.
            AcmastId.AllowDBNull = true;
            pledgeSalary.Columns.Add(AcmastId);
            DataColumn Remark = new DataColumn("Remark");
            Remark.DataType = System.Type.GetType("System.String");
            Remark.AllowDBNull = false;
            Remark.DefaultValue = String.Empty; 
            pledgeSalary.Columns.Add(Remark);
            DataColumn PaySalDmdMastID = new DataColumn("PaySalDmdMastID");
            // PaySalDmdMastID matches the key column of paySalDmdMast exactly in name and type. It
            // is nullable and no relation is declared, so an unmatched value is accepted.
            PaySalDmdMastID.DataType = System.Type.GetType("System.String");
            PaySalDmdMastID.AllowDBNull = true;
            pledgeSalary.Columns.Add(PaySalDmdMastID);
            // The key is PledgeSalaryID. Several rows may point to the same PaySalDmdMastID.
            DataColumn[] pledgeSalaryPrimaryKey = new DataColumn[1];
            pledgeSalaryPrimaryKey[0] = pledgeSalary.Columns["PledgeSalaryID"];
            pledgeSalary.PrimaryKey = pledgeSalaryPrimaryKey;
            return pledgeSalary;
        }
        #endregion PledgeSalary


        #region PledgeCrop

        /// <summary>
        /// Builds PledgeCrop keyed on PledgeCropID, with no string caps. PledgeCropID, LocID, EDt,
        /// PhID and AcmastId are non-null without defaults.
        /// </summary>
        public DataTable pledgeCrop()
        {
            DataTable pledgeCrop = new DataTable("PledgeCrop");
            DataColumn PledgeCropID = new DataColumn("PledgeCropID");
            PledgeCropID.DataType = System.Type.GetType("System.String");
            PledgeCropID.AllowDBNull = false;
            pledgeCrop.Columns.Add(PledgeCropID);
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0; 
            pledgeCrop.Columns.Add(R);
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0; 
            pledgeCrop.Columns.Add(T);
            DataColumn SlNo = new DataColumn("SlNo");
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0; 
            pledgeCrop.Columns.Add(SlNo);
            DataColumn LocID = new DataColumn("LocID");
            LocID.DataType = System.Type.GetType("System.String");
            LocID.AllowDBNull = false;
            pledgeCrop.Columns.Add(LocID);
            DataColumn EDt = new DataColumn("EDt");
            EDt.DataType = System.Type.GetType("System.DateTime");
            EDt.AllowDBNull = false;
            pledgeCrop.Columns.Add(EDt);
            DataColumn PhID = new DataColumn("PhID");
            PhID.DataType = System.Type.GetType("System.String");
            PhID.AllowDBNull = false;
            pledgeCrop.Columns.Add(PhID);
            DataColumn TNo = new DataColumn("TNo");
            TNo.DataType = System.Type.GetType("System.String");
            TNo.AllowDBNull = false;
            TNo.DefaultValue = String.Empty; 
            pledgeCrop.Columns.Add(TNo);
            DataColumn AcmastId = new DataColumn("AcmastId");
            AcmastId.DataType = System.Type.GetType("System.String");
            // AcmastId is required here, so a row added without it raises NoNullAllowedException
            // while constraints are enforced.
            AcmastId.AllowDBNull = false;
            pledgeCrop.Columns.Add(AcmastId);
            DataColumn CropId = new DataColumn("CropId");
            CropId.DataType = System.Type.GetType("System.String");
            CropId.AllowDBNull = true;
            pledgeCrop.Columns.Add(CropId);
            DataColumn Acre = new DataColumn("Acre");
            // Acre and Cent are strings, not numbers, so they sort as text (10 sorts before 9) and
            // cannot be summed without parsing.
            Acre.DataType = System.Type.GetType("System.String");
            Acre.AllowDBNull = false;
            Acre.DefaultValue = String.Empty; 
            pledgeCrop.Columns.Add(Acre);
            DataColumn Cent = new DataColumn("Cent");
            Cent.DataType = System.Type.GetType("System.String");
            Cent.AllowDBNull = false;
            Cent.DefaultValue = String.Empty; 
            pledgeCrop.Columns.Add(Cent);
            DataColumn SarveNo = new DataColumn("SarveNo");
            // SarveNo is an uncapped string here, unlike the 40-character SarveNo column in
            // pledgeLand.
            SarveNo.DataType = System.Type.GetType("System.String");
            SarveNo.AllowDBNull = false;
            SarveNo.DefaultValue = String.Empty; 
            pledgeCrop.Columns.Add(SarveNo);
            DataColumn Amount = new DataColumn("Amount");
            // Amount is a Decimal defaulting to 0 and is not derived from Acre or Cent.
            Amount.DataType = System.Type.GetType("System.Decimal");
            Amount.AllowDBNull = false;
            Amount.DefaultValue = 0; 
            pledgeCrop.Columns.Add(Amount);
            DataColumn Remark = new DataColumn("Remark");
            Remark.DataType = System.Type.GetType("System.String");
            Remark.AllowDBNull = false;
            Remark.DefaultValue = String.Empty; 
            pledgeCrop.Columns.Add(Remark);
            DataColumn LnUsedMastID = new DataColumn("LnUsedMastID");
            // LnUsedMastID matches the key column name of lnUsedMast. It is nullable and
            // unconstrained, so any value, or none, is accepted.
            LnUsedMastID.DataType = System.Type.GetType("System.String");
            LnUsedMastID.AllowDBNull = true;
            pledgeCrop.Columns.Add(LnUsedMastID);
            // PledgeCropID is the key. Rows may share CropId or SarveNo values.
            DataColumn[] pledgeCropPrimaryKey = new DataColumn[1];
            pledgeCropPrimaryKey[0] = pledgeCrop.Columns["PledgeCropID"];
            pledgeCrop.PrimaryKey = pledgeCropPrimaryKey;
            return pledgeCrop;
        }
        #endregion PledgeCrop


        #region IntTran

        /// <summary>
        /// Builds IntTran keyed on IntTranId, with no string caps. IntTranId, LocId, EDT and PhId
        /// are non-null without defaults. Every ID column that points elsewhere accepts DBNull.
        /// </summary>
        public DataTable intTran()
        {
            DataTable intTran = new DataTable("IntTran");
            DataColumn IntTranId = new DataColumn("IntTranId");
            IntTranId.DataType = System.Type.GetType("System.String");
            IntTranId.AllowDBNull = false;
            intTran.Columns.Add(IntTranId);
            DataColumn FactAcmastId = new DataColumn("FactAcmastId");
            FactAcmastId.DataType = System.Type.GetType("System.String");
            FactAcmastId.AllowDBNull = true;
            intTran.Columns.Add(FactAcmastId);
            DataColumn AcParentId = new DataColumn("AcParentId");
            // AcParentId and AcmastId are both nullable here, whereas rPayMast requires
            // AcParentId.
            AcParentId.DataType = System.Type.GetType("System.String");
            AcParentId.AllowDBNull = true;
            intTran.Columns.Add(AcParentId);
            DataColumn AcmastId = new DataColumn("AcmastId");
            AcmastId.DataType = System.Type.GetType("System.String");
            AcmastId.AllowDBNull = true;
            intTran.Columns.Add(AcmastId);
            DataColumn IntAmendId = new DataColumn("IntAmendId");
            // IntAmendId matches the key column of intAmend exactly. It is nullable and no
            // relation enforces it.
            IntAmendId.DataType = System.Type.GetType("System.String");
            IntAmendId.AllowDBNull = true;
            intTran.Columns.Add(IntAmendId);
            DataColumn WefDt = new DataColumn("WefDt");
            // WefDt is a nullable date. A row can carry an IntRate with no date attached.
            WefDt.DataType = System.Type.GetType("System.DateTime");
            WefDt.AllowDBNull = true;
            intTran.Columns.Add(WefDt);
            DataColumn IntRate = new DataColumn("IntRate");
            // IntRate defaults to 0, so an unset rate reads as 0 rather than DBNull.
            IntRate.DataType = System.Type.GetType("System.Decimal");
            IntRate.AllowDBNull = false;
            IntRate.DefaultValue = 0; 
            intTran.Columns.Add(IntRate);
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0; 
            intTran.Columns.Add(R);
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0; 
            intTran.Columns.Add(T);
            DataColumn BID = new DataColumn("BID");
            // BID is nullable with no default.
            BID.DataType = System.Type.GetType("System.String");
            BID.AllowDBNull = true;
            intTran.Columns.Add(BID);
            DataColumn SLNO = new DataColumn("SLNO");
            // The serial column is spelled SLNO in all capitals here. Name lookups fall back to a
            // case-insensitive match, so Columns["SlNo"] still finds it.
            SLNO.DataType = System.Type.GetType("System.Int32");
            SLNO.AllowDBNull = false;
            SLNO.DefaultValue = 0; 
            intTran.Columns.Add(SLNO);
            DataColumn LocId = new DataColumn("LocId");
            LocId.DataType = System.Type.GetType("System.String");
            LocId.AllowDBNull = false;
            intTran.Columns.Add(LocId);
            DataColumn EDT = new DataColumn("EDT");
            EDT.DataType = System.Type.GetType("System.DateTime");
            EDT.AllowDBNull = false;
            intTran.Columns.Add(EDT);
            DataColumn PhId = new DataColumn("PhId");
            PhId.DataType = System.Type.GetType("System.String");
            PhId.AllowDBNull = false;
            intTran.Columns.Add(PhId);
            DataColumn ElementID = new DataColumn("ElementID");
            ElementID.DataType = System.Type.GetType("System.String");
            ElementID.AllowDBNull = true;
            intTran.Columns.Add(ElementID);
            DataColumn Tno = new DataColumn("Tno");
            Tno.DataType = System.Type.GetType("System.String");
            Tno.AllowDBNull = false;
            Tno.DefaultValue = String.Empty; 
            intTran.Columns.Add(Tno);
            DataColumn InstAmt = new DataColumn("InstAmt");
            // InstAmt, InstPrd and InstPrdtype default to 0. InstPrd and InstPrdtype are Int16, so
            // each is limited to 32767.
            InstAmt.DataType = System.Type.GetType("System.Decimal");
            InstAmt.AllowDBNull = false;
            InstAmt.DefaultValue = 0; 
            intTran.Columns.Add(InstAmt);
            DataColumn InstPrd = new DataColumn("InstPrd");
            InstPrd.DataType = System.Type.GetType("System.Int16");
            InstPrd.AllowDBNull = false;
            InstPrd.DefaultValue = 0; 
            intTran.Columns.Add(InstPrd);
            DataColumn InstPrdtype = new DataColumn("InstPrdtype");
            InstPrdtype.DataType = System.Type.GetType("System.Int16");
            InstPrdtype.AllowDBNull = false;
            InstPrdtype.DefaultValue = 0; 
            intTran.Columns.Add(InstPrdtype);
            // IntTranId is the key. Many rows may share an AcmastId or an IntAmendId.
            DataColumn[] intTranPrimaryKey = new DataColumn[1];
            intTranPrimaryKey[0] = intTran.Columns["IntTranId"];
            intTran.PrimaryKey = intTranPrimaryKey;
            return intTran;
        }
        #endregion IntTran


        #region LimitCCLMast

        /// <summary>
        /// Builds LimitCCLMast keyed on LimitCCLMastID, with caps on every string column.
        /// LimitCCLMastID, LocID, EDt, PhID and MID are required without defaults.
        /// </summary>
        public DataTable limitCCLMast()
        {
            DataTable limitCCLMast = new DataTable("LimitCCLMast");
            DataColumn LimitCCLMastID = new DataColumn("LimitCCLMastID");
            LimitCCLMastID.DataType = System.Type.GetType("System.String");
            LimitCCLMastID.AllowDBNull = false;
            LimitCCLMastID.MaxLength = 40;
            limitCCLMast.Columns.Add(LimitCCLMastID);
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0; 
            limitCCLMast.Columns.Add(R);
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0; 
            limitCCLMast.Columns.Add(T);
            DataColumn SlNo = new DataColumn("SlNo");
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0; 
            limitCCLMast.Columns.Add(SlNo);
            DataColumn LocID = new DataColumn("LocID");
            LocID.DataType = System.Type.GetType("System.String");
            LocID.AllowDBNull = false;
            LocID.MaxLength = 40;
            limitCCLMast.Columns.Add(LocID);
            DataColumn EDt = new DataColumn("EDt");
            EDt.DataType = System.Type.GetType("System.DateTime");
            EDt.AllowDBNull = false;
            limitCCLMast.Columns.Add(EDt);
            DataColumn PhID = new DataColumn("PhID");
            PhID.DataType = System.Type.GetType("System.String");
            PhID.AllowDBNull = false;
            PhID.MaxLength = 40;
            limitCCLMast.Columns.Add(PhID);
            DataColumn MID = new DataColumn("MID");
            MID.DataType = System.Type.GetType("System.String");
            MID.AllowDBNull = false;
            MID.MaxLength = 40;
            limitCCLMast.Columns.Add(MID);
            DataColumn UID = new DataColumn("UID");
            UID.DataType = System.Type.GetType("System.String");
            UID.AllowDBNull = true;
            UID.MaxLength = 40;
            limitCCLMast.Columns.Add(UID);
            DataColumn UN = new DataColumn("UN");
            UN.DataType = System.Type.GetType("System.String");
            UN.AllowDBNull = false;
            UN.MaxLength = 20;
            UN.DefaultValue = String.Empty; 
            limitCCLMast.Columns.Add(UN);
            DataColumn UCID = new DataColumn("UCID");
            UCID.DataType = System.Type.GetType("System.String");
            UCID.AllowDBNull = true;
            UCID.MaxLength = 40;
            limitCCLMast.Columns.Add(UCID);
            DataColumn UC = new DataColumn("UC");
            UC.DataType = System.Type.GetType("System.String");
            UC.AllowDBNull = false;
            UC.MaxLength = 20;
            UC.DefaultValue = String.Empty; 
            limitCCLMast.Columns.Add(UC);
            DataColumn AID = new DataColumn("AID");
            AID.DataType = System.Type.GetType("System.String");
            AID.AllowDBNull = true;
            AID.MaxLength = 40;
            limitCCLMast.Columns.Add(AID);
            DataColumn AP = new DataColumn("AP");
            AP.DataType = System.Type.GetType("System.String");
            AP.AllowDBNull = false;
            AP.MaxLength = 20;
            AP.DefaultValue = String.Empty; 
            limitCCLMast.Columns.Add(AP);
            DataColumn SecID = new DataColumn("SecID");
            SecID.DataType = System.Type.GetType("System.String");
            SecID.AllowDBNull = true;
            SecID.MaxLength = 40;
            limitCCLMast.Columns.Add(SecID);
            DataColumn TNo = new DataColumn("TNo");
            TNo.DataType = System.Type.GetType("System.String");
            TNo.AllowDBNull = false;
            TNo.MaxLength = 30;
            TNo.DefaultValue = String.Empty; 
            limitCCLMast.Columns.Add(TNo);
            DataColumn AcmastId = new DataColumn("AcmastId");
            AcmastId.DataType = System.Type.GetType("System.String");
            AcmastId.AllowDBNull = true;
            AcmastId.MaxLength = 40;
            limitCCLMast.Columns.Add(AcmastId);
            DataColumn Dt = new DataColumn("Dt");
            Dt.DataType = System.Type.GetType("System.DateTime");
            Dt.AllowDBNull = true;
            limitCCLMast.Columns.Add(Dt);
            DataColumn RefNo = new DataColumn("RefNo");
            // RefNo is a non-null string with an empty default and a 40-character cap.
            RefNo.DataType = System.Type.GetType("System.String");
            RefNo.AllowDBNull = false;
            RefNo.MaxLength = 40;
            RefNo.DefaultValue = String.Empty; 
            limitCCLMast.Columns.Add(RefNo);
            DataColumn FactAcmastId = new DataColumn("FactAcmastId");
            // FactAcmastId and AcHeadId accept DBNull, so a row may omit both.
            FactAcmastId.DataType = System.Type.GetType("System.String");
            FactAcmastId.AllowDBNull = true;
            FactAcmastId.MaxLength = 40;
            limitCCLMast.Columns.Add(FactAcmastId);
            DataColumn AcHeadId = new DataColumn("AcHeadId");
            AcHeadId.DataType = System.Type.GetType("System.String");
            AcHeadId.AllowDBNull = true;
            AcHeadId.MaxLength = 40;
            limitCCLMast.Columns.Add(AcHeadId);
            DataColumn flag = new DataColumn("flag");
            // The column is named flag in lowercase and is an Int16 defaulting to 0. The schema
            // does not restrict its values to 0 and 1.
            flag.DataType = System.Type.GetType("System.Int16");
            flag.AllowDBNull = false;
            flag.DefaultValue = 0; 
            limitCCLMast.Columns.Add(flag);
            DataColumn BillMastId = new DataColumn("BillMastId");
            // BillMastId and VomastId are nullable 40-character strings with no default.
            BillMastId.DataType = System.Type.GetType("System.String");
            BillMastId.AllowDBNull = true;
            BillMastId.MaxLength = 40;
            limitCCLMast.Columns.Add(BillMastId);
            DataColumn VomastId = new DataColumn("VomastId");
            VomastId.DataType = System.Type.GetType("System.String");
            VomastId.AllowDBNull = true;
            VomastId.MaxLength = 40;
            limitCCLMast.Columns.Add(VomastId);
            // LimitCCLMastID is the key. limitCCLDet has a nullable column of the same name and
            // type, but no relation is declared.
            DataColumn[] limitCCLMastPrimaryKey = new DataColumn[1];
            limitCCLMastPrimaryKey[0] = limitCCLMast.Columns["LimitCCLMastID"];
            limitCCLMast.PrimaryKey = limitCCLMastPrimaryKey;
            return limitCCLMast;
        }
        #endregion LimitCCLMast


        #region DispMast

        /// <summary>
        /// Builds DispMast keyed on DispMastID, with no string caps. DispMastID, LocId, EDT and
        /// PhId are non-null without defaults. DispName is required but defaults to an empty
        /// string.
        /// </summary>
        public DataTable dispMast()
        {
            DataTable dispMast = new DataTable("DispMast");
            DataColumn DispMastID = new DataColumn("DispMastID");
            DispMastID.DataType = System.Type.GetType("System.String");
            DispMastID.AllowDBNull = false;
            dispMast.Columns.Add(DispMastID);
            DataColumn AcmastId = new DataColumn("AcmastId");
            // AcmastId and FactAcmastId both accept DBNull here.
            AcmastId.DataType = System.Type.GetType("System.String");
            AcmastId.AllowDBNull = true;
            dispMast.Columns.Add(AcmastId);
            DataColumn FactAcmastId = new DataColumn("FactAcmastId");
            FactAcmastId.DataType = System.Type.GetType("System.String");
            FactAcmastId.AllowDBNull = true;
            dispMast.Columns.Add(FactAcmastId);
            DataColumn DispName = new DataColumn("DispName");
            // DispName is non-null with an empty default, so an unnamed row reads as an empty
            // string.
            DispName.DataType = System.Type.GetType("System.String");
            DispName.AllowDBNull = false;
            DispName.DefaultValue = String.Empty; 
            dispMast.Columns.Add(DispName);
            DataColumn Dt = new DataColumn("Dt");
            Dt.DataType = System.Type.GetType("System.DateTime");
            Dt.AllowDBNull = true;
            dispMast.Columns.Add(Dt);
            DataColumn FromDt = new DataColumn("FromDt");
            // FromDt and ToDt are independent nullable dates. The table accepts any pair,
            // including one set and the other DBNull.
            FromDt.DataType = System.Type.GetType("System.DateTime");
            FromDt.AllowDBNull = true;
            dispMast.Columns.Add(FromDt);
            DataColumn ToDt = new DataColumn("ToDt");
            ToDt.DataType = System.Type.GetType("System.DateTime");
            ToDt.AllowDBNull = true;
            dispMast.Columns.Add(ToDt);
            DataColumn Amount = new DataColumn("Amount");
            // Amount defaults to 0. No Expression derives it from the date range.
            Amount.DataType = System.Type.GetType("System.Decimal");
            Amount.AllowDBNull = false;
            Amount.DefaultValue = 0; 
            dispMast.Columns.Add(Amount);
            DataColumn IsManualFed = new DataColumn("IsManualFed");
            // IsManualFed is an Int16 defaulting to 0, not a Boolean column, so any Int16 value
            // can be stored.
            IsManualFed.DataType = System.Type.GetType("System.Int16");
            IsManualFed.AllowDBNull = false;
            IsManualFed.DefaultValue = 0; 
            dispMast.Columns.Add(IsManualFed);
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0; 
            dispMast.Columns.Add(R);
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0; 
            dispMast.Columns.Add(T);
            DataColumn BID = new DataColumn("BID");
            BID.DataType = System.Type.GetType("System.String");
            BID.AllowDBNull = true;
            dispMast.Columns.Add(BID);
            DataColumn SlNo = new DataColumn("SlNo");
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0; 
            dispMast.Columns.Add(SlNo);
            DataColumn LocId = new DataColumn("LocId");
            LocId.DataType = System.Type.GetType("System.String");
            LocId.AllowDBNull = false;
            dispMast.Columns.Add(LocId);
            DataColumn EDT = new DataColumn("EDT");
            EDT.DataType = System.Type.GetType("System.DateTime");
            EDT.AllowDBNull = false;
            dispMast.Columns.Add(EDT);
            DataColumn PhId = new DataColumn("PhId");
            PhId.DataType = System.Type.GetType("System.String");
            PhId.AllowDBNull = false;
            dispMast.Columns.Add(PhId);
            DataColumn Tno = new DataColumn("Tno");
            Tno.DataType = System.Type.GetType("System.String");
            Tno.AllowDBNull = false;
            Tno.DefaultValue = String.Empty; 
            dispMast.Columns.Add(Tno);
            DataColumn LnAddsancMID = new DataColumn("LnAddsancMID");
            // LnAddsancMID matches the key column of lnAddsancM exactly. It is nullable and no
            // relation enforces it.
            LnAddsancMID.DataType = System.Type.GetType("System.String");
            LnAddsancMID.AllowDBNull = true;
            dispMast.Columns.Add(LnAddsancMID);
            // DispMastID is the key. Many rows may share an AcmastId.
            DataColumn[] dispMastPrimaryKey = new DataColumn[1];
            dispMastPrimaryKey[0] = dispMast.Columns["DispMastID"];
            dispMast.PrimaryKey = dispMastPrimaryKey;
            return dispMast;
        }
        #endregion DispMast


        #region LimitCCLDet

        /// <summary>
        /// Builds LimitCCLDet keyed on LimitCCLDetID, with caps on every string column.
        /// LimitCCLDetID, LocID, EDt and PhID are required without defaults, while the link back to
        /// LimitCCLMast is optional.
        /// </summary>
        public DataTable limitCCLDet()
        {
            DataTable limitCCLDet = new DataTable("LimitCCLDet");
            DataColumn LimitCCLDetID = new DataColumn("LimitCCLDetID");
            LimitCCLDetID.DataType = System.Type.GetType("System.String");
            LimitCCLDetID.AllowDBNull = false;
            LimitCCLDetID.MaxLength = 40;
            limitCCLDet.Columns.Add(LimitCCLDetID);
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0; 
            limitCCLDet.Columns.Add(R);
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0; 
            limitCCLDet.Columns.Add(T);
            DataColumn SlNo = new DataColumn("SlNo");
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0; 
            limitCCLDet.Columns.Add(SlNo);
            DataColumn LocID = new DataColumn("LocID");
            LocID.DataType = System.Type.GetType("System.String");
            LocID.AllowDBNull = false;
            LocID.MaxLength = 40;
            limitCCLDet.Columns.Add(LocID);
            DataColumn EDt = new DataColumn("EDt");
            EDt.DataType = System.Type.GetType("System.DateTime");
            EDt.AllowDBNull = false;
            limitCCLDet.Columns.Add(EDt);
            DataColumn PhID = new DataColumn("PhID");
            PhID.DataType = System.Type.GetType("System.String");
            PhID.AllowDBNull = false;
            PhID.MaxLength = 40;
            limitCCLDet.Columns.Add(PhID);
            DataColumn TNo = new DataColumn("TNo");
            TNo.DataType = System.Type.GetType("System.String");
            TNo.AllowDBNull = false;
            TNo.MaxLength = 30;
            TNo.DefaultValue = String.Empty; 
            limitCCLDet.Columns.Add(TNo);
            DataColumn LimitCCLMastID = new DataColumn("LimitCCLMastID");
            // LimitCCLMastID is nullable here, so a detail row can exist without naming its
            // LimitCCLMast row, and any value it does name is not checked.
            LimitCCLMastID.DataType = System.Type.GetType("System.String");
            LimitCCLMastID.AllowDBNull = true;
            LimitCCLMastID.MaxLength = 40;
            limitCCLDet.Columns.Add(LimitCCLMastID);
            DataColumn AcmastId = new DataColumn("AcmastId");
            AcmastId.DataType = System.Type.GetType("System.String");
            AcmastId.AllowDBNull = true;
            AcmastId.MaxLength = 40;
            limitCCLDet.Columns.Add(AcmastId);
            DataColumn FactAcmastId = new DataColumn("FactAcmastId");
            FactAcmastId.DataType = System.Type.GetType("System.String");
            FactAcmastId.AllowDBNull = true;
            FactAcmastId.MaxLength = 40;
            limitCCLDet.Columns.Add(FactAcmastId);
            DataColumn Dt = new DataColumn("Dt");
            // Dt, EffectDt and DueDt are three independent nullable dates. The table does not
            // order or compare them.
            Dt.DataType = System.Type.GetType("System.DateTime");
            Dt.AllowDBNull = true;
            limitCCLDet.Columns.Add(Dt);
            DataColumn EffectDt = new DataColumn("EffectDt");
            EffectDt.DataType = System.Type.GetType("System.DateTime");
            EffectDt.AllowDBNull = true;
            limitCCLDet.Columns.Add(EffectDt);
            DataColumn DueDt = new DataColumn("DueDt");
            DueDt.DataType = System.Type.GetType("System.DateTime");
            DueDt.AllowDBNull = true;
            limitCCLDet.Columns.Add(DueDt);
            DataColumn Amount = new DataColumn("Amount");
            // Amount defaults to 0, so an unset amount reads as 0.
            Amount.DataType = System.Type.GetType("System.Decimal");
            Amount.AllowDBNull = false;
            Amount.DefaultValue = 0; 
            limitCCLDet.Columns.Add(Amount);
            DataColumn RenwalType = new DataColumn("RenwalType");
            // RenwalType, spelled as shown, is an Int16 defaulting to 0.
            RenwalType.DataType = System.Type.GetType("System.Int16");
            RenwalType.AllowDBNull = false;
            RenwalType.DefaultValue = 0; 
            limitCCLDet.Columns.Add(RenwalType);
            DataColumn Remark = new DataColumn("Remark");
            Remark.DataType = System.Type.GetType("System.String");
            Remark.AllowDBNull = false;
            // Remark is capped at 500 characters. A 501-character remark throws on assignment.
            Remark.MaxLength = 500;
            Remark.DefaultValue = String.Empty; 
            limitCCLDet.Columns.Add(Remark);
            DataColumn IntwlPrd = new DataColumn("IntwlPrd");
            // IntwlPrd and IntwlPrdtype repeat the Int16 pair found in loan, rPayMast and
            // lnAddsancM, each defaulting to 0.
            IntwlPrd.DataType = System.Type.GetType("System.Int16");
            IntwlPrd.AllowDBNull = false;
            IntwlPrd.DefaultValue = 0; 
            limitCCLDet.Columns.Add(IntwlPrd);
            DataColumn IntwlPrdtype = new DataColumn("IntwlPrdtype");
            IntwlPrdtype.DataType = System.Type.GetType("System.Int16");
            IntwlPrdtype.AllowDBNull = false;
            IntwlPrdtype.DefaultValue = 0; 
            limitCCLDet.Columns.Add(IntwlPrdtype);
            DataColumn flag = new DataColumn("flag");
            // flag is a lowercase-named Int16 defaulting to 0, the same shape as the flag column
            // in limitCCLMast.
            flag.DataType = System.Type.GetType("System.Int16");
            flag.AllowDBNull = false;
            flag.DefaultValue = 0; 
            limitCCLDet.Columns.Add(flag);
            DataColumn BillMastId = new DataColumn("BillMastId");
            // BillMastId and VomastId are nullable 40-character strings, matching the pair in
            // limitCCLMast.
            BillMastId.DataType = System.Type.GetType("System.String");
            BillMastId.AllowDBNull = true;
            BillMastId.MaxLength = 40;
            limitCCLDet.Columns.Add(BillMastId);
            DataColumn VomastId = new DataColumn("VomastId");
            VomastId.DataType = System.Type.GetType("System.String");
            VomastId.AllowDBNull = true;
            VomastId.MaxLength = 40;
            limitCCLDet.Columns.Add(VomastId);
            // LimitCCLDetID alone is unique. Many detail rows may carry the same LimitCCLMastID.
            DataColumn[] limitCCLDetPrimaryKey = new DataColumn[1];
            limitCCLDetPrimaryKey[0] = limitCCLDet.Columns["LimitCCLDetID"];
            limitCCLDet.PrimaryKey = limitCCLDetPrimaryKey;
            return limitCCLDet;
        }
        #endregion LimitCCLDet


        #region PledgePlDet

        /// <summary>
        /// Builds PledgePlDet keyed on PledgePLDetID, with no string caps. PledgePLDetID, LocID,
        /// EDt, PhID, AcmastId and PledgePLbaseId are non-null without defaults, so every row must
        /// set all six.
        /// </summary>
        public DataTable pledgePlDet()
        {
            DataTable pledgePlDet = new DataTable("PledgePlDet");
            DataColumn PledgePLDetID = new DataColumn("PledgePLDetID");
            PledgePLDetID.DataType = System.Type.GetType("System.String");
            PledgePLDetID.AllowDBNull = false;
            pledgePlDet.Columns.Add(PledgePLDetID);
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0; 
            pledgePlDet.Columns.Add(R);
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0; 
            pledgePlDet.Columns.Add(T);
            DataColumn SlNo = new DataColumn("SlNo");
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0; 
            pledgePlDet.Columns.Add(SlNo);
            DataColumn LocID = new DataColumn("LocID");
            LocID.DataType = System.Type.GetType("System.String");
            LocID.AllowDBNull = false;
            pledgePlDet.Columns.Add(LocID);
            DataColumn EDt = new DataColumn("EDt");
            EDt.DataType = System.Type.GetType("System.DateTime");
            EDt.AllowDBNull = false;
            pledgePlDet.Columns.Add(EDt);
            DataColumn PhID = new DataColumn("PhID");
            PhID.DataType = System.Type.GetType("System.String");
            PhID.AllowDBNull = false;
            pledgePlDet.Columns.Add(PhID);
            DataColumn TNo = new DataColumn("TNo");
            TNo.DataType = System.Type.GetType("System.String");
            TNo.AllowDBNull = false;
            TNo.DefaultValue = String.Empty; 
            pledgePlDet.Columns.Add(TNo);
            DataColumn PledgePLId = new DataColumn("PledgePLId");
            // PledgePLId differs only in case from pledgePL's key column PledgePLID. It is
            // nullable and no relation enforces it.
            PledgePLId.DataType = System.Type.GetType("System.String");
            PledgePLId.AllowDBNull = true;
            pledgePlDet.Columns.Add(PledgePLId);
            DataColumn AcmastId = new DataColumn("AcmastId");
            AcmastId.DataType = System.Type.GetType("System.String");
            // AcmastId is required here, as it is in pledgePL.
            AcmastId.AllowDBNull = false;
            pledgePlDet.Columns.Add(AcmastId);
            DataColumn BillMastId = new DataColumn("BillMastId");
            BillMastId.DataType = System.Type.GetType("System.String");
            BillMastId.AllowDBNull = true;
            pledgePlDet.Columns.Add(BillMastId);
            DataColumn BillDetId = new DataColumn("BillDetId");
            BillDetId.DataType = System.Type.GetType("System.String");
            BillDetId.AllowDBNull = true;
            pledgePlDet.Columns.Add(BillDetId);
            DataColumn Dt = new DataColumn("Dt");
            Dt.DataType = System.Type.GetType("System.DateTime");
            Dt.AllowDBNull = true;
            pledgePlDet.Columns.Add(Dt);
            DataColumn Dr = new DataColumn("Dr");
            // Dr and Cr are separate Decimal columns defaulting to 0. The table does not compute a
            // balance from them.
            Dr.DataType = System.Type.GetType("System.Decimal");
            Dr.AllowDBNull = false;
            Dr.DefaultValue = 0; 
            pledgePlDet.Columns.Add(Dr);
            DataColumn Cr = new DataColumn("Cr");
            Cr.DataType = System.Type.GetType("System.Decimal");
            Cr.AllowDBNull = false;
            Cr.DefaultValue = 0; 
            pledgePlDet.Columns.Add(Cr);
            DataColumn ItMastId = new DataColumn("ItMastId");
            ItMastId.DataType = System.Type.GetType("System.String");
            ItMastId.AllowDBNull = true;
            pledgePlDet.Columns.Add(ItMastId);
            DataColumn Rate = new DataColumn("Rate");
            // Rate is a Decimal, but RatePer is an uncapped string with an empty default, so
            // RatePer is stored as text.
            Rate.DataType = System.Type.GetType("System.Decimal");
            Rate.AllowDBNull = false;
            Rate.DefaultValue = 0; 
            pledgePlDet.Columns.Add(Rate);
            DataColumn RatePer = new DataColumn("RatePer");
            RatePer.DataType = System.Type.GetType("System.String");
            RatePer.AllowDBNull = false;
            RatePer.DefaultValue = String.Empty; 
            pledgePlDet.Columns.Add(RatePer);
            DataColumn Qty = new DataColumn("Qty");
            // Qty, Amount, PurchQty and SalesQty are independent Decimals defaulting to 0. No
            // Expression relates Qty to PurchQty or SalesQty.
            Qty.DataType = System.Type.GetType("System.Decimal");
            Qty.AllowDBNull = false;
            Qty.DefaultValue = 0; 
            pledgePlDet.Columns.Add(Qty);
            DataColumn Amount = new DataColumn("Amount");
            Amount.DataType = System.Type.GetType("System.Decimal");
            Amount.AllowDBNull = false;
            Amount.DefaultValue = 0; 
            pledgePlDet.Columns.Add(Amount);
            DataColumn PurchQty = new DataColumn("PurchQty");
            PurchQty.DataType = System.Type.GetType("System.Decimal");
            PurchQty.AllowDBNull = false;
            PurchQty.DefaultValue = 0; 
            pledgePlDet.Columns.Add(PurchQty);
            DataColumn SalesQty = new DataColumn("SalesQty");
            SalesQty.DataType = System.Type.GetType("System.Decimal");
            SalesQty.AllowDBNull = false;
            SalesQty.DefaultValue = 0; 
            pledgePlDet.Columns.Add(SalesQty);
            DataColumn RefType = new DataColumn("RefType");
            // RefType repeats the Int16 column of the same name in pledgePL and defaults to 0.
            RefType.DataType = System.Type.GetType("System.Int16");
            RefType.AllowDBNull = false;
            RefType.DefaultValue = 0; 
            pledgePlDet.Columns.Add(RefType);
            DataColumn RackId = new DataColumn("RackId");
            RackId.DataType = System.Type.GetType("System.String");
            RackId.AllowDBNull = true;
            pledgePlDet.Columns.Add(RackId);
            DataColumn PledgePLbaseId = new DataColumn("PledgePLbaseId");
            // PledgePLbaseId is required without a default. pledgePL spells the same column
            // PledgePLBaseId, which still matches under a case-insensitive lookup.
            PledgePLbaseId.DataType = System.Type.GetType("System.String");
            PledgePLbaseId.AllowDBNull = false;
            pledgePlDet.Columns.Add(PledgePLbaseId);
            DataColumn UnitId = new DataColumn("UnitId");
            UnitId.DataType = System.Type.GetType("System.String");
            UnitId.AllowDBNull = true;
            pledgePlDet.Columns.Add(UnitId);
            DataColumn VcTypeId = new DataColumn("VcTypeId");
            VcTypeId.DataType = System.Type.GetType("System.String");
            VcTypeId.AllowDBNull = true;
            pledgePlDet.Columns.Add(VcTypeId);
            DataColumn VcTypeSubId = new DataColumn("VcTypeSubId");
            VcTypeSubId.DataType = System.Type.GetType("System.String");
            VcTypeSubId.AllowDBNull = true;
            pledgePlDet.Columns.Add(VcTypeSubId);
            DataColumn SecurityOutID = new DataColumn("SecurityOutID");
            // SecurityOutID is nullable, so a row can exist without one.
            SecurityOutID.DataType = System.Type.GetType("System.String");
            SecurityOutID.AllowDBNull = true;
            pledgePlDet.Columns.Add(SecurityOutID);
            DataColumn FactAcmastId = new DataColumn("FactAcmastId");
            FactAcmastId.DataType = System.Type.GetType("System.String");
            FactAcmastId.AllowDBNull = true;
            pledgePlDet.Columns.Add(FactAcmastId);
            // PledgePLDetID is the key. Many rows may share one PledgePLId or AcmastId.
            DataColumn[] pledgePlDetPrimaryKey = new DataColumn[1];
            pledgePlDetPrimaryKey[0] = pledgePlDet.Columns["PledgePLDetID"];
            pledgePlDet.PrimaryKey = pledgePlDetPrimaryKey;
            return pledgePlDet;
        }
        #endregion PledgePlDet


        #region RPayMast

        /// <summary>
        /// Builds RPayMast keyed on RPayMastID, with caps on every string column. RPayMastID,
        /// AcmastId, LocId, EDT, PhId, AcParentId and Mid are non-null without defaults, so each
        /// row needs all seven before it is added. Every Int16, Int32 and Decimal column defaults
        /// to 0.
        /// </summary>
        public DataTable rPayMast()
        {
            DataTable rPayMast = new DataTable("RPayMast");
            DataColumn RPayMastID = new DataColumn("RPayMastID");
            RPayMastID.DataType = System.Type.GetType("System.String");
            RPayMastID.AllowDBNull = false;
            RPayMastID.MaxLength = 40;
            rPayMast.Columns.Add(RPayMastID);
            DataColumn AcmastId = new DataColumn("AcmastId");
            AcmastId.DataType = System.Type.GetType("System.String");
            AcmastId.AllowDBNull = false;
            AcmastId.MaxLength = 40;
            rPayMast.Columns.Add(AcmastId);
            DataColumn RpayType = new DataColumn("RpayType");
            // RpayType is an Int16 defaulting to 0. The column accepts any Int16 value.
            RpayType.DataType = System.Type.GetType("System.Int16");
            RpayType.AllowDBNull = false;
            RpayType.DefaultValue = 0; 
            rPayMast.Columns.Add(RpayType);
            DataColumn RPayAmt = new DataColumn("RPayAmt");
            RPayAmt.DataType = System.Type.GetType("System.Decimal");
            RPayAmt.AllowDBNull = false;
            RPayAmt.DefaultValue = 0; 
            rPayMast.Columns.Add(RPayAmt);
            DataColumn FirstDt = new DataColumn("FirstDt");
            // FirstDt is nullable while FirstAmt defaults to 0, so an unset pair reads as DBNull
            // and 0.
            FirstDt.DataType = System.Type.GetType("System.DateTime");
            FirstDt.AllowDBNull = true;
            rPayMast.Columns.Add(FirstDt);
            DataColumn FirstAmt = new DataColumn("FirstAmt");
            FirstAmt.DataType = System.Type.GetType("System.Decimal");
            FirstAmt.AllowDBNull = false;
            FirstAmt.DefaultValue = 0; 
            rPayMast.Columns.Add(FirstAmt);
            DataColumn IntwlPrd = new DataColumn("IntwlPrd");
            // IntwlPrd and IntwlPrdtype are independent Int16 columns. IntwlAmt beside them is a
            // Decimal that is not derived from them.
            IntwlPrd.DataType = System.Type.GetType("System.Int16");
            IntwlPrd.AllowDBNull = false;
            IntwlPrd.DefaultValue = 0; 
            rPayMast.Columns.Add(IntwlPrd);
            DataColumn IntwlPrdtype = new DataColumn("IntwlPrdtype");
            IntwlPrdtype.DataType = System.Type.GetType("System.Int16");
            IntwlPrdtype.AllowDBNull = false;
            IntwlPrdtype.DefaultValue = 0; 
            rPayMast.Columns.Add(IntwlPrdtype);
            DataColumn IntwlAmt = new DataColumn("IntwlAmt");
            IntwlAmt.DataType = System.Type.GetType("System.Decimal");
            IntwlAmt.AllowDBNull = false;
            IntwlAmt.DefaultValue = 0; 
            rPayMast.Columns.Add(IntwlAmt);
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0; 
            rPayMast.Columns.Add(R);
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0; 
            rPayMast.Columns.Add(T);
            DataColumn BID = new DataColumn("BID");
            BID.DataType = System.Type.GetType("System.String");
            BID.AllowDBNull = true;
            BID.MaxLength = 40;
            rPayMast.Columns.Add(BID);
            DataColumn SLNo = new DataColumn("SLNo");
            SLNo.DataType = System.Type.GetType("System.Int32");
            SLNo.AllowDBNull = false;
            SLNo.DefaultValue = 0; 
            rPayMast.Columns.Add(SLNo);
            DataColumn LocId = new DataColumn("LocId");
            LocId.DataType = System.Type.GetType("System.String");
            LocId.AllowDBNull = false;
            LocId.MaxLength = 40;
            rPayMast.Columns.Add(LocId);
            DataColumn EDT = new DataColumn("EDT");
            EDT.DataType = System.Type.GetType("System.DateTime");
            EDT.AllowDBNull = false;
            rPayMast.Columns.Add(EDT);
            DataColumn PhId = new DataColumn("PhId");
            PhId.DataType = System.Type.GetType("System.String");
            PhId.AllowDBNull = false;
            PhId.MaxLength = 40;
            rPayMast.Columns.Add(PhId);
            DataColumn IntRate = new DataColumn("IntRate");
            // IntRate here is a separate stored Decimal. It is not linked to the IntRate column of
            // the Loan table.
            IntRate.DataType = System.Type.GetType("System.Decimal");
            IntRate.AllowDBNull = false;
            IntRate.DefaultValue = 0; 
            rPayMast.Columns.Add(IntRate);
            DataColumn EmiAmt = new DataColumn("EmiAmt");
            // EmiAmt, NoOfInstment and CalcEmiAmt are stored values with no Expression, so
            // CalcEmiAmt is never computed by the table. NoOfInstment is Int32, so it can exceed
            // 32767.
            EmiAmt.DataType = System.Type.GetType("System.Decimal");
            EmiAmt.AllowDBNull = false;
            EmiAmt.DefaultValue = 0; 
            rPayMast.Columns.Add(EmiAmt);
            DataColumn NoOfInstment = new DataColumn("NoOfInstment");
            NoOfInstment.DataType = System.Type.GetType("System.Int32");
            NoOfInstment.AllowDBNull = false;
            NoOfInstment.DefaultValue = 0; 
            rPayMast.Columns.Add(NoOfInstment);
            DataColumn CalcEmiAmt = new DataColumn("CalcEmiAmt");
            CalcEmiAmt.DataType = System.Type.GetType("System.Decimal");
            CalcEmiAmt.AllowDBNull = false;
            CalcEmiAmt.DefaultValue = 0; 
            rPayMast.Columns.Add(CalcEmiAmt);
            DataColumn AcParentId = new DataColumn("AcParentId");
            AcParentId.DataType = System.Type.GetType("System.String");
            // AcParentId is required here, unlike in intTran and lnAddsancM, where it is nullable.
            AcParentId.AllowDBNull = false;
            AcParentId.MaxLength = 40;
            rPayMast.Columns.Add(AcParentId);
            DataColumn FactAcmastId = new DataColumn("FactAcmastId");
            FactAcmastId.DataType = System.Type.GetType("System.String");
            FactAcmastId.AllowDBNull = true;
            FactAcmastId.MaxLength = 40;
            rPayMast.Columns.Add(FactAcmastId);
            DataColumn TNO = new DataColumn("TNO");
            // The column is spelled TNO, capped at 30 characters, with an empty-string default.
            TNO.DataType = System.Type.GetType("System.String");
            TNO.AllowDBNull = false;
            TNO.MaxLength = 30;
            TNO.DefaultValue = String.Empty; 
            rPayMast.Columns.Add(TNO);
            DataColumn UID = new DataColumn("UID");
            UID.DataType = System.Type.GetType("System.String");
            UID.AllowDBNull = true;
            UID.MaxLength = 40;
            rPayMast.Columns.Add(UID);
            DataColumn UCID = new DataColumn("UCID");
            UCID.DataType = System.Type.GetType("System.String");
            UCID.AllowDBNull = true;
            UCID.MaxLength = 40;
            rPayMast.Columns.Add(UCID);
            DataColumn UN = new DataColumn("UN");
            UN.DataType = System.Type.GetType("System.String");
            UN.AllowDBNull = false;
            UN.MaxLength = 20;
            UN.DefaultValue = String.Empty; 
            rPayMast.Columns.Add(UN);
            DataColumn UC = new DataColumn("UC");
            UC.DataType = System.Type.GetType("System.String");
            UC.AllowDBNull = false;
            UC.MaxLength = 20;
            UC.DefaultValue = String.Empty; 
            rPayMast.Columns.Add(UC);
            DataColumn AP = new DataColumn("AP");
            AP.DataType = System.Type.GetType("System.String");
            AP.AllowDBNull = false;
            AP.MaxLength = 20;
            AP.DefaultValue = String.Empty; 
            rPayMast.Columns.Add(AP);
            DataColumn AID = new DataColumn("AID");
            AID.DataType = System.Type.GetType("System.String");
            AID.AllowDBNull = true;
            AID.MaxLength = 40;
            rPayMast.Columns.Add(AID);
            DataColumn Mid = new DataColumn("Mid");
            // The column is spelled Mid and is non-null with no default, so rows fail to add until
            // it is set.
            Mid.DataType = System.Type.GetType("System.String");
            Mid.AllowDBNull = false;
            Mid.MaxLength = 40;
            rPayMast.Columns.Add(Mid);
            DataColumn SecID = new DataColumn("SecID");
            SecID.DataType = System.Type.GetType("System.String");
            SecID.AllowDBNull = true;
            SecID.MaxLength = 40;
            rPayMast.Columns.Add(SecID);
            DataColumn EndDt = new DataColumn("EndDt");
            // EndDt, IntFromDt and IntToDt are nullable dates. IntAmount below defaults to 0 and
            // is not computed from them.
            EndDt.DataType = System.Type.GetType("System.DateTime");
            EndDt.AllowDBNull = true;
            rPayMast.Columns.Add(EndDt);
            DataColumn IntFromDt = new DataColumn("IntFromDt");
            IntFromDt.DataType = System.Type.GetType("System.DateTime");
            IntFromDt.AllowDBNull = true;
            rPayMast.Columns.Add(IntFromDt);
            DataColumn IntToDt = new DataColumn("IntToDt");
            IntToDt.DataType = System.Type.GetType("System.DateTime");
            IntToDt.AllowDBNull = true;
            rPayMast.Columns.Add(IntToDt);
            DataColumn IntAmount = new DataColumn("IntAmount");
            IntAmount.DataType = System.Type.GetType("System.Decimal");
            IntAmount.AllowDBNull = false;
            IntAmount.DefaultValue = 0; 
            rPayMast.Columns.Add(IntAmount);
            DataColumn IsReShedule = new DataColumn("IsReShedule");
            // IsReShedule, spelled as shown, is an Int16 defaulting to 0. The schema does not
            // limit it to 0 and 1.
            IsReShedule.DataType = System.Type.GetType("System.Int16");
            IsReShedule.AllowDBNull = false;
            IsReShedule.DefaultValue = 0; 
            rPayMast.Columns.Add(IsReShedule);
            DataColumn Dt = new DataColumn("Dt");
            Dt.DataType = System.Type.GetType("System.DateTime");
            Dt.AllowDBNull = true;
            rPayMast.Columns.Add(Dt);
            DataColumn IsReSheduleEOM = new DataColumn("IsReSheduleEOM");
            // IsReSheduleEOM is a second Int16 defaulting to 0, independent of IsReShedule.
            IsReSheduleEOM.DataType = System.Type.GetType("System.Int16");
            IsReSheduleEOM.AllowDBNull = false;
            IsReSheduleEOM.DefaultValue = 0;
            rPayMast.Columns.Add(IsReSheduleEOM);
            DataColumn LnAddsancMId = new DataColumn("LnAddsancMId");
            // LnAddsancMId differs only in case from lnAddsancM's key column LnAddsancMID. It is
            // nullable and unconstrained.
            LnAddsancMId.DataType = System.Type.GetType("System.String");
            LnAddsancMId.AllowDBNull = true;
            LnAddsancMId.MaxLength = 40;
            rPayMast.Columns.Add(LnAddsancMId);
            DataColumn RHLPrdM = new DataColumn("RHLPrdM");
            // RHLPrdM and RHLPrdD are separate Int16 columns defaulting to 0, with the RHLPrdD
            // column added last.
            RHLPrdM.DataType = System.Type.GetType("System.Int16");
            RHLPrdM.AllowDBNull = false;
            RHLPrdM.DefaultValue = 0; 
            rPayMast.Columns.Add(RHLPrdM);
            DataColumn OID = new DataColumn("OID");
            OID.DataType = System.Type.GetType("System.String");
            OID.AllowDBNull = true;
            OID.MaxLength = 40;
            rPayMast.Columns.Add(OID);
            DataColumn IsRenewal = new DataColumn("IsRenewal");
            // IsRenewal is another Int16 defaulting to 0.
            IsRenewal.DataType = System.Type.GetType("System.Int16");
            IsRenewal.AllowDBNull = false;
            IsRenewal.DefaultValue = 0; 
            rPayMast.Columns.Add(IsRenewal);
            DataColumn RHLPrdD = new DataColumn("RHLPrdD");
            RHLPrdD.DataType = System.Type.GetType("System.Int16");
            RHLPrdD.AllowDBNull = false;
            RHLPrdD.DefaultValue = 0; 
            rPayMast.Columns.Add(RHLPrdD);

            // RPayMastID is the key. rPayDet's nullable RPayMastId column differs only in case and
            // is not linked.
            DataColumn[] rPayMastPrimaryKey = new DataColumn[1];
            rPayMastPrimaryKey[0] = rPayMast.Columns["RPayMastID"];
            rPayMast.PrimaryKey = rPayMastPrimaryKey;
            return rPayMast;
        }
        #endregion RPayMast

        #region RPayDet

        /// <summary>
        /// Builds RPayDet keyed on RPayDetID, with caps on every string column. RPayDetID,
        /// AcmastId, LocId, EDT and PhId are required without defaults.
        /// </summary>
        public DataTable rPayDet()
        {
            DataTable rPayDet = new DataTable("RPayDet");
            DataColumn RPayDetID = new DataColumn("RPayDetID");
            RPayDetID.DataType = System.Type.GetType("System.String");
            RPayDetID.AllowDBNull = false;
            RPayDetID.MaxLength = 40;
            rPayDet.Columns.Add(RPayDetID);
            DataColumn RPayMastId = new DataColumn("RPayMastId");
            // RPayMastId is nullable, so a detail row can exist without naming an RPayMast row,
            // and a value it does name is not checked.
            RPayMastId.DataType = System.Type.GetType("System.String");
            RPayMastId.AllowDBNull = true;
            RPayMastId.MaxLength = 40;
            rPayDet.Columns.Add(RPayMastId);
            DataColumn AcmastId = new DataColumn("AcmastId");
            AcmastId.DataType = System.Type.GetType("System.String");
            // AcmastId is required here, as it is in rPayMast.
            AcmastId.AllowDBNull = false;
            AcmastId.MaxLength = 40;
            rPayDet.Columns.Add(AcmastId);
            DataColumn Dt = new DataColumn("Dt");
            Dt.DataType = System.Type.GetType("System.DateTime");
            Dt.AllowDBNull = true;
            rPayDet.Columns.Add(Dt);
            DataColumn Amount = new DataColumn("Amount");
            // Amount defaults to 0, and Dt above is a nullable date.
            Amount.DataType = System.Type.GetType("System.Decimal");
            Amount.AllowDBNull = false;
            Amount.DefaultValue = 0; 
            rPayDet.Columns.Add(Amount);
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0; 
            rPayDet.Columns.Add(R);
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0; 
            rPayDet.Columns.Add(T);
            DataColumn BID = new DataColumn("BID");
            BID.DataType = System.Type.GetType("System.String");
            BID.AllowDBNull = true;
            BID.MaxLength = 40;
            rPayDet.Columns.Add(BID);
            DataColumn SLNo = new DataColumn("SLNo");
            SLNo.DataType = System.Type.GetType("System.Int32");
            SLNo.AllowDBNull = false;
            SLNo.DefaultValue = 0; 
            rPayDet.Columns.Add(SLNo);
            DataColumn LocId = new DataColumn("LocId");
            LocId.DataType = System.Type.GetType("System.String");
            LocId.AllowDBNull = false;
            LocId.MaxLength = 40;
            rPayDet.Columns.Add(LocId);
            DataColumn EDT = new DataColumn("EDT");
            EDT.DataType = System.Type.GetType("System.DateTime");
            EDT.AllowDBNull = false;
            rPayDet.Columns.Add(EDT);
            DataColumn PhId = new DataColumn("PhId");
            PhId.DataType = System.Type.GetType("System.String");
            PhId.AllowDBNull = false;
            PhId.MaxLength = 40;
            rPayDet.Columns.Add(PhId);
            DataColumn EmiAmt = new DataColumn("EmiAmt");
            // EmiAmt and IntAmt are independent Decimals defaulting to 0. Neither is derived from
            // Amount.
            EmiAmt.DataType = System.Type.GetType("System.Decimal");
            EmiAmt.AllowDBNull = false;
            EmiAmt.DefaultValue = 0; 
            rPayDet.Columns.Add(EmiAmt);
            DataColumn IntAmt = new DataColumn("IntAmt");
            IntAmt.DataType = System.Type.GetType("System.Decimal");
            IntAmt.AllowDBNull = false;
            IntAmt.DefaultValue = 0; 
            rPayDet.Columns.Add(IntAmt);
            DataColumn FactAcmastId = new DataColumn("FactAcmastId");
            FactAcmastId.DataType = System.Type.GetType("System.String");
            FactAcmastId.AllowDBNull = true;
            FactAcmastId.MaxLength = 40;
            rPayDet.Columns.Add(FactAcmastId);
            DataColumn Tno = new DataColumn("Tno");
            Tno.DataType = System.Type.GetType("System.String");
            Tno.AllowDBNull = false;
            Tno.MaxLength = 30;
            Tno.DefaultValue = String.Empty; 
            rPayDet.Columns.Add(Tno);
            DataColumn FromDt = new DataColumn("FromDt");
            // FromDt is a nullable date. No constraint compares it with Dt or PreviousDt.
            FromDt.DataType = System.Type.GetType("System.DateTime");
            FromDt.AllowDBNull = true;
            rPayDet.Columns.Add(FromDt);
            DataColumn IsReShedule = new DataColumn("IsReShedule");
            // IsReShedule repeats the Int16 column of rPayMast, defaulting to 0. The two copies
            // are not kept in step by the table.
            IsReShedule.DataType = System.Type.GetType("System.Int16");
            IsReShedule.AllowDBNull = false;
            IsReShedule.DefaultValue = 0; 
            rPayDet.Columns.Add(IsReShedule);
            DataColumn LnAddsancMId = new DataColumn("LnAddsancMId");
            LnAddsancMId.DataType = System.Type.GetType("System.String");
            LnAddsancMId.AllowDBNull = true;
            LnAddsancMId.MaxLength = 40;
            rPayDet.Columns.Add(LnAddsancMId);
            DataColumn PreviousDt = new DataColumn("PreviousDt");
            // PreviousDt is the last column added and accepts DBNull.
            PreviousDt.DataType = System.Type.GetType("System.DateTime");
            PreviousDt.AllowDBNull = true;
            rPayDet.Columns.Add(PreviousDt);
            // RPayDetID is the key. Many detail rows may share an RPayMastId.
            DataColumn[] rPayDetPrimaryKey = new DataColumn[1];
            rPayDetPrimaryKey[0] = rPayDet.Columns["RPayDetID"];
            rPayDet.PrimaryKey = rPayDetPrimaryKey;
            return rPayDet;
        }
        #endregion RPayDet


        #region PledgeLN

        /// <summary>
        /// Builds PledgeLN keyed on PledgeLNID, with no string caps. PledgeLNID, LocID, EDt, PhID
        /// and AcmastId are non-null without defaults. LnAcHeadId and LnAcSubId are optional.
        /// </summary>
        public DataTable pledgeLN()
        {
            DataTable pledgeLN = new DataTable("PledgeLN");
            DataColumn PledgeLNID = new DataColumn("PledgeLNID");
            PledgeLNID.DataType = System.Type.GetType("System.String");
            PledgeLNID.AllowDBNull = false;
            pledgeLN.Columns.Add(PledgeLNID);
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0; 
            pledgeLN.Columns.Add(R);
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0; 
            pledgeLN.Columns.Add(T);
            DataColumn SlNo = new DataColumn("SlNo");
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0; 
            pledgeLN.Columns.Add(SlNo);
            DataColumn LocID = new DataColumn("LocID");
            LocID.DataType = System.Type.GetType("System.String");
            LocID.AllowDBNull = false;
            pledgeLN.Columns.Add(LocID);
            DataColumn EDt = new DataColumn("EDt");
            EDt.DataType = System.Type.GetType("System.DateTime");
            EDt.AllowDBNull = false;
            pledgeLN.Columns.Add(EDt);
            DataColumn PhID = new DataColumn("PhID");
            PhID.DataType = System.Type.GetType("System.String");
            PhID.AllowDBNull = false;
            pledgeLN.Columns.Add(PhID);
            DataColumn TNo = new DataColumn("TNo");
            TNo.DataType = System.Type.GetType("System.String");
            TNo.AllowDBNull = false;
            TNo.DefaultValue = String.Empty; 
            pledgeLN.Columns.Add(TNo);
            DataColumn AcmastId = new DataColumn("AcmastId");
            AcmastId.DataType = System.Type.GetType("System.String");
            // AcmastId is required, so a row added without it raises NoNullAllowedException while
            // constraints are enforced.
            AcmastId.AllowDBNull = false;
            pledgeLN.Columns.Add(AcmastId);
            DataColumn LnAcHeadId = new DataColumn("LnAcHeadId");
            // LnAcHeadId and LnAcSubId accept DBNull independently, so one can be set without the
            // other.
            LnAcHeadId.DataType = System.Type.GetType("System.String");
            LnAcHeadId.AllowDBNull = true;
            pledgeLN.Columns.Add(LnAcHeadId);
            DataColumn LnAcSubId = new DataColumn("LnAcSubId");
            LnAcSubId.DataType = System.Type.GetType("System.String");
            LnAcSubId.AllowDBNull = true;
            pledgeLN.Columns.Add(LnAcSubId);
            DataColumn Remark = new DataColumn("Remark");
            Remark.DataType = System.Type.GetType("System.String");
            Remark.AllowDBNull = false;
            Remark.DefaultValue = String.Empty; 
            pledgeLN.Columns.Add(Remark);
            // PledgeLNID is the key. Several rows may share an AcmastId.
            DataColumn[] pledgeLNPrimaryKey = new DataColumn[1];
            pledgeLNPrimaryKey[0] = pledgeLN.Columns["PledgeLNID"];
            pledgeLN.PrimaryKey = pledgeLNPrimaryKey;
            return pledgeLN;
        }
        #endregion PledgeLN


        #region IntAmend

        /// <summary>
        /// Builds IntAmend keyed on IntAmendId, with no string caps. IntAmendId, LocId, EDT, mid
        /// and PhId are non-null without defaults. IntAmend has no PhID-style MID capital spelling:
        /// its required column is lowercase mid.
        /// </summary>
        public DataTable intAmend()
        {
            DataTable intAmend = new DataTable("IntAmend");
            DataColumn IntAmendId = new DataColumn("IntAmendId");
            IntAmendId.DataType = System.Type.GetType("System.String");
            IntAmendId.AllowDBNull = false;
            intAmend.Columns.Add(IntAmendId);
            // The date column is named dt in lowercase and is nullable. A case-insensitive lookup
            // for Dt still finds it.
            DataColumn dt = new DataColumn("dt");
            dt.DataType = System.Type.GetType("System.DateTime");
            dt.AllowDBNull = true;
            intAmend.Columns.Add(dt);
            DataColumn RefNo = new DataColumn("RefNo");
            // RefNo and TNO are non-null strings defaulting to empty, so unset rows read as empty
            // strings.
            RefNo.DataType = System.Type.GetType("System.String");
            RefNo.AllowDBNull = false;
            RefNo.DefaultValue = String.Empty; 
            intAmend.Columns.Add(RefNo);
            DataColumn TNO = new DataColumn("TNO");
            TNO.DataType = System.Type.GetType("System.String");
            TNO.AllowDBNull = false;
            TNO.DefaultValue = String.Empty; 
            intAmend.Columns.Add(TNO);
            DataColumn SlNo = new DataColumn("SlNo");
            // SlNo is Int32 defaulting to 0. This table has no Int16 counters besides R and T.
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0; 
            intAmend.Columns.Add(SlNo);
            DataColumn LocId = new DataColumn("LocId");
            LocId.DataType = System.Type.GetType("System.String");
            LocId.AllowDBNull = false;
            intAmend.Columns.Add(LocId);
            DataColumn UID = new DataColumn("UID");
            UID.DataType = System.Type.GetType("System.String");
            UID.AllowDBNull = true;
            intAmend.Columns.Add(UID);
            DataColumn UCID = new DataColumn("UCID");
            UCID.DataType = System.Type.GetType("System.String");
            UCID.AllowDBNull = true;
            intAmend.Columns.Add(UCID);
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0; 
            intAmend.Columns.Add(R);
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0; 
            intAmend.Columns.Add(T);
            DataColumn BID = new DataColumn("BID");
            BID.DataType = System.Type.GetType("System.String");
            BID.AllowDBNull = true;
            intAmend.Columns.Add(BID);
            DataColumn UN = new DataColumn("UN");
            UN.DataType = System.Type.GetType("System.String");
            UN.AllowDBNull = false;
            UN.DefaultValue = String.Empty; 
            intAmend.Columns.Add(UN);
            DataColumn UC = new DataColumn("UC");
            UC.DataType = System.Type.GetType("System.String");
            UC.AllowDBNull = false;
            UC.DefaultValue = String.Empty; 
            intAmend.Columns.Add(UC);
            DataColumn AP = new DataColumn("AP");
            AP.DataType = System.Type.GetType("System.String");
            AP.AllowDBNull = false;
            AP.DefaultValue = String.Empty; 
            intAmend.Columns.Add(AP);
            DataColumn AID = new DataColumn("AID");
            AID.DataType = System.Type.GetType("System.String");
            AID.AllowDBNull = true;
            intAmend.Columns.Add(AID);
            DataColumn EDT = new DataColumn("EDT");
            EDT.DataType = System.Type.GetType("System.DateTime");
            EDT.AllowDBNull = false;
            intAmend.Columns.Add(EDT);
            DataColumn SecId = new DataColumn("SecId");
            SecId.DataType = System.Type.GetType("System.String");
            SecId.AllowDBNull = true;
            intAmend.Columns.Add(SecId);
            DataColumn mid = new DataColumn("mid");
            // mid is required with no default, so a row cannot be added until mid is set.
            mid.DataType = System.Type.GetType("System.String");
            mid.AllowDBNull = false;
            intAmend.Columns.Add(mid);
            DataColumn PhId = new DataColumn("PhId");
            PhId.DataType = System.Type.GetType("System.String");
            PhId.AllowDBNull = false;
            intAmend.Columns.Add(PhId);
            DataColumn AmendTypeId = new DataColumn("AmendTypeId");
            // AmendTypeId is nullable, the last column added.
            AmendTypeId.DataType = System.Type.GetType("System.String");
            AmendTypeId.AllowDBNull = true;
            intAmend.Columns.Add(AmendTypeId);
            // IntAmendId is the key. intTran's nullable IntAmendId column carries the same name
            // but is not linked by a relation.
            DataColumn[] intAmendPrimaryKey = new DataColumn[1];
            intAmendPrimaryKey[0] = intAmend.Columns["IntAmendId"];
            intAmend.PrimaryKey = intAmendPrimaryKey;
            return intAmend;
        }
        #endregion IntAmend


        #region LnAddsancM

        /// <summary>
        /// Builds LnAddsancM keyed on LnAddsancMID, with caps on every string column. LnAddsancMID,
        /// LocID, EDt, PhID and MID are required without defaults. Both AcParentId and AcmastId are
        /// optional here.
        /// </summary>
        public DataTable lnAddsancM()
        {
            DataTable lnAddsancM = new DataTable("LnAddsancM");
            DataColumn LnAddsancMID = new DataColumn("LnAddsancMID");
            LnAddsancMID.DataType = System.Type.GetType("System.String");
            LnAddsancMID.AllowDBNull = false;
            LnAddsancMID.MaxLength = 40;
            lnAddsancM.Columns.Add(LnAddsancMID);
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0; 
            lnAddsancM.Columns.Add(R);
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0; 
            lnAddsancM.Columns.Add(T);
            DataColumn SlNo = new DataColumn("SlNo");
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0; 
            lnAddsancM.Columns.Add(SlNo);
            DataColumn LocID = new DataColumn("LocID");
            LocID.DataType = System.Type.GetType("System.String");
            LocID.AllowDBNull = false;
            LocID.MaxLength = 40;
            lnAddsancM.Columns.Add(LocID);
            DataColumn EDt = new DataColumn("EDt");
            EDt.DataType = System.Type.GetType("System.DateTime");
            EDt.AllowDBNull = false;
            lnAddsancM.Columns.Add(EDt);
            DataColumn PhID = new DataColumn("PhID");
            PhID.DataType = System.Type.GetType("System.String");
            PhID.AllowDBNull = false;
            PhID.MaxLength = 40;
            lnAddsancM.Columns.Add(PhID);
            DataColumn MID = new DataColumn("MID");
            MID.DataType = System.Type.GetType("System.String");
            MID.AllowDBNull = false;
            MID.MaxLength = 40;
            lnAddsancM.Columns.Add(MID);
            DataColumn OID = new DataColumn("OID");
            OID.DataType = System.Type.GetType("System.String");
            OID.AllowDBNull = true;
            OID.MaxLength = 40;
            lnAddsancM.Columns.Add(OID);
            DataColumn UN = new DataColumn("UN");
            UN.DataType = System.Type.GetType("System.String");
            UN.AllowDBNull = false;
            UN.MaxLength = 20;
            UN.DefaultValue = String.Empty; 
            lnAddsancM.Columns.Add(UN);
            DataColumn UCID = new DataColumn("UCID");
            UCID.DataType = System.Type.GetType("System.String");
            UCID.AllowDBNull = true;
            UCID.MaxLength = 40;
            lnAddsancM.Columns.Add(UCID);
            DataColumn UC = new DataColumn("UC");
            UC.DataType = System.Type.GetType("System.String");
            UC.AllowDBNull = false;
            UC.MaxLength = 20;
            UC.DefaultValue = String.Empty; 
            lnAddsancM.Columns.Add(UC);
            DataColumn AID = new DataColumn("AID");
            AID.DataType = System.Type.GetType("System.String");
            AID.AllowDBNull = true;
            AID.MaxLength = 40;
            lnAddsancM.Columns.Add(AID);
            DataColumn AP = new DataColumn("AP");
            AP.DataType = System.Type.GetType("System.String");
            AP.AllowDBNull = false;
            AP.MaxLength = 20;
            AP.DefaultValue = String.Empty; 
            lnAddsancM.Columns.Add(AP);
            DataColumn SecID = new DataColumn("SecID");
            SecID.DataType = System.Type.GetType("System.String");
            SecID.AllowDBNull = true;
            SecID.MaxLength = 40;
            lnAddsancM.Columns.Add(SecID);
            DataColumn TNo = new DataColumn("TNo");
            TNo.DataType = System.Type.GetType("System.String");
            TNo.AllowDBNull = false;
            TNo.MaxLength = 30;
            TNo.DefaultValue = String.Empty; 
            lnAddsancM.Columns.Add(TNo);
            DataColumn Dt = new DataColumn("Dt");
            Dt.DataType = System.Type.GetType("System.DateTime");
            Dt.AllowDBNull = true;
            lnAddsancM.Columns.Add(Dt);
            DataColumn AcParentId = new DataColumn("AcParentId");
            // AcParentId is nullable here, whereas rPayMast requires it.
            AcParentId.DataType = System.Type.GetType("System.String");
            AcParentId.AllowDBNull = true;
            AcParentId.MaxLength = 40;
            lnAddsancM.Columns.Add(AcParentId);
            DataColumn AcmastId = new DataColumn("AcmastId");
            // AcmastId is nullable with a 40-character cap.
            AcmastId.DataType = System.Type.GetType("System.String");
            AcmastId.AllowDBNull = true;
            AcmastId.MaxLength = 40;
            lnAddsancM.Columns.Add(AcmastId);
            DataColumn SancAmt = new DataColumn("SancAmt");
            // SancAmt defaults to 0 and is not linked to Loan's SancAmt or TotSancAmt.
            SancAmt.DataType = System.Type.GetType("System.Decimal");
            SancAmt.AllowDBNull = false;
            SancAmt.DefaultValue = 0; 
            lnAddsancM.Columns.Add(SancAmt);
            DataColumn IntwlPrd = new DataColumn("IntwlPrd");
            // IntwlPrd and IntwlPrdtype are the same Int16 pair seen in loan and rPayMast, each
            // defaulting to 0.
            IntwlPrd.DataType = System.Type.GetType("System.Int16");
            IntwlPrd.AllowDBNull = false;
            IntwlPrd.DefaultValue = 0; 
            lnAddsancM.Columns.Add(IntwlPrd);
            DataColumn IntwlPrdtype = new DataColumn("IntwlPrdtype");
            IntwlPrdtype.DataType = System.Type.GetType("System.Int16");
            IntwlPrdtype.AllowDBNull = false;
            IntwlPrdtype.DefaultValue = 0; 
            lnAddsancM.Columns.Add(IntwlPrdtype);
            DataColumn RpayDt = new DataColumn("RpayDt");
            // RpayDt is a nullable date, so a row may have no date here.
            RpayDt.DataType = System.Type.GetType("System.DateTime");
            RpayDt.AllowDBNull = true;
            lnAddsancM.Columns.Add(RpayDt);
            DataColumn IsMultiRepay = new DataColumn("IsMultiRepay");
            // IsMultiRepay is Int16 defaulting to 0, the same shape as in the Loan table, and the
            // two are not linked.
            IsMultiRepay.DataType = System.Type.GetType("System.Int16");
            IsMultiRepay.AllowDBNull = false;
            IsMultiRepay.DefaultValue = 0; 
            lnAddsancM.Columns.Add(IsMultiRepay);
            // LnAddsancMID is the key. dispMast, rPayMast and rPayDet carry columns that match it
            // by name or by name ignoring case, but none is linked by a relation here.
            DataColumn[] lnAddsancMPrimaryKey = new DataColumn[1];
            lnAddsancMPrimaryKey[0] = lnAddsancM.Columns["LnAddsancMID"];
            lnAddsancM.PrimaryKey = lnAddsancMPrimaryKey;
            return lnAddsancM;
        }
        #endregion LnAddsancM


        #region LnUsedMast

        /// <summary>
        /// Builds LnUsedMast keyed on LnUsedMastID, with no string caps. LnUsedMastID, LocID, EDt,
        /// PhID and MID are required without defaults. Name and LnUsedClassCode default to empty
        /// strings.
        /// </summary>
        public DataTable lnUsedMast()
        {
            DataTable lnUsedMast = new DataTable("LnUsedMast");
            DataColumn LnUsedMastID = new DataColumn("LnUsedMastID");
            LnUsedMastID.DataType = System.Type.GetType("System.String");
            LnUsedMastID.AllowDBNull = false;
            lnUsedMast.Columns.Add(LnUsedMastID);
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0; 
            lnUsedMast.Columns.Add(R);
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0; 
            lnUsedMast.Columns.Add(T);
            DataColumn SlNo = new DataColumn("SlNo");
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0; 
            lnUsedMast.Columns.Add(SlNo);
            DataColumn LocID = new DataColumn("LocID");
            LocID.DataType = System.Type.GetType("System.String");
            LocID.AllowDBNull = false;
            lnUsedMast.Columns.Add(LocID);
            DataColumn EDt = new DataColumn("EDt");
            EDt.DataType = System.Type.GetType("System.DateTime");
            EDt.AllowDBNull = false;
            lnUsedMast.Columns.Add(EDt);
            DataColumn PhID = new DataColumn("PhID");
            PhID.DataType = System.Type.GetType("System.String");
            PhID.AllowDBNull = false;
            lnUsedMast.Columns.Add(PhID);
            DataColumn MID = new DataColumn("MID");
            MID.DataType = System.Type.GetType("System.String");
            MID.AllowDBNull = false;
            // MID is non-null with no default, so it must be set before Rows.Add.
            lnUsedMast.Columns.Add(MID);
            DataColumn UID = new DataColumn("UID");
            UID.DataType = System.Type.GetType("System.String");
            UID.AllowDBNull = true;
            lnUsedMast.Columns.Add(UID);
            DataColumn UN = new DataColumn("UN");
            UN.DataType = System.Type.GetType("System.String");
            UN.AllowDBNull = false;
            UN.DefaultValue = String.Empty; 
            lnUsedMast.Columns.Add(UN);
            DataColumn UCID = new DataColumn("UCID");
            UCID.DataType = System.Type.GetType("System.String");
            UCID.AllowDBNull = true;
            lnUsedMast.Columns.Add(UCID);
            DataColumn UC = new DataColumn("UC");
            UC.DataType = System.Type.GetType("System.String");
            UC.AllowDBNull = false;
            UC.DefaultValue = String.Empty; 
            lnUsedMast.Columns.Add(UC);
            DataColumn AID = new DataColumn("AID");
            AID.DataType = System.Type.GetType("System.String");
            AID.AllowDBNull = true;
            lnUsedMast.Columns.Add(AID);
            DataColumn AP = new DataColumn("AP");
            AP.DataType = System.Type.GetType("System.String");
            AP.AllowDBNull = false;
            AP.DefaultValue = String.Empty; 
            lnUsedMast.Columns.Add(AP);
            DataColumn SecID = new DataColumn("SecID");
            SecID.DataType = System.Type.GetType("System.String");
            SecID.AllowDBNull = true;
            lnUsedMast.Columns.Add(SecID);
            DataColumn TNo = new DataColumn("TNo");
            TNo.DataType = System.Type.GetType("System.String");
            TNo.AllowDBNull = false;
            TNo.DefaultValue = String.Empty; 
            lnUsedMast.Columns.Add(TNo);
            DataColumn Name = new DataColumn("Name");
            // Name and LnUsedClassCode are uncapped, non-null strings with empty defaults. Neither
            // is unique, so two rows may share a Name.
            Name.DataType = System.Type.GetType("System.String");
            Name.AllowDBNull = false;
            Name.DefaultValue = String.Empty; 
            lnUsedMast.Columns.Add(Name);
            DataColumn LnUsedClassCode = new DataColumn("LnUsedClassCode");
            LnUsedClassCode.DataType = System.Type.GetType("System.String");
            LnUsedClassCode.AllowDBNull = false;
            LnUsedClassCode.DefaultValue = String.Empty; 
            lnUsedMast.Columns.Add(LnUsedClassCode);
            // LnUsedMastID is the key. pledgeCrop's nullable LnUsedMastID column uses the same
            // name but is not linked.
            DataColumn[] lnUsedMastPrimaryKey = new DataColumn[1];
            lnUsedMastPrimaryKey[0] = lnUsedMast.Columns["LnUsedMastID"];
            lnUsedMast.PrimaryKey = lnUsedMastPrimaryKey;
            return lnUsedMast;
        }
        #endregion LnUsedMast


        #region LnVerifyMast

        /// <summary>
        /// Builds LnVerifyMast keyed on LnVerifyMastID, with caps on every string column.
        /// LnVerifyMastID, LocID, EDt, PhID, MID and AcHeadId are required without defaults.
        /// </summary>
        public DataTable lnVerifyMast()
        {
            DataTable lnVerifyMast = new DataTable("LnVerifyMast");
            DataColumn LnVerifyMastID = new DataColumn("LnVerifyMastID");
            LnVerifyMastID.DataType = System.Type.GetType("System.String");
            LnVerifyMastID.AllowDBNull = false;
            LnVerifyMastID.MaxLength = 40;
            lnVerifyMast.Columns.Add(LnVerifyMastID);
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0; 
            lnVerifyMast.Columns.Add(R);
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0; 
            lnVerifyMast.Columns.Add(T);
            DataColumn SlNo = new DataColumn("SlNo");
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0; 
            lnVerifyMast.Columns.Add(SlNo);
            DataColumn LocID = new DataColumn("LocID");
            LocID.DataType = System.Type.GetType("System.String");
            LocID.AllowDBNull = false;
            LocID.MaxLength = 40;
            lnVerifyMast.Columns.Add(LocID);
            DataColumn EDt = new DataColumn("EDt");
            EDt.DataType = System.Type.GetType("System.DateTime");
            EDt.AllowDBNull = false;
            lnVerifyMast.Columns.Add(EDt);
            DataColumn PhID = new DataColumn("PhID");
            PhID.DataType = System.Type.GetType("System.String");
            PhID.AllowDBNull = false;
            PhID.MaxLength = 40;
            lnVerifyMast.Columns.Add(PhID);
            DataColumn MID = new DataColumn("MID");
            MID.DataType = System.Type.GetType("System.String");
            MID.AllowDBNull = false;
            MID.MaxLength = 40;
            lnVerifyMast.Columns.Add(MID);
            DataColumn UID = new DataColumn("UID");
            UID.DataType = System.Type.GetType("System.String");
            UID.AllowDBNull = true;
            UID.MaxLength = 40;
            lnVerifyMast.Columns.Add(UID);
            DataColumn UN = new DataColumn("UN");
            UN.DataType = System.Type.GetType("System.String");
            UN.AllowDBNull = false;
            UN.MaxLength = 20;
            UN.DefaultValue = String.Empty; 
            lnVerifyMast.Columns.Add(UN);
            DataColumn UCID = new DataColumn("UCID");
            UCID.DataType = System.Type.GetType("System.String");
            UCID.AllowDBNull = true;
            UCID.MaxLength = 40;
            lnVerifyMast.Columns.Add(UCID);
            DataColumn UC = new DataColumn("UC");
            UC.DataType = System.Type.GetType("System.String");
            UC.AllowDBNull = false;
            UC.MaxLength = 20;
            UC.DefaultValue = String.Empty; 
            lnVerifyMast.Columns.Add(UC);
            DataColumn AID = new DataColumn("AID");
            AID.DataType = System.Type.GetType("System.String");
            AID.AllowDBNull = true;
            AID.MaxLength = 40;
            lnVerifyMast.Columns.Add(AID);
            DataColumn AP = new DataColumn("AP");
            AP.DataType = System.Type.GetType("System.String");
            AP.AllowDBNull = false;
            AP.MaxLength = 20;
            AP.DefaultValue = String.Empty; 
            lnVerifyMast.Columns.Add(AP);
            DataColumn SecID = new DataColumn("SecID");
            SecID.DataType = System.Type.GetType("System.String");
            SecID.AllowDBNull = true;
            SecID.MaxLength = 40;
            lnVerifyMast.Columns.Add(SecID);
            DataColumn TNo = new DataColumn("TNo");
            TNo.DataType = System.Type.GetType("System.String");
            TNo.AllowDBNull = false;
            TNo.MaxLength = 30;
            TNo.DefaultValue = String.Empty; 
            lnVerifyMast.Columns.Add(TNo);
            DataColumn Dt = new DataColumn("Dt");
            Dt.DataType = System.Type.GetType("System.DateTime");
            Dt.AllowDBNull = true;
            lnVerifyMast.Columns.Add(Dt);
            DataColumn PartyMastId = new DataColumn("PartyMastId");
            // PartyMastId is nullable with a 40-character cap.
            PartyMastId.DataType = System.Type.GetType("System.String");
            PartyMastId.AllowDBNull = true;
            PartyMastId.MaxLength = 40;
            lnVerifyMast.Columns.Add(PartyMastId);
            DataColumn Remark = new DataColumn("Remark");
            Remark.DataType = System.Type.GetType("System.String");
            Remark.AllowDBNull = false;
            // Remark is capped at 100 characters with an empty default.
            Remark.MaxLength = 100;
            Remark.DefaultValue = String.Empty; 
            lnVerifyMast.Columns.Add(Remark);
            DataColumn StatusDt = new DataColumn("StatusDt");
            // StatusDt is a nullable date, independent of Dt.
            StatusDt.DataType = System.Type.GetType("System.DateTime");
            StatusDt.AllowDBNull = true;
            lnVerifyMast.Columns.Add(StatusDt);
            DataColumn TotGWt = new DataColumn("TotGWt");
            // TotGWt, TotNWt, TotAmount and TotPuritWt are stored Decimals defaulting to 0. No
            // Expression sums lnVerifyDet or pledgeGold rows into them, so they hold only what the
            // caller stores.
            TotGWt.DataType = System.Type.GetType("System.Decimal");
            TotGWt.AllowDBNull = false;
            TotGWt.DefaultValue = 0; 
            lnVerifyMast.Columns.Add(TotGWt);
            DataColumn TotNWt = new DataColumn("TotNWt");
            TotNWt.DataType = System.Type.GetType("System.Decimal");
            TotNWt.AllowDBNull = false;
            TotNWt.DefaultValue = 0; 
            lnVerifyMast.Columns.Add(TotNWt);
            DataColumn TotAmount = new DataColumn("TotAmount");
            TotAmount.DataType = System.Type.GetType("System.Decimal");
            TotAmount.AllowDBNull = false;
            TotAmount.DefaultValue = 0; 
            lnVerifyMast.Columns.Add(TotAmount);
            DataColumn AcHeadId = new DataColumn("AcHeadId");
            AcHeadId.DataType = System.Type.GetType("System.String");
            // AcHeadId is required here, so rows fail to add until it is set.
            AcHeadId.AllowDBNull = false;
            AcHeadId.MaxLength = 40;
            lnVerifyMast.Columns.Add(AcHeadId);
            DataColumn TotPuritWt = new DataColumn("TotPuritWt");
            TotPuritWt.DataType = System.Type.GetType("System.Decimal");
            TotPuritWt.AllowDBNull = false;
            TotPuritWt.DefaultValue = 0; 
            lnVerifyMast.Columns.Add(TotPuritWt);
            // LnVerifyMastID is the key. lnVerifyDet requires a column of the same name, but no
            // relation is declared.
            DataColumn[] lnVerifyMastPrimaryKey = new DataColumn[1];
            lnVerifyMastPrimaryKey[0] = lnVerifyMast.Columns["LnVerifyMastID"];
            lnVerifyMast.PrimaryKey = lnVerifyMastPrimaryKey;
            return lnVerifyMast;
        }
        #endregion LnVerifyMast


        #region LnVerifyDet

        /// <summary>
        /// Builds LnVerifyDet keyed on LnVerifyDetID, with no string caps. LnVerifyDetID, LocID,
        /// EDt, PhID, LnVerifyMastID, AcmastId, PledgeGoldId and AcHeadId are all non-null without
        /// defaults. IsVerified defaults to 0.
        /// </summary>
        public DataTable lnVerifyDet()
        {
            DataTable lnVerifyDet = new DataTable("LnVerifyDet");
            DataColumn LnVerifyDetID = new DataColumn("LnVerifyDetID");
            LnVerifyDetID.DataType = System.Type.GetType("System.String");
            LnVerifyDetID.AllowDBNull = false;
            lnVerifyDet.Columns.Add(LnVerifyDetID);
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0; 
            lnVerifyDet.Columns.Add(R);
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0; 
            lnVerifyDet.Columns.Add(T);
            DataColumn SlNo = new DataColumn("SlNo");
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0; 
            lnVerifyDet.Columns.Add(SlNo);
            DataColumn LocID = new DataColumn("LocID");
            LocID.DataType = System.Type.GetType("System.String");
            LocID.AllowDBNull = false;
            lnVerifyDet.Columns.Add(LocID);
            DataColumn EDt = new DataColumn("EDt");
            EDt.DataType = System.Type.GetType("System.DateTime");
            EDt.AllowDBNull = false;
            lnVerifyDet.Columns.Add(EDt);
            DataColumn PhID = new DataColumn("PhID");
            PhID.DataType = System.Type.GetType("System.String");
            PhID.AllowDBNull = false;
            lnVerifyDet.Columns.Add(PhID);
            DataColumn TNo = new DataColumn("TNo");
            TNo.DataType = System.Type.GetType("System.String");
            TNo.AllowDBNull = false;
            TNo.DefaultValue = String.Empty; 
            lnVerifyDet.Columns.Add(TNo);
            DataColumn LnVerifyMastID = new DataColumn("LnVerifyMastID");
            LnVerifyMastID.DataType = System.Type.GetType("System.String");
            // LnVerifyMastID is required but not constrained, so a value that matches no
            // LnVerifyMast row is still accepted.
            LnVerifyMastID.AllowDBNull = false;
            lnVerifyDet.Columns.Add(LnVerifyMastID);
            DataColumn AcmastId = new DataColumn("AcmastId");
            AcmastId.DataType = System.Type.GetType("System.String");
            AcmastId.AllowDBNull = false;
            lnVerifyDet.Columns.Add(AcmastId);
            DataColumn IsVerified = new DataColumn("IsVerified");
            // IsVerified is Int16 defaulting to 0, so an unverified row and an unset row both read
            // 0.
            IsVerified.DataType = System.Type.GetType("System.Int16");
            IsVerified.AllowDBNull = false;
            IsVerified.DefaultValue = 0; 
            lnVerifyDet.Columns.Add(IsVerified);
            DataColumn PledgeGoldId = new DataColumn("PledgeGoldId");
            PledgeGoldId.DataType = System.Type.GetType("System.String");
            // PledgeGoldId is required and uses the same name and type as pledgeGold's key. The
            // table does not check that the pledgeGold row exists.
            PledgeGoldId.AllowDBNull = false;
            lnVerifyDet.Columns.Add(PledgeGoldId);
            DataColumn AcHeadId = new DataColumn("AcHeadId");
            AcHeadId.DataType = System.Type.GetType("System.String");
            AcHeadId.AllowDBNull = false;
            lnVerifyDet.Columns.Add(AcHeadId);
            // LnVerifyDetID is the key. The same LnVerifyMastID and PledgeGoldId pair may appear
            // on several rows.
            DataColumn[] lnVerifyDetPrimaryKey = new DataColumn[1];
            lnVerifyDetPrimaryKey[0] = lnVerifyDet.Columns["LnVerifyDetID"];
            lnVerifyDet.PrimaryKey = lnVerifyDetPrimaryKey;
            return lnVerifyDet;
        }
        #endregion LnVerifyDet

        #region PayOrgMast

        /// <summary>
        /// Builds PayOrgMast keyed on PayOrgMastID, with no string caps. PayOrgMastID, LocID, EDt,
        /// PhID and MID are required without defaults. Almost every other string defaults to empty,
        /// and the ID-style references accept DBNull.
        /// </summary>
        public DataTable payOrgMast()
        {
            DataTable payOrgMast = new DataTable("PayOrgMast");
            DataColumn PayOrgMastID = new DataColumn("PayOrgMastID");
            PayOrgMastID.DataType = System.Type.GetType("System.String");
            PayOrgMastID.AllowDBNull = false;
            payOrgMast.Columns.Add(PayOrgMastID);
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0; 
            payOrgMast.Columns.Add(R);
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0; 
            payOrgMast.Columns.Add(T);
            DataColumn SlNo = new DataColumn("SlNo");
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0; 
            payOrgMast.Columns.Add(SlNo);
            DataColumn LocID = new DataColumn("LocID");
            LocID.DataType = System.Type.GetType("System.String");
            LocID.AllowDBNull = false;
            payOrgMast.Columns.Add(LocID);
            DataColumn EDt = new DataColumn("EDt");
            EDt.DataType = System.Type.GetType("System.DateTime");
            EDt.AllowDBNull = false;
            payOrgMast.Columns.Add(EDt);
            DataColumn PhID = new DataColumn("PhID");
            PhID.DataType = System.Type.GetType("System.String");
            PhID.AllowDBNull = false;
            payOrgMast.Columns.Add(PhID);
            DataColumn MID = new DataColumn("MID");
            MID.DataType = System.Type.GetType("System.String");
            MID.AllowDBNull = false;
            payOrgMast.Columns.Add(MID);
            DataColumn UID = new DataColumn("UID");
            UID.DataType = System.Type.GetType("System.String");
            UID.AllowDBNull = true;
            payOrgMast.Columns.Add(UID);
            DataColumn UN = new DataColumn("UN");
            UN.DataType = System.Type.GetType("System.String");
            UN.AllowDBNull = false;
            UN.DefaultValue = String.Empty; 
            payOrgMast.Columns.Add(UN);
            DataColumn UCID = new DataColumn("UCID");
            UCID.DataType = System.Type.GetType("System.String");
            UCID.AllowDBNull = true;
            payOrgMast.Columns.Add(UCID);
            DataColumn UC = new DataColumn("UC");
            UC.DataType = System.Type.GetType("System.String");
            UC.AllowDBNull = false;
            UC.DefaultValue = String.Empty; 
            payOrgMast.Columns.Add(UC);
            DataColumn AID = new DataColumn("AID");
            AID.DataType = System.Type.GetType("System.String");
            AID.AllowDBNull = true;
            payOrgMast.Columns.Add(AID);
            DataColumn AP = new DataColumn("AP");
            AP.DataType = System.Type.GetType("System.String");
            AP.AllowDBNull = false;
            AP.DefaultValue = String.Empty; 
            payOrgMast.Columns.Add(AP);
            DataColumn SecID = new DataColumn("SecID");
            SecID.DataType = System.Type.GetType("System.String");
            SecID.AllowDBNull = true;
            payOrgMast.Columns.Add(SecID);
            DataColumn TNo = new DataColumn("TNo");
            TNo.DataType = System.Type.GetType("System.String");
            TNo.AllowDBNull = false;
            TNo.DefaultValue = String.Empty; 
            payOrgMast.Columns.Add(TNo);
            DataColumn OrgClassCode = new DataColumn("OrgClassCode");
            // OrgClassCode is a non-null string defaulting to empty.
            OrgClassCode.DataType = System.Type.GetType("System.String");
            OrgClassCode.AllowDBNull = false;
            OrgClassCode.DefaultValue = String.Empty; 
            payOrgMast.Columns.Add(OrgClassCode);
            DataColumn PayOrgNo = new DataColumn("PayOrgNo");
            // PayOrgNo, Pfix and Sfix are stored strings and VcNo is a separate Int32. The table
            // keeps no Expression combining them, so any joined number must be built by the
            // caller.
            PayOrgNo.DataType = System.Type.GetType("System.String");
            PayOrgNo.AllowDBNull = false;
            PayOrgNo.DefaultValue = String.Empty; 
            payOrgMast.Columns.Add(PayOrgNo);
            DataColumn Pfix = new DataColumn("Pfix");
            Pfix.DataType = System.Type.GetType("System.String");
            Pfix.AllowDBNull = false;
            Pfix.DefaultValue = String.Empty; 
            payOrgMast.Columns.Add(Pfix);
            DataColumn VcNo = new DataColumn("VcNo");
            // VcNo is Int32 defaulting to 0, so it can exceed 32767, unlike the Int16 columns.
            VcNo.DataType = System.Type.GetType("System.Int32");
            VcNo.AllowDBNull = false;
            VcNo.DefaultValue = 0; 
            payOrgMast.Columns.Add(VcNo);
            DataColumn Sfix = new DataColumn("Sfix");
            Sfix.DataType = System.Type.GetType("System.String");
            Sfix.AllowDBNull = false;
            Sfix.DefaultValue = String.Empty; 
            payOrgMast.Columns.Add(Sfix);
            DataColumn NomastId = new DataColumn("NomastId");
            NomastId.DataType = System.Type.GetType("System.String");
            NomastId.AllowDBNull = true;
            payOrgMast.Columns.Add(NomastId);
            DataColumn Name = new DataColumn("Name");
            Name.DataType = System.Type.GetType("System.String");
            Name.AllowDBNull = false;
            Name.DefaultValue = String.Empty; 
            payOrgMast.Columns.Add(Name);
            DataColumn Add1 = new DataColumn("Add1");
            // Add1 to Add3 and Post are non-null strings with empty defaults, so an address left
            // unset reads as empty strings rather than DBNull.
            Add1.DataType = System.Type.GetType("System.String");
            Add1.AllowDBNull = false;
            Add1.DefaultValue = String.Empty; 
            payOrgMast.Columns.Add(Add1);
            DataColumn Add2 = new DataColumn("Add2");
            Add2.DataType = System.Type.GetType("System.String");
            Add2.AllowDBNull = false;
            Add2.DefaultValue = String.Empty; 
            payOrgMast.Columns.Add(Add2);
            DataColumn Add3 = new DataColumn("Add3");
            Add3.DataType = System.Type.GetType("System.String");
            Add3.AllowDBNull = false;
            Add3.DefaultValue = String.Empty; 
            payOrgMast.Columns.Add(Add3);
            DataColumn Post = new DataColumn("Post");
            Post.DataType = System.Type.GetType("System.String");
            Post.AllowDBNull = false;
            Post.DefaultValue = String.Empty; 
            payOrgMast.Columns.Add(Post);
            DataColumn PinCode = new DataColumn("PinCode");
            // PinCode is stored as a string, so a value such as 012345 keeps its leading zero,
            // which a numeric column would drop.
            PinCode.DataType = System.Type.GetType("System.String");
            PinCode.AllowDBNull = false;
            PinCode.DefaultValue = String.Empty; 
            payOrgMast.Columns.Add(PinCode);
            DataColumn PinMastId = new DataColumn("PinMastId");
            // PinMastId, VillageId and AreaId are nullable and unconstrained, so a row may name
            // none of them.
            PinMastId.DataType = System.Type.GetType("System.String");
            PinMastId.AllowDBNull = true;
            payOrgMast.Columns.Add(PinMastId);
            DataColumn VillageId = new DataColumn("VillageId");
            VillageId.DataType = System.Type.GetType("System.String");
            VillageId.AllowDBNull = true;
            payOrgMast.Columns.Add(VillageId);
            DataColumn AreaId = new DataColumn("AreaId");
            AreaId.DataType = System.Type.GetType("System.String");
            AreaId.AllowDBNull = true;
            payOrgMast.Columns.Add(AreaId);
            DataColumn Dt = new DataColumn("Dt");
            Dt.DataType = System.Type.GetType("System.DateTime");
            Dt.AllowDBNull = true;
            payOrgMast.Columns.Add(Dt);
            DataColumn PhoneCode = new DataColumn("PhoneCode");
            // PhoneCode, PhoneNo and Email are strings with empty defaults and no format check, so
            // any text is accepted.
            PhoneCode.DataType = System.Type.GetType("System.String");
            PhoneCode.AllowDBNull = false;
            PhoneCode.DefaultValue = String.Empty; 
            payOrgMast.Columns.Add(PhoneCode);
            DataColumn PhoneNo = new DataColumn("PhoneNo");
            PhoneNo.DataType = System.Type.GetType("System.String");
            PhoneNo.AllowDBNull = false;
            PhoneNo.DefaultValue = String.Empty; 
            payOrgMast.Columns.Add(PhoneNo);
            DataColumn Email = new DataColumn("Email");
            Email.DataType = System.Type.GetType("System.String");
            Email.AllowDBNull = false;
            Email.DefaultValue = String.Empty; 
            payOrgMast.Columns.Add(Email);
            DataColumn CEName = new DataColumn("CEName");
            CEName.DataType = System.Type.GetType("System.String");
            CEName.AllowDBNull = false;
            CEName.DefaultValue = String.Empty; 
            payOrgMast.Columns.Add(CEName);
            DataColumn OrgTypeId = new DataColumn("OrgTypeId");
            OrgTypeId.DataType = System.Type.GetType("System.String");
            OrgTypeId.AllowDBNull = true;
            payOrgMast.Columns.Add(OrgTypeId);
            DataColumn DesignationId = new DataColumn("DesignationId");
            DesignationId.DataType = System.Type.GetType("System.String");
            DesignationId.AllowDBNull = true;
            payOrgMast.Columns.Add(DesignationId);
            DataColumn POfName = new DataColumn("POfName");
            // The Pof columns repeat the name, address, pin and phone set with the same non-null,
            // empty-default rule. The Pof ID columns below accept DBNull.
            POfName.DataType = System.Type.GetType("System.String");
            POfName.AllowDBNull = false;
            POfName.DefaultValue = String.Empty; 
            payOrgMast.Columns.Add(POfName);
            DataColumn PofAdd1 = new DataColumn("PofAdd1");
            PofAdd1.DataType = System.Type.GetType("System.String");
            PofAdd1.AllowDBNull = false;
            PofAdd1.DefaultValue = String.Empty; 
            payOrgMast.Columns.Add(PofAdd1);
            DataColumn PofAdd2 = new DataColumn("PofAdd2");
            PofAdd2.DataType = System.Type.GetType("System.String");
            PofAdd2.AllowDBNull = false;
            PofAdd2.DefaultValue = String.Empty; 
            payOrgMast.Columns.Add(PofAdd2);
            DataColumn PofAdd3 = new DataColumn("PofAdd3");
            PofAdd3.DataType = System.Type.GetType("System.String");
            PofAdd3.AllowDBNull = false;
            PofAdd3.DefaultValue = String.Empty; 
            payOrgMast.Columns.Add(PofAdd3);
            DataColumn PofPost = new DataColumn("PofPost");
            PofPost.DataType = System.Type.GetType("System.String");
            PofPost.AllowDBNull = false;
            PofPost.DefaultValue = String.Empty; 
            payOrgMast.Columns.Add(PofPost);
            DataColumn PofPinCode = new DataColumn("PofPinCode");
            PofPinCode.DataType = System.Type.GetType("System.String");
            PofPinCode.AllowDBNull = false;
            PofPinCode.DefaultValue = String.Empty; 
            payOrgMast.Columns.Add(PofPinCode);
            DataColumn PofPinMastId = new DataColumn("PofPinMastId");
            PofPinMastId.DataType = System.Type.GetType("System.String");
            PofPinMastId.AllowDBNull = true;
            payOrgMast.Columns.Add(PofPinMastId);

            DataColumn PofAreaId = new DataColumn("PofAreaId");
            PofAreaId.DataType = System.Type.GetType("System.String");
            PofAreaId.AllowDBNull = true;
            payOrgMast.Columns.Add(PofAreaId);

            DataColumn PofVillageId = new DataColumn("PofVillageId");
            PofVillageId.DataType = System.Type.GetType("System.String");
            PofVillageId.AllowDBNull = true;
            payOrgMast.Columns.Add(PofVillageId);

            DataColumn PofPhoneCode = new DataColumn("PofPhoneCode");
            PofPhoneCode.DataType = System.Type.GetType("System.String");
            PofPhoneCode.AllowDBNull = false;
            PofPhoneCode.DefaultValue = String.Empty; 
            payOrgMast.Columns.Add(PofPhoneCode);
            DataColumn PofPhoneNo = new DataColumn("PofPhoneNo");
            PofPhoneNo.DataType = System.Type.GetType("System.String");
            PofPhoneNo.AllowDBNull = false;
            PofPhoneNo.DefaultValue = String.Empty; 
            payOrgMast.Columns.Add(PofPhoneNo);
            DataColumn HPayOrgMastID = new DataColumn("HPayOrgMastID");
            // HPayOrgMastID is a nullable string of the key's type with no self-relation declared.
            // A value that names no row in this table is accepted.
            HPayOrgMastID.DataType = System.Type.GetType("System.String");
            HPayOrgMastID.AllowDBNull = true;
            payOrgMast.Columns.Add(HPayOrgMastID);
            DataColumn NoEntryType = new DataColumn("NoEntryType");
            // NoEntryType is Int16 defaulting to 0.
            NoEntryType.DataType = System.Type.GetType("System.Int16");
            NoEntryType.AllowDBNull = false;
            NoEntryType.DefaultValue = 0; 
            payOrgMast.Columns.Add(NoEntryType);
            DataColumn PartyMastId = new DataColumn("PartyMastId");
            PartyMastId.DataType = System.Type.GetType("System.String");
            PartyMastId.AllowDBNull = true;
            payOrgMast.Columns.Add(PartyMastId);
            DataColumn NoLocId = new DataColumn("NoLocId");
            // NoLocId is nullable with no default.
            NoLocId.DataType = System.Type.GetType("System.String");
            NoLocId.AllowDBNull = true;
            payOrgMast.Columns.Add(NoLocId);
            DataColumn salute = new DataColumn("salute");
            // The column is named salute in lowercase, while its counterpart PofSalute is
            // PascalCase. Case-insensitive lookups find either spelling.
            salute.DataType = System.Type.GetType("System.String");
            salute.AllowDBNull = false;
            salute.DefaultValue = String.Empty; 
            payOrgMast.Columns.Add(salute);
            DataColumn PofSalute = new DataColumn("PofSalute");
            PofSalute.DataType = System.Type.GetType("System.String");
            PofSalute.AllowDBNull = false;
            PofSalute.DefaultValue = String.Empty;
            payOrgMast.Columns.Add(PofSalute);
            DataColumn PofEmail = new DataColumn("PofEmail");
            PofEmail.DataType = System.Type.GetType("System.String");
            PofEmail.AllowDBNull = false;
            PofEmail.DefaultValue = String.Empty;
            payOrgMast.Columns.Add(PofEmail);
            DataColumn Pzero = new DataColumn("Pzero");
            // Pzero is a non-null string defaulting to empty, the last column added.
            Pzero.DataType = System.Type.GetType("System.String");
            Pzero.AllowDBNull = false;
            Pzero.DefaultValue = String.Empty;
            payOrgMast.Columns.Add(Pzero);
            // PayOrgMastID is the key. payOrgMastK, payOrgExtra and payOrgEmp require a column of
            // the same name, but none is linked by a relation here.
            DataColumn[] payOrgMastPrimaryKey = new DataColumn[1];
            payOrgMastPrimaryKey[0] = payOrgMast.Columns["PayOrgMastID"];
            payOrgMast.PrimaryKey = payOrgMastPrimaryKey;
            return payOrgMast;
        }
        #endregion PayOrgMast


        #region PayOrgMastK

        /// <summary>
        /// Builds PayOrgMastK keyed on PayOrgMastKID, with no string caps. PayOrgMastKID, LocID,
        /// EDt, PhID and PayOrgMastID are required without defaults. The K columns are stored as
        /// ordinary strings with empty defaults.
        /// </summary>
        public DataTable payOrgMastK()
            {
                DataTable payOrgMastK = new DataTable("PayOrgMastK");
                DataColumn PayOrgMastKID = new DataColumn("PayOrgMastKID");
                PayOrgMastKID.DataType = System.Type.GetType("System.String");
                PayOrgMastKID.AllowDBNull = false;
                payOrgMastK.Columns.Add(PayOrgMastKID);
                DataColumn R = new DataColumn("R");
                R.DataType = System.Type.GetType("System.Int16");
                R.AllowDBNull = false;
                R.DefaultValue = 0; 
                payOrgMastK.Columns.Add(R);
                DataColumn T = new DataColumn("T");
                T.DataType = System.Type.GetType("System.Int16");
                T.AllowDBNull = false;
                T.DefaultValue = 0; 
                payOrgMastK.Columns.Add(T);
                DataColumn SlNo = new DataColumn("SlNo");
                SlNo.DataType = System.Type.GetType("System.Int32");
                SlNo.AllowDBNull = false;
                SlNo.DefaultValue = 0; 
                payOrgMastK.Columns.Add(SlNo);
                DataColumn LocID = new DataColumn("LocID");
                LocID.DataType = System.Type.GetType("System.String");
                LocID.AllowDBNull = false;
                payOrgMastK.Columns.Add(LocID);
                DataColumn EDt = new DataColumn("EDt");
                EDt.DataType = System.Type.GetType("System.DateTime");
                EDt.AllowDBNull = false;
                payOrgMastK.Columns.Add(EDt);
                DataColumn PhID = new DataColumn("PhID");
                PhID.DataType = System.Type.GetType("System.String");
                PhID.AllowDBNull = false;
                payOrgMastK.Columns.Add(PhID);
                DataColumn TNo = new DataColumn("TNo");
                TNo.DataType = System.Type.GetType("System.String");
                TNo.AllowDBNull = false;
                TNo.DefaultValue = String.Empty; 
                payOrgMastK.Columns.Add(TNo);
                DataColumn Lang = new DataColumn("Lang");
                // Lang is a non-null string with an empty default. The table does not make the
                // pair of PayOrgMastID and Lang unique.
                Lang.DataType = System.Type.GetType("System.String");
                Lang.AllowDBNull = false;
                Lang.DefaultValue = String.Empty; 
                payOrgMastK.Columns.Add(Lang);
                DataColumn NameK = new DataColumn("NameK");
                // NameK and the address K columns mirror payOrgMast's text columns but are stored
                // separately. Changing one table does not update the other.
                NameK.DataType = System.Type.GetType("System.String");
                NameK.AllowDBNull = false;
                NameK.DefaultValue = String.Empty; 
                payOrgMastK.Columns.Add(NameK);
                DataColumn Add1K = new DataColumn("Add1K");
                Add1K.DataType = System.Type.GetType("System.String");
                Add1K.AllowDBNull = false;
                Add1K.DefaultValue = String.Empty; 
                payOrgMastK.Columns.Add(Add1K);
                DataColumn Add2K = new DataColumn("Add2K");
                Add2K.DataType = System.Type.GetType("System.String");
                Add2K.AllowDBNull = false;
                Add2K.DefaultValue = String.Empty; 
                payOrgMastK.Columns.Add(Add2K);
                DataColumn Add3K = new DataColumn("Add3K");
                Add3K.DataType = System.Type.GetType("System.String");
                Add3K.AllowDBNull = false;
                Add3K.DefaultValue = String.Empty; 
                payOrgMastK.Columns.Add(Add3K);
                DataColumn PostK = new DataColumn("PostK");
                PostK.DataType = System.Type.GetType("System.String");
                PostK.AllowDBNull = false;
                PostK.DefaultValue = String.Empty; 
                payOrgMastK.Columns.Add(PostK);
                DataColumn PofNameK = new DataColumn("PofNameK");
                PofNameK.DataType = System.Type.GetType("System.String");
                PofNameK.AllowDBNull = false;
                PofNameK.DefaultValue = String.Empty; 
                payOrgMastK.Columns.Add(PofNameK);
                DataColumn PofAdd1K = new DataColumn("PofAdd1K");
                PofAdd1K.DataType = System.Type.GetType("System.String");
                PofAdd1K.AllowDBNull = false;
                PofAdd1K.DefaultValue = String.Empty; 
                payOrgMastK.Columns.Add(PofAdd1K);
                DataColumn PofAdd2K = new DataColumn("PofAdd2K");
                PofAdd2K.DataType = System.Type.GetType("System.String");
                PofAdd2K.AllowDBNull = false;
                PofAdd2K.DefaultValue = String.Empty; 
                payOrgMastK.Columns.Add(PofAdd2K);
                DataColumn PofAdd3K = new DataColumn("PofAdd3K");
                PofAdd3K.DataType = System.Type.GetType("System.String");
                PofAdd3K.AllowDBNull = false;
                PofAdd3K.DefaultValue = String.Empty; 
                payOrgMastK.Columns.Add(PofAdd3K);
                DataColumn PofPostK = new DataColumn("PofPostK");
                PofPostK.DataType = System.Type.GetType("System.String");
                PofPostK.AllowDBNull = false;
                PofPostK.DefaultValue = String.Empty; 
                payOrgMastK.Columns.Add(PofPostK);
                DataColumn PayOrgMastID = new DataColumn("PayOrgMastID");
                PayOrgMastID.DataType = System.Type.GetType("System.String");
                // PayOrgMastID is required here, so every row must name a PayOrgMast row, though
                // the value is not checked against one.
                PayOrgMastID.AllowDBNull = false;
                payOrgMastK.Columns.Add(PayOrgMastID);
                DataColumn PartyMastId = new DataColumn("PartyMastId");
                PartyMastId.DataType = System.Type.GetType("System.String");
                PartyMastId.AllowDBNull = true;
                payOrgMastK.Columns.Add(PartyMastId);
                DataColumn SaluteK = new DataColumn("SaluteK");
                // SaluteK and PofSaluteK default to empty strings, matching salute and PofSalute
                // in payOrgMast.
                SaluteK.DataType = System.Type.GetType("System.String");
                SaluteK.AllowDBNull = false;
                SaluteK.DefaultValue = String.Empty; 
                payOrgMastK.Columns.Add(SaluteK);
                DataColumn PofSaluteK = new DataColumn("PofSaluteK");
                PofSaluteK.DataType = System.Type.GetType("System.String");
                PofSaluteK.AllowDBNull = false;
                PofSaluteK.DefaultValue = String.Empty;
                payOrgMastK.Columns.Add(PofSaluteK);
                // PayOrgMastKID is the key. Several rows may share one PayOrgMastID.
                DataColumn[] payOrgMastKPrimaryKey = new DataColumn[1];
                payOrgMastKPrimaryKey[0] = payOrgMastK.Columns["PayOrgMastKID"];
                payOrgMastK.PrimaryKey = payOrgMastKPrimaryKey;
                return payOrgMastK;
            }
        #endregion PayOrgMastK

        #region PayOrgExtra

        /// <summary>
        /// Builds PayOrgExtra keyed on PayOrgExtraID, with no string caps. PayOrgExtraID, LocID,
        /// EDt, PhID and PayOrgMastID are required without defaults.
        /// </summary>
        public DataTable payOrgExtra()
        {
            DataTable payOrgExtra = new DataTable("PayOrgExtra");
            DataColumn PayOrgExtraID = new DataColumn("PayOrgExtraID");
            PayOrgExtraID.DataType = System.Type.GetType("System.String");
            PayOrgExtraID.AllowDBNull = false;
            payOrgExtra.Columns.Add(PayOrgExtraID);
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0; 
            payOrgExtra.Columns.Add(R);
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0; 
            payOrgExtra.Columns.Add(T);
            DataColumn SlNo = new DataColumn("SlNo");
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0; 
            payOrgExtra.Columns.Add(SlNo);
            DataColumn LocID = new DataColumn("LocID");
            LocID.DataType = System.Type.GetType("System.String");
            LocID.AllowDBNull = false;
            payOrgExtra.Columns.Add(LocID);
            DataColumn EDt = new DataColumn("EDt");
            EDt.DataType = System.Type.GetType("System.DateTime");
            EDt.AllowDBNull = false;
            payOrgExtra.Columns.Add(EDt);
            DataColumn PhID = new DataColumn("PhID");
            PhID.DataType = System.Type.GetType("System.String");
            PhID.AllowDBNull = false;
            payOrgExtra.Columns.Add(PhID);
            DataColumn TNo = new DataColumn("TNo");
            TNo.DataType = System.Type.GetType("System.String");
            TNo.AllowDBNull = false;
            TNo.DefaultValue = String.Empty; 
            payOrgExtra.Columns.Add(TNo);
            DataColumn WagedayType = new DataColumn("WagedayType");
            // WagedayType and WageDays are Int16 columns defaulting to 0. Nothing limits WageDays
            // to a calendar range.
            WagedayType.DataType = System.Type.GetType("System.Int16");
            WagedayType.AllowDBNull = false;
            WagedayType.DefaultValue = 0; 
            payOrgExtra.Columns.Add(WagedayType);
            DataColumn WageDays = new DataColumn("WageDays");
            WageDays.DataType = System.Type.GetType("System.Int16");
            WageDays.AllowDBNull = false;
            WageDays.DefaultValue = 0; 
            payOrgExtra.Columns.Add(WageDays);
            DataColumn Remark = new DataColumn("Remark");
            // Remark is an uncapped string with an empty default.
            Remark.DataType = System.Type.GetType("System.String");
            Remark.AllowDBNull = false;
            Remark.DefaultValue = String.Empty; 
            payOrgExtra.Columns.Add(Remark);
            DataColumn PayOrgMastID = new DataColumn("PayOrgMastID");
            PayOrgMastID.DataType = System.Type.GetType("System.String");
            // PayOrgMastID is required but not constrained, so a row may name a PayOrgMast row
            // that does not exist.
            PayOrgMastID.AllowDBNull = false;
            payOrgExtra.Columns.Add(PayOrgMastID);
            // PayOrgExtraID is the key. Nothing stops several rows from sharing one PayOrgMastID.
            DataColumn[] payOrgExtraPrimaryKey = new DataColumn[1];
            payOrgExtraPrimaryKey[0] = payOrgExtra.Columns["PayOrgExtraID"];
            payOrgExtra.PrimaryKey = payOrgExtraPrimaryKey;
            return payOrgExtra;
        }
        #endregion PayOrgExtra


        #region PayOrgEmp

        /// <summary>
        /// Builds PayOrgEmp keyed on PayOrgEmpID, with no string caps. PayOrgEmpID, LocID, EDt,
        /// PhID, PayOrgMastID and PartyMastId are all required without defaults.
        /// </summary>
        public DataTable payOrgEmp()
        {
            DataTable payOrgEmp = new DataTable("PayOrgEmp");
            DataColumn PayOrgEmpID = new DataColumn("PayOrgEmpID");
            PayOrgEmpID.DataType = System.Type.GetType("System.String");
            PayOrgEmpID.AllowDBNull = false;
            payOrgEmp.Columns.Add(PayOrgEmpID);
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0; 
            payOrgEmp.Columns.Add(R);
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0; 
            payOrgEmp.Columns.Add(T);
            DataColumn SlNo = new DataColumn("SlNo");
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0; 
            payOrgEmp.Columns.Add(SlNo);
            DataColumn LocID = new DataColumn("LocID");
            LocID.DataType = System.Type.GetType("System.String");
            LocID.AllowDBNull = false;
            payOrgEmp.Columns.Add(LocID);
            DataColumn EDt = new DataColumn("EDt");
            EDt.DataType = System.Type.GetType("System.DateTime");
            EDt.AllowDBNull = false;
            payOrgEmp.Columns.Add(EDt);
            DataColumn PhID = new DataColumn("PhID");
            PhID.DataType = System.Type.GetType("System.String");
            PhID.AllowDBNull = false;
            payOrgEmp.Columns.Add(PhID);
            DataColumn TNo = new DataColumn("TNo");
            TNo.DataType = System.Type.GetType("System.String");
            TNo.AllowDBNull = false;
            TNo.DefaultValue = String.Empty; 
            payOrgEmp.Columns.Add(TNo);
            DataColumn PayOrgMastID = new DataColumn("PayOrgMastID");
            // PayOrgMastID and PartyMastId are both required. The pair is not unique, so the same
            // combination may appear on several rows.
            PayOrgMastID.DataType = System.Type.GetType("System.String");
            PayOrgMastID.AllowDBNull = false;
            payOrgEmp.Columns.Add(PayOrgMastID);
            DataColumn PartyMastId = new DataColumn("PartyMastId");
            PartyMastId.DataType = System.Type.GetType("System.String");
            PartyMastId.AllowDBNull = false;
            payOrgEmp.Columns.Add(PartyMastId);
            DataColumn EmpNo = new DataColumn("EmpNo");
            // EmpNo is a non-null string with an empty default and no uniqueness, so two rows may
            // share an EmpNo.
            EmpNo.DataType = System.Type.GetType("System.String");
            EmpNo.AllowDBNull = false;
            EmpNo.DefaultValue = String.Empty; 
            payOrgEmp.Columns.Add(EmpNo);
            DataColumn PayDeptId = new DataColumn("PayDeptId");
            // PayDeptId, PaySubDeptId and DesignationId are nullable and unconstrained.
            PayDeptId.DataType = System.Type.GetType("System.String");
            PayDeptId.AllowDBNull = true;
            payOrgEmp.Columns.Add(PayDeptId);
            DataColumn PaySubDeptId = new DataColumn("PaySubDeptId");
            PaySubDeptId.DataType = System.Type.GetType("System.String");
            PaySubDeptId.AllowDBNull = true;
            payOrgEmp.Columns.Add(PaySubDeptId);
            DataColumn DesignationId = new DataColumn("DesignationId");
            DesignationId.DataType = System.Type.GetType("System.String");
            DesignationId.AllowDBNull = true;
            payOrgEmp.Columns.Add(DesignationId);
            DataColumn PrintOrdName = new DataColumn("PrintOrdName");
            // PrintOrdName is text and PrintOrder is an Int16 defaulting to 0. Rows that never set
            // PrintOrder all tie at 0.
            PrintOrdName.DataType = System.Type.GetType("System.String");
            PrintOrdName.AllowDBNull = false;
            PrintOrdName.DefaultValue = String.Empty; 
            payOrgEmp.Columns.Add(PrintOrdName);
            DataColumn PrintOrder = new DataColumn("PrintOrder");
            PrintOrder.DataType = System.Type.GetType("System.Int16");
            PrintOrder.AllowDBNull = false;
            PrintOrder.DefaultValue = 0; 
            payOrgEmp.Columns.Add(PrintOrder);
            DataColumn MetalNo = new DataColumn("MetalNo");
            // MetalNo is a non-null string with an empty default, the last column added.
            MetalNo.DataType = System.Type.GetType("System.String");
            MetalNo.AllowDBNull = false;
            MetalNo.DefaultValue = String.Empty; 
            payOrgEmp.Columns.Add(MetalNo);
            // PayOrgEmpID is the key. The table does not make the pair of PayOrgMastID and EmpNo
            // unique.
            DataColumn[] payOrgEmpPrimaryKey = new DataColumn[1];
            payOrgEmpPrimaryKey[0] = payOrgEmp.Columns["PayOrgEmpID"];
            payOrgEmp.PrimaryKey = payOrgEmpPrimaryKey;
            return payOrgEmp;
        }
        #endregion PayOrgEmp

    }
}
