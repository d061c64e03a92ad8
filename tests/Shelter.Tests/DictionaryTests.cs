/*
 * Tests the dictionary parts of ConfigurationService on company 1 of the shared test database:
 * colours, kinds with their races, regions, communes, boxes, vaccines, cleaning products, input
 * types with schemes, and preferences. Each list is saved whole, read back, and then checked
 * against the Can-delete methods, which refuse an item while something uses it. The Logged helper
 * counts event log rows to prove that a change was recorded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ellenia.Core.Services.Model.Criteria;
using Ellenia.Shelter.Services;
using Ellenia.Shelter.Services.Model.Config;
using Xunit;

namespace Ellenia.Shelter.Tests
{
	[Collection("Database")]
	public class DictionaryTests
	{
		/// <summary>
		/// xUnit builds a new class instance for each test, so each test gets its own service.
		/// </summary>
		private readonly ConfigurationService _service = new ConfigurationService();

		/// <summary>
		/// Counts event log rows whose description contains the text anywhere. A % or _ in the text
		/// would act as a LIKE wildcard.
		/// </summary>
		private static long Logged(string text)
		{
			return Convert.ToInt64(DatabaseFixture.Execute("SELECT count(*) FROM eventslog WHERE description LIKE @p0", "%" + text + "%"));
		}

		[Fact]
		public void DictionaryListIsStoredWholeAndLogged()
		{
			// Saved in the order Rudy (sequence 2), Czarny (sequence 1). They are read back as
			// Czarny, Rudy, so the list is expected sorted by Sequence.
			_service.UpdateColours(1, "admin", new List<Colour> { new Colour { Description = "Rudy", Sequence = 2 }, new Colour { Description = "Czarny", Sequence = 1 } });
			var colours = _service.GetColours(1);
			Assert.Equal(new[] { "Czarny", "Rudy" }, colours.Select(x => x.Description));

			colours[0].Description = "Czarny podpalany";
			// The list sent holds only the renamed colour. Since the list is stored whole, Rudy is
			// deleted, and the log line names both the change and the removal.
			_service.UpdateColours(1, "admin", new List<Colour> { colours[0] });

			Assert.Equal(new[] { "Czarny podpalany" }, _service.GetColours(1).Select(x => x.Description));
			Assert.Equal(1, Logged("umaszczenia (zmieniono: Czarny podpalany, usunięto: Rudy)"));
			Assert.True(_service.CanDeleteColour(1, colours[0].Id));
		}

		[Fact]
		public void KindKeepsItsRaces()
		{
			// Appends to the existing kinds, because a list holding only Królik would remove every
			// other kind.
			_service.UpdateKinds(1, "admin", _service.GetKinds(1).Concat(new[] { new Kind { Description = "Królik", Sequence = 3 } }).ToList());
			var kind = _service.GetKinds(1).Single(x => x.Description == "Królik");

			kind.Races.Add(kind.NewRace("Baran"));
			kind.Races.Add(kind.NewRace("Karzeł"));
			_service.UpdateKind(1, "admin", kind);
			kind = _service.GetKinds(1).Single(x => x.Description == "Królik");
			// Sorted here because the test does not rely on the order the races come back in.
			Assert.Equal(new[] { "Baran", "Karzeł" }, kind.Races.Select(x => x.Description).OrderBy(x => x));

			kind.Races.Remove(kind.Races.Single(x => x.Description == "Baran"));
			_service.UpdateKind(1, "admin", kind);
			Assert.Equal(new[] { "Karzeł" }, _service.GetKinds(1).Single(x => x.Id == kind.Id).Races.Select(x => x.Description));
			Assert.True(_service.CanDeleteKind(1, kind.Id));

			// Two filters through one association share its join.
			var races = _service.GetDataLoader(typeof(Race));
			// Both criteria reach Kind through the same association, and "Kr%" matches Królik. The
			// single Karzeł row shows the two filters work together on one join.
			races.SetFilter(new List<ICriterion> { Expression.Eq("Kind.Id", kind.Id), Expression.Like("Kind.Description", "Kr%") });
			Assert.Equal("Karzeł", races.GetDataItems<Race>().Single().Description);
		}

		[Fact]
		public void RegionsCommunesBoxesAndVaccines()
		{
			var region = _service.AddRegion(1, "admin", new Region { Description = "Mazowsze" });
			Assert.Contains(_service.GetRegions(1), x => x.Id == region);

			var commune = _service.AddCommune(1, "admin", new Commune { ShortName = "Zielonka" });
			Assert.Equal("Zielonka", _service.GetCommunes(1).Single(x => x.Id == commune).ShortName);

			// Saved as B then A, and read back as A, B, so boxes come back sorted, not in saving
			// order.
			_service.UpdateBoxes(1, "admin", new List<Box> { new Box { IdCompany = 1, Sector = "B", Number = "1" }, new Box { IdCompany = 1, Sector = "A", Number = "2" } });
			Assert.Equal(new[] { "A", "B" }, _service.GetBoxes(1).Select(x => x.Sector));

			_service.UpdateVaccines(1, "admin", new List<Vaccine> { new Vaccine { Symbol = "RAB", Description = "Wścieklizna", Validity = 2 } });
			var vaccine = _service.GetVaccines(1).Single();
			Assert.True(_service.CanDeleteVaccine(1, vaccine.Id));

			_service.UpdateCleaningProducts(1, "admin", new List<CleaningProduct> { new CleaningProduct { Description = "Chlor" } });
			Assert.Equal("Chlor", _service.GetCleaningProducts(1).Single().Description);
		}

		[Fact]
		public void InputTypeOfASchemeCannotBeDeleted()
		{
			var types = _service.GetInputTypes(1);
			types.Add(new InputType { Description = "Interwencja", Sequence = 9, HasCustomer = false });
			_service.UpdateInputTypes(1, "admin", types);
			var type = _service.GetInputTypes(1).Single(x => x.Description == "Interwencja");
			Assert.True(_service.CanDeleteInputType(1, type.Id));

			// Passing false saves the scheme as given and returns its id. Passing true below saves
			// a copy under a new id. Both schemes must be deleted before the input type can be
			// deleted again.
			var id = _service.UpdateScheme(new InputScheme { Name = "Interwencja", NumberPrefix = "I", InputType = type }, false, 1, "admin");
			var scheme = _service.GetInputSchemes(1).Single(x => x.Id == id);
			Assert.False(scheme.InputType.HasCustomer);
			// The scheme now uses the type, so deletion is refused.
			Assert.False(_service.CanDeleteInputType(1, type.Id));

			var copy = _service.UpdateScheme(scheme, true, 1, "admin");
			Assert.NotEqual(id, copy);
			_service.DeleteScheme(id, 1, "admin");
			_service.DeleteScheme(copy, 1, "admin");
			Assert.True(_service.CanDeleteInputType(1, type.Id));
		}
	
		[Fact]
		public void PreferenceOrProductInUseCannotBeDeleted()
		{
			// The preferences are stored as a semicolon-separated list of ids. Each id in the list
			// counts as in use, while 1003 is not in the list.
			Shelter.Admit("Preferencje", DateTime.Today, preferences: "31;37");
			Assert.False(_service.CanDeletePreference(1, 31));
			Assert.False(_service.CanDeletePreference(1, 37));
			Assert.True(_service.CanDeletePreference(1, 1003));

			// CleaningProducts uses the same id-list form as the preferences: 41 becomes in use,
			// and 1004 stays free.
			new SanitizationService().Update(new Ellenia.Shelter.Services.Model.Sanitizations.Sanitization { IdCompany = 1, Date = DateTime.Today, CleaningProducts = "41" }, "admin");
			Assert.False(_service.CanDeleteCleaningProduct(1, 41));
			Assert.True(_service.CanDeleteCleaningProduct(1, 1004));
		}
	}
}
