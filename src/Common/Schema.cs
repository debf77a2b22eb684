/*
 * Builds empty, in-memory DataTable layouts column by column. For each column it sets the type
 * from a full .NET type name, whether DBNull is allowed and, for most non-null columns, a default:
 * 0 for numbers and String.Empty for text. It then makes the first column, the table's Id, the
 * single-column primary key. The eighteen builder methods share no state and call only the
 * framework, so they can be called in any order and any number of times. Each table starts with
 * its Id, then R, T, SlNo, LocID, EDt and PhID, and each has a TNo column. No relations, foreign
 * keys or other constraints are added, so link columns such as BillMastId are plain values.
 */
using System;


using System.Data ;


namespace Common
{
    /// <summary>
    /// Schema hands out empty, keyed DataTable layouts for the shared tables (accounts, bills,
    /// vouchers, the log). A table's name is the database table's name and its columns are the
    /// table's columns. Each method builds a new table on every call; none loads or saves rows.
    /// Non-null columns without a default (the key, LocID, EDt, PhID) must be set before Rows.Add.
    /// </summary>
    public class Schema
    {
        
        #region Acmast

        /// <summary>
        /// The account (sub-account) master, keyed on AcmastId: a loan account is a row of Type 3 under
        /// its head AcParentId.
        /// </summary>
        public DataTable acmast()
        {
            // The table is new and detached on each call and belongs to no DataSet yet. A
            // DataTable can sit in only one DataSet, so each DataSet that is to hold an Acmast
            // layout needs its own call rather than a shared instance.
            DataTable acmast = new DataTable("Acmast");
            DataColumn AcmastId = new DataColumn("AcmastId");
            // Type.GetType with a bare name resolves core types such as System.String only when
            // the full name is spelt exactly. Every column in this class is typed this way, so a
            // new column must use a full name such as System.Decimal, not a C# alias such as
            // decimal.
            AcmastId.DataType = System.Type.GetType("System.String");
            AcmastId.AllowDBNull = false;
            acmast.Columns.Add(AcmastId);
            // R is non-null and is 0 on every new row. The UserConfig and Element queries select
            // rows with R = 0, so a row built here matches such filters unless a caller changes R.
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0; 
            acmast.Columns.Add(R);
            // T and SlNo are non-null but default to 0, so rows added without them still pass the
            // table's null checks. R and T are Int16 and SlNo is Int32, so a value above 32767
            // fails when it is assigned to R or T but fits SlNo.
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0; 
            acmast.Columns.Add(T);
            DataColumn SlNo = new DataColumn("SlNo");
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0; 
            acmast.Columns.Add(SlNo);
            // LocID, EDt and PhID have no default, so NewRow leaves them DBNull. Setting them
            // late, after the row is already in the table, is too late, because the null check
            // runs when the row is added.
            DataColumn LocID = new DataColumn("LocID");
            LocID.DataType = System.Type.GetType("System.String");
            LocID.AllowDBNull = false;
            acmast.Columns.Add(LocID);
            DataColumn EDt = new DataColumn("EDt");
            EDt.DataType = System.Type.GetType("System.DateTime");
            EDt.AllowDBNull = false;
            acmast.Columns.Add(EDt);
            DataColumn PhID = new DataColumn("PhID");
            PhID.DataType = System.Type.GetType("System.String");
            PhID.AllowDBNull = false;
            acmast.Columns.Add(PhID);
            // MID, OID, UID, UCID, AID and SecID may stay DBNull, but UN, UC and AP are non-null
            // and start as String.Empty. Code that reads the Id columns must test for DBNull
            // first. The text columns can be cast to string directly.
            DataColumn MID = new DataColumn("MID");
            MID.DataType = System.Type.GetType("System.String");
            MID.AllowDBNull = true;
            acmast.Columns.Add(MID);
            DataColumn OID = new DataColumn("OID");
            OID.DataType = System.Type.GetType("System.String");
            OID.AllowDBNull = true;
            acmast.Columns.Add(OID);
            DataColumn UID = new DataColumn("UID");
            UID.DataType = System.Type.GetType("System.String");
            UID.AllowDBNull = true;
            acmast.Columns.Add(UID);
            DataColumn UN = new DataColumn("UN");
            UN.DataType = System.Type.GetType("System.String");
            UN.AllowDBNull = false;
            UN.DefaultValue = String.Empty; 
            acmast.Columns.Add(UN);
            DataColumn UCID = new DataColumn("UCID");
            UCID.DataType = System.Type.GetType("System.String");
            UCID.AllowDBNull = true;
            acmast.Columns.Add(UCID);
            DataColumn UC = new DataColumn("UC");
            UC.DataType = System.Type.GetType("System.String");
            UC.AllowDBNull = false;
            UC.DefaultValue = String.Empty; 
            acmast.Columns.Add(UC);
            DataColumn AID = new DataColumn("AID");
            AID.DataType = System.Type.GetType("System.String");
            AID.AllowDBNull = true;
            acmast.Columns.Add(AID);
            DataColumn AP = new DataColumn("AP");
            AP.DataType = System.Type.GetType("System.String");
            AP.AllowDBNull = false;
            AP.DefaultValue = String.Empty; 
            acmast.Columns.Add(AP);
            DataColumn SecID = new DataColumn("SecID");
            SecID.DataType = System.Type.GetType("System.String");
            SecID.AllowDBNull = true;
            acmast.Columns.Add(SecID);
            DataColumn TNo = new DataColumn("TNo");
            TNo.DataType = System.Type.GetType("System.String");
            TNo.AllowDBNull = false;
            TNo.DefaultValue = String.Empty; 
            acmast.Columns.Add(TNo);
            // AcParentId is nullable, so a row with no parent is accepted. A loan account row,
            // which the summary places under its head, needs it set explicitly, because nothing
            // here checks that it points at an existing row.
            DataColumn AcParentId = new DataColumn("AcParentId");
            AcParentId.DataType = System.Type.GetType("System.String");
            AcParentId.AllowDBNull = true;
            acmast.Columns.Add(AcParentId);
            // Type starts at 0 on every new row. A row meant as a loan account must have Type set
            // to 3 explicitly, because the default alone never marks one.
            DataColumn Type = new DataColumn("Type");
            Type.DataType = System.Type.GetType("System.Int16");
            Type.AllowDBNull = false;
            Type.DefaultValue = 0; 
            acmast.Columns.Add(Type);
            DataColumn NomastId = new DataColumn("NomastId");
            NomastId.DataType = System.Type.GetType("System.String");
            NomastId.AllowDBNull = true;
            acmast.Columns.Add(NomastId);
            // NoEntryType starts at 0, which Common.Model.Number documents as the automatic entry
            // type. A row added without touching it is therefore treated as numbered automatically
            // by any code that follows that meaning.
            DataColumn NoEntryType = new DataColumn("NoEntryType");
            NoEntryType.DataType = System.Type.GetType("System.Int16");
            NoEntryType.AllowDBNull = false;
            NoEntryType.DefaultValue = 0; 
            acmast.Columns.Add(NoEntryType);
            DataColumn Account = new DataColumn("Account");
            Account.DataType = System.Type.GetType("System.String");
            Account.AllowDBNull = false;
            Account.DefaultValue = String.Empty; 
            acmast.Columns.Add(Account);
            // Pfix, Pzero, Vcno and Sfix hold the same parts as the pPfix, pZero, vcNo and sPfix
            // properties of Common.Model.Number. Vcno is Int32 like vcNo, so a Number can be
            // copied in without narrowing. The three text parts default to String.Empty, so an
            // unset part adds nothing when the parts are joined.
            DataColumn Pfix = new DataColumn("Pfix");
            Pfix.DataType = System.Type.GetType("System.String");
            Pfix.AllowDBNull = false;
            Pfix.DefaultValue = String.Empty; 
            acmast.Columns.Add(Pfix);
            DataColumn Pzero = new DataColumn("Pzero");
            Pzero.DataType = System.Type.GetType("System.String");
            Pzero.AllowDBNull = false;
            Pzero.DefaultValue = String.Empty; 
            acmast.Columns.Add(Pzero);
            DataColumn Vcno = new DataColumn("Vcno");
            Vcno.DataType = System.Type.GetType("System.Int32");
            Vcno.AllowDBNull = false;
            Vcno.DefaultValue = 0; 
            acmast.Columns.Add(Vcno);
            DataColumn Sfix = new DataColumn("Sfix");
            Sfix.DataType = System.Type.GetType("System.String");
            Sfix.AllowDBNull = false;
            Sfix.DefaultValue = String.Empty; 
            acmast.Columns.Add(Sfix);
            DataColumn Salute = new DataColumn("Salute");
            Salute.DataType = System.Type.GetType("System.String");
            Salute.AllowDBNull = false;
            Salute.DefaultValue = String.Empty; 
            acmast.Columns.Add(Salute);
            DataColumn Name = new DataColumn("Name");
            Name.DataType = System.Type.GetType("System.String");
            Name.AllowDBNull = false;
            Name.DefaultValue = String.Empty; 
            acmast.Columns.Add(Name);
            DataColumn Prelation = new DataColumn("Prelation");
            Prelation.DataType = System.Type.GetType("System.String");
            Prelation.AllowDBNull = false;
            Prelation.DefaultValue = String.Empty; 
            acmast.Columns.Add(Prelation);
            DataColumn Pname = new DataColumn("Pname");
            Pname.DataType = System.Type.GetType("System.String");
            Pname.AllowDBNull = false;
            Pname.DefaultValue = String.Empty; 
            acmast.Columns.Add(Pname);
            DataColumn PartyMastId = new DataColumn("PartyMastId");
            PartyMastId.DataType = System.Type.GetType("System.String");
            PartyMastId.AllowDBNull = true;
            acmast.Columns.Add(PartyMastId);
            // AcOpenDt is nullable, so a new row has no opening date until one is set. Reading it
            // as DateTime without a DBNull test throws an InvalidCastException. IsClosed, below,
            // is a non-null Int16 that starts at 0.
            DataColumn AcOpenDt = new DataColumn("AcOpenDt");
            AcOpenDt.DataType = System.Type.GetType("System.DateTime");
            AcOpenDt.AllowDBNull = true;
            acmast.Columns.Add(AcOpenDt);
            DataColumn IsClosed = new DataColumn("IsClosed");
            IsClosed.DataType = System.Type.GetType("System.Int16");
            IsClosed.AllowDBNull = false;
            IsClosed.DefaultValue = 0; 
            acmast.Columns.Add(IsClosed);
            DataColumn BillMastId = new DataColumn("BillMastId");
            BillMastId.DataType = System.Type.GetType("System.String");
            BillMastId.AllowDBNull = true;
            acmast.Columns.Add(BillMastId);
            // BalSheet, HasSubAc, LinkSub and Inveffect match balsheet, hassubac, linksub and
            // inveffect in Common.Model.Account, where they are ints. Here they are Int16, so a
            // boxed value must be read with Convert.ToInt32 or through a cast to short. A direct
            // (int) unboxing throws an InvalidCastException.
            DataColumn BalSheet = new DataColumn("BalSheet");
            BalSheet.DataType = System.Type.GetType("System.Int16");
            BalSheet.AllowDBNull = false;
            BalSheet.DefaultValue = 0; 
            acmast.Columns.Add(BalSheet);
            DataColumn HasSubAc = new DataColumn("HasSubAc");
            HasSubAc.DataType = System.Type.GetType("System.Int16");
            HasSubAc.AllowDBNull = false;
            HasSubAc.DefaultValue = 0; 
            acmast.Columns.Add(HasSubAc);
            DataColumn LinkSub = new DataColumn("LinkSub");
            LinkSub.DataType = System.Type.GetType("System.Int16");
            LinkSub.AllowDBNull = false;
            LinkSub.DefaultValue = 0; 
            acmast.Columns.Add(LinkSub);
            DataColumn Inveffect = new DataColumn("Inveffect");
            Inveffect.DataType = System.Type.GetType("System.Int16");
            Inveffect.AllowDBNull = false;
            Inveffect.DefaultValue = 0; 
            acmast.Columns.Add(Inveffect);
            // isFromCenter follows the same Int16 pattern with a default of 0. Extcode and EccNo
            // are optional text that stays DBNull when unset, unlike Account or Name, which start
            // as String.Empty.
            DataColumn isFromCenter = new DataColumn("isFromCenter");
            isFromCenter.DataType = System.Type.GetType("System.Int16");
            isFromCenter.AllowDBNull = false;
            isFromCenter.DefaultValue = 0; 
            acmast.Columns.Add(isFromCenter);
            DataColumn Extcode = new DataColumn("Extcode");
            Extcode.DataType = System.Type.GetType("System.String");
            Extcode.AllowDBNull = true;
            acmast.Columns.Add(Extcode);
            DataColumn EccNo = new DataColumn("EccNo");
            EccNo.DataType = System.Type.GetType("System.String");
            EccNo.AllowDBNull = true;
            acmast.Columns.Add(EccNo);
            // Assigning PrimaryKey also makes AcmastId unique and non-null. Adding a second row
            // with the same AcmastId throws a ConstraintException, and Rows.Find(id) can fetch a
            // row by its key without a scan.
            DataColumn[] acmastPrimaryKey = new DataColumn[1];
            acmastPrimaryKey[0] = acmast.Columns["AcmastId"];
            acmast.PrimaryKey = acmastPrimaryKey;
            return acmast;
        }
        #endregion Acmast

        
        #region AcExtra

