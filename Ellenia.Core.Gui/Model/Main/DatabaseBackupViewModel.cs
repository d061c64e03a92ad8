/*
 * Offers the default backups folder at start and lets the user browse for another. The folder must
 * exist, and OnSaving backs the database up there, reporting the folder on success.
 */
using System;
using System.IO;
using System.Windows.Input;
using Ellenia.Core.Gui.Helpers;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Gui.View.Main;
using Ellenia.Core.Services.Model;
using FolderBrowserDialog = System.Windows.Forms.FolderBrowserDialog;

namespace Ellenia.Core.Gui.Model.Main
{
	/// <summary>
	/// Backs the database up into a chosen folder.
	/// </summary>
	public class DatabaseBackupViewModel : DialogModel
	{
		private string _folder;

		public DatabaseBackupViewModel() : base(new DatabaseBackupView())
		{
			BrowseCommand = new DelegateCommand(OnBrowse);
			SaveText = "Wykonaj kopię";
		}

		public ICommand BrowseCommand { get; private set; }

		public string Folder
		{
			get { return _folder; }
			set { SetProperty(ref _folder, value, () => Folder); }
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();
			// The folder is reset on each initialization, so a folder chosen earlier is not kept.
			Folder = Folders.BackupsPath;
		}

		private void OnBrowse()
		{
			// The browser opens at the current folder, and cancelling leaves Folder unchanged.
			using (var dialog = new FolderBrowserDialog { SelectedPath = Folder, Description = "Folder kopii zapasowych" })
			{
				if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					Folder = dialog.SelectedPath;
			}
		}

		protected override bool OnValidate(int page)
		{
			// A blank path, or one that does not exist on disk, is rejected.
			Validate(() => Folder, x => string.IsNullOrWhiteSpace(x) || !Directory.Exists(x), "Wybierz istniejący folder kopii zapasowych.");
			return base.OnValidate(page);
		}

		protected override bool OnSaving()
		{
			try
			{
				using (new OverrideCursor(Cursors.Wait))
					ServiceLocator.GetService<IMaintenanceService>().BackupData(true, Folder, Folders.DefaultBackupsPath);

				MessageBox.ShowMessage("Kopia zapasowa bazy danych została zapisana w folderze: " + Folder);
				return base.OnSaving();
			}
			catch (Exception ex)
			{
				MessageBox.ShowError("Nie można wykonać kopii zapasowej bazy danych", ex, View);
				return false;
			}
		}
	}
}
