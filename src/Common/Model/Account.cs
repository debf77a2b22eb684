/*
 * Carries one account head's properties between the data layer and its callers as plain get and
 * set pairs over private fields, with no checks, defaults or conversions: strings start null and
 * ints start 0 until set. BalSheet, HasSubAc, LinkSub and Inveffect are Int16 in the Acmast layout
 * but int here, so values read from that table widen without loss, and values written back must
 * fit the Int16 range.
 */
using System;

namespace Common.Model
{
	/// <summary>
	/// The properties of an account head, as BusinessRules.Account.getAcProperties reads them.
	/// The flags are ints, as the layouts keep them.
	/// </summary>
	public class Account
	{
		string _acactid, _account, _acsuperid;
		int _balsheet, _hassubac, _linksub, _inveffect;
		int _intToPr, _intTrPrdType, _intwlPrd, _intwlPrdtype;
		string _npaLnCode, _paySalDmdMastID;

		public string acactid
		{
			get { return _acactid; }
			set { _acactid = value; }
		}

		public string account
		{
			get { return _account; }
			set { _account = value; }
		}

		public string acsuperid
		{
			get { return _acsuperid; }
			set { _acsuperid = value; }
		}

		public int balsheet
		{
			get { return _balsheet; }
			set { _balsheet = value; }
		}

		public int hassubac
		{
			get { return _hassubac; }
			set { _hassubac = value; }
		}

		public int linksub
		{
			get { return _linksub; }
			set { _linksub = value; }
		}

		public int inveffect
		{
			get { return _inveffect; }
			set { _inveffect = value; }
		}

		/// <summary>
		/// Holds a toPrProcess value as a plain int: 0 means none and 1 is toPrProcess.intToPrOnly,
		/// so compare it with the enum after a cast.
		/// </summary>
		public int intToPr
		{
			get { return _intToPr; }
			set { _intToPr = value; }
		}

		public int intTrPrdType
		{
			get { return _intTrPrdType; }
			set { _intTrPrdType = value; }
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
	}
}