        /// <summary>
        /// The account extras, one row per account: IgnorePayD, the base account of a renewal
        /// (AcSubBaseId) and InstAmt.
        /// </summary>
        public DataTable acExtra()
        {
            // The table is keyed on AcExtraId, not on AcMastId, so the one-row-per-account rule in
            // the summary is left to callers. AcMastId is nullable and not unique, so two rows for
            // one account are both accepted in memory.
            DataTable acExtra = new DataTable("AcExtra");
            DataColumn AcExtraId = new DataColumn("AcExtraId");
            AcExtraId.DataType = System.Type.GetType("System.String");
            AcExtraId.AllowDBNull = false;
            acExtra.Columns.Add(AcExtraId);
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0; 
            acExtra.Columns.Add(R);
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0; 
            acExtra.Columns.Add(T);
            DataColumn SlNo = new DataColumn("SlNo");
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0; 
            acExtra.Columns.Add(SlNo);
            DataColumn LocID = new DataColumn("LocID");
            LocID.DataType = System.Type.GetType("System.String");
            LocID.AllowDBNull = false;
            acExtra.Columns.Add(LocID);
            DataColumn EDt = new DataColumn("EDt");
            EDt.DataType = System.Type.GetType("System.DateTime");
            EDt.AllowDBNull = false;
            acExtra.Columns.Add(EDt);
            DataColumn PhID = new DataColumn("PhID");
            PhID.DataType = System.Type.GetType("System.String");
            PhID.AllowDBNull = false;
            acExtra.Columns.Add(PhID);
            DataColumn TNo = new DataColumn("TNo");
            TNo.DataType = System.Type.GetType("System.String");
            TNo.AllowDBNull = false;
            TNo.DefaultValue = String.Empty; 
            acExtra.Columns.Add(TNo);
            DataColumn AcMastId = new DataColumn("AcMastId");
            AcMastId.DataType = System.Type.GetType("System.String");
            AcMastId.AllowDBNull = true;
            acExtra.Columns.Add(AcMastId);
            // IgnorePayD is a non-null Int16 that starts at 0, so a new row holds 0 unless a
            // caller sets it.
            DataColumn IgnorePayD = new DataColumn("IgnorePayD");
            IgnorePayD.DataType = System.Type.GetType("System.Int16");
            IgnorePayD.AllowDBNull = false;
            IgnorePayD.DefaultValue = 0; 
            acExtra.Columns.Add(IgnorePayD);
            // AcSubBaseId is nullable text and has no default, so it stays DBNull until a
            // renewal's base account is assigned.
            DataColumn AcSubBaseId = new DataColumn("AcSubBaseId");
            AcSubBaseId.DataType = System.Type.GetType("System.String");
            AcSubBaseId.AllowDBNull = true;
            acExtra.Columns.Add(AcSubBaseId);
            // The default is written as the int 0, but DataType is set first, so the column stores
            // it converted to its own type. A new row therefore holds a decimal 0, and arithmetic
            // on InstAmt needs no null check.
            DataColumn InstAmt = new DataColumn("InstAmt");
            InstAmt.DataType = System.Type.GetType("System.Decimal");
            InstAmt.AllowDBNull = false;
            InstAmt.DefaultValue = 0; 
            acExtra.Columns.Add(InstAmt);
            // Only AcExtraId forms the key, so Rows.Find on this table takes an AcExtraId. Finding
            // the extras of an account needs a Select filter on AcMastId instead.
            DataColumn[] acExtraPrimaryKey = new DataColumn[1];
            acExtraPrimaryKey[0] = acExtra.Columns["AcExtraId"];
            acExtra.PrimaryKey = acExtraPrimaryKey;
            return acExtra;
        }
        #endregion AcExtra

        
        #region AcmastK

        /// <summary>
        /// The account names in the regional language (Lang), one row per account.
        /// </summary>
        public DataTable acmastK()
        {
            // Keyed on AcmastKId, with AcMastId a plain nullable column. Looking up an account's
            // regional names therefore means a Select on AcMastId, and nothing stops two rows for
            // the same account and Lang.
            DataTable acmastK = new DataTable("AcmastK");
            DataColumn AcmastKId = new DataColumn("AcmastKId");
            AcmastKId.DataType = System.Type.GetType("System.String");
            AcmastKId.AllowDBNull = false;
            acmastK.Columns.Add(AcmastKId);
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0; 
            acmastK.Columns.Add(R);
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0; 
            acmastK.Columns.Add(T);
            DataColumn SlNo = new DataColumn("SlNo");
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0; 
            acmastK.Columns.Add(SlNo);
            DataColumn LocID = new DataColumn("LocID");
            LocID.DataType = System.Type.GetType("System.String");
            LocID.AllowDBNull = false;
            acmastK.Columns.Add(LocID);
            DataColumn EDt = new DataColumn("EDt");
            EDt.DataType = System.Type.GetType("System.DateTime");
            EDt.AllowDBNull = false;
            acmastK.Columns.Add(EDt);
            DataColumn PhID = new DataColumn("PhID");
            PhID.DataType = System.Type.GetType("System.String");
            PhID.AllowDBNull = false;
            acmastK.Columns.Add(PhID);
            DataColumn TNo = new DataColumn("TNo");
            TNo.DataType = System.Type.GetType("System.String");
            TNo.AllowDBNull = false;
            TNo.DefaultValue = String.Empty; 
            acmastK.Columns.Add(TNo);
            DataColumn AcMastId = new DataColumn("AcMastId");
            AcMastId.DataType = System.Type.GetType("System.String");
            AcMastId.AllowDBNull = true;
            acmastK.Columns.Add(AcMastId);
            // Lang, SaluteK, NameK and PnameK, below, all default to String.Empty. A row added
            // with only the required columns set carries empty text, not DBNull, so string reads
            // of these columns need no DBNull test.
            DataColumn Lang = new DataColumn("Lang");
            Lang.DataType = System.Type.GetType("System.String");
            Lang.AllowDBNull = false;
            Lang.DefaultValue = String.Empty; 
            acmastK.Columns.Add(Lang);
            DataColumn SaluteK = new DataColumn("SaluteK");
            SaluteK.DataType = System.Type.GetType("System.String");
            SaluteK.AllowDBNull = false;
            SaluteK.DefaultValue = String.Empty; 
            acmastK.Columns.Add(SaluteK);
            DataColumn NameK = new DataColumn("NameK");
            NameK.DataType = System.Type.GetType("System.String");
            NameK.AllowDBNull = false;
            NameK.DefaultValue = String.Empty; 
            acmastK.Columns.Add(NameK);
            DataColumn PnameK = new DataColumn("PnameK");
            PnameK.DataType = System.Type.GetType("System.String");
            PnameK.AllowDBNull = false;
            PnameK.DefaultValue = String.Empty; 
            acmastK.Columns.Add(PnameK);
            DataColumn[] acmastKPrimaryKey = new DataColumn[1];
            acmastKPrimaryKey[0] = acmastK.Columns["AcmastKId"];
            acmastK.PrimaryKey = acmastKPrimaryKey;
            return acmastK;
        }
        #endregion AcmastK

        
        #region AcMem

        /// <summary>
        /// The operators of an account: a party with its designation.
        /// </summary>
        public DataTable acMem()
        {
            // Keyed on AcMemId, so one account can have several operator rows, each with its own
            // party and designation.
            DataTable acMem = new DataTable("AcMem");
            DataColumn AcMemId = new DataColumn("AcMemId");
            AcMemId.DataType = System.Type.GetType("System.String");
            AcMemId.AllowDBNull = false;
            acMem.Columns.Add(AcMemId);
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0; 
            acMem.Columns.Add(R);
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0; 
            acMem.Columns.Add(T);
            DataColumn SlNo = new DataColumn("SlNo");
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0; 
            acMem.Columns.Add(SlNo);
            DataColumn LocID = new DataColumn("LocID");
            LocID.DataType = System.Type.GetType("System.String");
            LocID.AllowDBNull = false;
            acMem.Columns.Add(LocID);
            DataColumn EDt = new DataColumn("EDt");
            EDt.DataType = System.Type.GetType("System.DateTime");
            EDt.AllowDBNull = false;
            acMem.Columns.Add(EDt);
            DataColumn PhID = new DataColumn("PhID");
            PhID.DataType = System.Type.GetType("System.String");
            PhID.AllowDBNull = false;
            acMem.Columns.Add(PhID);
            DataColumn TNo = new DataColumn("TNo");
            TNo.DataType = System.Type.GetType("System.String");
            TNo.AllowDBNull = false;
            TNo.DefaultValue = String.Empty; 
            acMem.Columns.Add(TNo);
            DataColumn AcmastId = new DataColumn("AcmastId");
            AcmastId.DataType = System.Type.GetType("System.String");
            AcmastId.AllowDBNull = true;
            acMem.Columns.Add(AcmastId);
            // PartyMastId and DesignationId are both nullable and unchecked against any master in
            // memory, so an operator row can be added before the party or the designation is
            // chosen.
            DataColumn PartyMastId = new DataColumn("PartyMastId");
            PartyMastId.DataType = System.Type.GetType("System.String");
            PartyMastId.AllowDBNull = true;
            acMem.Columns.Add(PartyMastId);
            DataColumn DesignationId = new DataColumn("DesignationId");
            DesignationId.DataType = System.Type.GetType("System.String");
            DesignationId.AllowDBNull = true;
            acMem.Columns.Add(DesignationId);
            // ShareRate is a non-null decimal starting at 0. An operator row added without a rate
            // holds 0 and adds nothing to a sum of rates for the account.
            DataColumn ShareRate = new DataColumn("ShareRate");
            ShareRate.DataType = System.Type.GetType("System.Decimal");
            ShareRate.AllowDBNull = false;
            ShareRate.DefaultValue = 0; 
            acMem.Columns.Add(ShareRate);
            // A duplicate AcMemId throws a ConstraintException when added. Adding the same party
            // twice under different AcMemIds is accepted.
            DataColumn[] acMemPrimaryKey = new DataColumn[1];
            acMemPrimaryKey[0] = acMem.Columns["AcMemId"];
            acMem.PrimaryKey = acMemPrimaryKey;
            return acMem;
        }
        #endregion AcMem

        
        #region LogMast

