using System;

namespace Ellenia.Core.Services.Model.Customers
{
	/// <summary>
	/// The customer's consent to the processing of personal data.
	/// </summary>
	[Serializable]
	public class CustomerGiodo
	{
		public DateTime? InputDate { get; set; }

		public string InputUserSymbol { get; set; }
	}
}
