/*
 * Holds the options passed to fillLoanStatus as one object: a plain set of get/set properties over
 * private fields, with no logic or checks. There is no constructor, so every int starts at 0,
 * every bool at false and every string at null, and callers set only what they need. For example,
 * getLoanStatementStatus sets four members and the surety methods set three. Dates are kept as
 * strings and are neither parsed nor validated here, so their format is whatever the caller
 * supplies.
 */
namespace Loan
{
    public class LnStatusConfig
    {
        /// <summary>
        /// String identifiers; each stays null unless a caller assigns it, and none is checked for
        /// format or existence.
        /// </summary>
        private string _LnVoTrTypeID;
        private string _LnAcSuperId;
        private string _LnAcActId;
        private string _LnAcmastId;
        private string _LnAcSubId;
        private string _LnAcSubLocID;
        /// <summary>
        /// Set to the report's to-date by getLoanStatementStatus and to statusUpToDate by the
        /// surety liability methods.
        /// </summary>
        private string _LnStatusUpToDate;
        /// <summary>
        /// The surety methods set this equal to _LnStatusUpToDate, while getLoanStatementStatus
        /// leaves it null.
        /// </summary>
        private string _LnIntUpToDate;
        /// <summary>
        /// Int options are held as raw integers rather than enums, so any value, including a
        /// negative one, is stored unchanged; an option that was never set reads as 0.
        /// </summary>
        private int _LnIsClosed;
        private int _LnIntTrToPrince;
        private string _LnExcludingBillMastId;
        private int _LnIntType;
        private int _LnRepayType;
        private int _Loantype;
        private int _LnIntCalcPrdType;
        private int _LnIntIgnoreExcessMinInt;
        private string _LnIntIgnoreExcessMinIntDt;
        private int _LnMinIntDays;
        private int _LnMinIntEvent;
        private int _LnCCLRpaydtforeachIssue;
        private int _LnIsmultirepay;
        private int _IsRenwalEnabled;
        private int _LnIntCalcSystem;
        /// <summary>
        /// _LnLastRenewDt and _LnIntIgnoreExcessMinIntDt are also unparsed date strings, so null
        /// and an empty string are distinct values here.
        /// </summary>
        private string _LnLastRenewDt;
        private int _processLnIntOnOtherCharges;
        private int _processLnIntOnOdCharges;
        private int _LnIntOnOdChargesGracePeriod;
        private int _LnIntOnODChargesCalcType;
        private int _LnIntOnODChargesDuePeriod;
        private int _LnIntOnODChargesIntType;
        private int _LnIntOnODChargesForWhatBal;
        private int _ProcessRebateInterest;
        private int _RebateIntCalcType;
        private int _RebateCalcOdGraceDays;
        private int _LnPenalIntCalcSystem;

        private bool _setVaidyanathaNPAData;

        /// <summary>
        /// Set to false for statement reports and to true for surety liability lookups.
        /// </summary>
        private bool _processInterest;
        /// <summary>
        /// These switches default to false, so a config built with new and given only a date has
        /// every charge and display option off.
        /// </summary>
        private bool _processOtherCharges;
        private bool _showLnAction;
        /// <summary>
        /// The only show flag that shown code turns on; getLoanStatementStatus sets it together
        /// with _prdSlabTrID.
        /// </summary>
        private bool _showLnODPeriodSlab;
        private bool _showLnODAmountSlab;
        private bool _showLnPeriodSlab;
        private bool _showLnFullODPeriodSlab;

        /// <summary>
        /// Receives strOdSlabId in getLoanStatementStatus; null when unset.
        /// </summary>
        private string _prdSlabTrID;

        /// <summary>
        /// A date range pair of strings, both null by default.
        /// </summary>
        private string _LnDcbFromDate;
        private string _LnDcbToDate;
        private int _LnIntTrToPrinceODDtType;

