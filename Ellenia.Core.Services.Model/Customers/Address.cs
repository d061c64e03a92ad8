using System;
using System.Linq;

namespace Ellenia.Core.Services.Model.Customers
{
	[Serializable]
	public class Address
	{
		public string Street { get; set; }

		public string PostCode { get; set; }

		public string City { get; set; }

		public string Commune { get; set; }

		public string Voivodoship { get; set; }

		/// <summary>
		/// Street, then post code with city, e.g. "Leśna 1, 00-001 Warszawa"; empty parts are left out.
		/// </summary>
		public string FullAddress
		{
			get
			{
				var city = string.Join(" ", new[] { PostCode, City }.Where(x => !string.IsNullOrWhiteSpace(x)));
				return string.Join(", ", new[] { Street, city }.Where(x => !string.IsNullOrWhiteSpace(x)));
			}
		}
	}
}
