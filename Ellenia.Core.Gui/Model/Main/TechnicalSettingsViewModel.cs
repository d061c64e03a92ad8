/*
 * Edits the global settings (company 0) in a dialog. OnInitialize reads them through one
 * SettingsEditor into the properties, OnValidate checks the scanner values, and OnSaving writes
 * all six back through the same editor, which sends only the changed ones.
 */
using System;
using System.Collections.Generic;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Gui.View.Main;

namespace Ellenia.Core.Gui.Model.Main
{
	/// <summary>
	/// The program's technical settings, common to every company: backup at start, question at
	/// exit, remembering the last user, compact modules and the scanner.
	/// </summary>
	public class TechnicalSettingsViewModel : DialogModel
	{
		/// <summary>
		/// Ids of setting rows; 207 is the same id StartupViewModel reads at login for each
		/// company.
		/// </summary>
		private const int AutoBackupsSetting = 201;
		private const int QuestionBeforeExitSetting = 206;
		private const int RememberLastLoggedUserSetting = 207;
		private const int ScannerDpiSetting = 218;
		private const int ScannerQualitySetting = 219;
		private const int MinTabModeSetting = 220;

		/// <summary>
		/// Null until OnInitialize creates it; if creating it fails, OnSaving returns false.
		/// </summary>
		private SettingsEditor _settings;
		private bool _autoBackups;
		private bool _questionBeforeExit;
		private bool _rememberLastLoggedUser;
		private bool _minTabMode;
		private int _scannerDpi;
		private int _scannerQuality;

		public TechnicalSettingsViewModel() : base(new TechnicalSettingsView())
		{
		}

		/// <summary>
		/// The resolutions offered in the view; a new list on each read.
		/// </summary>
		public IList<int> ScannerDpis
		{
			get { return new List<int> { 100, 150, 200, 300, 600 }; }
		}

		public bool AutoBackups
		{
			get { return _autoBackups; }
			set { SetProperty(ref _autoBackups, value, () => AutoBackups); }
		}

		public bool QuestionBeforeExit
		{
			get { return _questionBeforeExit; }
			set { SetProperty(ref _questionBeforeExit, value, () => QuestionBeforeExit); }
		}

		public bool RememberLastLoggedUser
		{
			get { return _rememberLastLoggedUser; }
			set { SetProperty(ref _rememberLastLoggedUser, value, () => RememberLastLoggedUser); }
		}

		public bool MinTabMode
		{
			get { return _minTabMode; }
			set { SetProperty(ref _minTabMode, value, () => MinTabMode); }
		}

		public int ScannerDpi
		{
			get { return _scannerDpi; }
			set { SetProperty(ref _scannerDpi, value, () => ScannerDpi); }
		}

		public int ScannerQuality
		{
			get { return _scannerQuality; }
			set { SetProperty(ref _scannerQuality, value, () => ScannerQuality); }
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();
			try
			{
				_settings = new SettingsEditor(0);
				AutoBackups = _settings[AutoBackupsSetting].BoolValue;
				QuestionBeforeExit = _settings[QuestionBeforeExitSetting].BoolValue;
				RememberLastLoggedUser = _settings[RememberLastLoggedUserSetting].BoolValue;
				MinTabMode = _settings[MinTabModeSetting].BoolValue;
				// A stored value of zero or less falls back to 200, e.g. 0 gives 200 and 300 stays
				// 300.
				ScannerDpi = _settings[ScannerDpiSetting].IntValue > 0 ? _settings[ScannerDpiSetting].IntValue : 200;
				// Same fallback, with 80 as the default quality.
				ScannerQuality = _settings[ScannerQualitySetting].IntValue > 0 ? _settings[ScannerQualitySetting].IntValue : 80;
			}
			catch (Exception ex)
			{
				MessageBox.ShowError("Nie można odczytać ustawień programu", ex);
			}
		}

		protected override bool OnValidate(int page)
		{
			// Both checks run, so both errors can show at once; quality 0 or 101 fails, 1 and 100
			// pass.
			Validate(() => ScannerDpi, x => x <= 0, "Podaj rozdzielczość skanowania.");
			Validate(() => ScannerQuality, x => x < 1 || x > 100, "Jakość skanowania musi być liczbą od 1 do 100.");
			return base.OnValidate(page);
		}

		protected override bool OnSaving()
		{
			if (_settings == null)
				return false;

			try
			{
				_settings.Set(AutoBackupsSetting, AutoBackups);
				_settings.Set(QuestionBeforeExitSetting, QuestionBeforeExit);
				_settings.Set(RememberLastLoggedUserSetting, RememberLastLoggedUser);
				_settings.Set(MinTabModeSetting, MinTabMode);
				_settings.Set(ScannerDpiSetting, ScannerDpi);
				_settings.Set(ScannerQualitySetting, ScannerQuality);
				// Save runs after all six Set calls and sends only the rows whose values changed.
				_settings.Save();
				// The base saving runs only after the settings were stored; a failure is shown
				// over the dialog and returns false.
				return base.OnSaving();
			}
			catch (Exception ex)
			{
				MessageBox.ShowError("Nie można zapisać ustawień programu", ex, View);
				return false;
			}
		}
	}
}
