/*
 * Tests the customer, sanitization, store, statistics and schedule services on the shared
 * database. Each test creates its own rows, often under Shelter.Unique names, and changes them
 * through the service. It then checks the result through service calls, data loaders or direct SQL
 * via DatabaseFixture.Execute. Some rows are inserted with SQL, namely a store of another company
 * and a store item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Customers;
using Ellenia.Shelter.Services;
using Ellenia.Shelter.Services.Model.Sanitizations;
using Ellenia.Shelter.Services.Model.Statistics;
using Ellenia.Shelter.Services.Model.Stores;
using Xunit;
using Expression = Ellenia.Core.Services.Model.Criteria.Expression;

namespace Ellenia.Shelter.Tests
{
	[Collection("Database")]
	public class OtherServicesTests
	{
		[Fact]
		public void CustomerInUseStaysAndUnusedOnesGo()
		{
			var service = new CustomerService();
			var used = new Customer { Name = Shelter.Unique("Nowak"), Address = new Address { City = "Zielonka" } };
			var unused = new Customer { Name = Shelter.Unique("Wiśniewski") };
			service.ImportData(new[] { used, unused });
			// Admitting an animal from used ties that customer to it, so only unused can be
			// deleted, and DeleteUnusedCustomers removes unused alone.
			Shelter.Admit("Od Nowaka", DateTime.Today, used);

			Assert.Equal("Zielonka", service.GetCustomer(used.Id).Address.City);
			Assert.False(service.CanDeleteCustomer(used.Id));
			Assert.True(service.CanDeleteCustomer(unused.Id));

			service.DeleteUnusedCustomers();
			Assert.NotNull(service.GetCustomer(used.Id));
			Assert.Null(service.GetCustomer(unused.Id));
		}

		[Fact]
		public void CustomerIsAddedEditedBlockedAndDeleted()
		{
			var service = new CustomerService();
			var customer = new Customer { Name = Shelter.Unique("Zieliński"), Pesel = "80010112345" };
			// UpdateCustomer returns the new id for a new customer; the second call updates the
			// same row.
			customer.Id = service.UpdateCustomer(customer, Shelter.CompanyId, "admin");

			customer = service.GetCustomer(customer.Id);
			customer.Phone = "600100200";
			customer.Status = 3;
			service.UpdateCustomer(customer, Shelter.CompanyId, "admin");
			Assert.Equal("600100200", service.GetCustomer(customer.Id).Phone);
			Assert.Equal(3, service.GetCustomer(customer.Id).Status);

			var loader = service.GetDataLoader(typeof(Customer));
			loader.SetFilter(Expression.Like("Pesel", "800101%"));
			Assert.Contains(loader.GetDataItems<Customer>(), x => x.Id == customer.Id);

			service.DeleteCustomer(customer.Id, Shelter.CompanyId, "admin");
			Assert.Null(service.GetCustomer(customer.Id));
		}

		[Fact]
		public void SanitizationIsSavedListedAndDeleted()
		{
			var service = new SanitizationService();
			var item = new Sanitization { IdCompany = Shelter.CompanyId, IdUser = Shelter.AdminId, Date = DateTime.Today, CleaningProducts = "1;2", Remarks = Shelter.Unique("Boks") };
			var id = service.Update(item, "admin");

			var loader = service.GetDataLoader(typeof(SanitizationView));
			// CleaningProducts is a semicolon list, and MultiLike with ;2; matches the stored 1;2.
			loader.SetFilter(new[] { Expression.Eq("Remarks", item.Remarks), Expression.MultiLike("CleaningProducts", ";2;") });
			Assert.Equal(id, loader.GetDataItems<SanitizationView>().Single().Id);

			service.Delete(id, "admin");
			Assert.Null(service.Get(id));
		}

		[Fact]
		public void StoreWithCategoriesAndItems()
		{
			var service = new StoreService();
			var name = Shelter.Unique("Magazyn");
			// A store of the next company id is inserted with SQL; GetStores leaves it out, and
			// UpdateStores keeps it, as the count of 1 shows.
			var otherCompanys = DatabaseFixture.Execute("INSERT INTO stores (idcompany, description) VALUES (@p0, 'Obcy') RETURNING id", Shelter.CompanyId + 1);
			// UpdateStores receives the whole list: the existing stores plus the new one.
			service.UpdateStores(Shelter.CompanyId, "admin", service.GetStores(Shelter.CompanyId).Concat(new[] { new Store { Description = name } }).ToList());
			var store = service.GetStores(Shelter.CompanyId).Single(x => x.Description == name);
			Assert.DoesNotContain(service.GetStores(Shelter.CompanyId), x => x.Description == "Obcy");
			Assert.Equal(1L, DatabaseFixture.Execute("SELECT count(*) FROM stores WHERE id = @p0", otherCompanys));

			var food = store.NewCategory();
			food.Description = "Karma";
			store.Categories.Add(food);
			var dry = store.NewCategory();
			dry.Description = "Sucha";
			// Setting Parent makes Sucha a child of Karma, and FullDescription joins them as Karma
			// - Sucha.
			dry.Parent = food;
			store.Categories.Add(dry);
			service.UpdateStore(Shelter.CompanyId, "admin", store);

			store = service.GetStores(Shelter.CompanyId).Single(x => x.Id == store.Id);
			food = store.Categories.Single(x => x.Description == "Karma");
			Assert.Equal("Karma - Sucha", store.Categories.Single(x => x.Description == "Sucha").FullDescription);
			// A category with a child cannot be deleted. A store with categories but no items
			// still can be, until the SQL-inserted item of quantity 3 at price 80 blocks it; the
			// store view values that item at 3 × 80 = 240.
			Assert.False(service.CanDeleteCategory(Shelter.CompanyId, food.Id));
			Assert.True(service.CanDeleteStore(Shelter.CompanyId, store.Id));

			DatabaseFixture.Execute("INSERT INTO storeitems (idstore, idcategory, description, quantity, price) VALUES (@p0, @p1, 'Karma sucha 10 kg', 3, 80)", store.Id, food.Id);
			Assert.False(service.CanDeleteStore(Shelter.CompanyId, store.Id));
			var loader = service.GetDataLoader(typeof(StoreView));
			loader.SetFilter(Expression.Eq("IdStore", store.Id));
			Assert.Equal(240m, loader.GetDataItems<StoreView>().Single().Value);
		}

		[Fact]
		public void StatisticsAndReportDefinitions()
		{
			var service = new StatisticsService();
			var report = new Report { Kind = Report.INPUTS, Name = Shelter.Unique("Przyjęcia"), Template = "Rejestry - zwierzęta w schronisku" };
			service.UpdateReport(report, Shelter.CompanyId, "admin");
			Assert.NotEqual(0, report.Id);
			service.DeleteReport(report.Id, Shelter.CompanyId, "admin");
			Assert.Equal(0L, Convert.ToInt64(DatabaseFixture.Execute("SELECT count(*) FROM reports WHERE id = @p0", report.Id)));

			// A fixed day in 2020 is used, so the statistics for that day count one admission of
			// the input scheme and one castration.
			var day = new DateTime(2020, 3, 4);
			var animal = Shelter.Admit("Statystyka", day);
			var castration = Shelter.Configuration.GetCureSchemes(Shelter.CompanyId).Single(x => x.CureType == 3);
			Shelter.Events.SaveEvent(Shelter.Stamp(new Ellenia.Shelter.Services.Model.Events.Cure { Date = day.AddDays(1), CureType = 3, Schema = castration, Animal = animal }), null, null);

			var inputs = service.GetInputOutputStatistic(new[] { Expression.Eq("Date", day) });
			Assert.Equal(1, inputs.Single(x => x.IdSchema == Shelter.InputScheme.Id).Count);
			Assert.Equal(1, service.GetCastrationCount(day, day.AddDays(2), animal.IdKind));
			Assert.Contains(service.GetAnimalStateStatistic(day, day.AddDays(2), 0), x => x.IdKind == animal.IdKind && x.Count1 >= 1);
		}

		[Fact]
		public void RemindersAreGeneratedOnceADay()
		{
			var configuration = Shelter.Configuration;
			// Setting 102 is set to ScheduleDays.Today, and the release's InspectionDate is today,
			// so one automatic task falls due.
			configuration.UpdateSetting(new Setting { Id = 102, Value = ((int)Ellenia.Shelter.Services.Model.ScheduleDays.Today).ToString() }, Shelter.CompanyId, "admin");
			var animal = Shelter.Admit("Kontrola", DateTime.Today.AddDays(-40));
			var output = Shelter.Release(animal, DateTime.Today.AddDays(-1));
			output.InspectionDate = DateTime.Today;
			Shelter.Events.UpdateEvent(output);

			var schedule = new ScheduleService();
			var before = schedule.GetCurrentScheduleCount(Shelter.CompanyId);
			// Calling GenerateAutoTasks twice still adds only one current task and one schedule
			// row with actionid 102 for today.
			schedule.GenerateAutoTasks(Shelter.CompanyId);
			schedule.GenerateAutoTasks(Shelter.CompanyId);
			Assert.Equal(before + 1, schedule.GetCurrentScheduleCount(Shelter.CompanyId));
			Assert.Equal(1L, Convert.ToInt64(DatabaseFixture.Execute("SELECT count(*) FROM schedules WHERE actionid = 102 AND actiondate = @p0", DateTime.Today)));
		}

		[Fact]
		public void TaskIsAddedAndClosed()
		{
			var schedule = new ScheduleService();
			var before = schedule.GetCurrentScheduleCount(Shelter.CompanyId);
			var id = schedule.UpdateSchedule(new Schedule { ActionDate = DateTime.Today, Date = DateTime.Today, Description = "Odrobaczanie boksu C" }, Shelter.CompanyId, "admin");
			// Only the task dated today counts as current, not the one three days ahead; closing
			// the first task brings the count back.
			schedule.UpdateSchedule(new Schedule { ActionDate = DateTime.Today, Date = DateTime.Today.AddDays(3), Description = "Szczepienia" }, Shelter.CompanyId, "admin");
			Assert.Equal(before + 1, schedule.GetCurrentScheduleCount(Shelter.CompanyId));

			schedule.CloseSchedule(id, Shelter.CompanyId, "admin");
			Assert.Equal(before, schedule.GetCurrentScheduleCount(Shelter.CompanyId));
		}
	}
}
