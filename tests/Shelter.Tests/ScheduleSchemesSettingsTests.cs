/*
 * Database tests run in the "Database" collection, so xUnit does not run them in parallel with the
 * other classes in that collection. They check that a scheduled task appears open and then gets an
 * execution date once closed. They also check that saving a second default scheme of a type clears
 * the first one's flag. Finally, they check that company settings override global settings of the
 * same id.
 */
using System;
using System.Linq;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Config;
using Ellenia.Shelter.Services;
using Ellenia.Shelter.Services.Model.Config;
using Xunit;
using Expression = Ellenia.Core.Services.Model.Criteria.Expression;

namespace Ellenia.Shelter.Tests
{
	[Collection("Database")]
	public class ScheduleSchemesSettingsTests
	{
		[Fact]
		public void ScheduleListShowsATaskOpenThenDone()
		{
			var schedule = new ScheduleService();
			var id = schedule.UpdateSchedule(new Schedule { ActionDate = DateTime.Today, Date = DateTime.Today.AddDays(2), Description = "Przegląd boksów" }, Shelter.CompanyId, "admin");
			var loader = schedule.GetDataLoader(typeof(ScheduleView));
			// The filter on the new id makes Single see only this task, whatever other rows the
			// database holds.
			loader.SetFilter(Expression.Eq("Id", id));

			var open = loader.GetDataItems<ScheduleView>().Single();
			Assert.Null(open.ActionId);
			Assert.Null(open.ExecutionDate);
			Assert.Equal("Przegląd boksów", open.Description);

			// The same loader is queried again after closing, so the new ExecutionDate comes from
			// a fresh read.
			schedule.CloseSchedule(id, Shelter.CompanyId, "admin");
			Assert.Equal(DateTime.Today, loader.GetDataItems<ScheduleView>().Single().ExecutionDate);
		}

		[Fact]
		public void SchemesOfATypeAreListedAndOneDefaultStays()
		{
			var configuration = Shelter.Configuration;
			// Unique names keep these schemes from clashing with rows left by earlier runs.
			var first = new SaleScheme { Name = Shelter.Unique("Paragon"), NumberPrefix = "PA", IsDefault = true, Templates = { new Template { Name = "Paragon", Copies = 2, IsChecked = true } } };
			configuration.UpdateScheme(first, false, Shelter.CompanyId, "admin");
			var second = new SaleScheme { Name = Shelter.Unique("Faktura"), NumberPrefix = "FA", IsDefault = true };
			configuration.UpdateScheme(second, false, Shelter.CompanyId, "admin");

			// Every scheme returned for this type argument is expected to be a SaleScheme, with
			// its templates and copies loaded.
			var schemes = configuration.GetSchemes(7, Shelter.CompanyId);
			Assert.All(schemes, x => Assert.IsType<SaleScheme>(x));
			// Saving the second scheme as default leaves only it marked, even though both were
			// saved with IsDefault = true.
			Assert.False(schemes.Single(x => x.Id == first.Id).IsDefault);
			Assert.True(schemes.Single(x => x.Id == second.Id).IsDefault);
			Assert.Equal(2, schemes.Single(x => x.Id == first.Id).Templates.Single().Copies);
		}

		[Fact]
		public void AllSettingsGiveTheCompanysRowOverTheGlobal()
		{
			var configuration = Shelter.Configuration;
			// Company 0 holds the global row. Setting 23 exists both globally and for the company,
			// and the company's value wins; setting 24 exists only globally and is still returned.
			configuration.UpdateSetting(new Setting { Id = 23, Value = "ul. Leśna" }, 0, "admin");
			configuration.UpdateSetting(new Setting { Id = 23, Value = "ul. Polna" }, Shelter.CompanyId, "admin");
			configuration.UpdateSetting(new Setting { Id = 24, Value = "1" }, 0, "admin");

			var settings = configuration.GetAllSettings(Shelter.CompanyId);
			Assert.Equal("ul. Polna", settings.Single(x => x.Id == 23).Value);
			Assert.Equal("1", settings.Single(x => x.Id == 24).Value);
		}
	}
}
