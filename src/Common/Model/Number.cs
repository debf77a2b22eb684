using System;

namespace Common.Model
{
	/// <summary>
	/// A number from a numbering series (Nomast): the number as shown (no), its prefix, zero
	/// padding, running number and suffix, and the series' entry type (0 automatic).
	/// </summary>
	public class Number
	{
		string _no, _pPfix, _pZero, _sPfix;
		int _vcNo, _noEntryType;

		public string no
		{
			get { return _no; }
			set { _no = value; }
		}

		public string pPfix
		{
			get { return _pPfix; }
			set { _pPfix = value; }
		}

		public string pZero
		{
			get { return _pZero; }
			set { _pZero = value; }
		}

		public int vcNo
		{
			get { return _vcNo; }
			set { _vcNo = value; }
		}

		public string sPfix
		{
			get { return _sPfix; }
			set { _sPfix = value; }
		}

		public int noEntryType
		{
			get { return _noEntryType; }
			set { _noEntryType = value; }
		}
	}
}
