/*
 * Tests against the shared test database: the animal card's print codes, the registry and stock
 * filters, a customer-editing command and a staying-period criterion. Each test creates its own
 * animals or stores through the Shelter helper. It then reads them back through the same data
 * loaders and VirtualizingCollection the screens use. Names and descriptions come from
 * Shelter.Unique where a clash with rows from other tests could matter. xUnit builds a new
 * instance for each test, so the constructor's setup runs again before every one.
 */
using System;
using System.Linq;
using Autofac;
using Ellenia.Core.Gui.Collections;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Customers;
using Ellenia.Shelter.Services.Model.Animals;
using Ellenia.Shelter.Gui.Model;
using Ellenia.Shelter.Gui.Model.Common;
using Ellenia.Shelter.Gui.Reports;
using Animal = Ellenia.Shelter.Services.Model.Animals.Animal;
using Ellenia.Shelter.Gui.Model.Statistics;
using Ellenia.Shelter.Services;
using Ellenia.Shelter.Services.Model.Stores;
using Xunit;

namespace Ellenia.Shelter.Tests
{
	/// <summary>
	/// Joins the "Database" collection, so DatabaseFixture empties and recreates the schema once
	/// for all these classes, and their tests do not run in parallel with each other.
	/// </summary>
	[Collection("Database")]
	public class AnimalCodesTests
	{
		public AnimalCodesTests()
		{
			// The program's container and principal, as App sets them up: the card and the filters
			// read their dictionaries through them.
			var builder = new ContainerBuilder();
			builder.RegisterModule(new Ellenia.Core.Gui.Container());
			builder.RegisterModule(new Ellenia.Shelter.Gui.Container());
			ServiceLocator.Start(builder.Build());
			PrincipalHelper.SetPrincipal(new CompanyPrincipal(new CompanyIdentity(null, ServiceLocator.GetService<IMaintenanceService>().GetCompany(0))));
			Global.ResetAll();
		}

		[Fact]
		public void AnimalCardCodesOfASavedAnimal()
		{
			// The animal is admitted yesterday with the preference list "1", then loaded back as
			// saved data rather than taken from the object Admit returned.
			var animal = Shelter.Admit("Kodowany", DateTime.Today.AddDays(-1), preferences: "1");
			var codes = new AnimalCodes().GetItemCodes(new AnimalCard(Shelter.Events.GetAnimalData(animal.Id)));

			Assert.Equal("Kodowany", codes["zwie_nazwa"]);
			Assert.Equal(animal.ChipNo, codes["zwie_chip"]);
			Assert.Equal("Pies", codes["zwie_gatunek"]);
			// The expected sex text comes from Animal.GetSexInfo(1), so the test follows that
			// method's wording instead of fixing a word.
			Assert.Equal(Animal.GetSexInfo(1), codes["zwie_plec"]);
		}

		[Fact]
		public void RegistryFilterOfSpacesAddsNoCondition()
		{
			var animal = Shelter.Admit("Bez słów", DateTime.Today);
			var items = new VirtualizingCollection<AnimalView>(Shelter.Events.GetDataLoader(typeof(AnimalView)));
			// The identifier holds only a separator and spaces, and the description holds only
			// spaces. These must add no condition, so the animal admitted today stays listed.
			items.Where(new AnimalsFilterModel { Identifier = " | ", Description = "   " }.BuildCriterions());

			Assert.Contains(items, x => x.Id == animal.Id);
		}

		[Fact]
		public void ReleasedRegistryFiltersBySize()
		{
			var animal = Shelter.Admit("Bez rozmiaru", DateTime.Today.AddDays(-1));
			// The animal must be released before it can appear in the AnimalOutView registry at
			// all. This makes the DoesNotContain below a real check on the size filter.
			Shelter.Release(Shelter.Events.GetAnimalData(animal.Id), DateTime.Today);
			var items = new VirtualizingCollection<AnimalOutView>(Shelter.Events.GetDataLoader(typeof(AnimalOutView)));
			items.Where(new AnimalsOutFilterModel { Size = Global.Sizes.First().Id }.BuildCriterions());

			Assert.DoesNotContain(items, x => x.IdAnimal == animal.Id);
		}

