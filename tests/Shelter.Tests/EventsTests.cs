/*
 * Exercises the events service against the test database. Each test builds animals and events with
 * the Shelter helpers and saves them with SaveEvent, the group saves or the update calls. It then
 * reads them back through GetAnimalData, GetEvent, data loaders over views, or direct SQL via
 * DatabaseFixture.Execute. The tests check that saving an event changes the animal (number
 * sequence, weight, box, castration date, in-shelter state) and that deleting an event undoes the
 * change. They also check that admissions and releases must alternate by date. A refused save
 * surfaces as an Exception whose InnerException carries the message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Config;
using Ellenia.Shelter.Services.Model.Animals;
using Ellenia.Shelter.Services.Model.Events;
using Ellenia.Shelter.Services.Model.Statistics;
using Xunit;
using Expression = Ellenia.Core.Services.Model.Criteria.Expression;
using ICriterion = Ellenia.Core.Services.Model.Criteria.ICriterion;

namespace Ellenia.Shelter.Tests
{
	/// <summary>
	/// xUnit runs the tests of one collection one after another, so the tests sharing the Database
	/// collection do not write to the same database at the same time.
	/// </summary>
	[Collection("Database")]
	public class EventsTests
	{
		/// <summary>
		/// Every test and the Notify helper go through this one service instance taken from the
		/// Shelter helper.
		/// </summary>
		private static readonly Ellenia.Shelter.Services.EventsService Events = Shelter.Events;

		[Fact]
		public void AdmissionWithDocumentPictureAndReminder()
		{
			// The input number is drawn for the admission date before saving; the later check that
			// the next number equals number.Next() shows that the save used it up.
			var date = DateTime.Today.AddDays(-3);
			var number = Shelter.NextInputNumber(Shelter.InputScheme, date);
			var scheme = Shelter.InputScheme;
			var animal = new Animal { Name = "Burek", ChipNo = Shelter.Unique("900"), IdKind = 1, Sex = 1, Status = Animal.IN, Weight = 12.5m };
			// The Input carries a new Animal; saving the input stores the animal as well and fills
			// animal.Id, which the lookups below compare against.
			var input = Shelter.Stamp(new Input { Date = date, Number = number, Schema = scheme, IdInputType = scheme.InputType.Id, Animal = animal });
			var document = new Document { Title = "Protokół przyjęcia", Type = "docx", Data = new byte[] { 1, 2, 3 } };
			var reminder = new Schedule { IdCompany = Shelter.CompanyId, ActionDate = date, Date = date.AddDays(14), Description = "Koniec kwarantanny" };

			// SaveEvent takes the event, its documents, an optional reminder and, here, a picture,
			// and returns the event id used for the document lookup.
			var id = Events.SaveEvent(input, new List<Document> { document }, reminder, new AnimalPicture { Data = new byte[] { 9 } });

			Assert.True(Events.Exist(number, Shelter.CompanyId));
			Assert.Equal(number.Next(), Shelter.NextInputNumber(scheme, date));
			// The animal is found both by its input number and by its chip number.
			Assert.Equal(animal.Id, Events.GetAnimalId(number, Shelter.CompanyId));
			Assert.Equal(animal.Id, Events.GetAnimalId(animal.ChipNo, Shelter.CompanyId));
			// ExistAnotherAnimalWithChip leaves out the animal whose id is passed: with 0 the new
			// animal counts, while with its own id no other animal has the chip.
			Assert.True(Events.ExistAnotherAnimalWithChip(0, animal.ChipNo));
			Assert.False(Events.ExistAnotherAnimalWithChip(animal.Id, animal.ChipNo));
			Assert.True(Events.IsAnimalInShelter(animal.Id));

			var stored = Events.GetAnimalData(animal.Id);
			// The Weight given on the new animal shows up as a single Weighting event in its
			// history.
			Assert.Equal(12.5m, stored.Events.OfType<Weighting>().Single().Weight);
			Assert.Equal(new byte[] { 9 }, Events.GetAnimalPicture(stored.IdPicture.Value).Data);
			var documents = Events.GetEventDocumentNames(1, id);
			Assert.Equal("Protokół przyjęcia", documents.Single().Value);
			Assert.Equal(new byte[] { 1, 2, 3 }, Events.GetEventDocument(documents.Single().Key).Data);
			// The reminder is stored along with the event, and its idcontract column holds the
			// animal id.
			Assert.Equal(animal.Id, DatabaseFixture.Execute("SELECT idcontract FROM schedules WHERE id = @p0", reminder.Id));
		}

		[Fact]
		public void NumberAndOrderOfAdmissionsAndReleasesAreChecked()
		{
			var animal = Shelter.Admit("Azor", DateTime.Today.AddDays(-10));
			var taken = animal.Events.OfType<Input>().Single().Number;
			var copy = Shelter.Stamp(new Input { Date = DateTime.Today, Number = taken, Schema = Shelter.InputScheme, Animal = new Animal { Name = "Azor 2", IdKind = 1 } });
			// Reusing an existing admission number is refused even for another animal; the service
			// wraps the cause, so the message is read from InnerException.
			Assert.Contains("już istnieje", Assert.Throws<Exception>(() => Events.SaveEvent(copy, null, null)).InnerException.Message);

			// An animal still in the shelter cannot be admitted again, and once released it cannot
			// be released a second time.
			Assert.Contains("Brak wydania", Assert.Throws<Exception>(() => Shelter.Readmit(animal, DateTime.Today)).InnerException.Message);
			Shelter.Release(Events.GetAnimalData(animal.Id), DateTime.Today.AddDays(-5));
			Assert.Contains("Brak przyjęcia", Assert.Throws<Exception>(() => Shelter.Release(Events.GetAnimalData(animal.Id), DateTime.Today)).InnerException.Message);

			// A history entered out of date order: the later admission has the lower id.
			var back = Shelter.Admit("Burek", DateTime.Today.AddDays(-2));
			// Admitted at today-2 and released at today-5, so a readmission at today-3 would
			// precede the admission at today-2 and is refused.
			Shelter.Release(Events.GetAnimalData(back.Id), DateTime.Today.AddDays(-5));
			Assert.Contains("przyjęcie z data późniejszą", Assert.Throws<Exception>(() => Shelter.Readmit(Events.GetAnimalData(back.Id), DateTime.Today.AddDays(-3))).InnerException.Message);
		}

		[Fact]
		public void ReleaseWithCleanupAndReadmission()
		{
			// The animal gets a picture and a walk, and is then released the day before today.
			var animal = Shelter.Admit("Reks", DateTime.Today.AddDays(-30), picture: new AnimalPicture { Data = new byte[] { 7 } });
			Events.SaveEvent(Shelter.Stamp(new Walk { Date = DateTime.Today.AddDays(-2), Type = 1, IdUser1 = Shelter.AdminId, Animal = animal }), null, null);
			var output = Shelter.Release(Events.GetAnimalData(animal.Id), DateTime.Today.AddDays(-1));

			// Settings 15 and 16: the release dialog then deletes the pictures and the walks.
			Events.DeleteAnimalPicture(animal.Id, -1, "admin");
			// After the picture and walk deletions the animal has no IdPicture, no walks, and is
			// outside the shelter.
			Events.DeleteEvents(Events.GetAnimalData(animal.Id).Events.OfType<Walk>().Select(x => x.Id).ToList(), "admin");
			animal = Events.GetAnimalData(animal.Id);
			Assert.Null(animal.IdPicture);
			Assert.Empty(animal.Events.OfType<Walk>());
			Assert.False(Events.IsAnimalInShelter(animal.Id));

			// The release is reloaded by id and cast to Output before editing, and UpdateEvent
			// stores the new remarks.
			output = (Output)Events.GetEvent(output.Id);
			output.Remarks = "Nowy dom";
			Events.UpdateEvent(output);
			Assert.Equal("Nowy dom", ((Output)Events.GetEvent(output.Id)).Remarks);

			// Readmitting after a release is allowed and puts the animal back in the shelter.
			Shelter.Readmit(animal, DateTime.Today);
			Assert.True(Events.IsAnimalInShelter(animal.Id));
		}

		[Fact]
		public void TreatmentsChangeTheAnimalAndDeletingRevertsThem()
		{
			var boxes = Shelter.Configuration.GetBoxes(Shelter.CompanyId);
			// The box change below needs two boxes, so two sector C boxes are added when fewer
			// exist; UpdateBoxes receives the whole list, current boxes included.
			if (boxes.Count < 2)
			{
				Shelter.Configuration.UpdateBoxes(Shelter.CompanyId, "admin", boxes.Concat(new[] { new Ellenia.Shelter.Services.Model.Config.Box { IdCompany = Shelter.CompanyId, Sector = "C", Number = "1" }, new Ellenia.Shelter.Services.Model.Config.Box { IdCompany = Shelter.CompanyId, Sector = "C", Number = "2" } }).ToList());
				boxes = Shelter.Configuration.GetBoxes(Shelter.CompanyId);
			}
			var animal = Shelter.Admit("Mruczek", DateTime.Today.AddDays(-5));
			var castration = Shelter.Configuration.GetCureSchemes(Shelter.CompanyId).Single(x => x.CureType == 3);

			// The castration is first dated day -5 and then moved to day -4 by UpdateEvent; the
			// animal's Castration date follows the edit.
			Events.SaveEvent(Shelter.Stamp(new Cure { Date = DateTime.Today.AddDays(-5), CureType = 3, Schema = castration, Animal = animal }), null, null);
			Events.SaveEvent(Shelter.Stamp(new Cure { Date = DateTime.Today.AddDays(-3), CureType = 1, Diagnosis = "Odrobaczanie", Animal = Events.GetAnimalData(animal.Id) }), null, null);
			var castrated = (Cure)Events.GetEvent(Events.GetAnimalData(animal.Id).Events.OfType<Cure>().Single(x => x.CureType == 3).Id);
			castrated.Date = DateTime.Today.AddDays(-4);
			Events.UpdateEvent(castrated);
			Events.SaveEvent(Shelter.Stamp(new Weighting { Date = DateTime.Today.AddDays(-3), Weight = 4.2m, Animal = Events.GetAnimalData(animal.Id) }), null, null);
			Events.SaveEvent(Shelter.Stamp(new Vaccination { Date = DateTime.Today.AddDays(-3), IdVaccine = 0, ValidDate = DateTime.Today.AddYears(1), Animal = Events.GetAnimalData(animal.Id) }), null, null);
			// The move goes from boxes[0] to boxes[1]; PrevBox is what deleting the change
			// restores.
			var change = Shelter.Stamp(new ChangeBox { Date = DateTime.Today, Box = boxes[1], PrevBox = boxes[0], Animal = Events.GetAnimalData(animal.Id) });
			Events.SaveEvent(change, null, null);

			animal = Events.GetAnimalData(animal.Id);
			Assert.Equal(DateTime.Today.AddDays(-4), animal.Castration);
			Assert.Equal(4.2m, animal.Weight);
			Assert.Equal(boxes[1].Id, animal.IdBox);
			Assert.Equal(boxes[1].ToString(), ((ChangeBox)Events.GetEvent(change.Id)).Box.ToString());

			// Deleting the box change returns the animal to boxes[0], and deleting the castration
			// clears Castration; the castration id comes from the animal loaded before these
			// deletions.
			Events.DeleteEvent(change.Id, "admin");
			Events.DeleteEvent(animal.Events.OfType<Cure>().Single(x => x.CureType == 3).Id, "admin");
			animal = Events.GetAnimalData(animal.Id);
			Assert.Equal(boxes[0].Id, animal.IdBox);
			Assert.Null(animal.Castration);

			// Deleting the only admission leaves the animal with status OUT.
			Events.DeleteEvent(animal.Events.OfType<Input>().Single().Id, "admin");
			Assert.Equal(Animal.OUT, Events.GetAnimalData(animal.Id).Status);
		}

		[Fact]
		public void GroupOperationsReachTheAnimalsOfTheRegistryFilter()
		{
			var group = Shelter.Unique("Grupa");
			var first = Shelter.Admit(group + " 1", DateTime.Today.AddDays(-2));
			var second = Shelter.Admit(group + " 2", DateTime.Today.AddDays(-2));
			// Both names start with the group string, so within the company the Like criterion
			// selects these two animals.
			var filter = new List<ICriterion> { Expression.Eq("IdCompany", Shelter.CompanyId), Expression.Like("Name", group + "%") };

			// Each group save takes the registry filter and a template event and stores one copy
			// for every matching animal.
			Events.SaveGroupWalks(filter, Shelter.Stamp(new Walk { Date = DateTime.Today, Type = 2, IdUser1 = Shelter.AdminId }));
			// The number prefix is GR followed by four characters taken from position 5 of the
			// group string.
			var number = new Number("1", "GR" + group.Substring(5, 4));
			// The two vaccinations are numbered 1 and 2 from this start, as the final assertion
			// checks; the cure starts at number.Next().Next(), which is 3, past them.
			Events.SaveGroupVaccinations(filter, Shelter.Stamp(new Vaccination { Date = DateTime.Today, Number = number }));
			Events.SaveGroupCures(filter, Shelter.Stamp(new Cure { Date = DateTime.Today, Number = number.Next().Next(), CureType = 1, Diagnosis = "Odrobaczanie" }));

			foreach (var animal in new[] { first, second }.Select(x => Events.GetAnimalData(x.Id)))
			{
				Assert.Single(animal.Events.OfType<Walk>());
				Assert.Single(animal.Events.OfType<Vaccination>());
				Assert.Equal("Odrobaczanie", animal.Events.OfType<Cure>().Single().Diagnosis);
			}
			// ToShortString drops the prefix, and the short forms are sorted before they are
			// compared.
			var numbers = new[] { first, second }.SelectMany(x => Events.GetAnimalData(x.Id).Events.OfType<Vaccination>()).Select(x => x.Number.ToShortString()).OrderBy(x => x);
			Assert.Equal(new[] { "1", "2" }, numbers);
		}

		/// <summary>
		/// Registers a notification for a new animal under the company's type-1 notification
		/// scheme. The next free number for today is rebuilt with the scheme prefix, and the save
		/// creates the animal, so the returned notification carries an animal with its id set.
		/// </summary>
		private static Notification Notify(string name)
		{
			var scheme = Shelter.Configuration.GetNotificationSchemes(Shelter.CompanyId).Single(x => x.NotificationType == 1);
			var number = Events.GetNextNotificationNumber(DateTime.Today, scheme.NumberType, scheme.NumberPrefix, Shelter.CompanyId);
			var animal = new Animal { Name = Shelter.Unique(name), IdKind = 2, Sex = 2 };
			var notification = Shelter.Stamp(new Notification { Date = DateTime.Today, Number = new Number(number.ToShortString(), scheme.NumberPrefix), Schema = scheme, IdNotificationType = scheme.NotificationType, Description = "Przy drodze", Animal = animal });
			Events.SaveEvent(notification, null, null);
			return notification;
		}

		[Fact]
		public void NotificationOfAFoundAnimal()
		{
			var notification = Notify("Znaleziony");
			var animal = notification.Animal;

			// The notifications view is filtered by the animal's name, and its row id is the
			// animal id.
			var loader = Events.GetDataLoader(typeof(NotificationView));
			loader.SetFilter(Expression.Eq("Name", animal.Name));
			var row = loader.GetDataItems<NotificationView>().Single();
			Assert.Equal(animal.Id, row.Id);
			Assert.Equal(notification.Number, row.NotificationNo);
			Assert.Equal("Przy drodze", row.NotificationRemarks);
			// With the third argument true, the lookup finds the animal by its notification
			// number; without it the same number finds nothing, and the notified animal is not in
			// the shelter.
			Assert.Equal(animal.Id, Events.GetAnimalId(notification.Number, Shelter.CompanyId, true));
			Assert.Null(Events.GetAnimalId(notification.Number, Shelter.CompanyId));
			Assert.False(Events.IsAnimalInShelter(animal.Id));

			notification = (Notification)Events.GetEvent(notification.Id);
			notification.Remarks = "Przy lesie";
			Events.UpdateEvent(notification);
			Assert.Equal("Przy lesie", ((Notification)Events.GetEvent(notification.Id)).Remarks);
		}

		[Fact]
		public void NotifiedAnimalIsCorrected()
		{
			var notification = Notify("Zgłoszony");
			// Name, note and picture are changed on a notified animal that was never admitted.
			var animal = Events.GetAnimalData(notification.Animal.Id);
			animal.Name += " Mały";
			Events.UpdateAnimal(animal, "admin");
			Events.UpdateAnnotations(animal.Id, "Płochliwy", "admin");
			// Slot 0 stores the picture as IdPicture, which the delete in the same slot clears
			// again.
			Events.UpdateAnimalPicture(new AnimalPicture { IdAnimal = animal.Id, Data = new byte[] { 7 } }, 0, "admin");
			Assert.NotNull(Events.GetAnimalData(animal.Id).IdPicture);
			Events.DeleteAnimalPicture(animal.Id, 0, "admin");

			var saved = Events.GetAnimalData(animal.Id);
			Assert.Equal(animal.Name, saved.Name);
			Assert.Equal("Płochliwy", saved.Note);
			Assert.Null(saved.IdPicture);
			// Exactly four eventslog rows of the company mention the notification number as
			// 'zwierzęcia: <number>,'; the trailing comma in the pattern stops a longer number
			// with the same start from matching.
			Assert.Equal(4L, Convert.ToInt64(DatabaseFixture.Execute("SELECT count(*) FROM eventslog WHERE idcompany = @p0 AND description LIKE @p1", Shelter.CompanyId, "%zwierzęcia: " + notification.Number + ",%")));
		}

		[Fact]
		public void AnimalCardIsUpdatedMarkedAndDeleted()
		{
			// The animal is admitted three years back with an 'Umowa' document, which the final
			// query expects to be gone once the animal is deleted.
			var animal = Shelter.Admit("Kropka", DateTime.Today.AddYears(-3), documents: new List<Document> { new Document { Title = "Umowa", Type = "docx" } });
			Events.MarkAnimal(animal.Id, 2);
			Events.UpdateAnnotations(animal.Id, "Boi się burzy", "admin");
			animal = Events.GetAnimalData(animal.Id);
			animal.Name = "Kropka Mała";
			Events.UpdateAnimal(animal, "admin");
			// Slot 1 fills IdPicture2, not IdPicture.
			Events.UpdateAnimalPicture(new AnimalPicture { IdAnimal = animal.Id, Data = new byte[] { 5 } }, 1, "admin");

			animal = Events.GetAnimalData(animal.Id);
			Assert.Equal(2, animal.Mark);
			Assert.Equal("Boi się burzy", animal.Note);
			Assert.Equal("Kropka Mała", animal.Name);
			Assert.Equal(new byte[] { 5 }, Events.GetAnimalPicture(animal.IdPicture2.Value).Data);

			// The animal leaves two years back and stays out, while back leaves on the same date
			// but is readmitted today; GetItemsToDelete(1) lists the first one and not back.
			Shelter.Release(animal, DateTime.Today.AddYears(-2));
			var back = Shelter.Admit("Powrót", DateTime.Today.AddYears(-3));
			Shelter.Release(Events.GetAnimalData(back.Id), DateTime.Today.AddYears(-2));
			Shelter.Readmit(Events.GetAnimalData(back.Id), DateTime.Today);
			Assert.Contains(animal.Id, Events.GetItemsToDelete(1));
			Assert.DoesNotContain(back.Id, Events.GetItemsToDelete(1));

			// DeleteAnimal removes the card, and no 'Umowa' document stays linked to its events.
			Events.DeleteAnimal(animal.Id, "admin");
			Assert.Null(Events.GetAnimalData(animal.Id));
			Assert.Equal(0L, Convert.ToInt64(DatabaseFixture.Execute("SELECT count(*) FROM documents d JOIN eventdocuments e ON e.iddocument = d.iddocument WHERE d.title = 'Umowa' AND e.idevent IN (SELECT id FROM events WHERE idanimal = @p0)", animal.Id)));
		}

		[Fact]
		public void RegistriesFilterSortAndPage()
		{
			var group = Shelter.Unique("Rejestr");
			var customer = new Ellenia.Core.Services.Model.Customers.Customer { Name = group + " Kowalski" };
			new Ellenia.Shelter.Services.CustomerService().ImportData(new[] { customer });
			// Preferences are semicolon-separated: A has 3;7, B has 7 and C has 13.
			var first = Shelter.Admit(group + " A", DateTime.Today.AddDays(-4), customer, "3;7");
			Shelter.Admit(group + " B", DateTime.Today.AddDays(-3), preferences: "7");
			Shelter.Admit(group + " C", DateTime.Today.AddDays(-2), preferences: "13");

			var loader = Events.GetDataLoader(typeof(AnimalView));
			// MultiLike with ;3;|;7; matches A and B; C's 13 does not match ;3;, so the count is
			// 2.
			loader.SetFilter(new List<ICriterion> { Expression.Like("Name", group + "%"), Expression.MultiLike("Preferences", ";3;|;7;") });
			// In InputNo order A comes before B, so the page starting at index 1 holds B alone.
			loader.SetSort(Ellenia.Core.Services.Model.Criteria.Order.Asc("InputNo"));
			Assert.Equal(2, loader.GetDataCount());
			Assert.Equal(group + " B", loader.GetDataItems<AnimalView>(1, 2).Single().Name);

			var customers = Events.GetDataLoader(typeof(CustomerAnimalsView));
			customers.SetFilter(Expression.Eq("IdCustomer", customer.Id));
			// Only A was admitted with the customer, so the customer's view holds one row.
			Assert.Equal(first.Id, customers.GetDataItems<CustomerAnimalsView>().Single().IdAnimal);

			var identifiers = Events.GetDataLoader(typeof(AnimalIdentifiersView));
			// Type-1 identifier rows matching A's input number; even the page (0, 7) returns a
			// single row.
			identifiers.SetFilter(new List<ICriterion> { Expression.Eq("Type", 1), Expression.Like("Number", first.Events.OfType<Input>().Single().Number) });
			Assert.Equal(first.Id, identifiers.GetDataItems<AnimalIdentifiersView>(0, 7).Single().IdAnimal);

			// After the release, the released-animals view reports today as the output date.
			Shelter.Release(Events.GetAnimalData(first.Id), DateTime.Today);
			var released = Events.GetDataLoader(typeof(AnimalOutView));
			released.SetFilter(Expression.Eq("IdAnimal", first.Id));
			Assert.Equal(DateTime.Today, released.GetDataItems<AnimalOutView>().Single().OutputDate);
		}
	
		/// <summary>
		/// Loads a view's rows for one animal; AnimalInView keys the animal as Id, and the other
		/// views key it as IdAnimal.
		/// </summary>
		private static IList<T> Rows<T>(int idAnimal) where T : class
		{
			var loader = Events.GetDataLoader(typeof(T));
			loader.SetFilter(Expression.Eq(typeof(T) == typeof(AnimalInView) ? "Id" : "IdAnimal", idAnimal));
			return loader.GetDataItems<T>();
		}

		[Fact]
		public void PostAdoptionInspectionAndTheDataOfReports()
		{
			var customer = new Ellenia.Core.Services.Model.Customers.Customer { Name = Shelter.Unique("Adoptujący"), Address = new Ellenia.Core.Services.Model.Customers.Address { City = "Marki" } };
			new Ellenia.Shelter.Services.CustomerService().ImportData(new[] { customer });
			var animal = Shelter.Admit("Raport", DateTime.Today.AddDays(-20));
			// Before any vaccination, the animal is listed as missing the first required scheme,
			// with a null last scheme.
			var rabies = Shelter.Configuration.GetVaccinationRequiredSchemes(Shelter.CompanyId, animal.IdKind).First();
			Assert.Contains(Rows<AnimalNoVaccinationView>(animal.Id), x => x.IdSchema == rabies.Id && x.LastSchemaId == null);

			Events.SaveEvent(Shelter.Stamp(new Vaccination { Date = DateTime.Today.AddDays(-19), Schema = rabies, ValidDate = DateTime.Today.AddYears(1), Animal = Events.GetAnimalData(animal.Id) }), null, null);
			Events.SaveEvent(Shelter.Stamp(new Cure { Date = DateTime.Today.AddDays(-18), CureType = 1, Diagnosis = "Kaszel", Animal = Events.GetAnimalData(animal.Id) }), null, null);
			Events.SaveEvent(Shelter.Stamp(new Walk { Date = DateTime.Today.AddDays(-17), Type = 1, IdUser1 = Shelter.AdminId, Animal = Events.GetAnimalData(animal.Id) }), null, null);
			// The animal is released to the customer; the inspection links to this output through
			// IdOutput, and the inspection view then shows the customer's name.
			var output = Shelter.Release(Events.GetAnimalData(animal.Id), DateTime.Today.AddDays(-10), customer);

			var scheme = Shelter.Configuration.GetInspectionSchemes(Shelter.CompanyId).First();
			Events.SaveEvent(Shelter.Stamp(new Inspection { Date = DateTime.Today, Schema = scheme, IdOutput = output.Id, Result = 1, NextInspectionType = 2, NextInspectionDate = DateTime.Today.AddMonths(3), Animal = Events.GetAnimalData(animal.Id) }), null, null);

			Assert.Equal(DateTime.Today.AddDays(-10), Rows<AnimalInView>(animal.Id).Single().OutputDate);
			Assert.Equal(rabies.Id, Rows<VaccinationView>(animal.Id).Single().IdSchema);
			Assert.Equal("Kaszel", Rows<CureView>(animal.Id).Single().Diagnosis);
			Assert.Single(Rows<WalksView>(animal.Id));
			var inspection = Rows<InspectionView>(animal.Id).Single();
			Assert.Equal(customer.Name, inspection.CustomerName);
			Assert.Equal(1, inspection.Result);
		}
	
		[Fact]
		public void InspectionsAreNumberedInTheirOwnSequence()
		{
			var animal = Shelter.Admit("Kontrolowany", DateTime.Today.AddDays(-30));
			var output = Shelter.Release(Events.GetAnimalData(animal.Id), DateTime.Today.AddDays(-20));
			var scheme = Shelter.Configuration.GetInspectionSchemes(Shelter.CompanyId).First();
			// The inspection number comes from its own sequence and is saved with the scheme
			// prefix; the next fetch must be exactly one step further, and that number is not yet
			// in use.
			var first = Events.GetNextInspectionNumber(DateTime.Today, scheme.NumberType, scheme.NumberPrefix, Shelter.CompanyId);
			Events.SaveEvent(Shelter.Stamp(new Inspection { Date = DateTime.Today, Schema = scheme, IdOutput = output.Id, Number = new Number(first.ToShortString(), scheme.NumberPrefix), Animal = Events.GetAnimalData(animal.Id) }), null, null);

			var next = Events.GetNextInspectionNumber(DateTime.Today, scheme.NumberType, scheme.NumberPrefix, Shelter.CompanyId);
			Assert.Equal(new Number(first.ToShortString(), scheme.NumberPrefix).Next(), next);
			Assert.False(Events.Exist(next, Shelter.CompanyId));
		}
	}
}
