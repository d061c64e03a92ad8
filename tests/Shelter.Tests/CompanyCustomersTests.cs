/*
 * Checks that a shelter point added through ConfigurationService shows up in the company list with
 * its address. The main company must come first, and every row must carry the list's total count.
 * The point is deleted afterwards even when an assert fails.
 */
using System.Linq;
using Ellenia.Core.Services.Model;
using Ellenia.Shelter.Services;
using Xunit;

namespace Ellenia.Shelter.Tests
{
	[Collection("Database")]
	public class CompanyCustomersTests
	{
		[Fact]
		public void AddedPointIsListedWithTheOthers()
		{
			var service = new ConfigurationService();
			var point = new Company { Name = Shelter.Unique("Oddział "), Type = (int)CompanyType.Shelter };
			point.Address.City = "Marki";
			// UpdateCompany is expected to fill point.Id. Both the asserts and the cleanup read
			// it.
			service.UpdateCompany(point, Shelter.CompanyId, "admin");
			try
			{
				var companies = service.GetCompanies();
				Assert.Equal(Shelter.CompanyId, companies.First().Id);
				Assert.Equal("Marki", companies.Single(x => x.Id == point.Id).Address.City);
				// Each row's TotalCount must equal the number of companies returned. With the new
				// point added, that is at least two.
				Assert.All(companies, x => Assert.Equal(companies.Count, x.TotalCount));
			}
			finally
			{
				// Other tests count on a single point.
				DatabaseFixture.Execute("DELETE FROM companies WHERE id = @p0", point.Id);
			}
		}
	}
}
