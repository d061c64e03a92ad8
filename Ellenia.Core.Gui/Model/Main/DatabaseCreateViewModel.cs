/*
 * The user picks a folder for the backup of the current data and must tick a confirmation. After
 * one more question, OnSaving asks the maintenance service to create the database, passing the
 * program version, whether the licence is a demo, and the folder. On success _restart is set, and
 * OnClosed then shows a message and restarts the program once the dialog is closed.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Input;
using Ellenia.Core.Gui.Helpers;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Gui.View.Main;
using Ellenia.Core.Services.Model;
using FolderBrowserDialog = System.Windows.Forms.FolderBrowserDialog;

namespace Ellenia.Core.Gui.Model.Main
{
	/// <summary>
	/// Creates a new, empty database in place of the current one, which is backed up first; the
	/// program then starts anew with its configurator.
	/// </summary>
	public class DatabaseCreateViewModel : DialogModel
	{
		private string _folder;
		private bool _confirmed;
		/// <summary>
		/// This flag is set only after the service call succeeds and is read by OnClosed.
		/// </summary>
		private bool _restart;

		public DatabaseCreateViewModel() : base(new DatabaseCreateView())
		{
			BrowseCommand = new DelegateCommand(OnBrowse);
			SaveText = "Utwórz bazę";
		}

		public ICommand BrowseCommand { get; private set; }

		/// <summary>
		/// Folder of the backup of the current database.
		/// </summary>
		public string Folder
		{
			get { return _folder; }
			set { SetProperty(ref _folder, value, () => Folder); }
		}

		public bool Confirmed
		{
			get { return _confirmed; }
			set { SetProperty(ref _confirmed, value, () => Confirmed); }
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();
			Folder = Folders.BackupsPath;
			// The confirmation is cleared on each initialization, so the removal must be confirmed
			// anew every time.
			Confirmed = false;
		}

		private void OnBrowse()
		{
			using (var dialog = new FolderBrowserDialog { SelectedPath = Folder, Description = "Folder kopii zapasowych" })
			{
				if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					Folder = dialog.SelectedPath;
			}
		}

		protected override bool OnValidate(int page)
		{
			Validate(() => Folder, x => string.IsNullOrWhiteSpace(x) || !Directory.Exists(x), "Wybierz istniejący folder kopii zapasowych.");
			// The tick box must be set, in addition to the question asked in OnSaving.
			Validate(() => Confirmed, x => !x, "Potwierdź usunięcie obecnych danych.");
			return base.OnValidate(page);
		}

		protected override bool OnSaving()
		{
			if (!MessageBox.ShowQuestion("Wszystkie obecne dane zostaną usunięte, a program zacznie pracę na pustej bazie danych.\nCzy na pewno chcesz utworzyć nową bazę danych?", View))
				return false;

			try
			{
				// The version comes from the entry assembly, or from this one when there is no
				// entry assembly.
				var version = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version;
				using (new OverrideCursor(Cursors.Wait))
					ServiceLocator.GetService<IMaintenanceService>().CreateDatabase(version, License.Current?.IsDemo ?? true, Folder);
			}
			catch (Exception ex)
			{
				MessageBox.ShowError("Nie można utworzyć nowej bazy danych", ex, View);
				// On failure _restart stays false, so closing the dialog does not restart the
				// program.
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

			MessageBox.ShowMessage("Nowa baza danych została utworzona. Program zostanie uruchomiony ponownie.");
			ProgramRestart.Restart();
		}
	}
}
