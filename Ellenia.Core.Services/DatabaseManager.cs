/*
 * Creates, updates, backs up, restores, drops and archives a SQL Server database and its companion
 * archive database by sending SQL through LINQ to SQL DataContext objects. Update creates the
 * database when it is missing and then runs scripts from an IDatabaseUpdatesProvider, each in its
 * own transaction, recording each applied script in the Updates table. Server-level work connects
 * to master by rewriting the catalog in the connection string, while work inside the database uses
 * the original string. Files for new or restored databases go into master's data directory, under
 * names that no existing file has.
 */
using System;
using System.Data.Linq;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Transactions;
using log4net;

namespace Ellenia.Core.Services
{
	/// <summary>
	/// One script from the update provider; when IsFixed is true the script is executed but no
	/// Updates row is written for it.
	/// </summary>
	public class UpdateInfo
	{
		public string Name { get; set; }
		public string Script { get; set; }
		public bool IsFixed { get; set; }
	}

	public class DatabaseManager
	{
		private readonly IDatabaseUpdatesProvider _updateProvider;
		private readonly ILog _logger;

		private readonly string _connectionString;
		private readonly string _databaseName;
		private readonly string _archiveName;

		public DatabaseManager(string connectionString, IDatabaseUpdatesProvider updateProvider, ILog logger)
		{
			_updateProvider = updateProvider;
			_connectionString = connectionString;
			// Only the catalog is read from the connection string, and the archive name appends
			// "Archive" to it, e.g. "Sales" gives "SalesArchive".
			_databaseName = new SqlConnection(_connectionString).Database;
			_archiveName = _databaseName + "Archive";
			_logger = logger;
		}

		/// <summary>
		/// Returns the date of the earliest recorded update, or the current time when there is
		/// none, such as for a database created here.
		/// </summary>
		public DateTime Update(string appVersion, bool isDemo)
		{
			var databaseExists = false;
			using (var ctx = new DataContext(_connectionString))
			{
				databaseExists = ctx.DatabaseExists();
				if (!databaseExists)
					CreateDatabase();
			}

			// A database created just now has no Updates table, so ApplyUpdates is told not to
			// query it.
			return ApplyUpdates(appVersion, !databaseExists, isDemo);
		}

		/// <summary>
		/// Points the same connection string at master, whether it names the database by Initial Catalog
		/// or by Database.
		/// </summary>
		private string MasterConnectionString { get { return Regex.Replace(_connectionString, @"(Initial Catalog|Database)=[^;]*", "$1=master", RegexOptions.IgnoreCase); } }

		private void CreateDatabase()
		{
			_logger.Info("Creating database");

			using (DataContext ctx = new DataContext(MasterConnectionString))
			{
				// An unreachable server makes DatabaseExists on master false, and creation stops
				// with an exception.
				if (!ctx.DatabaseExists())
					throw new Exception("Błąd połączenia do bazy danych");

				var dataFileInfo = GetDatabaseFileInfo(ctx, _databaseName);

				ctx.CommandTimeout = 60;
				ctx.ExecuteCommand(string.Format(
						@"CREATE DATABASE [{0}] ON ( NAME = N'{0}', FILENAME = N'{1}') LOG ON (NAME = N'{0}_log', FILENAME = N'{2}');
                        ALTER DATABASE [{0}] SET AUTO_CLOSE OFF WITH NO_WAIT;",
						_databaseName, dataFileInfo.DataFile, dataFileInfo.LogFile));
			}
		}