        /// <summary>
        /// The log of entries: DataAccess.DataBase.TrackUpdate adds one row per post (table, key, entry
        /// type, user); the caller may set LogDesc.
        /// </summary>
        public DataTable logmast()
        {
            // The columns up to TNo match acmast's in name, type, nullability and default,
            // including the nullable MID through SecID and the empty-string UN, UC and AP.
            DataTable logmast = new DataTable("LogMast");
            DataColumn LogMastId = new DataColumn("LogMastId");
            LogMastId.DataType = System.Type.GetType("System.String");
            LogMastId.AllowDBNull = false;
            logmast.Columns.Add(LogMastId);
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0; 
            logmast.Columns.Add(R);
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0; 
            logmast.Columns.Add(T);
            DataColumn SlNo = new DataColumn("SlNo");
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0; 
            logmast.Columns.Add(SlNo);
            DataColumn LocID = new DataColumn("LocID");
            LocID.DataType = System.Type.GetType("System.String");
            LocID.AllowDBNull = false;
            logmast.Columns.Add(LocID);
            DataColumn EDt = new DataColumn("EDt");
            EDt.DataType = System.Type.GetType("System.DateTime");
            EDt.AllowDBNull = false;
            logmast.Columns.Add(EDt);
            DataColumn PhID = new DataColumn("PhID");
            PhID.DataType = System.Type.GetType("System.String");
            PhID.AllowDBNull = false;
            logmast.Columns.Add(PhID);
            DataColumn MID = new DataColumn("MID");
            MID.DataType = System.Type.GetType("System.String");
            MID.AllowDBNull = true;
            logmast.Columns.Add(MID);
            DataColumn OID = new DataColumn("OID");
            OID.DataType = System.Type.GetType("System.String");
            OID.AllowDBNull = true;
            logmast.Columns.Add(OID);
            DataColumn UID = new DataColumn("UID");
            UID.DataType = System.Type.GetType("System.String");
            UID.AllowDBNull = true;
            logmast.Columns.Add(UID);
            DataColumn UN = new DataColumn("UN");
            UN.DataType = System.Type.GetType("System.String");
            UN.AllowDBNull = false;
            UN.DefaultValue = String.Empty; 
            logmast.Columns.Add(UN);
            DataColumn UCID = new DataColumn("UCID");
            UCID.DataType = System.Type.GetType("System.String");
            UCID.AllowDBNull = true;
            logmast.Columns.Add(UCID);
            DataColumn UC = new DataColumn("UC");
            UC.DataType = System.Type.GetType("System.String");
            UC.AllowDBNull = false;
            UC.DefaultValue = String.Empty; 
            logmast.Columns.Add(UC);
            DataColumn AID = new DataColumn("AID");
            AID.DataType = System.Type.GetType("System.String");
            AID.AllowDBNull = true;
            logmast.Columns.Add(AID);
            DataColumn AP = new DataColumn("AP");
            AP.DataType = System.Type.GetType("System.String");
            AP.AllowDBNull = false;
            AP.DefaultValue = String.Empty; 
            logmast.Columns.Add(AP);
            DataColumn SecID = new DataColumn("SecID");
            SecID.DataType = System.Type.GetType("System.String");
            SecID.AllowDBNull = true;
            logmast.Columns.Add(SecID);
            DataColumn TNo = new DataColumn("TNo");
            TNo.DataType = System.Type.GetType("System.String");
            TNo.AllowDBNull = false;
            TNo.DefaultValue = String.Empty; 
            logmast.Columns.Add(TNo);
            // TableName is non-null but defaults to String.Empty, so a log row whose table was
            // never set is still accepted, with an empty name.
            DataColumn TableName = new DataColumn("TableName");
            TableName.DataType = System.Type.GetType("System.String");
            TableName.AllowDBNull = false;
            TableName.DefaultValue = String.Empty; 
            logmast.Columns.Add(TableName);
            // RefId is text, as every key column built by this class is a String. It is nullable,
            // so a row can be added without a key.
            DataColumn RefId = new DataColumn("RefId");
            RefId.DataType = System.Type.GetType("System.String");
            RefId.AllowDBNull = true;
            logmast.Columns.Add(RefId);
            // EntryType is a non-null Int16 starting at 0. The EntryEnum values 1, 2 and 3 fit its
            // range, and a row left at 0 matches none of them.
            DataColumn EntryType = new DataColumn("EntryType");
            EntryType.DataType = System.Type.GetType("System.Int16");
            EntryType.AllowDBNull = false;
            EntryType.DefaultValue = 0; 
            logmast.Columns.Add(EntryType);
            // LogDesc defaults to String.Empty, so a row the caller does not describe is stored
            // with an empty description rather than DBNull.
            DataColumn LogDesc = new DataColumn("LogDesc");
            LogDesc.DataType = System.Type.GetType("System.String");
            LogDesc.AllowDBNull = false;
            LogDesc.DefaultValue = String.Empty; 
            logmast.Columns.Add(LogDesc);
            // Each log row needs its own LogMastId, because the key is unique. Reusing one Id for
            // two posts throws a ConstraintException on the second add.
            DataColumn[] logmastPrimaryKey = new DataColumn[1];
            logmastPrimaryKey[0] = logmast.Columns["LogMastId"];
            logmast.PrimaryKey = logmastPrimaryKey;
            return logmast;
        }
        #endregion LogMast

        
        #region AcNote

        /// <summary>
        /// A note on an account.
        /// </summary>
        public DataTable acNote()
        {
            // Keyed on AcNoteId, so an account can carry any number of notes.
            DataTable acNote = new DataTable("AcNote");
            DataColumn AcNoteId = new DataColumn("AcNoteId");
            AcNoteId.DataType = System.Type.GetType("System.String");
            AcNoteId.AllowDBNull = false;
            acNote.Columns.Add(AcNoteId);
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0; 
            acNote.Columns.Add(R);
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0; 
            acNote.Columns.Add(T);
            DataColumn SlNo = new DataColumn("SlNo");
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0; 
            acNote.Columns.Add(SlNo);
            DataColumn LocID = new DataColumn("LocID");
            LocID.DataType = System.Type.GetType("System.String");
            LocID.AllowDBNull = false;
            acNote.Columns.Add(LocID);
            DataColumn EDt = new DataColumn("EDt");
            EDt.DataType = System.Type.GetType("System.DateTime");
            EDt.AllowDBNull = false;
            acNote.Columns.Add(EDt);
            DataColumn PhID = new DataColumn("PhID");
            PhID.DataType = System.Type.GetType("System.String");
            PhID.AllowDBNull = false;
            acNote.Columns.Add(PhID);
            DataColumn TNo = new DataColumn("TNo");
            TNo.DataType = System.Type.GetType("System.String");
            TNo.AllowDBNull = false;
            TNo.DefaultValue = String.Empty; 
            acNote.Columns.Add(TNo);
            // AcMastId is nullable and not checked against Acmast in memory, so a note can be
            // added before, or without, the account it describes.
            DataColumn AcMastId = new DataColumn("AcMastId");
            AcMastId.DataType = System.Type.GetType("System.String");
            AcMastId.AllowDBNull = true;
            acNote.Columns.Add(AcMastId);
            // Note is non-null with an empty-string default, so an added row always carries text,
            // possibly empty. A test for a blank note must compare against an empty string, not
            // DBNull.
            DataColumn Note = new DataColumn("Note");
            Note.DataType = System.Type.GetType("System.String");
            Note.AllowDBNull = false;
            Note.DefaultValue = String.Empty; 
            acNote.Columns.Add(Note);
            DataColumn[] acNotePrimaryKey = new DataColumn[1];
            acNotePrimaryKey[0] = acNote.Columns["AcNoteId"];
            acNote.PrimaryKey = acNotePrimaryKey;
            return acNote;
        }
        #endregion AcNote

        
        #region Nominee

        /// <summary>
        /// The nominees of an account, a party or a name with address, birth date and guardian of a
        /// minor.
        /// </summary>
        public DataTable nominee()
        {
            // Keyed on NomineeId, so an account can have several nominee rows, and the table sets
            // no limit or order among them.
            DataTable nominee = new DataTable("Nominee");
            DataColumn NomineeId = new DataColumn("NomineeId");
            NomineeId.DataType = System.Type.GetType("System.String");
            NomineeId.AllowDBNull = false;
            nominee.Columns.Add(NomineeId);
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0; 
            nominee.Columns.Add(R);
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0; 
            nominee.Columns.Add(T);
            DataColumn SlNo = new DataColumn("SlNo");
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0; 
            nominee.Columns.Add(SlNo);
            DataColumn LocID = new DataColumn("LocID");
            LocID.DataType = System.Type.GetType("System.String");
            LocID.AllowDBNull = false;
            nominee.Columns.Add(LocID);
            DataColumn EDt = new DataColumn("EDt");
            EDt.DataType = System.Type.GetType("System.DateTime");
            EDt.AllowDBNull = false;
            nominee.Columns.Add(EDt);
            DataColumn PhID = new DataColumn("PhID");
            PhID.DataType = System.Type.GetType("System.String");
            PhID.AllowDBNull = false;
            nominee.Columns.Add(PhID);
            DataColumn TNo = new DataColumn("TNo");
            TNo.DataType = System.Type.GetType("System.String");
            TNo.AllowDBNull = false;
            TNo.DefaultValue = String.Empty; 
            nominee.Columns.Add(TNo);
            DataColumn AcmastId = new DataColumn("AcmastId");
            AcmastId.DataType = System.Type.GetType("System.String");
            AcmastId.AllowDBNull = true;
            nominee.Columns.Add(AcmastId);
            // PartymastId and Name are independent: PartymastId is nullable and Name defaults to
            // String.Empty. A nominee can therefore be a party, a typed name, both or, as far as
            // this table checks, neither.
            DataColumn PartymastId = new DataColumn("PartymastId");
            PartymastId.DataType = System.Type.GetType("System.String");
            PartymastId.AllowDBNull = true;
            nominee.Columns.Add(PartymastId);
            DataColumn Name = new DataColumn("Name");
            Name.DataType = System.Type.GetType("System.String");
            Name.AllowDBNull = false;
            Name.DefaultValue = String.Empty; 
            nominee.Columns.Add(Name);
            DataColumn RelationId = new DataColumn("RelationId");
            RelationId.DataType = System.Type.GetType("System.String");
            RelationId.AllowDBNull = true;
            nominee.Columns.Add(RelationId);
            DataColumn Add1 = new DataColumn("Add1");
            Add1.DataType = System.Type.GetType("System.String");
            Add1.AllowDBNull = false;
            Add1.DefaultValue = String.Empty; 
            nominee.Columns.Add(Add1);
            // BirthDt is nullable with no default. A nominee without a birth date keeps DBNull,
            // and an age check must test for DBNull before casting to DateTime.
            DataColumn BirthDt = new DataColumn("BirthDt");
            BirthDt.DataType = System.Type.GetType("System.DateTime");
            BirthDt.AllowDBNull = true;
            nominee.Columns.Add(BirthDt);
            DataColumn GuarName = new DataColumn("GuarName");
            GuarName.DataType = System.Type.GetType("System.String");
            GuarName.AllowDBNull = false;
            GuarName.DefaultValue = String.Empty; 
            nominee.Columns.Add(GuarName);
            DataColumn GuarAdd1 = new DataColumn("GuarAdd1");
            GuarAdd1.DataType = System.Type.GetType("System.String");
            GuarAdd1.AllowDBNull = false;
            GuarAdd1.DefaultValue = String.Empty; 
            nominee.Columns.Add(GuarAdd1);
            // Minor is an Int16 starting at 0, and GuarName and GuarAdd1 start empty. A row added
            // without touching them carries no guardian, and the table does not require one when
            // Minor is non-zero.
            DataColumn Minor = new DataColumn("Minor");
            Minor.DataType = System.Type.GetType("System.Int16");
            Minor.AllowDBNull = false;
            Minor.DefaultValue = 0; 
            nominee.Columns.Add(Minor);
            DataColumn[] nomineePrimaryKey = new DataColumn[1];
            nomineePrimaryKey[0] = nominee.Columns["NomineeId"];
            nominee.PrimaryKey = nomineePrimaryKey;
            return nominee;
        }
        #endregion Nominee

        
        #region DispTrack

