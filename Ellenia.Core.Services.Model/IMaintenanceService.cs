using System;
using System.Collections.Generic;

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

		/// <summary>
		/// The companies (points) the user may work in.
		/// </summary>
		IList<Company> GetUserCompanies(int idUser);

		/// <summary>
		/// Replaces the database, and the archive when archiveFile is given, with their backups.
		/// </summary>
		void RestoreDatabase(string backupFile, string archiveFile);

		/// <summary>
		/// Backs the database up into backupsPath, then creates it anew, empty, at the version.
		/// </summary>
		void CreateDatabase(Version version, bool isDemo, string backupsPath);

		void RebuildIndexes(int idCompany, string user);

		/// <summary>
		/// Moves the documents and pictures of released animals into the archive database.
		/// </summary>
		void ArchiveData(int idCompany, string user);
	}
}