		private DateTime ApplyUpdates(string appVersion, bool newCreatedDatabase, bool isDemo)
		{
			_logger.Info("Apply updates");

			using (var ctx = new DataContext(_connectionString))
			{
				DateTime? initialDate = null;
				WaitForDatabase(ctx);
				var updatedList = new string[] { };
				// If either query fails, updatedList stays empty and initialDate stays null, so
				// the license check below passes.
				if (!newCreatedDatabase)
				{
					try
					{
						updatedList = ctx.ExecuteQuery<string>("SELECT IdUpdate FROM Updates").ToArray();
						initialDate = ctx.ExecuteQuery<DateTime?>("SELECT Min(Date) FROM Updates").FirstOrDefault();
					}
					catch { }

					_logger.Info(string.Format("Verify license (version: {0}, demo: {1}, dateOfCreation: {2})", appVersion, isDemo, initialDate));

					// Demo mode refuses a database whose earliest update is more than three months
					// before today; e.g. an earliest update four months ago throws.
					if (isDemo && initialDate.HasValue && initialDate < DateTime.Today.AddMonths(-3))
						throw new Exception("Błąd aktualizacji baz danych! Przed odtworzeniem bazy danych wczytaj klucz licencyjny programu!");
				}

				// Once the "VIEWS_" + appVersion name is recorded in Updates, null is passed to
				// the provider in its place.
				var viewsVersion = "VIEWS_" + appVersion;
				foreach (var update in _updateProvider.GetUpdates(updatedList, updatedList.Any(x => x == viewsVersion) ? null : viewsVersion))
				{
					try
					{
						// A script's commands and its Updates row commit together; a failure rolls
						// back only that script and stops the loop, while earlier scripts stay
						// committed.
						using(var transaction = new TransactionScope())
						{
							foreach (var cmd in SplitCommands(update.Script))
								ctx.ExecuteCommand(cmd);

							if(!update.IsFixed)
								ctx.ExecuteCommand("INSERT INTO Updates ([IDUpdate], [Date], [AppVersion], [Command]) VALUES ({0}, {1}, {2}, {3})", update.Name, DateTime.Now, appVersion, update.Script);

							transaction.Complete();
						}
					}
					catch (Exception e)
					{
						throw new Exception(string.Format("Błąd aktualizacji baz danych ({0})", update.Name), e);
					}
				}

				return initialDate ?? DateTime.Now;
			}
		}

		private void WaitForDatabase(DataContext ctx)
		{
			int retryIndex = 0;
			// Polls at most 20 times, one second apart, and continues even if the database never
			// appears.
			while(!ctx.DatabaseExists() && retryIndex++ < 20)
			{
				Thread.Sleep(1000);
			}
		}

		/// <summary>
		/// E.g. "A\nGO\nB\nGO" gives ["A", "B"]; pieces that are empty after trimming are dropped.
		/// </summary>
		private string[] SplitCommands(string command)
		{
			// Splits on lines holding only GO, the batch separator.
			var regex = new Regex(@"^[ \t]*GO[ \t]*\r?$", RegexOptions.IgnoreCase | RegexOptions.Multiline);
			var cmds = regex.Split(command);
			return cmds.Select(x => x.Trim()).Where(x => !string.IsNullOrEmpty(x)).ToArray();
		}

		private static string EscapeLiteral(string value)
		{
			// Doubles single quotes so the value fits inside an N'...' literal, e.g. a'b becomes
			// a''b.
			return value == null ? null : value.Replace("'", "''");
		}

		public string CreateBackup(string backupPath)
		{
			// The name has one-second resolution, so two backups within the same second get the
			// same name.
			var backupFile = string.Format("{0}.bak", DateTime.Now.ToString("yyyyMMdd_HHmmss"));

			return Backup(_databaseName, backupPath, backupFile);
		}

		public string CreateArchiveBackup(string backupPath)
		{
			var backupFile = string.Format("{0}.arc", DateTime.Now.ToString("yyyyMMdd_HHmmss"));
			
			return Backup(_archiveName, backupPath, backupFile);
		}

		/// <summary>
		/// The path is resolved by the SQL Server process, and only the file name is returned, not
		/// the full path.
		/// </summary>
		private string Backup(string databaseName, string backupPath, string backupFile)
		{
			using (var ctx = new DataContext(MasterConnectionString))
			{
				var cmdBackup = string.Format("BACKUP DATABASE [{0}] TO DISK = N'{1}'", databaseName, EscapeLiteral(Path.Combine(backupPath, backupFile)));

				ctx.CommandTimeout = 600;
				ctx.ExecuteCommand(cmdBackup);
				return backupFile;
			}
		}

		public void RestoreBackup(string backupFile, string archiveFile = null)
		{
			// Each database is restored only when its file is given, so either one can be restored
			// alone.
			if (!string.IsNullOrEmpty(backupFile)) Restore(backupFile, _databaseName);
			if (!string.IsNullOrEmpty(archiveFile)) Restore(archiveFile, _archiveName);
		}