        /// <summary>
        /// The tracking of a disbursement (DispMastId): the amount due and the amount fulfilled by a
        /// voucher.
        /// </summary>
        public DataTable dispTrack()
        {
            // Keyed on DispTrackId. The link columns DispMastId, AcmastId, FactAcmastId,
            // BillMastId, VoMastId and LnAddsancMID are all nullable, so a tracking row can be
            // added before the bill or voucher it refers to has an Id.
            DataTable dispTrack = new DataTable("DispTrack");
            DataColumn DispTrackId = new DataColumn("DispTrackId");
            DispTrackId.DataType = System.Type.GetType("System.String");
            DispTrackId.AllowDBNull = false;
            dispTrack.Columns.Add(DispTrackId);
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0; 
            dispTrack.Columns.Add(R);
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0; 
            dispTrack.Columns.Add(T);
            DataColumn SlNo = new DataColumn("SlNo");
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0; 
            dispTrack.Columns.Add(SlNo);
            DataColumn LocID = new DataColumn("LocID");
            LocID.DataType = System.Type.GetType("System.String");
            LocID.AllowDBNull = false;
            dispTrack.Columns.Add(LocID);
            DataColumn EDt = new DataColumn("EDt");
            EDt.DataType = System.Type.GetType("System.DateTime");
            EDt.AllowDBNull = false;
            dispTrack.Columns.Add(EDt);
            DataColumn PhID = new DataColumn("PhID");
            PhID.DataType = System.Type.GetType("System.String");
            PhID.AllowDBNull = false;
            dispTrack.Columns.Add(PhID);
            DataColumn TNo = new DataColumn("TNo");
            TNo.DataType = System.Type.GetType("System.String");
            TNo.AllowDBNull = false;
            TNo.DefaultValue = String.Empty; 
            dispTrack.Columns.Add(TNo);
            DataColumn DispMastId = new DataColumn("DispMastId");
            DispMastId.DataType = System.Type.GetType("System.String");
            DispMastId.AllowDBNull = true;
            dispTrack.Columns.Add(DispMastId);
            DataColumn AcmastId = new DataColumn("AcmastId");
            AcmastId.DataType = System.Type.GetType("System.String");
            AcmastId.AllowDBNull = true;
            dispTrack.Columns.Add(AcmastId);
            // FactAcmastId is a second, separate account column next to AcmastId. Both are
            // nullable, and nothing here requires them to differ or match.
            DataColumn FactAcmastId = new DataColumn("FactAcmastId");
            FactAcmastId.DataType = System.Type.GetType("System.String");
            FactAcmastId.AllowDBNull = true;
            dispTrack.Columns.Add(FactAcmastId);
            DataColumn BillMastId = new DataColumn("BillMastId");
            BillMastId.DataType = System.Type.GetType("System.String");
            BillMastId.AllowDBNull = true;
            dispTrack.Columns.Add(BillMastId);
            DataColumn VoMastId = new DataColumn("VoMastId");
            VoMastId.DataType = System.Type.GetType("System.String");
            VoMastId.AllowDBNull = true;
            dispTrack.Columns.Add(VoMastId);
            DataColumn LnAddsancMID = new DataColumn("LnAddsancMID");
            LnAddsancMID.DataType = System.Type.GetType("System.String");
            LnAddsancMID.AllowDBNull = true;
            dispTrack.Columns.Add(LnAddsancMID);
            // Dt is nullable, unlike EDt, so a tracking row can exist without a date of its own.
            DataColumn Dt = new DataColumn("Dt");
            Dt.DataType = System.Type.GetType("System.DateTime");
            Dt.AllowDBNull = true;
            dispTrack.Columns.Add(Dt);
            // Amount and FulfillAmount are non-null decimals starting at 0, and the table holds no
            // computed column between them. For a row set to Amount 5000 and FulfillAmount 2000,
            // any remaining figure, here 3000, is left for the caller to work out.
            DataColumn Amount = new DataColumn("Amount");
            Amount.DataType = System.Type.GetType("System.Decimal");
            Amount.AllowDBNull = false;
            Amount.DefaultValue = 0; 
            dispTrack.Columns.Add(Amount);
            DataColumn FulfillAmount = new DataColumn("FulfillAmount");
            FulfillAmount.DataType = System.Type.GetType("System.Decimal");
            FulfillAmount.AllowDBNull = false;
            FulfillAmount.DefaultValue = 0; 
            dispTrack.Columns.Add(FulfillAmount);
            DataColumn[] dispTrackPrimaryKey = new DataColumn[1];
            dispTrackPrimaryKey[0] = dispTrack.Columns["DispTrackId"];
            dispTrack.PrimaryKey = dispTrackPrimaryKey;
            return dispTrack;
        }
        #endregion DispTrack

        
        #region PledgeDP

        /// <summary>
        /// The deposits pledged to a loan: the deposit head and account, their release and the renewed
        /// loan.
        /// </summary>
        public DataTable pledgeDP()
        {
            // Keyed on PledgeDPId, so one loan can list several pledged deposits, one row each.
            DataTable pledgeDP = new DataTable("PledgeDP");
            DataColumn PledgeDPId = new DataColumn("PledgeDPId");
            PledgeDPId.DataType = System.Type.GetType("System.String");
            PledgeDPId.AllowDBNull = false;
            pledgeDP.Columns.Add(PledgeDPId);
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0; 
            pledgeDP.Columns.Add(R);
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0; 
            pledgeDP.Columns.Add(T);
            DataColumn SlNo = new DataColumn("SlNo");
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0; 
            pledgeDP.Columns.Add(SlNo);
            DataColumn LocID = new DataColumn("LocID");
            LocID.DataType = System.Type.GetType("System.String");
            LocID.AllowDBNull = false;
            pledgeDP.Columns.Add(LocID);
            DataColumn EDt = new DataColumn("EDt");
            EDt.DataType = System.Type.GetType("System.DateTime");
            EDt.AllowDBNull = false;
            pledgeDP.Columns.Add(EDt);
            DataColumn PhID = new DataColumn("PhID");
            PhID.DataType = System.Type.GetType("System.String");
            PhID.AllowDBNull = false;
            pledgeDP.Columns.Add(PhID);
            DataColumn TNo = new DataColumn("TNo");
            TNo.DataType = System.Type.GetType("System.String");
            TNo.AllowDBNull = false;
            TNo.DefaultValue = String.Empty; 
            pledgeDP.Columns.Add(TNo);
            DataColumn AcmastId = new DataColumn("AcmastId");
            AcmastId.DataType = System.Type.GetType("System.String");
            AcmastId.AllowDBNull = true;
            pledgeDP.Columns.Add(AcmastId);
            // The deposit is named twice, by head in DpAcHeadId and by sub account in DpAcSubId,
            // and the same holds for InAcHeadId with InAcSubId. All four are nullable and are not
            // checked against each other or against Acmast.
            DataColumn DpAcHeadId = new DataColumn("DpAcHeadId");
            DpAcHeadId.DataType = System.Type.GetType("System.String");
            DpAcHeadId.AllowDBNull = true;
            pledgeDP.Columns.Add(DpAcHeadId);
            DataColumn DpAcSubId = new DataColumn("DpAcSubId");
            DpAcSubId.DataType = System.Type.GetType("System.String");
            DpAcSubId.AllowDBNull = true;
            pledgeDP.Columns.Add(DpAcSubId);
            DataColumn InAcHeadId = new DataColumn("InAcHeadId");
            InAcHeadId.DataType = System.Type.GetType("System.String");
            InAcHeadId.AllowDBNull = true;
            pledgeDP.Columns.Add(InAcHeadId);
            DataColumn InAcSubId = new DataColumn("InAcSubId");
            InAcSubId.DataType = System.Type.GetType("System.String");
            InAcSubId.AllowDBNull = true;
            pledgeDP.Columns.Add(InAcSubId);
            // OutPledgeId, FactOutPledgeId, RenvAcmastId and SecurityOutId are nullable and start
            // DBNull. A newly pledged deposit can be added with none of them set.
            DataColumn OutPledgeId = new DataColumn("OutPledgeId");
            OutPledgeId.DataType = System.Type.GetType("System.String");
            OutPledgeId.AllowDBNull = true;
            pledgeDP.Columns.Add(OutPledgeId);
            DataColumn FactOutPledgeId = new DataColumn("FactOutPledgeId");
            FactOutPledgeId.DataType = System.Type.GetType("System.String");
            FactOutPledgeId.AllowDBNull = true;
            pledgeDP.Columns.Add(FactOutPledgeId);
            DataColumn RenvAcmastId = new DataColumn("RenvAcmastId");
            RenvAcmastId.DataType = System.Type.GetType("System.String");
            RenvAcmastId.AllowDBNull = true;
            pledgeDP.Columns.Add(RenvAcmastId);
            // ReleaseDt is nullable and has no default, so it stays DBNull on each new row until a
            // caller sets it. A filter for a set date must use IS NULL or IS NOT NULL rather than
            // compare with a date.
            DataColumn ReleaseDt = new DataColumn("ReleaseDt");
            ReleaseDt.DataType = System.Type.GetType("System.DateTime");
            ReleaseDt.AllowDBNull = true;
            pledgeDP.Columns.Add(ReleaseDt);
            DataColumn SecurityOutId = new DataColumn("SecurityOutId");
            SecurityOutId.DataType = System.Type.GetType("System.String");
            SecurityOutId.AllowDBNull = true;
            pledgeDP.Columns.Add(SecurityOutId);
            // Remark defaults to String.Empty, so a pledge row without a remark still satisfies
            // the non-null rule.
            DataColumn Remark = new DataColumn("Remark");
            Remark.DataType = System.Type.GetType("System.String");
            Remark.AllowDBNull = false;
            Remark.DefaultValue = String.Empty; 
            pledgeDP.Columns.Add(Remark);
            DataColumn[] pledgeDPPrimaryKey = new DataColumn[1];
            pledgeDPPrimaryKey[0] = pledgeDP.Columns["PledgeDPId"];
            pledgeDP.PrimaryKey = pledgeDPPrimaryKey;
            return pledgeDP;
        }
        #endregion PledgeDP

        
        #region Surity

        /// <summary>
        /// The sureties of a loan: a party, or a member by head and account, in SurOrder.
        /// </summary>
        public DataTable surity()
        {
            // Keyed on SurityId, so a loan can have any number of sureties, and the same party can
            // appear on two rows without an error.
            DataTable surity = new DataTable("Surity");
            DataColumn SurityId = new DataColumn("SurityId");
            SurityId.DataType = System.Type.GetType("System.String");
            SurityId.AllowDBNull = false;
            surity.Columns.Add(SurityId);
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0; 
            surity.Columns.Add(R);
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0; 
            surity.Columns.Add(T);
            DataColumn SlNo = new DataColumn("SlNo");
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0; 
            surity.Columns.Add(SlNo);
            DataColumn LocID = new DataColumn("LocID");
            LocID.DataType = System.Type.GetType("System.String");
            LocID.AllowDBNull = false;
            surity.Columns.Add(LocID);
            DataColumn EDt = new DataColumn("EDt");
            EDt.DataType = System.Type.GetType("System.DateTime");
            EDt.AllowDBNull = false;
            surity.Columns.Add(EDt);
            DataColumn PhID = new DataColumn("PhID");
            PhID.DataType = System.Type.GetType("System.String");
            PhID.AllowDBNull = false;
            surity.Columns.Add(PhID);
            DataColumn TNo = new DataColumn("TNo");
            TNo.DataType = System.Type.GetType("System.String");
            TNo.AllowDBNull = false;
            TNo.DefaultValue = String.Empty; 
            surity.Columns.Add(TNo);
            DataColumn AcmastId = new DataColumn("AcmastId");
            AcmastId.DataType = System.Type.GetType("System.String");
            AcmastId.AllowDBNull = true;
            surity.Columns.Add(AcmastId);
            // PartyMastId and the AcHeadId/AcSubId pair are all nullable and independent. The
            // choice between a party surety and a member surety is left to the caller, and the
            // table accepts a row with either, both or neither set.
            DataColumn PartyMastId = new DataColumn("PartyMastId");
            PartyMastId.DataType = System.Type.GetType("System.String");
            PartyMastId.AllowDBNull = true;
            surity.Columns.Add(PartyMastId);
            DataColumn AcHeadId = new DataColumn("AcHeadId");
            AcHeadId.DataType = System.Type.GetType("System.String");
            AcHeadId.AllowDBNull = true;
            surity.Columns.Add(AcHeadId);
            DataColumn AcSubId = new DataColumn("AcSubId");
            AcSubId.DataType = System.Type.GetType("System.String");
            AcSubId.AllowDBNull = true;
            surity.Columns.Add(AcSubId);
            // SurOrder is an Int16 starting at 0, so rows added without numbering all share 0.
            // Their order has to come from the caller, e.g. setting 1, 2 and 3 as three sureties
            // are added, and sorting on SurOrder then lists them in that order.
            DataColumn SurOrder = new DataColumn("SurOrder");
            SurOrder.DataType = System.Type.GetType("System.Int16");
            SurOrder.AllowDBNull = false;
            SurOrder.DefaultValue = 0; 
            surity.Columns.Add(SurOrder);
            // As in every builder here, the key is a single String column, so Rows.Find takes one
            // string and a repeated Id fails when added.
            DataColumn[] surityPrimaryKey = new DataColumn[1];
            surityPrimaryKey[0] = surity.Columns["SurityId"];
            surity.PrimaryKey = surityPrimaryKey;
            return surity;
        }
        #endregion Surity

        
        #region PledgeOthr

