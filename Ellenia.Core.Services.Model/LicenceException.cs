using System;

namespace Ellenia.Core.Services.Model
{
	/// <summary>
	/// The licence does not allow the program to run; Details tells the user what to do.
	/// </summary>
	[Serializable]
	public class LicenceException : Exception
	{
		public LicenceException(string message, string details) : base(message)
		{
			Details = details;
		}

		public string Details { get; private set; }
	}
}