		private void Restore(string file, string name)
		{
			using (var ctx = new DataContext(MasterConnectionString))
			{
				// Returns without error when master cannot be reached.
				if (!ctx.DatabaseExists())
					return;

				ctx.CommandTimeout = 120;
				// The restored files are moved to names that no existing file in the data
				// directory has.
				var dataFileInfo = GetDatabaseFileInfo(ctx, name);
				// MOVE clauses need the logical file names stored in the backup, which
				// FILELISTONLY reports.
				var backupFileInfo = GetBackupFileInfo(ctx, file);

				var cmd = "RESTORE DATABASE [" + name + "] FROM DISK = N'" + EscapeLiteral(file)
						 + "' WITH  FILE = 1, MOVE N'" + EscapeLiteral(backupFileInfo.LogicalName) + "' TO N'" + EscapeLiteral(dataFileInfo.DataFile)
						 + "', MOVE N'" + EscapeLiteral(backupFileInfo.LogicalLogName) + "' TO N'" + EscapeLiteral(dataFileInfo.LogFile) + "', NOUNLOAD,  REPLACE";

				// The longer timeout is set only after the file-list queries, for the restore
				// itself.
				ctx.CommandTimeout = 1200;
				ctx.ExecuteCommand(cmd);
			}
		}

		private DataFileInfo GetDatabaseFileInfo(DataContext ctx, string name)
		{
			// Takes the directory of master's primary data file by cutting the path at
			// "master.mdf".
			var dataDir = ctx.ExecuteQuery<string>(@"SELECT SUBSTRING(physical_name, 1, CHARINDEX(N'master.mdf', LOWER(physical_name)) - 1) FROM master.sys.master_files WHERE database_id = 1 AND file_id = 1").FirstOrDefault();

			var i = 1;
			var dataFile = Path.Combine(dataDir, name + ".mdf");
			while (File.Exists(dataFile)) dataFile = Path.Combine(dataDir, string.Format("{0}{1}.mdf", name, i++));

			i = 1;
			var logFile = Path.Combine(dataDir, name + "_log.ldf");
			while (File.Exists(logFile)) logFile = Path.Combine(dataDir, string.Format("{0}{1}_log.ldf", name, i++));
			
			return new DataFileInfo
			       	{
			       		DataFile = dataFile,
			       		LogFile = logFile
			       	};
		}

		private BackupFileInfo GetBackupFileInfo(DataContext ctx, string backupPath)
		{
			var file = ctx.ExecuteQuery<BackupFileList>(@"RESTORE FILELISTONLY FROM DISK = N'" + EscapeLiteral(backupPath) + "'").ToList();

			return new BackupFileInfo()
			       	{
			       		LogicalName = file.FirstOrDefault(x => x.Type == "D")?.LogicalName,
			       		LogicalLogName = file.FirstOrDefault(x => x.Type == "L")?.LogicalName,
			       	};
		}