        /// <summary>
        /// The other (non-scheduled) securities of a loan; rows of PledgeType 0 are dropped on save.
        /// </summary>
        public DataTable pledgeOthr()
        {
            // Keyed on PledgeOthrId, so a loan can list several other securities.
            DataTable pledgeOthr = new DataTable("PledgeOthr");
            DataColumn PledgeOthrId = new DataColumn("PledgeOthrId");
            PledgeOthrId.DataType = System.Type.GetType("System.String");
            PledgeOthrId.AllowDBNull = false;
            pledgeOthr.Columns.Add(PledgeOthrId);
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0; 
            pledgeOthr.Columns.Add(R);
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0; 
            pledgeOthr.Columns.Add(T);
            DataColumn SlNo = new DataColumn("SlNo");
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0; 
            pledgeOthr.Columns.Add(SlNo);
            DataColumn LocID = new DataColumn("LocID");
            LocID.DataType = System.Type.GetType("System.String");
            LocID.AllowDBNull = false;
            pledgeOthr.Columns.Add(LocID);
            DataColumn EDt = new DataColumn("EDt");
            EDt.DataType = System.Type.GetType("System.DateTime");
            EDt.AllowDBNull = false;
            pledgeOthr.Columns.Add(EDt);
            DataColumn PhID = new DataColumn("PhID");
            PhID.DataType = System.Type.GetType("System.String");
            PhID.AllowDBNull = false;
            pledgeOthr.Columns.Add(PhID);
            DataColumn TNo = new DataColumn("TNo");
            TNo.DataType = System.Type.GetType("System.String");
            TNo.AllowDBNull = false;
            TNo.DefaultValue = String.Empty; 
            pledgeOthr.Columns.Add(TNo);
            DataColumn AcmastId = new DataColumn("AcmastId");
            AcmastId.DataType = System.Type.GetType("System.String");
            AcmastId.AllowDBNull = true;
            pledgeOthr.Columns.Add(AcmastId);
            // PledgeType starts at 0, so a row whose type was never chosen is one of the rows the
            // summary says are dropped on save. Set it before saving any row that must be kept.
            DataColumn PledgeType = new DataColumn("PledgeType");
            PledgeType.DataType = System.Type.GetType("System.Int16");
            PledgeType.AllowDBNull = false;
            PledgeType.DefaultValue = 0; 
            pledgeOthr.Columns.Add(PledgeType);
            DataColumn DocNo = new DataColumn("DocNo");
            DocNo.DataType = System.Type.GetType("System.String");
            DocNo.AllowDBNull = false;
            DocNo.DefaultValue = String.Empty; 
            pledgeOthr.Columns.Add(DocNo);
            DataColumn PledgeDesc = new DataColumn("PledgeDesc");
            PledgeDesc.DataType = System.Type.GetType("System.String");
            PledgeDesc.AllowDBNull = false;
            PledgeDesc.DefaultValue = String.Empty; 
            pledgeOthr.Columns.Add(PledgeDesc);
            // FaceValue, SurndrValue and MatAmt are non-null decimals starting at 0. A security
            // entered with only a description therefore carries zero values, not DBNull, and sums
            // over them need no null handling.
            DataColumn FaceValue = new DataColumn("FaceValue");
            FaceValue.DataType = System.Type.GetType("System.Decimal");
            FaceValue.AllowDBNull = false;
            FaceValue.DefaultValue = 0; 
            pledgeOthr.Columns.Add(FaceValue);
            DataColumn SurndrValue = new DataColumn("SurndrValue");
            SurndrValue.DataType = System.Type.GetType("System.Decimal");
            SurndrValue.AllowDBNull = false;
            SurndrValue.DefaultValue = 0; 
            pledgeOthr.Columns.Add(SurndrValue);
            // MatDt is nullable with no default, so a security without a maturity keeps DBNull
            // there while MatAmt still reads 0.
            DataColumn MatDt = new DataColumn("MatDt");
            MatDt.DataType = System.Type.GetType("System.DateTime");
            MatDt.AllowDBNull = true;
            pledgeOthr.Columns.Add(MatDt);
            DataColumn MatAmt = new DataColumn("MatAmt");
            MatAmt.DataType = System.Type.GetType("System.Decimal");
            MatAmt.AllowDBNull = false;
            MatAmt.DefaultValue = 0; 
            pledgeOthr.Columns.Add(MatAmt);
            // Remark is non-null with an empty default, like DocNo and PledgeDesc above, so these
            // three text columns never read as DBNull.
            DataColumn Remark = new DataColumn("Remark");
            Remark.DataType = System.Type.GetType("System.String");
            Remark.AllowDBNull = false;
            Remark.DefaultValue = String.Empty; 
            pledgeOthr.Columns.Add(Remark);
            DataColumn[] pledgeOthrPrimaryKey = new DataColumn[1];
            pledgeOthrPrimaryKey[0] = pledgeOthr.Columns["PledgeOthrId"];
            pledgeOthr.PrimaryKey = pledgeOthrPrimaryKey;
            return pledgeOthr;
        }
        #endregion PledgeOthr

        
        #region BillMast

        /// <summary>
        /// The bill (voucher header): its numbering series, voucher type and form, number, date and
        /// totals.
        /// </summary>
        public DataTable billMast()
        {
            // BillMast has acmast's header columns, MID through SecID with the empty-string UN, UC
            // and AP, ahead of TNo. The numbering and voucher columns follow.
            DataTable billMast = new DataTable("BillMast");
            DataColumn BillMastId = new DataColumn("BillMastId");
            BillMastId.DataType = System.Type.GetType("System.String");
            BillMastId.AllowDBNull = false;
            billMast.Columns.Add(BillMastId);
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0; 
            billMast.Columns.Add(R);
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0; 
            billMast.Columns.Add(T);
            DataColumn SlNo = new DataColumn("SlNo");
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0; 
            billMast.Columns.Add(SlNo);
            DataColumn LocID = new DataColumn("LocID");
            LocID.DataType = System.Type.GetType("System.String");
            LocID.AllowDBNull = false;
            billMast.Columns.Add(LocID);
            DataColumn EDt = new DataColumn("EDt");
            EDt.DataType = System.Type.GetType("System.DateTime");
            EDt.AllowDBNull = false;
            billMast.Columns.Add(EDt);
            DataColumn PhID = new DataColumn("PhID");
            PhID.DataType = System.Type.GetType("System.String");
            PhID.AllowDBNull = false;
            billMast.Columns.Add(PhID);
            DataColumn MID = new DataColumn("MID");
            MID.DataType = System.Type.GetType("System.String");
            MID.AllowDBNull = true;
            billMast.Columns.Add(MID);
            DataColumn OID = new DataColumn("OID");
            OID.DataType = System.Type.GetType("System.String");
            OID.AllowDBNull = true;
            billMast.Columns.Add(OID);
            DataColumn UID = new DataColumn("UID");
            UID.DataType = System.Type.GetType("System.String");
            UID.AllowDBNull = true;
            billMast.Columns.Add(UID);
            DataColumn UN = new DataColumn("UN");
            UN.DataType = System.Type.GetType("System.String");
            UN.AllowDBNull = false;
            UN.DefaultValue = String.Empty; 
            billMast.Columns.Add(UN);
            DataColumn UCID = new DataColumn("UCID");
            UCID.DataType = System.Type.GetType("System.String");
            UCID.AllowDBNull = true;
            billMast.Columns.Add(UCID);
            DataColumn UC = new DataColumn("UC");
            UC.DataType = System.Type.GetType("System.String");
            UC.AllowDBNull = false;
            UC.DefaultValue = String.Empty; 
            billMast.Columns.Add(UC);
            DataColumn AID = new DataColumn("AID");
            AID.DataType = System.Type.GetType("System.String");
            AID.AllowDBNull = true;
            billMast.Columns.Add(AID);
            DataColumn AP = new DataColumn("AP");
            AP.DataType = System.Type.GetType("System.String");
            AP.AllowDBNull = false;
            AP.DefaultValue = String.Empty; 
            billMast.Columns.Add(AP);
            DataColumn SecID = new DataColumn("SecID");
            SecID.DataType = System.Type.GetType("System.String");
            SecID.AllowDBNull = true;
            billMast.Columns.Add(SecID);
            DataColumn TNo = new DataColumn("TNo");
            TNo.DataType = System.Type.GetType("System.String");
            TNo.AllowDBNull = false;
            TNo.DefaultValue = String.Empty; 
            billMast.Columns.Add(TNo);
            // NoMastId is the numbering series. Allmast.getNOID returns the series of a voucher
            // subtype and an empty string when there is none, so an empty result needs handling
            // before it is stored here. NoEntryType starts at 0, the automatic entry type in
            // Common.Model.Number.
            DataColumn NoMastId = new DataColumn("NoMastId");
            NoMastId.DataType = System.Type.GetType("System.String");
            NoMastId.AllowDBNull = true;
            billMast.Columns.Add(NoMastId);
            DataColumn NoEntryType = new DataColumn("NoEntryType");
            NoEntryType.DataType = System.Type.GetType("System.Int16");
            NoEntryType.AllowDBNull = false;
            NoEntryType.DefaultValue = 0; 
            billMast.Columns.Add(NoEntryType);
            DataColumn VcTypeId = new DataColumn("VcTypeId");
            VcTypeId.DataType = System.Type.GetType("System.String");
            VcTypeId.AllowDBNull = true;
            billMast.Columns.Add(VcTypeId);
            DataColumn VcTypeSubId = new DataColumn("VcTypeSubId");
            VcTypeSubId.DataType = System.Type.GetType("System.String");
            VcTypeSubId.AllowDBNull = true;
            billMast.Columns.Add(VcTypeSubId);
            // VoFormType is a non-null Int16 starting at 0. VoucherForm.Contra is 4, so a contra
            // bill needs it set explicitly, and the default matches no named form.
            DataColumn VoFormType = new DataColumn("VoFormType");
            VoFormType.DataType = System.Type.GetType("System.Int16");
            VoFormType.AllowDBNull = false;
            VoFormType.DefaultValue = 0; 
            billMast.Columns.Add(VoFormType);
            // BillNo holds the number as shown, as Common.Model.Number keeps it in no, next to its
            // parts Pfix, Pzero, Vcno and Sfix. Nothing here builds BillNo from the parts, so a
            // caller that changes one must keep the other in step.
            DataColumn BillNo = new DataColumn("BillNo");
            BillNo.DataType = System.Type.GetType("System.String");
            BillNo.AllowDBNull = false;
            BillNo.DefaultValue = String.Empty; 
            billMast.Columns.Add(BillNo);
            DataColumn Pfix = new DataColumn("Pfix");
            Pfix.DataType = System.Type.GetType("System.String");
            Pfix.AllowDBNull = false;
            Pfix.DefaultValue = String.Empty; 
            billMast.Columns.Add(Pfix);
            DataColumn Pzero = new DataColumn("Pzero");
            Pzero.DataType = System.Type.GetType("System.String");
            Pzero.AllowDBNull = false;
            Pzero.DefaultValue = String.Empty; 
            billMast.Columns.Add(Pzero);
            DataColumn Vcno = new DataColumn("Vcno");
            Vcno.DataType = System.Type.GetType("System.Int32");
            Vcno.AllowDBNull = false;
            Vcno.DefaultValue = 0; 
            billMast.Columns.Add(Vcno);
            DataColumn Sfix = new DataColumn("Sfix");
            Sfix.DataType = System.Type.GetType("System.String");
            Sfix.AllowDBNull = false;
            Sfix.DefaultValue = String.Empty; 
            billMast.Columns.Add(Sfix);
            // Dt is nullable while EDt is not, so a bill can be added before its voucher date is
            // known. Date filters on Dt skip rows where it is DBNull.
            DataColumn Dt = new DataColumn("Dt");
            Dt.DataType = System.Type.GetType("System.DateTime");
            Dt.AllowDBNull = true;
            billMast.Columns.Add(Dt);
            DataColumn AcHeadId = new DataColumn("AcHeadId");
            AcHeadId.DataType = System.Type.GetType("System.String");
            AcHeadId.AllowDBNull = true;
            billMast.Columns.Add(AcHeadId);
            DataColumn AcSubId = new DataColumn("AcSubId");
            AcSubId.DataType = System.Type.GetType("System.String");
            AcSubId.AllowDBNull = true;
            billMast.Columns.Add(AcSubId);
            // TotDr and TotCr are non-null decimals starting at 0 and are not computed from any
            // lines. If they are to hold the sums of a bill's lines, the caller sets them, e.g.
            // 500 and 500 for one Dr line of 500 and one Cr line of 500.
            DataColumn TotDr = new DataColumn("TotDr");
            TotDr.DataType = System.Type.GetType("System.Decimal");
            TotDr.AllowDBNull = false;
            TotDr.DefaultValue = 0; 
            billMast.Columns.Add(TotDr);
            DataColumn TotCr = new DataColumn("TotCr");
            TotCr.DataType = System.Type.GetType("System.Decimal");
            TotCr.AllowDBNull = false;
            TotCr.DefaultValue = 0; 
            billMast.Columns.Add(TotCr);
            DataColumn[] billMastPrimaryKey = new DataColumn[1];
            billMastPrimaryKey[0] = billMast.Columns["BillMastId"];
            billMast.PrimaryKey = billMastPrimaryKey;
            return billMast;
        }
        #endregion BillMast

        
        #region VoMast

