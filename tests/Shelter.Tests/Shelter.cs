/*
 * Static helpers let tests create shelter operations the way the program's dialogs do. Shared
 * EventsService and ConfigurationService instances are reused. CompanyId and AdminId query the
 * database on every read. Admit, Readmit and Release each take the default scheme, ask for the
 * next number, stamp the event with the company and admin, then save it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Config;
using Ellenia.Core.Services.Model.Customers;
using Ellenia.Shelter.Services;
using Ellenia.Shelter.Services.Model.Animals;
using Ellenia.Shelter.Services.Model.Config;
using Ellenia.Shelter.Services.Model.Events;

namespace Ellenia.Shelter.Tests
{
	/// <summary>
	/// Builds admissions, releases and other operations as the program's dialogs do.
	/// </summary>
	public static class Shelter
	{
		/// <summary>
		/// These are single service instances shared by every test that uses these helpers.
		/// </summary>
		public static readonly EventsService Events = new EventsService();
		public static readonly ConfigurationService Configuration = new ConfigurationService();

		/// <summary>
		/// Each read calls GetCompany again; nothing is cached.
		/// </summary>
		public static int CompanyId
		{
			get { return Configuration.GetCompany(false).Id; }
		}

		public static int AdminId
		{
			get { return new MaintenanceService().GetAdmin().Id; }
		}

		/// <summary>
		/// Sets the company and user, then returns the same item so it can be used inline in a
		/// call.
		/// </summary>
		public static T Stamp<T>(T item) where T : Event
		{
			item.IdCompany = CompanyId;
			item.IdUser = AdminId;
			return item;
		}

		/// <summary>
		/// Appends the first 8 of the GUID's 32 hex digits; the "N" format has no hyphens. For
		/// example, "Jan" becomes "Jan" followed by 8 hex characters.
		/// </summary>
		public static string Unique(string text)
		{
			return text + Guid.NewGuid().ToString("N").Substring(0, 8);
		}

		/// <summary>
		/// The next number comes back from the service, is shortened with ToShortString, and is
		/// wrapped together with the scheme's prefix.
		/// </summary>
		public static Number NextInputNumber(InputScheme scheme, DateTime date)
		{
			var number = Events.GetNextInputNumber(date, scheme.NumberType, scheme.NumberPrefix, CompanyId).ToShortString();
			return new Number(number, scheme.NumberPrefix);
		}

		/// <summary>
		/// First throws when the company has no default input scheme.
		/// </summary>
		public static InputScheme InputScheme
		{
			get { return Configuration.GetInputSchemes(CompanyId).First(x => x.IsDefault); }
		}

		public static OutputScheme OutputScheme
		{
			get { return Configuration.GetOutputSchemes(CompanyId).First(x => x.IsDefault); }
		}

		/// <summary>
		/// Admits a new animal; returns it as stored.
		/// </summary>
		public static Animal Admit(string name, DateTime date, Customer customer = null, string preferences = null, IList<Document> documents = null, AnimalPicture picture = null)
		{
			var scheme = InputScheme;
			var animal = new Animal { Name = name, ChipNo = Unique("616"), IdKind = 1, Sex = 1, Status = Animal.IN, Preferences = preferences };
			var input = Stamp(new Input { Date = date, Number = NextInputNumber(scheme, date), Schema = scheme, IdInputType = scheme.InputType.Id, Customer = customer, Animal = animal });
			// The animal is read back by animal.Id, which the save must have filled in for the new
			// animal.
			Events.SaveEvent(input, documents, null, picture);
			return Events.GetAnimalData(animal.Id);
		}

		/// <summary>
		/// Admits an animal that is already in the register.
		/// </summary>
		public static Input Readmit(Animal animal, DateTime date)
		{
			var scheme = InputScheme;
			// The caller's animal object is changed to IN before the input is saved.
			animal.Status = Animal.IN;
			var input = Stamp(new Input { Date = date, Number = NextInputNumber(scheme, date), Schema = scheme, IdInputType = scheme.InputType.Id, Animal = animal });
			Events.SaveEvent(input, null, null);
			return input;
		}

		public static Output Release(Animal animal, DateTime date, Customer customer = null)
		{
			var scheme = OutputScheme;
			animal.Status = Animal.OUT;
			var number = Events.GetNextOutputNumber(date, scheme.NumberType, scheme.NumberPrefix, CompanyId).ToShortString();
			// The inspection date is 30 days after the release date.
			var output = Stamp(new Output { Date = date, Number = new Number(number, scheme.NumberPrefix), Schema = scheme, IdOutputType = scheme.OutputType.Id, Customer = customer, InspectionType = 2, InspectionDate = date.AddDays(30), Animal = animal });
			Events.SaveEvent(output, null, null);
			return output;
		}
	}
}
