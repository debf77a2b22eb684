using System;
using System.Data;

namespace Common
{
	/// <summary>
	/// A failure of the data layer while posting; it keeps the DataSet that was being posted.
	/// </summary>
	public class DALException : Exception
	{
		private DataSet _dataSet;

		public DALException(string message, Exception innerException, DataSet dataSet)
			: base(message, innerException)
		{
			_dataSet = dataSet;
		}

		public DataSet dataSet
		{
			get { return _dataSet; }
		}
	}
}