		[Fact]
		public void EditingIsDisabledOnSwitchingToTheEmptySecondCustomer()
		{
			var model = new CustomerDataViewModel(secondCustomerVisible: true) { Customer = new Customer { Name = "Pierwsza osoba" } };
			var enabled = model.EditCustomerCommand.CanExecute(null);
			// The handler re-reads CanExecute each time the command announces a change. If the
			// event were never raised, enabled would keep the value read before the switch.
			model.EditCustomerCommand.CanExecuteChanged += (s, e) => enabled = model.EditCustomerCommand.CanExecute(null);
			model.SecondCustomer = true;

			Assert.False(enabled);
		}

		/// <summary>
		/// Sends the whole current list of stores plus one new store, so the stores that already
		/// exist are part of what is saved. The new store is then found again by its unique
		/// description to learn the id the database gave it.
		/// </summary>
		private static Store NewStore()
		{
			var service = new StoreService();
			var name = Shelter.Unique("Magazyn");
			service.UpdateStores(Shelter.CompanyId, "admin", service.GetStores(Shelter.CompanyId).Concat(new[] { new Store { Description = name } }).ToList());
			// Called between the save and the read-back, as the constructor also does, before the
			// new store is looked up.
			Global.ResetAll();
			return service.GetStores(Shelter.CompanyId).Single(x => x.Description == name);
		}

		[Fact]
		public void StockFilterNamesTheChosenStore()
		{
			var store = NewStore();
			var filter = new StoreFilterModel { StoreId = store.Id };
			filter.BuildCriterions();

			Assert.Contains(store.Description, filter.CriterionDescription);
		}

		[Fact]
		public void StockFilterKeepsToTheChosenStatus()
		{
			var plain = Shelter.Unique("Zwykła");
			var marked = Shelter.Unique("Oznaczona");
			// Inserts one item with status 0 and one with status 1 straight into storeitems. A
			// filter on status 1 must then keep only the "Oznaczona" item.
			DatabaseFixture.Execute("INSERT INTO storeitems (idstore, status, description) VALUES (@p0, 0, @p1), (@p0, 1, @p2)", NewStore().Id, plain, marked);
			var items = new VirtualizingCollection<StoreView>(new StoreService().GetDataLoader(typeof(StoreView)));
			items.Where(new StoreFilterModel { Status = 1 }.BuildCriterions());

			Assert.Contains(items, x => x.Description == marked);
			Assert.DoesNotContain(items, x => x.Description == plain);
		}

		[Fact]
		public void HistoryFilterNamesTheChosenStore()
		{
			var store = NewStore();
			var filter = new StoreHistoryFilterModel { StoreId = store.Id };
			filter.BuildCriterions();

			Assert.Contains(store.Description, filter.CriterionDescription);
		}

		[Fact]
		public void StayingPeriodTakesInTheWholeEndDay()
		{
			// Example: the animal comes in at 18:00 three days ago, and the period ends at
			// midnight of that same day. A plain InputDate <= To test would leave the animal out,
			// so the assert requires the whole end day to count.
			var day = DateTime.Today.AddDays(-3);
			var animal = Shelter.Admit("Wieczorny", day.AddHours(18));
			var period = new PeriodStayingCriterionViewModel("Okres:", "InputDate", "OutputDate") { From = day.AddDays(-5), To = day };
			var loader = Shelter.Events.GetDataLoader(typeof(AnimalInView));
			loader.SetFilter(period.Criterion);

			Assert.Contains(loader.GetDataItems<AnimalInView>(), x => x.ChipNo == animal.ChipNo);
		}
	}
}
