/*
 * Tests of ConfigurationService on the shared test database: a per-company setting that overrides
 * the global one and is written to the event log, and the second-customer setting reaching the
 * program's settings. A further test checks that saving one point's boxes leaves another point's
 * boxes untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ellenia.Core.Services.Model;
using Ellenia.Shelter.Services;
using Ellenia.Shelter.Services.Model.Config;
using Xunit;

namespace Ellenia.Shelter.Tests
{
	[Collection("Database")]
	public class ConfigurationTests
	{
		[Fact]
		public void CompanySettingOverridesTheGlobalOneAndIsLogged()
		{
			var service = new ConfigurationService();
			var company = service.GetCompany(false);
			// Setting 203 is the one read back as ColorScheme. Company 0 holds the global value,
			// which must stay "BureauBlue".
			var setting = service.GetSetting(203, company.Id);

			setting.Value = "BureauBlack";
			service.UpdateSetting(setting, company.Id, "admin");

			Assert.Equal("BureauBlack", service.GetSettings(company.Id).ColorScheme);
			Assert.Equal("BureauBlue", service.GetSettings(0).ColorScheme);
			// Exactly one log row is expected, so no other test in the collection may log a change
			// to setting 203 as admin.
			Assert.Equal(1L, Convert.ToInt64(DatabaseFixture.Execute("SELECT count(*) FROM eventslog WHERE username = 'admin' AND description LIKE 'Modyfikacja ustawienia 203:%'")));
		}

		[Fact]
		public void SecondCustomerSettingReachesTheProgram()
		{
			var service = new ConfigurationService();
			var company = service.GetCompany(false);
			service.UpdateSetting(new Setting { Id = Ellenia.Shelter.Services.Model.Settings.Identifiers.CanAddSecondCustomer, Value = "1" }, company.Id, "admin");

			Assert.True(service.GetSettings(company.Id).CanAddSecondCustomer);
		}

		[Fact]
		public void SavingTheBoxesOfOnePointKeepsTheOtherPointsBoxes()
		{
			var service = new ConfigurationService();
			var point = new Company { Name = Shelter.Unique("Punkt "), Type = (int)CompanyType.Shelter };
			service.UpdateCompany(point, Shelter.CompanyId, "admin");
			try
			{
				service.UpdateBoxes(point.Id, "admin", new List<Box> { new Box { IdCompany = point.Id, Sector = "B", Number = "1" } });
				// Saves the main company's boxes with its own unchanged list. This must not delete
				// the boxes just saved for the new point.
				service.UpdateBoxes(Shelter.CompanyId, "admin", service.GetBoxes(Shelter.CompanyId));

				Assert.Equal("B", service.GetBoxes(point.Id).Single().Sector);
			}
			finally
			{
				// Runs even when an assert fails, so later tests again see a single point.
				DatabaseFixture.Execute("DELETE FROM boxes WHERE idcompany = @p0", point.Id);
				DatabaseFixture.Execute("DELETE FROM companies WHERE id = @p0", point.Id);
			}
		}
	}
}
