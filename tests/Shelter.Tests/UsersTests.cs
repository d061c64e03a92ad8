/*
 * Exercises users and the company through ConfigurationService against the database. A user is
 * saved, listed, blocked and deleted. Stored passwords change only when the update asks for it.
 * Naming the company and its city ends the need for configuration.
 */
using System.Linq;
using Ellenia.Core.Services.Model;
using Ellenia.Shelter.Services;
using Xunit;

namespace Ellenia.Shelter.Tests
{
	[Collection("Database")]
	public class UsersTests
	{
		private readonly ConfigurationService _service = new ConfigurationService();

		[Fact]
		public void VolunteerIsSavedBlockedAndDeleted()
		{
			var volunteer = new User { Symbol = "Ola", Name = "Ola", IsActive = true, Permissions = "", Type = 1, Password = "x" };
			// UpdateUser returns the new id, which the checks below compare against.
			volunteer.Id = _service.UpdateUser(volunteer, false, 1, "admin");

			var stored = _service.GetUser("Ola");
			Assert.Equal(volunteer.Id, stored.Id);
			// GetUser does not return the stored password.
			Assert.Null(stored.Password);
			Assert.Contains(_service.GetUsers(1), x => x.Id == volunteer.Id);
			// The argument of GetUsers selects which users are listed: this user appears for 1 and
			// not for 0.
			Assert.DoesNotContain(_service.GetUsers(0), x => x.Id == volunteer.Id);

			_service.BlockUser(volunteer.Id, true, 1, "admin");
			Assert.True(_service.GetUser("Ola").IsBlocked);

			_service.DeleteUser(volunteer.Id, 1, "admin");
			Assert.Null(_service.GetUser("Ola"));
		}

		[Fact]
		public void PasswordChangesOnlyWhenAskedFor()
		{
			var maintenance = new MaintenanceService();
			var admin = maintenance.GetAdmin();
			admin.Password = "tajne";
			// Passing true writes the password.
			_service.UpdateUser(admin, true, 0, null);

			admin.Name = "Kierownik";
			admin.Password = null;
			// Passing false with a null password keeps the stored one; GetAdmin returns it, as
			// checked below.
			_service.UpdateUser(admin, false, 0, null);

			admin = maintenance.GetAdmin();
			Assert.Equal("Kierownik", admin.Name);
			Assert.Equal("tajne", admin.Password);
		}

		[Fact]
		public void ConfiguredCompanyWithItsUsers()
		{
			var company = _service.GetCompany(false);
			company.Name = "Schronisko w Zielonce";
			company.Address.City = "Zielonka";
			_service.UpdateCompany(company, 0, null);

			Assert.False(_service.ConfigurationRequired());
			// The overload with true also loads the company's users, including the internal admin
			// account.
			company = _service.GetCompany(company.Id, true);
			Assert.Equal("Zielonka", company.Address.City);
			Assert.Contains(company.Users, x => x.Symbol == "admin" && x.Internal);
		}
	}
}
