/*
 * Shows the program's version and licence state and asks the maintenance service whether a newer
 * version exists. The check runs from its command or, when Show gets a verifier, before the dialog
 * opens. A found update is kept in _update, and SetUpdate enables the install command for it.
 * Installing downloads the installer to the temp folder, starts it and shuts the application down.
 * Results of the check go to UpdateInfo rather than to message boxes, except for unexpected
 * errors.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using Ellenia.Core.Gui.Helpers;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Gui.View.Main;
using Ellenia.Core.Services.Model;
using MessageBox = Ellenia.Core.Gui.Model.Base.MessageBox;

namespace Ellenia.Core.Gui.Model.Main
{
	/// <summary>
	/// About the program: its version and licence, and the check for a newer version, which is
	/// offered for installation when the licence covers it.
	/// </summary>
	public class AboutViewModel : DialogModel
	{
		/// <summary>
		/// The verifier given to Show stays set for later checks started from the command, so every
		/// version found then also passes through it.
		/// </summary>
		private Action<Version> _verifyVersion;
		/// <summary>
		/// The update found by the last check; it is null while a check runs, after a failed check,
		/// or when no newer version exists.
		/// </summary>
		private Update _update;
		private string _updateInfo;

		public AboutViewModel() : base(new AboutView())
		{
			CheckUpdatesCommand = new DelegateCommand(OnCheckUpdates);
			// Installing is possible only once a check has found an update.
			InstallUpdateCommand = new DelegateCommand(OnInstallUpdate, () => _update != null);
			SaveText = "Zamknij";
			CancelVisible = false;
		}

		public ICommand CheckUpdatesCommand { get; private set; }

		public ICommand InstallUpdateCommand { get; private set; }

		public string ProgramName
		{
			get { return "Schronisko.net"; }
		}

		public Version Version
		{
			// The entry assembly can be null when the code is hosted by something other than the
			// program's executable, so the executing assembly is used instead.
			get { return (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version; }
		}

		public string LicenseInfo
		{
			get
			{
				// There are three cases: no licence, a demo, or a licence showing its number and
				// the date up to which updates are covered.
				var license = License.Current;
				if (license == null)
					return "Brak licencji programu.";
				return license.IsDemo
					? "Wersja demonstracyjna."
					: string.Format("Licencja nr {0}, aktualizacje do {1:d}.", license.Id, license.UpdatesTo);
			}
		}

		public string UpdateInfo
		{
			get { return _updateInfo; }
			private set { SetProperty(ref _updateInfo, value, () => UpdateInfo); }
		}

		/// <summary>
		/// Shows the dialog; with verifyVersion the check for updates runs at once, and a newer
		/// version must pass it to be offered.
		/// </summary>
		public bool Show(Action<Version> verifyVersion)
		{
			_verifyVersion = verifyVersion;
			if (verifyVersion != null)
				OnCheckUpdates();
			return Show();
		}

		private void OnCheckUpdates()
		{
			// The update is cleared first so that a failing or empty check leaves the install
			// command disabled.
			SetUpdate(null);
			try
			{
				Update update;
				using (new OverrideCursor(Cursors.Wait))
					update = ServiceLocator.GetService<IMaintenanceService>().StartupCheckUpdates(Version, License.Current);

				if (update == null)
				{
					UpdateInfo = "Używasz najnowszej wersji programu.";
					return;
				}

				// The verifier runs before the update is stored. If it throws, the catch blocks
				// report the error and nothing is offered; a LicenceException shows its message
				// and details in UpdateInfo.
				_verifyVersion?.Invoke(new Version(update.Version));
				SetUpdate(update);
				UpdateInfo = string.Format("Dostępna jest nowa wersja programu: {0}.", update.Version);
			}
			catch (LicenceException ex)
			{
				UpdateInfo = ex.Message + " " + ex.Details;
			}
			catch (Exception ex)
			{
				UpdateInfo = "Nie można sprawdzić dostępności aktualizacji.";
				// During a check started from Show the view is not yet visible, so the error box
				// gets no owner.
				MessageBox.ShowError(UpdateInfo, ex, View.IsVisible ? View : null);
			}
		}

		/// <summary>
		/// Downloads the installer, runs it and closes the program for it.
		/// </summary>
		private void OnInstallUpdate()
		{
			// Nothing is downloaded unless the user agrees to close the program.
			if (!MessageBox.ShowQuestion(string.Format("Program zostanie zamknięty i zostanie zainstalowana wersja {0}. Czy kontynuować?", _update.Version), View))
				return;

			try
			{
				byte[] data;
				using (new OverrideCursor(Cursors.Wait))
					data = ServiceLocator.GetService<IMaintenanceService>().GetUpdate(_update);

				if (data == null)
				{
					MessageBox.ShowMessage("Nie udało się pobrać aktualizacji programu.", true);
					return;
				}

				// The installer is saved under the update's file name in the user's temp folder,
				// replacing any file of that name. It is started with the /SILENT argument before
				// the application shuts down.
				var path = Path.Combine(Path.GetTempPath(), _update.FileName);
				File.WriteAllBytes(path, data);
				Process.Start(new ProcessStartInfo { FileName = path, Arguments = "/SILENT" });
				Application.Current.Shutdown();
			}
			catch (Exception ex)
			{
				MessageBox.ShowError("Nie można zainstalować aktualizacji programu", ex, View);
			}
		}

		private void SetUpdate(Update update)
		{
			// The command is told to recheck whether it can run, so the install button follows the
			// new _update.
			_update = update;
			((DelegateCommand)InstallUpdateCommand).RaiseCanExecuteCommand();
		}
	}
}