        /// <summary>
        /// Each property reads and writes its field directly with no side effects, so assigning
        /// values in any order, or the same value twice, gives the same state.
        /// </summary>
        public string lnVoTrTypeID
        {
            get { return _LnVoTrTypeID; }
            set { _LnVoTrTypeID = value; }
        }

        public string lnAcSuperId
        {
            get { return _LnAcSuperId; }
            set { _LnAcSuperId = value; }
        }
        public string lnAcActId
        {
            get { return _LnAcActId; }
            set { _LnAcActId = value; }
        }

        public string lnAcmastId
        {
            get { return _LnAcmastId; }
            set { _LnAcmastId = value; }
        }

        public string lnAcSubId
        {
            get { return _LnAcSubId; }
            set { _LnAcSubId = value; }
        }

        public string lnAcSubLocID
        {
            get { return _LnAcSubLocID; }
            set { _LnAcSubLocID = value; }
        }

        public string lnStatusUpToDate
        {
            get { return _LnStatusUpToDate; }
            set { _LnStatusUpToDate = value; }
        }

        /// <summary>
        /// Nothing ties this to lnStatusUpToDate; an interest date later than the status date is
        /// accepted as given.
        /// </summary>
        public string lnIntUpToDate
        {
            get { return _LnIntUpToDate; }
            set { _LnIntUpToDate = value; }
        }

        /// <summary>
        /// Typed int rather than bool, so codes other than 0 and 1 are stored as given.
        /// </summary>
        public int lnIsClosed
        {
            get { return _LnIsClosed; }
            set { _LnIsClosed = value; }
        }

        public int lnIntCalcSystem
        {
            get { return _LnIntCalcSystem; }
            set { _LnIntCalcSystem = value; }
        }

        public int lnCCLRpaydtforeachIssue
        {
            get { return _LnCCLRpaydtforeachIssue; }
            set { _LnCCLRpaydtforeachIssue = value; }
        }

        public string lnExcludingBillMastId
        {
            get { return _LnExcludingBillMastId; }
            set { _LnExcludingBillMastId = value; }
        }

        public int lnIntTrToPrince
        {
            get { return _LnIntTrToPrince; }
            set { _LnIntTrToPrince = value; }
        }

        public int lnIntType
        {
            get { return _LnIntType; }
            set { _LnIntType = value; }
        }

        public int lnRepayType
        {
            get { return _LnRepayType; }
            set { _LnRepayType = value; }
        }

        public int loantype
        {
            get { return _Loantype; }
            set { _Loantype = value; }
        }

        public int lnIsmultirepay
        {
            get { return _LnIsmultirepay; }
            set { _LnIsmultirepay = value; }
        }

        public int isRenwalEnabled
        {
            get { return _IsRenwalEnabled; }
            set { _IsRenwalEnabled = value; }
        }


        public string lnLastRenewDt
        {
            get { return _LnLastRenewDt; }
            set { _LnLastRenewDt = value; }
        }

        /// <summary>
        /// Named differently from its field: the property is loanIntCalcPrdType but the field is
        /// _LnIntCalcPrdType, so a search for one name misses the other.
        /// </summary>
        public int loanIntCalcPrdType
        {
            get { return _LnIntCalcPrdType; }
            set { _LnIntCalcPrdType = value; }
        }


        public int lnIntIgnoreExcessMinInt
        {
            get { return _LnIntIgnoreExcessMinInt; }
            set { _LnIntIgnoreExcessMinInt = value; }
        }

        public string lnIntIgnoreExcessMinIntDt
        {
            get { return _LnIntIgnoreExcessMinIntDt; }
            set { _LnIntIgnoreExcessMinIntDt = value; }
        }

        public int lnMinIntDays {
            get { return _LnMinIntDays; }
            set { _LnMinIntDays = value; }
        }

        public int lnMinIntEvent {
            get { return _LnMinIntEvent; }
            set { _LnMinIntEvent = value; }
        }