		public void DropDatabase(bool main, bool archive)
		{
			using (var ctx = new DataContext(MasterConnectionString))
			{
				if (!ctx.DatabaseExists())
					return;

				ctx.CommandTimeout = 300;
				// main and archive become 1=1 or 1=0, so each block runs only when asked for and
				// when that database exists; ROLLBACK IMMEDIATE disconnects other sessions so DROP
				// can proceed.
				ctx.ExecuteCommand(
					string.Format(@"IF DB_ID(N'{0}') IS NOT NULL AND {2}
                BEGIN
                    EXEC msdb.dbo.sp_delete_database_backuphistory @database_name = N'{0}'; 
                    ALTER DATABASE [{0}] SET SINGLE_USER WITH ROLLBACK IMMEDIATE;
                    ALTER DATABASE [{0}] SET SINGLE_USER;
                    DROP DATABASE [{0}];
                END
                IF DB_ID(N'{1}') IS NOT NULL AND {3}
                BEGIN
                    EXEC msdb.dbo.sp_delete_database_backuphistory @database_name = N'{1}'; 
                    ALTER DATABASE [{1}] SET SINGLE_USER WITH ROLLBACK IMMEDIATE;
                    ALTER DATABASE [{1}] SET SINGLE_USER;
                    DROP DATABASE [{1}];
                END", _databaseName, _archiveName, main ? "1=1" : "1=0", archive ? "1=1" : "1=0"));
			}
		}

		public void RebuildIndexes()
		{
			using (var ctx = new DataContext(_connectionString))
			{
				ctx.CommandTimeout = 600;
				ctx.ExecuteCommand("exec dbo.RebuildIndexes");
			}
		}

		public void ValidateArchiveData()
		{
			using (var ctx = new DataContext(_connectionString))
			{
				// Adds a Type column with default 'docx' to the archive's Documents table if the
				// archive exists and the column is missing.
				ctx.ExecuteCommand(string.Format(@"IF DB_ID(N'{0}') IS NOT NULL
                    BEGIN
                        IF NOT EXISTS(SELECT 1 FROM {0}.sys.columns WHERE Name = N'Type' AND Object_ID = Object_ID(N'{0}.dbo.Documents'))
                        BEGIN
                            DECLARE @query NVARCHAR(2000) = N'ALTER TABLE {0}.dbo.Documents ADD [Type] nvarchar(10) NOT NULL CONSTRAINT DF_Documents_Type DEFAULT N''docx'''
                            EXECUTE sp_executesql  @query
                        END
                    END", _archiveName));
			}
		}

		public void ArchiveData()
		{
			using (var ctx = new DataContext(MasterConnectionString))
			{
				if (!ctx.DatabaseExists())
					return;
					
				// File names are computed even when the archive already exists and the CREATE
				// below is skipped.
				var dataFileInfo = GetDatabaseFileInfo(ctx, _archiveName);

				ctx.CommandTimeout = 60;
				ctx.ExecuteCommand(string.Format(@"IF DB_ID(N'{0}') IS NULL
                BEGIN
                    CREATE DATABASE [{0}] ON ( NAME = N'{0}', FILENAME = N'{1}') LOG ON (NAME = N'{0}_log', FILENAME = N'{2}'); 
                    ALTER DATABASE [{0}] SET AUTO_CLOSE OFF WITH NO_WAIT;
                END", _archiveName, dataFileInfo.DataFile, dataFileInfo.LogFile));

				// Creates only the tables that are missing.
				ctx.ExecuteCommand(string.Format(@"
                    IF OBJECT_ID('{0}.dbo.Documents', 'U') IS NULL
                        CREATE TABLE {0}.dbo.Documents (IDDocument int NOT NULL, Type nvarchar(10) NOT NULL, Title nvarchar(120) NOT NULL, Data varbinary(max) NULL, CONSTRAINT PK_Documents PRIMARY KEY CLUSTERED (IDDocument ASC) ON [PRIMARY]) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY];
                    IF OBJECT_ID('{0}.dbo.Pictures', 'U') IS NULL
                        CREATE TABLE {0}.dbo.Pictures (IDPicture int NOT NULL, Body varbinary(max) NOT NULL, CONSTRAINT PK_Pictures PRIMARY KEY CLUSTERED (IDPicture ASC) ON [PRIMARY]) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY];", _archiveName));

			}

			// dbo.ArchiveData runs in the main database, after the archive database and its tables
			// have been made sure of, with a 40-minute timeout.
			using (var ctx = new DataContext(_connectionString))
			{
				ctx.CommandTimeout = 2400;
				ctx.ExecuteCommand("exec dbo.ArchiveData");
			}
		}

		/// <summary>
		/// Target data and log paths chosen by GetDatabaseFileInfo.
		/// </summary>
		private class DataFileInfo
		{
			public string DataFile { get; set; }
			public string LogFile { get; set; }
		}

		private class BackupFileInfo
		{
			public string LogicalName { get; set; }
			public string LogicalLogName { get; set; }
		}

		/// <summary>
		/// Filled by ExecuteQuery from the FILELISTONLY columns with matching names; the other
		/// columns are ignored.
		/// </summary>
		private class BackupFileList
		{
			public string LogicalName { get; set; }
			public string Type { get; set; }
		}
	}
}
