using System;
using System.Data;

namespace Common
{
	/// <summary>
	/// A failure of the data layer while posting the DataSet.
	/// </summary>
	public class DALException : Exception
	{
		public DALException(string message, Exception innerException, DataSet dataSet)
			: base(message, innerException)
		{
		}
	}
}
