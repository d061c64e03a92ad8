using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Updates;
using NHibernate.Criterion;

namespace Ellenia.Core.Services
{
	/// <summary>
	/// The database's life around DatabaseManager, with the update scripts that the module gives.
	/// </summary>
	public abstract class CoreMaintenanceService : BaseManager, IMaintenanceService
	{
		/// <summary>Id of the setting that turns on a backup at every start.</summary>
		private const int AutoBackupsSetting = 201;

		public abstract IDatabaseUpdatesProvider GetDatabaseUpdatesProvider();

		/// <summary>
		/// All permission ids, which the administrator holds.
		/// </summary>
		public abstract string JoinPermissions();

		private DatabaseManager CreateDatabaseManager()
		{
			return new DatabaseManager(GetConnectionString(), GetDatabaseUpdatesProvider(), Logger);
		}

		/// <summary>
		/// Brings the database up to the program's version; true when it held the program's
		/// tables before.
		/// </summary>
		public bool Start(Version version)
		{
			var existed = TryRun(() =>
			{
				using (var session = SessionFactory.OpenSession())
				{
					return session.CreateCriteria<Company>().SetProjection(Projections.RowCount()).UniqueResult<int>() >= 0;
				}
			});
			CreateDatabaseManager().Update(version.ToString(), false);
			return existed;
		}

		public DateTime CheckDatabase(Version version, bool isDemo)
		{
			return CreateDatabaseManager().Update(version.ToString(), isDemo);
		}

		/// <summary>
		/// Backs the database up when forced or when backups at start are on, into backupsPath,
		/// or defaultBackupsPath where that folder is missing.
		/// </summary>
		public void BackupData(bool force, string backupsPath, string defaultBackupsPath)
		{
			HandleException(() =>
			{
				if (!force)
				{
					using (var session = SessionFactory.OpenSession())
					{
						var setting = session.CreateCriteria<Setting>()
							.Add(Restrictions.Eq("Id", AutoBackupsSetting))
							.Add(Restrictions.Eq("IdCompany", 0))
							.UniqueResult<Setting>();
						if (setting == null || !setting.BoolValue)
							return;
					}
				}

				CreateDatabaseManager().CreateBackup(!string.IsNullOrEmpty(backupsPath) && Directory.Exists(backupsPath) ? backupsPath : defaultBackupsPath);
			}, "Błąd podczas tworzenia kopii zapasowej bazy danych!");
		}

		public Update StartupCheckUpdates(Version version, License license)
		{
			return new UpdateServerClient().GetUpdate(license.ProgramName, version);
		}

		public byte[] GetUpdate(Update update)
		{
			return new UpdateServerClient().Download(update);
		}

		/// <summary>
		/// The company of the licence; a demo licence (id 0) starts with the main company.
		/// </summary>
		public Company GetCompany(int licenseId)
		{
			return HandleException(() =>
			{
				using (var session = SessionFactory.OpenSession())
				{
					var companies = Companies.All(session);
					return companies.FirstOrDefault(x => x.Id == licenseId) ?? companies.First();
				}
			}, "Błąd podczas odczytu danych firmy!");
		}

		/// <summary>
		/// Gives the administrator every permission of the program, new ones included.
		/// </summary>
		public virtual void StartingActions(int idCompany)
		{
			HandleException(() =>
			{
				using (var session = SessionFactory.OpenSession())
				using (var transaction = session.BeginTransaction())
				{
					var admin = FindAdmin(session);
					if (admin != null)
						admin.Permissions = JoinPermissions();
					transaction.Commit();
				}
			}, "Błąd podczas uruchamiania programu!");
		}

		/// <summary>
		/// Drops the connections and the session factory, so that the next start connects anew.
		/// </summary>
		public void RepairDatabaseConnection()
		{
			TryRun(() =>
			{
				DbSession.Reset();
				return true;
			});
		}

		/// <summary>
		/// The built-in administrator.
		/// </summary>
		public User GetAdmin()
		{
			return HandleException(() =>
			{
				using (var session = SessionFactory.OpenSession())
				{
					return FindAdmin(session);
				}
			}, "Błąd podczas odczytu danych administratora!");
		}

		/// <summary>
		/// The companies (points) the user may work in: all of them when his Points are empty,
		/// else those listed there as ";id;".
		/// </summary>
		public IList<Company> GetUserCompanies(int idUser)
		{
			return HandleException(() =>
			{
				using (var session = SessionFactory.OpenSession())
				{
					var user = session.Get<User>(idUser);
					if (user == null)
						return new List<Company>();

					return Companies.All(session).Where(x => Companies.InPoints(user.Points, x.Id)).ToList();
				}
			}, "Błąd podczas odczytu punktów użytkownika!");
		}

		/// <summary>
		/// The connections are dropped first, since the database is replaced under them.
		/// </summary>
		public void RestoreDatabase(string backupFile, string archiveFile)
		{
			HandleException(() =>
			{
				ReleaseConnections();
				CreateDatabaseManager().RestoreBackup(backupFile, archiveFile);
			}, "Błąd podczas odtwarzania bazy danych z kopii zapasowej!");
		}

		/// <summary>
		/// Nothing is dropped unless the backup was made.
		/// </summary>
		public void CreateDatabase(Version version, bool isDemo, string backupsPath)
		{
			HandleException(() =>
			{
				var manager = CreateDatabaseManager();
				manager.CreateBackup(backupsPath);
				ReleaseConnections();
				manager.DropDatabase(true, false);
				manager.Update(version.ToString(), isDemo);
			}, "Błąd podczas tworzenia nowej bazy danych!");
		}

		public void RebuildIndexes(int idCompany, string user)
		{
			HandleException(() =>
			{
				CreateDatabaseManager().RebuildIndexes();
				Log(idCompany, user, "Przebudowa indeksów bazy danych");
			}, "Błąd podczas przebudowy indeksów bazy danych!");
		}

		public void ArchiveData(int idCompany, string user)
		{
			HandleException(() =>
			{
				var manager = CreateDatabaseManager();
				manager.ValidateArchiveData();
				manager.ArchiveData();
				Log(idCompany, user, "Archiwizacja danych");
			}, "Błąd podczas archiwizacji danych!");
		}

		private void Log(int idCompany, string user, string description)
		{
			using (var session = SessionFactory.OpenSession())
			using (var transaction = session.BeginTransaction())
			{
				session.Save(new EventsLog(idCompany, user, description));
				transaction.Commit();
			}
		}

		/// <summary>
		/// Closes the sessions' factory and the pooled connections to the database.
		/// </summary>
		private static void ReleaseConnections()
		{
			DbSession.Reset();
			SqlConnection.ClearAllPools();
		}

		private static User FindAdmin(NHibernate.ISession session)
		{
			return session.CreateCriteria<User>()
				.Add(Restrictions.Eq("Internal", true))
				.Add(Restrictions.Eq("Symbol", "admin"))
				.UniqueResult<User>();
		}
	}
}
