using System;
using System.Collections.Generic;

namespace Common
{
	/// <summary>
	/// The messages a validation collects for the screen: BusinessRules.BusinessHelper.logerror
	/// adds one error per failed check (the id of a configured message, the message text, or
	/// both), and the screen reads them back in the order they were logged.
	/// </summary>
	public class ErrorData
	{
		private List<ErrorInfo> _errors = new List<ErrorInfo>();

		public void addError(string errorID, string message)
		{
			_errors.Add(new ErrorInfo(errorID, message));
		}

		public ErrorInfo this[int index]
		{
			get { return _errors[index]; }
		}

		/// <summary>
		/// The messages of all errors, one a line.
		/// </summary>
		public string errorMessages
		{
			get
			{
				string[] messages = new string[_errors.Count];
				for (int i = 0; i < _errors.Count; i++)
					messages[i] = _errors[i].message;
				return string.Join(Environment.NewLine, messages);
			}
		}
	}

	/// <summary>
	/// One logged error: the message id (empty when the text is given directly) and the text.
	/// </summary>
	public class ErrorInfo
	{
		private string _errorID, _message;

		public ErrorInfo(string errorID, string message)
		{
			_errorID = errorID;
			_message = message;
		}

		public string errorID
		{
			get { return _errorID; }
		}

		public string message
		{
			get { return _message; }
		}
	}
}
