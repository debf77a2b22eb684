/*
 * Carries a set of loan settings as plain properties, each reading and writing its own private
 * field with no checks, conversion or side effects. Rates are decimals, while the is- and allow-
 * values are ints rather than bools. The code that fills and reads them decides which values count
 * as on or off.
 */
using System;

namespace Loan.Model
{
    public class LoanAct
    {
        /// <summary>
        /// These start at 0 until set. Nothing here bounds their range or sign, so a negative rate
        /// is stored as given.
        /// </summary>
        decimal _intRate, _pintRate, _rIntRate;
        /// <summary>
        /// Type codes and flags default to 0 and accept any int, so a value such as 2 or -1 passes
        /// through unchanged.
        /// </summary>
        int _intType, _lnTermType, _lnPriorityType, _rpayType;
        int _intwlPrd, _intwlPrdtype, _isMultiRepay, _intToPr;
        int _isDiscreationInterest, _allowZeroInt;
        /// <summary>
        /// Strings default to null, not string.Empty, so readers must handle null when a caller
        /// never assigned them.
        /// </summary>
        string _npaLnCode, _paySalDmdMastID;
        int _isAgriCulture;
        /// <summary>
        /// DateTime is a value type, so an unset rpayDate reads as DateTime.MinValue, never null.
        /// </summary>
        DateTime _rpayDate;
        int _isPledgeSalary;
        string _lnSourceId;
        /// <summary>
        /// These two are separate ints, so each can be set on its own without affecting the other.
        /// </summary>
        int _allowNormalInt, _allowPenalInt;

        public decimal intRate
        {
            get { return _intRate; }
            set { _intRate = value; }
        }

        public decimal pintRate
        {
            get { return _pintRate; }
            set { _pintRate = value; }
        }

        public decimal rIntRate
        {
            get { return _rIntRate; }
            set { _rIntRate = value; }
        }

        public int intType
        {
            get { return _intType; }
            set { _intType = value; }
        }

        public int lnTermType
        {
            get { return _lnTermType; }
            set { _lnTermType = value; }
        }

        public int lnPriorityType
        {
            get { return _lnPriorityType; }
            set { _lnPriorityType = value; }
        }

        public int rpayType
        {
            get { return _rpayType; }
            set { _rpayType = value; }
        }

        public int intwlPrd
        {
            get { return _intwlPrd; }
            set { _intwlPrd = value; }
        }

        public int intwlPrdtype
        {
            get { return _intwlPrdtype; }
            set { _intwlPrdtype = value; }
        }

        public int isMultiRepay
        {
            get { return _isMultiRepay; }
            set { _isMultiRepay = value; }
        }

        public int intToPr
        {
            get { return _intToPr; }
            set { _intToPr = value; }
        }

        public int isDiscreationInterest
        {
            get { return _isDiscreationInterest; }
            set { _isDiscreationInterest = value; }
        }

        /// <summary>
        /// The property name allowZeroIntRate differs from its backing field _allowZeroInt, so
        /// trace both names when following this value.
        /// </summary>
        public int allowZeroIntRate
        {
            get { return _allowZeroInt; }
            set { _allowZeroInt = value; }
        }

        public string npaLnCode
        {
            get { return _npaLnCode; }
            set { _npaLnCode = value; }
        }

        public string paySalDmdMastID
        {
            get { return _paySalDmdMastID; }
            set { _paySalDmdMastID = value; }
        }

        public int isAgriCulture
        {
            get { return _isAgriCulture; }
            set { _isAgriCulture = value; }
        }
        public DateTime rpayDate
        {
            get { return _rpayDate; }
            set { _rpayDate = value; }
        }
        public int isPledgeSalary
        {
            get { return _isPledgeSalary; }
            set { _isPledgeSalary = value; }
        }

        public string lnSourceId
        {
            get { return _lnSourceId; }
            set { _lnSourceId = value; }
        }

        public int allowNormalInt
        {
            get { return _allowNormalInt; }
            set { _allowNormalInt = value; }
        }

        public int allowPenalInt
        {
            get { return _allowPenalInt; }
            set { _allowPenalInt = value; }
        }

    }
}
