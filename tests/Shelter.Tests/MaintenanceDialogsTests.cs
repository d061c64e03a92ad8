/*
 * Checks two maintenance calls: the admin's company list holds only the test company while user id
 * -1 gets none, and an index rebuild writes a log row under the calling user's name.
 */
using System;
using Ellenia.Shelter.Services;
using Xunit;

namespace Ellenia.Shelter.Tests
{
	[Collection("Database")]
	public class MaintenanceDialogsTests
	{
		[Fact]
		public void AdminMayWorkInEveryCompany()
		{
			var companies = new MaintenanceService().GetUserCompanies(Shelter.AdminId);
			Assert.Equal(Shelter.CompanyId, Assert.Single(companies).Id);
			Assert.Equal(1, companies[0].TotalCount);
			Assert.Empty(new MaintenanceService().GetUserCompanies(-1));
		}

		[Fact]
		public void IndexesAreRebuiltAndLogged()
		{
			var user = Shelter.Unique("admin");
			new MaintenanceService().RebuildIndexes(Shelter.CompanyId, user);
			Assert.Equal("Przebudowa indeksów bazy danych", DatabaseFixture.Execute("SELECT description FROM eventslog WHERE username = @p0", user));
		}
	}
}
