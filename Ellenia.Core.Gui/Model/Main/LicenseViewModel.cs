/*
 * Shows the current licence as text in a dialog whose only button closes it, and loads a new key
 * file chosen by the user. A chosen file goes through LicenseManager.Read, then the verify
 * callback, then Install, and only after all three does it become License.Current; a throw at any
 * of these steps skips the copy and the change.
 */
using System;
using System.Windows.Input;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Gui.View.Main;
using Ellenia.Core.Services.Model;
using Microsoft.Win32;

namespace Ellenia.Core.Gui.Model.Main
{
	/// <summary>
	/// The program's licence: what it allows now, and reading a key file. A key is accepted once
	/// the maker's check has taken it and verify (if any) has not refused it; it then becomes the
	/// current licence and onChanged is told.
	/// </summary>
	public class LicenseViewModel : DialogModel
	{
		private readonly Action<License> _verify;
		private readonly Action<License> _onChanged;
		private string _licenseInfo;

		public LicenseViewModel(Action<License> verify, Action<License> onChanged) : base(new LicenseView())
		{
			_verify = verify;
			_onChanged = onChanged;
			LoadKeyCommand = new DelegateCommand(OnLoadKey);
			// The save button is relabelled as the close button and cancel is hidden, since
			// nothing here is saved.
			SaveText = "Zamknij";
			CancelVisible = false;
		}

		public ICommand LoadKeyCommand { get; private set; }

		public string LicenseInfo
		{
			get { return _licenseInfo; }
			private set { SetProperty(ref _licenseInfo, value, () => LicenseInfo); }
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();
			ShowLicense(License.Current);
		}

		private void ShowLicense(License license)
		{
			// For a demo licence the end of saving is three months after DatabaseCreated.
			if (license == null)
				LicenseInfo = "Brak licencji programu.";
			else if (!license.IsDemo)
				LicenseInfo = string.Format("Licencja nr {0}.\nAktualizacje programu do {1:d}.", license.Id, license.UpdatesTo);
			else
				LicenseInfo = string.Format("Wersja demonstracyjna.\nOperacje można zapisywać do {0:d} (trzy miesiące od utworzenia bazy danych).\nPełną wersję daje klucz licencyjny od producenta programu.",
					license.DatabaseCreated.AddMonths(3));
		}

		private void OnLoadKey()
		{
			var dialog = new OpenFileDialog { DefaultExt = ".ellenia", Filter = "Klucz licencyjny (*.ellenia)|*.ellenia" };
			// ShowDialog returns a nullable bool, so both cancel (false) and no answer (null)
			// leave here.
			if (dialog.ShowDialog(View) != true)
				return;

			try
			{
				var manager = new LicenseManager();
				var license = manager.Read(dialog.FileName);
				// Refusal is by throwing, which stops before Install.
				_verify?.Invoke(license);
				manager.Install(dialog.FileName);

				// The demo period counts from DatabaseCreated, so the date of the current licence
				// is carried over.
				if (License.Current != null)
					license.DatabaseCreated = License.Current.DatabaseCreated;
				License.Current = license;
				ShowLicense(license);
				_onChanged?.Invoke(license);
				MessageBox.ShowMessage("Klucz licencyjny został wczytany.");
			}
			catch (LicenceException ex)
			{
				MessageBox.ShowMessage(ex.Message + Environment.NewLine + Environment.NewLine + ex.Details, true);
			}
			catch (Exception ex)
			{
				MessageBox.ShowError("Nie można wczytać klucza licencyjnego", ex, View);
			}
		}
	}
}
