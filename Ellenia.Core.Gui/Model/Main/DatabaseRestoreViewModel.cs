/*
 * Lets the user pick a database backup and an optional archive backup, checks them, restores them
 * through the maintenance service and then restarts the program. Each browse command opens a file
 * dialog in the backups folder and writes the chosen path into BackupFile or ArchiveFile.
 * OnValidate checks those paths, OnSaving asks for confirmation and runs the restore, and the
 * _restart flag carries its success to OnClosed.
 */
using System;
using System.IO;
using System.Windows.Input;
using Ellenia.Core.Gui.Helpers;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Gui.View.Main;
using Ellenia.Core.Services.Model;
using Microsoft.Win32;

namespace Ellenia.Core.Gui.Model.Main
{
	/// <summary>
	/// Replaces the database, and optionally the archive, with backups; the program then starts
	/// anew on the restored data.
	/// </summary>
	public class DatabaseRestoreViewModel : DialogModel
	{
		private string _backupFile;
		/// <summary>
		/// Set only once RestoreDatabase returns without throwing, so a cancelled or failed restore
		/// never restarts the program when the dialog closes.
		/// </summary>
		private bool _restart;
		private string _archiveFile;

		public DatabaseRestoreViewModel() : base(new DatabaseRestoreView())
		{
			Confirmation = true;
			BrowseBackupCommand = new DelegateCommand(() => BackupFile = Browse("Kopia bazy danych (*.bak)|*.bak", BackupFile));
			BrowseArchiveCommand = new DelegateCommand(() => ArchiveFile = Browse("Kopia archiwum (*.arc)|*.arc", ArchiveFile));
			SaveText = "Odtwórz";
		}

		/// <summary>
		/// The user is asked to confirm before the data is replaced.
		/// </summary>
		public bool Confirmation { get; set; }

		public ICommand BrowseBackupCommand { get; private set; }

		public ICommand BrowseArchiveCommand { get; private set; }

		public string BackupFile
		{
			get { return _backupFile; }
			set { SetProperty(ref _backupFile, value, () => BackupFile); }
		}

		/// <summary>
		/// The archive's backup, if it is restored too.
		/// </summary>
		public string ArchiveFile
		{
			get { return _archiveFile; }
			set { SetProperty(ref _archiveFile, value, () => ArchiveFile); }
		}

		private string Browse(string filter, string current)
		{
			var dialog = new OpenFileDialog { Filter = filter, InitialDirectory = Folders.BackupsPath };
			// ShowDialog returns a nullable bool, and anything but true (cancelled or closed)
			// returns the current path, leaving the property unchanged.
			return dialog.ShowDialog(View) == true ? dialog.FileName : current;
		}

		protected override bool OnValidate(int page)
		{
			// A blank path fails here just as a missing file does, whereas the archive rule below
			// lets a blank path pass because the archive is optional.
			Validate(() => BackupFile, x => string.IsNullOrWhiteSpace(x) || !File.Exists(x), "Wybierz plik kopii zapasowej bazy danych.");
			Validate(() => ArchiveFile, x => !string.IsNullOrWhiteSpace(x) && !File.Exists(x), "Plik kopii archiwum nie istnieje.");
			return base.OnValidate(page);
		}

		protected override bool OnSaving()
		{
			if (Confirmation && !MessageBox.ShowQuestion("Odtworzenie zastąpi wszystkie obecne dane danymi z kopii zapasowej.\nCzy na pewno chcesz odtworzyć bazę danych?", View))
				return false;

			try
			{
				// A blank archive path is passed as null; any exception is shown to the user and
				// ends the save with false.
				using (new OverrideCursor(Cursors.Wait))
					ServiceLocator.GetService<IMaintenanceService>().RestoreDatabase(BackupFile, string.IsNullOrWhiteSpace(ArchiveFile) ? null : ArchiveFile);
			}
			catch (Exception ex)
			{
				MessageBox.ShowError("Nie można odtworzyć bazy danych", ex, View);
				return false;
			}

			_restart = true;
			return base.OnSaving();
		}

		/// <summary>
		/// The program starts anew once the dialog is closed.
		/// </summary>
		protected override void OnClosed()
		{
			base.OnClosed();
			if (!_restart)
				return;

			MessageBox.ShowMessage("Baza danych została odtworzona. Program zostanie uruchomiony ponownie.");
			ProgramRestart.Restart();
		}
	}
}