        /// <summary>
        /// A transaction of a bill on one account, with its type, amount and balance.
        /// </summary>
        public DataTable voMast()
        {
            // Unlike a Voucher line, a VoMast row carries one Amount with a DrCrType instead of
            // separate Dr and Cr columns, plus the element and the sub-account balance.
            DataTable voMast = new DataTable("VoMast");
            DataColumn VoMastId = new DataColumn("VoMastId");
            VoMastId.DataType = System.Type.GetType("System.String");
            VoMastId.AllowDBNull = false;
            voMast.Columns.Add(VoMastId);
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0; 
            voMast.Columns.Add(R);
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0; 
            voMast.Columns.Add(T);
            DataColumn SlNo = new DataColumn("SlNo");
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0; 
            voMast.Columns.Add(SlNo);
            DataColumn LocID = new DataColumn("LocID");
            LocID.DataType = System.Type.GetType("System.String");
            LocID.AllowDBNull = false;
            voMast.Columns.Add(LocID);
            DataColumn EDt = new DataColumn("EDt");
            EDt.DataType = System.Type.GetType("System.DateTime");
            EDt.AllowDBNull = false;
            voMast.Columns.Add(EDt);
            DataColumn PhID = new DataColumn("PhID");
            PhID.DataType = System.Type.GetType("System.String");
            PhID.AllowDBNull = false;
            voMast.Columns.Add(PhID);
            DataColumn TNo = new DataColumn("TNo");
            TNo.DataType = System.Type.GetType("System.String");
            TNo.AllowDBNull = false;
            TNo.DefaultValue = String.Empty; 
            voMast.Columns.Add(TNo);
            // BillMastId ties the row to its bill by value only. To gather a bill's transactions
            // in memory, a caller filters with Select, for example "BillMastId = 'B1'".
            DataColumn BillMastId = new DataColumn("BillMastId");
            BillMastId.DataType = System.Type.GetType("System.String");
            BillMastId.AllowDBNull = true;
            voMast.Columns.Add(BillMastId);
            DataColumn AcMastId = new DataColumn("AcMastId");
            AcMastId.DataType = System.Type.GetType("System.String");
            AcMastId.AllowDBNull = true;
            voMast.Columns.Add(AcMastId);
            DataColumn AcHeadId = new DataColumn("AcHeadId");
            AcHeadId.DataType = System.Type.GetType("System.String");
            AcHeadId.AllowDBNull = true;
            voMast.Columns.Add(AcHeadId);
            DataColumn AcSubId = new DataColumn("AcSubId");
            AcSubId.DataType = System.Type.GetType("System.String");
            AcSubId.AllowDBNull = true;
            voMast.Columns.Add(AcSubId);
            DataColumn VoTrTypeId = new DataColumn("VoTrTypeId");
            VoTrTypeId.DataType = System.Type.GetType("System.String");
            VoTrTypeId.AllowDBNull = true;
            voMast.Columns.Add(VoTrTypeId);
            DataColumn VoTrTypeSubId = new DataColumn("VoTrTypeSubId");
            VoTrTypeSubId.DataType = System.Type.GetType("System.String");
            VoTrTypeSubId.AllowDBNull = true;
            voMast.Columns.Add(VoTrTypeSubId);
            // ElementId holds a loan element. Element.getElementAccount maps a head and an element
            // to the account the element posts to, and returns an empty string when none is set.
            DataColumn ElementId = new DataColumn("ElementId");
            ElementId.DataType = System.Type.GetType("System.String");
            ElementId.AllowDBNull = true;
            voMast.Columns.Add(ElementId);
            DataColumn Amount = new DataColumn("Amount");
            Amount.DataType = System.Type.GetType("System.Decimal");
            Amount.AllowDBNull = false;
            Amount.DefaultValue = 0; 
            voMast.Columns.Add(Amount);
            // DrCrType is a non-null Int16 starting at 0, so a row whose side was never set still
            // passes the table's checks.
            DataColumn DrCrType = new DataColumn("DrCrType");
            DrCrType.DataType = System.Type.GetType("System.Int16");
            DrCrType.AllowDBNull = false;
            DrCrType.DefaultValue = 0; 
            voMast.Columns.Add(DrCrType);
            // Dt and UptoIntDt are nullable with no default, so both stay DBNull on a new row
            // until set.
            DataColumn Dt = new DataColumn("Dt");
            Dt.DataType = System.Type.GetType("System.DateTime");
            Dt.AllowDBNull = true;
            voMast.Columns.Add(Dt);
            DataColumn UptoIntDt = new DataColumn("UptoIntDt");
            UptoIntDt.DataType = System.Type.GetType("System.DateTime");
            UptoIntDt.AllowDBNull = true;
            voMast.Columns.Add(UptoIntDt);
            // AcSubBal is a plain decimal starting at 0 and is not derived from Amount or from
            // other rows. Whatever balance it is to show must be worked out and written by the
            // caller.
            DataColumn AcSubBal = new DataColumn("AcSubBal");
            AcSubBal.DataType = System.Type.GetType("System.Decimal");
            AcSubBal.AllowDBNull = false;
            AcSubBal.DefaultValue = 0; 
            voMast.Columns.Add(AcSubBal);
            DataColumn Remark = new DataColumn("Remark");
            Remark.DataType = System.Type.GetType("System.String");
            Remark.AllowDBNull = false;
            Remark.DefaultValue = String.Empty; 
            voMast.Columns.Add(Remark);
            DataColumn[] voMastPrimaryKey = new DataColumn[1];
            voMastPrimaryKey[0] = voMast.Columns["VoMastId"];
            voMast.PrimaryKey = voMastPrimaryKey;
            return voMast;
        }
        #endregion VoMast

        
        #region BillExtra

        /// <summary>
        /// The extra details of a bill, one row per bill.
        /// </summary>
        public DataTable billExtra()
        {
            // The smallest layout here: after the shared columns and TNo it holds only BillMastId.
            DataTable billExtra = new DataTable("BillExtra");
            DataColumn BillExtraId = new DataColumn("BillExtraId");
            BillExtraId.DataType = System.Type.GetType("System.String");
            BillExtraId.AllowDBNull = false;
            billExtra.Columns.Add(BillExtraId);
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0; 
            billExtra.Columns.Add(R);
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0; 
            billExtra.Columns.Add(T);
            DataColumn SlNo = new DataColumn("SlNo");
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0; 
            billExtra.Columns.Add(SlNo);
            DataColumn LocID = new DataColumn("LocID");
            LocID.DataType = System.Type.GetType("System.String");
            LocID.AllowDBNull = false;
            billExtra.Columns.Add(LocID);
            DataColumn EDt = new DataColumn("EDt");
            EDt.DataType = System.Type.GetType("System.DateTime");
            EDt.AllowDBNull = false;
            billExtra.Columns.Add(EDt);
            DataColumn PhID = new DataColumn("PhID");
            PhID.DataType = System.Type.GetType("System.String");
            PhID.AllowDBNull = false;
            billExtra.Columns.Add(PhID);
            DataColumn TNo = new DataColumn("TNo");
            TNo.DataType = System.Type.GetType("System.String");
            TNo.AllowDBNull = false;
            TNo.DefaultValue = String.Empty; 
            billExtra.Columns.Add(TNo);
            // BillMastId is nullable and not unique, so the one-row-per-bill rule in the summary
            // is left to callers. Two extras for one bill are both accepted.
            DataColumn BillMastId = new DataColumn("BillMastId");
            BillMastId.DataType = System.Type.GetType("System.String");
            BillMastId.AllowDBNull = true;
            billExtra.Columns.Add(BillMastId);
            DataColumn[] billExtraPrimaryKey = new DataColumn[1];
            billExtraPrimaryKey[0] = billExtra.Columns["BillExtraId"];
            billExtra.PrimaryKey = billExtraPrimaryKey;
            return billExtra;
        }
        #endregion BillExtra

        
        #region BillOp

