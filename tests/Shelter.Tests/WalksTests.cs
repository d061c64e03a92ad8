/*
 * Tests a walk generator run for one Sunday against the database. Helpers add two active walkers
 * and admit animals ten days earlier, optionally setting the admission's quarantine date. The
 * tests expect one walk per eligible animal, no walk during quarantine, no duplicates on a second
 * run, and none for an animal walked twice that week.
 */
using System;
using System.Linq;
using Ellenia.Core.Services.Model;
using Ellenia.Shelter.Services.Model.Animals;
using Ellenia.Shelter.Services.Model.Events;
using log4net;
using Xunit;

namespace Ellenia.Shelter.Tests
{
	[Collection("Database")]
	public class WalksTests
	{
		// A Sunday: the last day of its week, when every animal still short of walks gets one.
		private static readonly DateTime Sunday = new DateTime(2021, 3, 7);

		/// <summary>
		/// An employee and a volunteer, active, to walk the animals.
		/// </summary>
		private static void AddWalkers()
		{
			// The two users differ only in Type, 0 and 1, and both are active so the generator can
			// assign them.
			Shelter.Configuration.UpdateUser(new User { Symbol = Shelter.Unique("Jan"), IsActive = true, Type = 0, Permissions = "" }, false, 0, "admin");
			Shelter.Configuration.UpdateUser(new User { Symbol = Shelter.Unique("Ola"), IsActive = true, Type = 1, Permissions = "" }, false, 0, "admin");
		}

		private static Animal AdmitForWalks(string name, DateTime? quarantine = null)
		{
			// Admitted ten days before Sunday, the animal is in the shelter for the whole week.
			var animal = Shelter.Admit(Shelter.Unique(name), Sunday.AddDays(-10));
			var input = animal.Events.OfType<Input>().Single();
			// The quarantine date is set on the stored input and saved with UpdateEvent.
			input.Quarantine = quarantine;
			Shelter.Events.UpdateEvent(input);
			return animal;
		}

		private static Walk[] WalksOf(Animal animal, DateTime date)
		{
			// The animal is reloaded and its walks are filtered to the exact date.
			return Shelter.Events.GetAnimalData(animal.Id).Events.OfType<Walk>().Where(x => x.Date == date).ToArray();
		}

		[Fact]
		public void EveryAnimalOutOfQuarantineGetsOneWalkADay()
		{
			AddWalkers();
			var first = AdmitForWalks("Spacer");
			var second = AdmitForWalks("Spacer");
			// Quarantine lasting until Sunday itself keeps the animal from being walked that day.
			var quarantined = AdmitForWalks("Kwarantanna", Sunday);

			var generated = new global::Shelter.Walks.Generator().Start(LogManager.GetLogger("Walks"), Sunday);
			// The count is a lower bound because animals left from other tests may also get walks.
			Assert.True(generated >= 2);
			Assert.Single(WalksOf(first, Sunday));
			Assert.Single(WalksOf(second, Sunday));
			Assert.Empty(WalksOf(quarantined, Sunday));

			// A second run for the same day must add no walks.
			new global::Shelter.Walks.Generator().Start(LogManager.GetLogger("Walks"), Sunday);
			Assert.Single(WalksOf(first, Sunday));
			Assert.Single(WalksOf(second, Sunday));
		}

		[Fact]
		public void AnimalWalkedTwiceThisWeekGetsNoMore()
		{
			AddWalkers();
			var animal = AdmitForWalks("Wybiegany");
			// The Monday and Tuesday of the same week give the animal two walks before Sunday.
			foreach (var day in new[] { Sunday.AddDays(-6), Sunday.AddDays(-5) })
				Shelter.Events.SaveEvent(Shelter.Stamp(new Walk { Date = day, Type = 1, IdUser1 = Shelter.AdminId, Animal = Shelter.Events.GetAnimalData(animal.Id) }), null, null);

			new global::Shelter.Walks.Generator().Start(LogManager.GetLogger("Walks"), Sunday);
			Assert.Empty(WalksOf(animal, Sunday));
		}
	}
}
