using System.Collections.Generic;
using Ellenia.Core.Services.Model;
using NHibernate;

namespace Ellenia.Core.Services
{
	/// <summary>
	/// Reading the companies (points) as the core services give them.
	/// </summary>
	internal static class Companies
	{
		/// <summary>
		/// All companies by id, each knowing how many there are.
		/// </summary>
		public static IList<Company> All(ISession session)
		{
			var companies = session.CreateCriteria<Company>().AddOrder(NHibernate.Criterion.Order.Asc("Id")).List<Company>();
			foreach (var company in companies)
				company.TotalCount = companies.Count;
			return companies;
		}

		/// <summary>
		/// Whether a user with these points (";id;" list, empty for all) works in the company.
		/// </summary>
		public static bool InPoints(string points, int companyId)
		{
			return string.IsNullOrEmpty(points) || points.Contains(";" + companyId + ";");
		}
	}
}