        /// <summary>
        /// The opening balance of a loan account: principal, issue, interest dues and the dates they
        /// run to.
        /// </summary>
        public DataTable billOp()
        {
            // Keyed on BillOpId, with BillMastId, AcmastId and AcSubId as nullable links. An
            // opening-balance row can be built before its bill has an Id.
            DataTable billOp = new DataTable("BillOp");
            DataColumn BillOpId = new DataColumn("BillOpId");
            BillOpId.DataType = System.Type.GetType("System.String");
            BillOpId.AllowDBNull = false;
            billOp.Columns.Add(BillOpId);
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0; 
            billOp.Columns.Add(R);
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0; 
            billOp.Columns.Add(T);
            DataColumn SlNo = new DataColumn("SlNo");
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0; 
            billOp.Columns.Add(SlNo);
            DataColumn LocID = new DataColumn("LocID");
            LocID.DataType = System.Type.GetType("System.String");
            LocID.AllowDBNull = false;
            billOp.Columns.Add(LocID);
            DataColumn EDt = new DataColumn("EDt");
            EDt.DataType = System.Type.GetType("System.DateTime");
            EDt.AllowDBNull = false;
            billOp.Columns.Add(EDt);
            DataColumn PhID = new DataColumn("PhID");
            PhID.DataType = System.Type.GetType("System.String");
            PhID.AllowDBNull = false;
            billOp.Columns.Add(PhID);
            DataColumn TNo = new DataColumn("TNo");
            TNo.DataType = System.Type.GetType("System.String");
            TNo.AllowDBNull = false;
            TNo.DefaultValue = String.Empty; 
            billOp.Columns.Add(TNo);
            // BillMastId, AcmastId and AcSubId are independent nullable columns, and the table
            // does not check that AcSubId belongs to AcmastId.
            DataColumn BillMastId = new DataColumn("BillMastId");
            BillMastId.DataType = System.Type.GetType("System.String");
            BillMastId.AllowDBNull = true;
            billOp.Columns.Add(BillMastId);
            DataColumn AcmastId = new DataColumn("AcmastId");
            AcmastId.DataType = System.Type.GetType("System.String");
            AcmastId.AllowDBNull = true;
            billOp.Columns.Add(AcmastId);
            DataColumn AcSubId = new DataColumn("AcSubId");
            AcSubId.DataType = System.Type.GetType("System.String");
            AcSubId.AllowDBNull = true;
            billOp.Columns.Add(AcSubId);
            // Amount with DrCrType gives the opening balance and its side, in the same form as
            // VoMast's Amount and DrCrType. DrCrType starts at 0, like VoMast's.
            DataColumn Amount = new DataColumn("Amount");
            Amount.DataType = System.Type.GetType("System.Decimal");
            Amount.AllowDBNull = false;
            Amount.DefaultValue = 0; 
            billOp.Columns.Add(Amount);
            DataColumn DrCrType = new DataColumn("DrCrType");
            DrCrType.DataType = System.Type.GetType("System.Int16");
            DrCrType.AllowDBNull = false;
            DrCrType.DefaultValue = 0; 
            billOp.Columns.Add(DrCrType);
            // IssueAmt and IssueBalAmt are non-null decimals starting at 0 and are not checked
            // against each other, so the table accepts a balance above the issue.
            DataColumn IssueAmt = new DataColumn("IssueAmt");
            IssueAmt.DataType = System.Type.GetType("System.Decimal");
            IssueAmt.AllowDBNull = false;
            IssueAmt.DefaultValue = 0; 
            billOp.Columns.Add(IssueAmt);
            DataColumn IssueBalAmt = new DataColumn("IssueBalAmt");
            IssueBalAmt.DataType = System.Type.GetType("System.Decimal");
            IssueBalAmt.AllowDBNull = false;
            IssueBalAmt.DefaultValue = 0; 
            billOp.Columns.Add(IssueBalAmt);
            // IssueDt, UptoIntDt and LastTranDt are nullable with no default. An opening row can
            // leave any of them DBNull, and readers must test before casting to DateTime.
            DataColumn IssueDt = new DataColumn("IssueDt");
            IssueDt.DataType = System.Type.GetType("System.DateTime");
            IssueDt.AllowDBNull = true;
            billOp.Columns.Add(IssueDt);
            DataColumn UptoIntDt = new DataColumn("UptoIntDt");
            UptoIntDt.DataType = System.Type.GetType("System.DateTime");
            UptoIntDt.AllowDBNull = true;
            billOp.Columns.Add(UptoIntDt);
            DataColumn LastTranDt = new DataColumn("LastTranDt");
            LastTranDt.DataType = System.Type.GetType("System.DateTime");
            LastTranDt.AllowDBNull = true;
            billOp.Columns.Add(LastTranDt);
            // IntAmt, PIntAmt, RIntAmt, OdAmt, IntActuAmt, PintActuAmt and EmiRunBal are all
            // non-null decimals starting at 0. An opening balance with no interest due needs none
            // of them set.
            DataColumn IntAmt = new DataColumn("IntAmt");
            IntAmt.DataType = System.Type.GetType("System.Decimal");
            IntAmt.AllowDBNull = false;
            IntAmt.DefaultValue = 0; 
            billOp.Columns.Add(IntAmt);
            DataColumn PIntAmt = new DataColumn("PIntAmt");
            PIntAmt.DataType = System.Type.GetType("System.Decimal");
            PIntAmt.AllowDBNull = false;
            PIntAmt.DefaultValue = 0; 
            billOp.Columns.Add(PIntAmt);
            DataColumn RIntAmt = new DataColumn("RIntAmt");
            RIntAmt.DataType = System.Type.GetType("System.Decimal");
            RIntAmt.AllowDBNull = false;
            RIntAmt.DefaultValue = 0; 
            billOp.Columns.Add(RIntAmt);
            DataColumn OdAmt = new DataColumn("OdAmt");
            OdAmt.DataType = System.Type.GetType("System.Decimal");
            OdAmt.AllowDBNull = false;
            OdAmt.DefaultValue = 0; 
            billOp.Columns.Add(OdAmt);
            DataColumn IntActuAmt = new DataColumn("IntActuAmt");
            IntActuAmt.DataType = System.Type.GetType("System.Decimal");
            IntActuAmt.AllowDBNull = false;
            IntActuAmt.DefaultValue = 0; 
            billOp.Columns.Add(IntActuAmt);
            DataColumn PintActuAmt = new DataColumn("PintActuAmt");
            PintActuAmt.DataType = System.Type.GetType("System.Decimal");
            PintActuAmt.AllowDBNull = false;
            PintActuAmt.DefaultValue = 0; 
            billOp.Columns.Add(PintActuAmt);
            DataColumn EmiRunBal = new DataColumn("EmiRunBal");
            EmiRunBal.DataType = System.Type.GetType("System.Decimal");
            EmiRunBal.AllowDBNull = false;
            EmiRunBal.DefaultValue = 0; 
            billOp.Columns.Add(EmiRunBal);
            DataColumn[] billOpPrimaryKey = new DataColumn[1];
            billOpPrimaryKey[0] = billOp.Columns["BillOpId"];
            billOp.PrimaryKey = billOpPrimaryKey;
            return billOp;
        }
        #endregion BillOp

        
        #region VoLoanDet

        /// <summary>
        /// The loan detail of a voucher line, by element (principal, interest, charges). Only the key
        /// and link columns are required, because rows are added before their accounts are set.
        /// </summary>
        public DataTable voLoanDet()
        {
            // Keyed on VoLoanDetId, so one voucher line can have several detail rows, e.g. one
            // each for principal and interest.
            DataTable voLoanDet = new DataTable("VoLoanDet");
            DataColumn VoLoanDetId = new DataColumn("VoLoanDetId");
            VoLoanDetId.DataType = System.Type.GetType("System.String");
            VoLoanDetId.AllowDBNull = false;
            voLoanDet.Columns.Add(VoLoanDetId);
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0; 
            voLoanDet.Columns.Add(R);
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0; 
            voLoanDet.Columns.Add(T);
            DataColumn SlNo = new DataColumn("SlNo");
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0; 
            voLoanDet.Columns.Add(SlNo);
            DataColumn LocID = new DataColumn("LocID");
            LocID.DataType = System.Type.GetType("System.String");
            LocID.AllowDBNull = false;
            voLoanDet.Columns.Add(LocID);
            DataColumn EDt = new DataColumn("EDt");
            EDt.DataType = System.Type.GetType("System.DateTime");
            EDt.AllowDBNull = false;
            voLoanDet.Columns.Add(EDt);
            DataColumn PhID = new DataColumn("PhID");
            PhID.DataType = System.Type.GetType("System.String");
            PhID.AllowDBNull = false;
            voLoanDet.Columns.Add(PhID);
            DataColumn TNo = new DataColumn("TNo");
            TNo.DataType = System.Type.GetType("System.String");
            TNo.AllowDBNull = false;
            TNo.DefaultValue = String.Empty; 
            voLoanDet.Columns.Add(TNo);
            DataColumn BillMastId = new DataColumn("BillMastId");
            BillMastId.DataType = System.Type.GetType("System.String");
            BillMastId.AllowDBNull = true;
            voLoanDet.Columns.Add(BillMastId);
            // VoucherID, AcMastID, AcHeadID, AcSubID and ElementID end in upper-case ID, unlike
            // other tables. DataTable column lookups fall back to ignoring case when there is no
            // exact match, so row["AcMastId"] still finds AcMastID here.
            DataColumn VoucherID = new DataColumn("VoucherID");
            VoucherID.DataType = System.Type.GetType("System.String");
            VoucherID.AllowDBNull = true;
            voLoanDet.Columns.Add(VoucherID);
            DataColumn VoMastId = new DataColumn("VoMastId");
            VoMastId.DataType = System.Type.GetType("System.String");
            VoMastId.AllowDBNull = true;
            voLoanDet.Columns.Add(VoMastId);
            DataColumn AcMastID = new DataColumn("AcMastID");
            AcMastID.DataType = System.Type.GetType("System.String");
            AcMastID.AllowDBNull = true;
            voLoanDet.Columns.Add(AcMastID);
            DataColumn AcHeadID = new DataColumn("AcHeadID");
            AcHeadID.DataType = System.Type.GetType("System.String");
            AcHeadID.AllowDBNull = true;
            voLoanDet.Columns.Add(AcHeadID);
            DataColumn AcSubID = new DataColumn("AcSubID");
            AcSubID.DataType = System.Type.GetType("System.String");
            AcSubID.AllowDBNull = true;
            voLoanDet.Columns.Add(AcSubID);
            DataColumn ElementID = new DataColumn("ElementID");
            ElementID.DataType = System.Type.GetType("System.String");
            ElementID.AllowDBNull = true;
            voLoanDet.Columns.Add(ElementID);
            DataColumn SecID = new DataColumn("SecID");
            SecID.DataType = System.Type.GetType("System.String");
            SecID.AllowDBNull = true;
            voLoanDet.Columns.Add(SecID);
            // IsManualFed is a non-null Int16 starting at 0, so rows added by code without setting
            // it carry 0.
            DataColumn IsManualFed = new DataColumn("IsManualFed");
            IsManualFed.DataType = System.Type.GetType("System.Int16");
            IsManualFed.AllowDBNull = false;
            IsManualFed.DefaultValue = 0; 
            voLoanDet.Columns.Add(IsManualFed);
            // EffectDt and TillDt are nullable with no default, so a detail row can be added
            // before its dates are known.
            DataColumn EffectDt = new DataColumn("EffectDt");
            EffectDt.DataType = System.Type.GetType("System.DateTime");
            EffectDt.AllowDBNull = true;
            voLoanDet.Columns.Add(EffectDt);
            DataColumn TillDt = new DataColumn("TillDt");
            TillDt.DataType = System.Type.GetType("System.DateTime");
            TillDt.AllowDBNull = true;
            voLoanDet.Columns.Add(TillDt);
            // TotIssue and TotDmd are non-null decimals starting at 0 and are not computed from
            // other rows; any total they are to show is set by the caller.
            DataColumn TotIssue = new DataColumn("TotIssue");
            TotIssue.DataType = System.Type.GetType("System.Decimal");
            TotIssue.AllowDBNull = false;
            TotIssue.DefaultValue = 0; 
            voLoanDet.Columns.Add(TotIssue);
            DataColumn TotDmd = new DataColumn("TotDmd");
            TotDmd.DataType = System.Type.GetType("System.Decimal");
            TotDmd.AllowDBNull = false;
            TotDmd.DefaultValue = 0; 
            voLoanDet.Columns.Add(TotDmd);
            DataColumn Amount = new DataColumn("Amount");
            Amount.DataType = System.Type.GetType("System.Decimal");
            Amount.AllowDBNull = false;
            Amount.DefaultValue = 0; 
            voLoanDet.Columns.Add(Amount);
            // Dr and Cr, like Amount, never hold DBNull because they default to 0, so sums over
            // them need no null handling. Both can be non-zero on one row, because the table does
            // not enforce one side.
            DataColumn Dr = new DataColumn("Dr");
            Dr.DataType = System.Type.GetType("System.Decimal");
            Dr.AllowDBNull = false;
            Dr.DefaultValue = 0; 
            voLoanDet.Columns.Add(Dr);
            DataColumn Cr = new DataColumn("Cr");
            Cr.DataType = System.Type.GetType("System.Decimal");
            Cr.AllowDBNull = false;
            Cr.DefaultValue = 0; 
            voLoanDet.Columns.Add(Cr);
            // Issuetype, IsFinalIssue, IsOpBal, Ismemo and TrIntPrince are non-null Int16 columns
            // starting at 0, so every one of them reads 0 on a row that never set it.
            DataColumn Issuetype = new DataColumn("Issuetype");
            Issuetype.DataType = System.Type.GetType("System.Int16");
            Issuetype.AllowDBNull = false;
            Issuetype.DefaultValue = 0; 
            voLoanDet.Columns.Add(Issuetype);
            DataColumn IsFinalIssue = new DataColumn("IsFinalIssue");
            IsFinalIssue.DataType = System.Type.GetType("System.Int16");
            IsFinalIssue.AllowDBNull = false;
            IsFinalIssue.DefaultValue = 0; 
            voLoanDet.Columns.Add(IsFinalIssue);
            DataColumn IsOpBal = new DataColumn("IsOpBal");
            IsOpBal.DataType = System.Type.GetType("System.Int16");
            IsOpBal.AllowDBNull = false;
            IsOpBal.DefaultValue = 0; 
            voLoanDet.Columns.Add(IsOpBal);
            DataColumn Ismemo = new DataColumn("Ismemo");
            Ismemo.DataType = System.Type.GetType("System.Int16");
            Ismemo.AllowDBNull = false;
            Ismemo.DefaultValue = 0; 
            voLoanDet.Columns.Add(Ismemo);
            DataColumn TrIntPrince = new DataColumn("TrIntPrince");
            TrIntPrince.DataType = System.Type.GetType("System.Int16");
            TrIntPrince.AllowDBNull = false;
            TrIntPrince.DefaultValue = 0; 
            voLoanDet.Columns.Add(TrIntPrince);
            // ActionCode is nullable while Remark defaults to String.Empty, so a missing action
            // reads as DBNull but a missing remark reads as an empty string.
            DataColumn ActionCode = new DataColumn("ActionCode");
            ActionCode.DataType = System.Type.GetType("System.String");
            ActionCode.AllowDBNull = true;
            voLoanDet.Columns.Add(ActionCode);
            DataColumn Remark = new DataColumn("Remark");
            Remark.DataType = System.Type.GetType("System.String");
            Remark.AllowDBNull = false;
            Remark.DefaultValue = String.Empty; 
            voLoanDet.Columns.Add(Remark);
            DataColumn[] voLoanDetPrimaryKey = new DataColumn[1];
            voLoanDetPrimaryKey[0] = voLoanDet.Columns["VoLoanDetId"];
            voLoanDet.PrimaryKey = voLoanDetPrimaryKey;
            return voLoanDet;
        }
        #endregion VoLoanDet

        
        #region Voucher

