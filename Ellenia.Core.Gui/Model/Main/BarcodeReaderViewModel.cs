/*
 * Edits one company setting, the barcode reader's serial port, through a SettingsEditor created in
 * OnInitialize. Validation accepts an empty port or a name like COM3, and saving writes the
 * trimmed name back, with an empty string for none.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Text.RegularExpressions;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Gui.View.Main;

namespace Ellenia.Core.Gui.Model.Main
{
	/// <summary>
	/// The serial port of the company's barcode reader, kept in the setting given (403); an empty
	/// port means no reader.
	/// </summary>
	public class BarcodeReaderViewModel : DialogModel
	{
		private readonly int _idCompany;
		private readonly int _settingId;
		private SettingsEditor _settings;
		private string _portName;

		public BarcodeReaderViewModel(int idCompany, int settingId) : base(new BarcodeReaderView())
		{
			_idCompany = idCompany;
			_settingId = settingId;
		}

		public IList<string> PortNames
		{
			// Sorting by length before text puts COM2 before COM10, which plain text order would
			// reverse.
			get { return SerialPort.GetPortNames().Distinct().OrderBy(x => x.Length).ThenBy(x => x).ToList(); }
		}

		public string PortName
		{
			get { return _portName; }
			set { SetProperty(ref _portName, value, () => PortName); }
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();
			try
			{
				_settings = new SettingsEditor(_idCompany);
				PortName = _settings[_settingId].Value;
			}
			catch (Exception ex)
			{
				MessageBox.ShowError("Nie można odczytać ustawień czytnika kodów kreskowych", ex);
			}
		}

		protected override bool OnValidate(int page)
		{
			// The port is wrong only when it is non-blank and, once trimmed, is not COM followed
			// by digits. The match is case-sensitive, so "com2" fails.
			Validate(() => PortName, x => !string.IsNullOrWhiteSpace(x) && !Regex.IsMatch(x.Trim(), @"^COM\d+$"), "Podaj port szeregowy czytnika, np. COM2, albo zostaw pole puste.");
			return base.OnValidate(page);
		}

		protected override bool OnSaving()
		{
			// _settings is null when reading the settings failed in OnInitialize, and saving is
			// then refused.
			if (_settings == null)
				return false;

			try
			{
				// A null port is stored as an empty string, which means no reader.
				_settings.Set(_settingId, (PortName ?? "").Trim());
				_settings.Save();
				return base.OnSaving();
			}
			catch (Exception ex)
			{
				MessageBox.ShowError("Nie można zapisać ustawień czytnika kodów kreskowych", ex, View);
				return false;
			}
		}
	}
}
