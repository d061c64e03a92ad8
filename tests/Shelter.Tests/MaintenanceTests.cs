/*
 * Tests the maintenance service and the database updater on the shared database: schema creation
 * by the fixture, a repeated Start that applies nothing new, the company and admin setup, the demo
 * age limit, and how update scripts are split. The demo test shifts the stored update dates and
 * puts them back in a finally block, so later tests see the original dates.
 */
using System;
using System.Collections.Generic;
using Ellenia.Core.Services;
using Ellenia.Core.Services.Model;
using Ellenia.Shelter.Services;
using Ellenia.Shelter.Services.Model.Config;
using Xunit;

namespace Ellenia.Shelter.Tests
{
	[Collection("Database")]
	public class MaintenanceTests
	{
		private readonly DatabaseFixture _database;

		/// <summary>
		/// xUnit injects the fixture shared by the Database collection.
		/// </summary>
		public MaintenanceTests(DatabaseFixture database)
		{
			_database = database;
		}

		[Fact]
		public void StartCreatesTheSchemaOnceAndTheCompanyStarts()
		{
			// Existed is false, so the fixture created the schema in this run; a later Start with
			// the same version leaves the count of applied updates unchanged.
			Assert.False(_database.Existed);
			var applied = Convert.ToInt64(DatabaseFixture.Execute("SELECT count(*) FROM updates"));
			Assert.True(applied >= 5);

			Assert.True(new MaintenanceService().Start(DatabaseFixture.Version));
			Assert.Equal(applied, Convert.ToInt64(DatabaseFixture.Execute("SELECT count(*) FROM updates")));

			var service = new MaintenanceService();
			var company = service.GetCompany(0);
			Assert.Equal(1, company.TotalCount);
			service.StartingActions(company.Id);
			Assert.Equal(Permissions.JoinPermissions(), service.GetAdmin().Permissions);
		}

		[Fact]
		public void DemoRefusesADatabaseOlderThanThreeMonths()
		{
			var service = new MaintenanceService();
			Assert.Equal(DateTime.Today, service.CheckDatabase(DatabaseFixture.Version, true).Date);

			var created = DatabaseFixture.Execute("SELECT min(date) FROM updates");
			// Moving every update date back four months makes the database older than three
			// months. In demo mode CheckDatabase then throws, and otherwise it returns that old
			// date.
			DatabaseFixture.Execute("UPDATE updates SET date = date - interval '4 months'");
			try
			{
				var error = Assert.Throws<Exception>(() => service.CheckDatabase(DatabaseFixture.Version, true));
				Assert.Contains("klucz licencyjny", error.Message);
				Assert.True(service.CheckDatabase(DatabaseFixture.Version, false) < DateTime.Today.AddMonths(-3));
			}
			finally
			{
				DatabaseFixture.Execute("UPDATE updates SET date = date + interval '4 months'");
			}
			Assert.Equal(created, DatabaseFixture.Execute("SELECT min(date) FROM updates"));
		}

		[Fact]
		public void UpdateScriptIsSplitOnlyAtLinesOfGo()
		{
			// The line starting with goal must not split the script, while the line holding only
			// GO between spaces and a CR does; reading back 7 shows both statements ran in order.
			var script = "CREATE TABLE splitcheck (id int,\ngoal int)\n GO \r\nINSERT INTO splitcheck (goal) VALUES (7)";
			new DatabaseManager(DatabaseFixture.ConnectionString, new OneUpdate(script), log4net.LogManager.GetLogger("Tests")).Update("test", false);
			try
			{
				Assert.Equal(7, DatabaseFixture.Execute("SELECT goal FROM splitcheck"));
			}
			finally
			{
				DatabaseFixture.Execute("DROP TABLE splitcheck");
			}
		}

		/// <summary>
		/// Offers the one script as an update, whatever was applied before.
		/// </summary>
		private class OneUpdate : IDatabaseUpdatesProvider
		{
			private readonly string _script;

			public OneUpdate(string script)
			{
				_script = script;
			}

			public IList<UpdateInfo> GetUpdates(string[] appliedUpdates, string viewsVersion)
			{
				return new List<UpdateInfo> { new UpdateInfo { Name = "splitcheck", Script = _script, IsFixed = true } };
			}
		}
	}
}