        /// <summary>
        /// A voucher line: the account posted, Dr or Cr, and the account it is described against.
        /// </summary>
        public DataTable voucher()
        {
            // Keyed on VoucherId, so a bill's lines are separate rows, linked back by BillMastId
            // and VoMastId.
            DataTable voucher = new DataTable("Voucher");
            DataColumn VoucherId = new DataColumn("VoucherId");
            VoucherId.DataType = System.Type.GetType("System.String");
            VoucherId.AllowDBNull = false;
            voucher.Columns.Add(VoucherId);
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0; 
            voucher.Columns.Add(R);
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0; 
            voucher.Columns.Add(T);
            DataColumn SlNo = new DataColumn("SlNo");
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0; 
            voucher.Columns.Add(SlNo);
            DataColumn LocID = new DataColumn("LocID");
            LocID.DataType = System.Type.GetType("System.String");
            LocID.AllowDBNull = false;
            voucher.Columns.Add(LocID);
            DataColumn EDt = new DataColumn("EDt");
            EDt.DataType = System.Type.GetType("System.DateTime");
            EDt.AllowDBNull = false;
            voucher.Columns.Add(EDt);
            DataColumn PhID = new DataColumn("PhID");
            PhID.DataType = System.Type.GetType("System.String");
            PhID.AllowDBNull = false;
            voucher.Columns.Add(PhID);
            DataColumn TNo = new DataColumn("TNo");
            TNo.DataType = System.Type.GetType("System.String");
            TNo.AllowDBNull = false;
            TNo.DefaultValue = String.Empty; 
            voucher.Columns.Add(TNo);
            // BillMastId and VoMastId are nullable links by value, so a line can be built before
            // its bill or transaction Id is assigned.
            DataColumn BillMastId = new DataColumn("BillMastId");
            BillMastId.DataType = System.Type.GetType("System.String");
            BillMastId.AllowDBNull = true;
            voucher.Columns.Add(BillMastId);
            DataColumn VoMastId = new DataColumn("VoMastId");
            VoMastId.DataType = System.Type.GetType("System.String");
            VoMastId.AllowDBNull = true;
            voucher.Columns.Add(VoMastId);
            DataColumn Dt = new DataColumn("Dt");
            Dt.DataType = System.Type.GetType("System.DateTime");
            Dt.AllowDBNull = true;
            voucher.Columns.Add(Dt);
            DataColumn VcTypeId = new DataColumn("VcTypeId");
            VcTypeId.DataType = System.Type.GetType("System.String");
            VcTypeId.AllowDBNull = true;
            voucher.Columns.Add(VcTypeId);
            DataColumn VcTypeSubId = new DataColumn("VcTypeSubId");
            VcTypeSubId.DataType = System.Type.GetType("System.String");
            VcTypeSubId.AllowDBNull = true;
            voucher.Columns.Add(VcTypeSubId);
            DataColumn VoTrTypeId = new DataColumn("VoTrTypeId");
            VoTrTypeId.DataType = System.Type.GetType("System.String");
            VoTrTypeId.AllowDBNull = true;
            voucher.Columns.Add(VoTrTypeId);
            DataColumn AcMastId = new DataColumn("AcMastId");
            AcMastId.DataType = System.Type.GetType("System.String");
            AcMastId.AllowDBNull = true;
            voucher.Columns.Add(AcMastId);
            DataColumn AcHeadId = new DataColumn("AcHeadId");
            AcHeadId.DataType = System.Type.GetType("System.String");
            AcHeadId.AllowDBNull = true;
            voucher.Columns.Add(AcHeadId);
            DataColumn AcSubId = new DataColumn("AcSubId");
            AcSubId.DataType = System.Type.GetType("System.String");
            AcSubId.AllowDBNull = true;
            voucher.Columns.Add(AcSubId);
            // Dr and Cr are non-null decimals starting at 0, so DataSetHelper.SelectGroupByInto
            // can total them. With fields "SUM(Cr) Cr,AcmastId", filter "Cr <> 0" and groupBy
            // "AcmastId", lines for account A with Cr 100, 50 and 0 become one row for A with Cr
            // 150, and the 0 line is filtered out.
            DataColumn Dr = new DataColumn("Dr");
            Dr.DataType = System.Type.GetType("System.Decimal");
            Dr.AllowDBNull = false;
            Dr.DefaultValue = 0; 
            voucher.Columns.Add(Dr);
            DataColumn Cr = new DataColumn("Cr");
            Cr.DataType = System.Type.GetType("System.Decimal");
            Cr.AllowDBNull = false;
            Cr.DefaultValue = 0; 
            voucher.Columns.Add(Cr);
            // PrefixId is nullable text with no default, so a line without a prefix keeps DBNull
            // there.
            DataColumn PrefixId = new DataColumn("PrefixId");
            PrefixId.DataType = System.Type.GetType("System.String");
            PrefixId.AllowDBNull = true;
            voucher.Columns.Add(PrefixId);
            // DescAcMastId and DescAcSubId name the account the line is described against,
            // separate from the AcMastId, AcHeadId and AcSubId it posts to. All five are nullable
            // and unchecked against each other.
            DataColumn DescAcMastId = new DataColumn("DescAcMastId");
            DescAcMastId.DataType = System.Type.GetType("System.String");
            DescAcMastId.AllowDBNull = true;
            voucher.Columns.Add(DescAcMastId);
            DataColumn DescAcSubId = new DataColumn("DescAcSubId");
            DescAcSubId.DataType = System.Type.GetType("System.String");
            DescAcSubId.AllowDBNull = true;
            voucher.Columns.Add(DescAcSubId);
            DataColumn SecID = new DataColumn("SecID");
            SecID.DataType = System.Type.GetType("System.String");
            SecID.AllowDBNull = true;
            voucher.Columns.Add(SecID);
            DataColumn Remark = new DataColumn("Remark");
            Remark.DataType = System.Type.GetType("System.String");
            Remark.AllowDBNull = false;
            Remark.DefaultValue = String.Empty; 
            voucher.Columns.Add(Remark);
            // CqLeafNo is non-null with an empty-string default, so a line without a cheque still
            // satisfies the null check, and a test for a missing cheque number must compare with
            // an empty string.
            DataColumn CqLeafNo = new DataColumn("CqLeafNo");
            CqLeafNo.DataType = System.Type.GetType("System.String");
            CqLeafNo.AllowDBNull = false;
            CqLeafNo.DefaultValue = String.Empty; 
            voucher.Columns.Add(CqLeafNo);
            DataColumn[] voucherPrimaryKey = new DataColumn[1];
            voucherPrimaryKey[0] = voucher.Columns["VoucherId"];
            voucher.PrimaryKey = voucherPrimaryKey;
            return voucher;
        }
        #endregion Voucher

        
        #region VoLnUsedDet

        /// <summary>
        /// The loan-usage items a voucher records (LnUsedMastID, tool and source), Dr or Cr.
        /// </summary>
        public DataTable voLnUsedDet()
        {
            // Keyed on VoLnUsedDetId, so a voucher can record several loan-usage items, one row
            // each.
            DataTable voLnUsedDet = new DataTable("VoLnUsedDet");
            DataColumn VoLnUsedDetId = new DataColumn("VoLnUsedDetId");
            VoLnUsedDetId.DataType = System.Type.GetType("System.String");
            VoLnUsedDetId.AllowDBNull = false;
            voLnUsedDet.Columns.Add(VoLnUsedDetId);
            DataColumn R = new DataColumn("R");
            R.DataType = System.Type.GetType("System.Int16");
            R.AllowDBNull = false;
            R.DefaultValue = 0; 
            voLnUsedDet.Columns.Add(R);
            DataColumn T = new DataColumn("T");
            T.DataType = System.Type.GetType("System.Int16");
            T.AllowDBNull = false;
            T.DefaultValue = 0; 
            voLnUsedDet.Columns.Add(T);
            DataColumn SlNo = new DataColumn("SlNo");
            SlNo.DataType = System.Type.GetType("System.Int32");
            SlNo.AllowDBNull = false;
            SlNo.DefaultValue = 0; 
            voLnUsedDet.Columns.Add(SlNo);
            DataColumn LocID = new DataColumn("LocID");
            LocID.DataType = System.Type.GetType("System.String");
            LocID.AllowDBNull = false;
            voLnUsedDet.Columns.Add(LocID);
            DataColumn EDt = new DataColumn("EDt");
            EDt.DataType = System.Type.GetType("System.DateTime");
            EDt.AllowDBNull = false;
            voLnUsedDet.Columns.Add(EDt);
            DataColumn PhID = new DataColumn("PhID");
            PhID.DataType = System.Type.GetType("System.String");
            PhID.AllowDBNull = false;
            voLnUsedDet.Columns.Add(PhID);
            DataColumn TNo = new DataColumn("TNo");
            TNo.DataType = System.Type.GetType("System.String");
            TNo.AllowDBNull = false;
            TNo.DefaultValue = String.Empty; 
            voLnUsedDet.Columns.Add(TNo);
            DataColumn BillMastId = new DataColumn("BillMastId");
            BillMastId.DataType = System.Type.GetType("System.String");
            BillMastId.AllowDBNull = true;
            voLnUsedDet.Columns.Add(BillMastId);
            DataColumn VoMastId = new DataColumn("VoMastId");
            VoMastId.DataType = System.Type.GetType("System.String");
            VoMastId.AllowDBNull = true;
            voLnUsedDet.Columns.Add(VoMastId);
            DataColumn AcmastId = new DataColumn("AcmastId");
            AcmastId.DataType = System.Type.GetType("System.String");
            AcmastId.AllowDBNull = true;
            voLnUsedDet.Columns.Add(AcmastId);
            DataColumn AcSubId = new DataColumn("AcSubId");
            AcSubId.DataType = System.Type.GetType("System.String");
            AcSubId.AllowDBNull = true;
            voLnUsedDet.Columns.Add(AcSubId);
            DataColumn Dt = new DataColumn("Dt");
            Dt.DataType = System.Type.GetType("System.DateTime");
            Dt.AllowDBNull = true;
            voLnUsedDet.Columns.Add(Dt);
            // LnUsedMastID, LnToolMastID and LnSourceId are nullable and independent, so an item
            // can name a usage without a tool or a source.
            DataColumn LnUsedMastID = new DataColumn("LnUsedMastID");
            LnUsedMastID.DataType = System.Type.GetType("System.String");
            LnUsedMastID.AllowDBNull = true;
            voLnUsedDet.Columns.Add(LnUsedMastID);
            DataColumn LnToolMastID = new DataColumn("LnToolMastID");
            LnToolMastID.DataType = System.Type.GetType("System.String");
            LnToolMastID.AllowDBNull = true;
            voLnUsedDet.Columns.Add(LnToolMastID);
            DataColumn LnSourceId = new DataColumn("LnSourceId");
            LnSourceId.DataType = System.Type.GetType("System.String");
            LnSourceId.AllowDBNull = true;
            voLnUsedDet.Columns.Add(LnSourceId);
            // Dr and Cr are non-null decimals starting at 0, so an item records its side by which
            // of the two the caller fills. Grouped sums, as with SelectGroupByInto, meet no DBNull
            // here.
            DataColumn Dr = new DataColumn("Dr");
            Dr.DataType = System.Type.GetType("System.Decimal");
            Dr.AllowDBNull = false;
            Dr.DefaultValue = 0; 
            voLnUsedDet.Columns.Add(Dr);
            DataColumn Cr = new DataColumn("Cr");
            Cr.DataType = System.Type.GetType("System.Decimal");
            Cr.AllowDBNull = false;
            Cr.DefaultValue = 0; 
            voLnUsedDet.Columns.Add(Cr);
            // The key is VoLnUsedDetId alone, so the same usage, tool and source can repeat within
            // one voucher without a constraint error.
            DataColumn[] voLnUsedDetPrimaryKey = new DataColumn[1];
            voLnUsedDetPrimaryKey[0] = voLnUsedDet.Columns["VoLnUsedDetId"];
            voLnUsedDet.PrimaryKey = voLnUsedDetPrimaryKey;
            return voLnUsedDet;
        }
        #endregion VoLnUsedDet

    }
}