        public bool setVaidyanathaNPAData
        {
            get { return _setVaidyanathaNPAData; }
            set { _setVaidyanathaNPAData = value; }
        }

        /// <summary>
        /// Setting this does not touch the date fields; callers assign lnStatusUpToDate and
        /// lnIntUpToDate separately.
        /// </summary>
        public bool processInterest
        {
            get { return _processInterest; }
            set { _processInterest = value; }
        }

        public bool processOtherCharges
        {
            get { return _processOtherCharges; }
            set { _processOtherCharges = value; }
        }

        public string lnDcbFromDate
        {
            get { return _LnDcbFromDate; }
            set { _LnDcbFromDate = value; }
        }

        public string lnDcbToDate
        {
            get { return _LnDcbToDate; }
            set { _LnDcbToDate = value; }
        }

        public int processLnIntOnOdCharges
        {
            get { return _processLnIntOnOdCharges; }
            set { _processLnIntOnOdCharges = value; }
        }

        public int lnIntOnODChargesCalcType {
            get { return _LnIntOnODChargesCalcType; }
            set { _LnIntOnODChargesCalcType = value; }
        }

        public int lnIntOnOdChargesGracePeriod {
            get { return _LnIntOnOdChargesGracePeriod; }
            set { _LnIntOnOdChargesGracePeriod = value; }
        }

        public int lnIntOnODChargesDuePeriod {
            get { return _LnIntOnODChargesDuePeriod;}
            set { _LnIntOnODChargesDuePeriod = value; }
        }

        public int lnIntOnODChargesIntType {
            get {return _LnIntOnODChargesIntType;}
            set { _LnIntOnODChargesIntType = value;}
        }

        public int lnIntOnODChargesForWhatBal
        {
            get { return _LnIntOnODChargesForWhatBal; }
            set { _LnIntOnODChargesForWhatBal = value; }
        }

        public int processLnIntOnOtherCharges
        {
            get { return _processLnIntOnOtherCharges; }
            set { _processLnIntOnOtherCharges = value; }
        }

        public int processRebateInterest{
           get { return _ProcessRebateInterest; }
            set { _ProcessRebateInterest = value; }
        }

        public int rebateIntCalcType {
            get {return _RebateIntCalcType;}
            set { _RebateIntCalcType = value;}
        }

        public int rebateCalcOdGraceDays {
            get { return _RebateCalcOdGraceDays; }
            set { _RebateCalcOdGraceDays = value;}
        }

        public int lnPenalIntCalcSystem {
            get { return _LnPenalIntCalcSystem; }
            set { _LnPenalIntCalcSystem = value; }
        }

        /// <summary>
        /// showLnAction and the other show flags are independent of each other; turning one on
        /// changes no other.
        /// </summary>
        public bool showLnAction
        {
            get { return _showLnAction; }
            set { _showLnAction = value; }
        }

        public bool showLnODPeriodSlab
        {
            get { return _showLnODPeriodSlab; }
            set { _showLnODPeriodSlab = value; }
        }

        /// <summary>
        /// A separate flag from showLnODPeriodSlab; getLoanStatementStatus sets only the latter.
        /// </summary>
        public bool showLnFullODPeriodSlab
        {
            get { return _showLnFullODPeriodSlab; }
            set { _showLnFullODPeriodSlab = value; }
        }

        public bool showLnODAmountSlab
        {
            get { return _showLnODAmountSlab; }
            set { _showLnODAmountSlab = value; }
        }

        public bool showLnPeriodSlab
        {
            get { return _showLnPeriodSlab; }
            set { _showLnPeriodSlab = value; }
        }

        public string prdSlabTrID
        {
            get { return _prdSlabTrID; }
            set { _prdSlabTrID = value; }
        }

        public int lnIntTrToPrinceODDtType {
            get { return _LnIntTrToPrinceODDtType; }
            set { _LnIntTrToPrinceODDtType = value; }
        }
        
    }
}
