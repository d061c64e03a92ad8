using System;

namespace Ellenia.Core.Services.Model
{
	/// <summary>
	/// The database's life: start, check, backups, and the company the program starts with.
	/// </summary>
	public interface IMaintenanceService
	{
		/// <summary>
		/// Connects to the database; true when it already existed.
		/// </summary>
		bool Start(Version version);

		/// <summary>
		/// Brings the database up to the version and returns the date it was created.
		/// </summary>
		DateTime CheckDatabase(Version version, bool isDemo);

		void BackupData(bool force, string backupsPath, string defaultBackupsPath);

		Update StartupCheckUpdates(Version version, License license);

		byte[] GetUpdate(Update update);

		Company GetCompany(int licenseId);

		void StartingActions(int idCompany);

		void RepairDatabaseConnection();

		User GetAdmin();
	}
}
