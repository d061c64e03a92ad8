using System;
using System.Collections.Generic;
using Ellenia.Core.Services.Model;

namespace Ellenia.Core.Service.Model.Reports
{
	/// <summary>
	/// Codes every printout gets: the date and time of printing, the user and his company, and the
	/// description of the list's filter, under the program's own prefix (the shelter sets "sch").
	/// </summary>
	public class GlobalCodes : Codes<CompanyIdentity>
	{
		public static string GLOBAL_PREFIX = "glob";

		public GlobalCodes()
			: base(GLOBAL_PREFIX)
		{
		}

		/// <summary>
		/// Full name of the code holding the description of the printed list's filter.
		/// </summary>
		public static string CriterionCode
		{
			get { return GLOBAL_PREFIX + "_kryteria"; }
		}

		protected override IDictionary<string, object> GetCodes(CompanyIdentity item)
		{
			var company = item.Company ?? new Company();
			return new Dictionary<string, object>
				{
					{"data", DateTime.Today},
					{"czas", DateTime.Now.ToShortTimeString()},
					{"prac", item.Name},
					{"firma", company.Name},
					{"firma_adres", company.Address.FullAddress},
					{"firma_miasto", company.Address.City},
					{"firma_nip", company.Nip},
					{"firma_tel", company.Phone},
					{"firma_email", company.Email},
					{"firma_bank", company.BankName},
					{"firma_konto", company.BankAccount}
				};
		}
	}
}
