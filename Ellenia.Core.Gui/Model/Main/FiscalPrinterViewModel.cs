/*
 * Edits one company's fiscal printer settings. OnInitialize reads them through a SettingsEditor
 * into properties, filling defaults for unset serial values, while the lists supply the view's
 * choices. OnValidate checks only the connection of the chosen type, for an enabled printer.
 * OnSaving writes every property back and saves, including those of the connection type not in
 * use.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Text.RegularExpressions;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Gui.View.Main;
using Ellenia.Core.Services.Model;

namespace Ellenia.Core.Gui.Model.Main
{
	/// <summary>
	/// The company's fiscal printer: its protocol and connection, a serial port or TCP/IP
	/// (settings 301 to 318).
	/// </summary>
	public class FiscalPrinterViewModel : DialogModel
	{
		/// <summary>
		/// Each constant is the number of the company setting that one property is read from and
		/// written to.
		/// </summary>
		private const int EnabledSetting = 301;
		private const int ComSetting = 302;
		private const int BaudRateSetting = 303;
		private const int ProtocolSetting = 304;
		private const int TechnicalZeroSymbolSetting = 305;
		private const int DataBitsSetting = 308;
		private const int StopBitsSetting = 309;
		private const int ParitySetting = 310;
		private const int HandshakeSetting = 311;
		private const int LoginPrintSetting = 313;
		private const int NipForReceiverSetting = 315;
		private const int CommTypeSetting = 316;
		private const int TcpHostSetting = 317;
		private const int TcpPortSetting = 318;

		private readonly int _idCompany;
		/// <summary>
		/// Null until OnInitialize reads the settings, and it stays null if reading fails; OnSaving
		/// then refuses to save.
		/// </summary>
		private SettingsEditor _settings;
		private bool _enabled;
		private FiscalPrinterProtocol _protocol;
		private FiscalPrinterCommType _commType;
		private string _comName;
		private int _baudRate;
		private int _dataBits;
		private StopBits _stopBits;
		private Parity _parity;
		private Handshake _handshake;
		private string _tcpHost;
		private int _tcpPort;
		private string _technicalZeroSymbol;
		private bool _loginPrint;
		private bool _nipForReceiver;

		public FiscalPrinterViewModel(int idCompany) : base(new FiscalPrinterView())
		{
			_idCompany = idCompany;
		}

		/// <summary>
		/// Each list is built anew on every read; the keys are the stored values and the strings
		/// are what the user sees.
		/// </summary>
		public IList<KeyValuePair<FiscalPrinterProtocol, string>> Protocols
		{
			get
			{
				return new List<KeyValuePair<FiscalPrinterProtocol, string>>
				{
					new KeyValuePair<FiscalPrinterProtocol, string>(FiscalPrinterProtocol.Elzab, "Elzab"),
					new KeyValuePair<FiscalPrinterProtocol, string>(FiscalPrinterProtocol.Thermal, "Thermal"),
					new KeyValuePair<FiscalPrinterProtocol, string>(FiscalPrinterProtocol.POSnet, "POSnet"),
					new KeyValuePair<FiscalPrinterProtocol, string>(FiscalPrinterProtocol.Novitus, "Novitus")
				};
			}
		}

		public IList<KeyValuePair<FiscalPrinterCommType, string>> CommTypes
		{
			get
			{
				return new List<KeyValuePair<FiscalPrinterCommType, string>>
				{
					new KeyValuePair<FiscalPrinterCommType, string>(FiscalPrinterCommType.RS232, "Port szeregowy (RS-232)"),
					new KeyValuePair<FiscalPrinterCommType, string>(FiscalPrinterCommType.TCP, "Sieć (TCP/IP)")
				};
			}
		}

		public IList<string> PortNames
		{
			// Sorting by length before text puts COM2 before COM10.
			get { return SerialPort.GetPortNames().Distinct().OrderBy(x => x.Length).ThenBy(x => x).ToList(); }
		}

		/// <summary>
		/// A stored rate that is not in this list is still loaded and saved as it is.
		/// </summary>
		public IList<int> BaudRates
		{
			get { return new List<int> { 2400, 4800, 9600, 19200, 38400, 57600, 115200 }; }
		}

		public IList<int> DataBitsList
		{
			get { return new List<int> { 7, 8 }; }
		}

		public IList<KeyValuePair<StopBits, string>> StopBitsList
		{
			get
			{
				return new List<KeyValuePair<StopBits, string>>
				{
					new KeyValuePair<StopBits, string>(StopBits.One, "1"),
					new KeyValuePair<StopBits, string>(StopBits.OnePointFive, "1,5"),
					new KeyValuePair<StopBits, string>(StopBits.Two, "2")
				};
			}
		}

		public IList<KeyValuePair<Parity, string>> Parities
		{
			get
			{
				return new List<KeyValuePair<Parity, string>>
				{
					new KeyValuePair<Parity, string>(Parity.None, "Brak"),
					new KeyValuePair<Parity, string>(Parity.Odd, "Nieparzysta"),
					new KeyValuePair<Parity, string>(Parity.Even, "Parzysta"),
					new KeyValuePair<Parity, string>(Parity.Mark, "Znacznik (1)"),
					new KeyValuePair<Parity, string>(Parity.Space, "Odstęp (0)")
				};
			}
		}

		public IList<KeyValuePair<Handshake, string>> Handshakes
		{
			get
			{
				return new List<KeyValuePair<Handshake, string>>
				{
					new KeyValuePair<Handshake, string>(Handshake.None, "Brak"),
					new KeyValuePair<Handshake, string>(Handshake.XOnXOff, "Programowa (XON/XOFF)"),
					new KeyValuePair<Handshake, string>(Handshake.RequestToSend, "Sprzętowa (RTS/CTS)"),
					new KeyValuePair<Handshake, string>(Handshake.RequestToSendXOnXOff, "Sprzętowa i programowa")
				};
			}
		}

		public bool Enabled
		{
			get { return _enabled; }
			set { SetProperty(ref _enabled, value, () => Enabled); }
		}

		public FiscalPrinterProtocol Protocol
		{
			get { return _protocol; }
			set { SetProperty(ref _protocol, value, () => Protocol); }
		}

		public FiscalPrinterCommType CommType
		{
			get { return _commType; }
			set
			{
				// IsSerial and IsTcp are derived from CommType, so their changes are raised only
				// when CommType actually changed.
				if (SetProperty(ref _commType, value, () => CommType))
				{
					OnPropertyChanged(() => IsSerial);
					OnPropertyChanged(() => IsTcp);
				}
			}
		}

		public bool IsSerial
		{
			get { return CommType == FiscalPrinterCommType.RS232; }
		}

		public bool IsTcp
		{
			get { return CommType == FiscalPrinterCommType.TCP; }
		}

		public string ComName
		{
			get { return _comName; }
			set { SetProperty(ref _comName, value, () => ComName); }
		}

		public int BaudRate
		{
			get { return _baudRate; }
			set { SetProperty(ref _baudRate, value, () => BaudRate); }
		}

		public int DataBits
		{
			get { return _dataBits; }
			set { SetProperty(ref _dataBits, value, () => DataBits); }
		}

		public StopBits StopBits
		{
			get { return _stopBits; }
			set { SetProperty(ref _stopBits, value, () => StopBits); }
		}

		public Parity Parity
		{
			get { return _parity; }
			set { SetProperty(ref _parity, value, () => Parity); }
		}

		public Handshake Handshake
		{
			get { return _handshake; }
			set { SetProperty(ref _handshake, value, () => Handshake); }
		}

		public string TcpHost
		{
			get { return _tcpHost; }
			set { SetProperty(ref _tcpHost, value, () => TcpHost); }
		}

		public int TcpPort
		{
			get { return _tcpPort; }
			set { SetProperty(ref _tcpPort, value, () => TcpPort); }
		}

		/// <summary>
		/// The symbol of the printer's technical zero VAT rate.
		/// </summary>
		public string TechnicalZeroSymbol
		{
			get { return _technicalZeroSymbol; }
			set { SetProperty(ref _technicalZeroSymbol, value, () => TechnicalZeroSymbol); }
		}

		/// <summary>
		/// The cashier's login and logout are printed.
		/// </summary>
		public bool LoginPrint
		{
			get { return _loginPrint; }
			set { SetProperty(ref _loginPrint, value, () => LoginPrint); }
		}

		/// <summary>
		/// The buyer's NIP is printed on the receipt.
		/// </summary>
		public bool NipForReceiver
		{
			get { return _nipForReceiver; }
			set { SetProperty(ref _nipForReceiver, value, () => NipForReceiver); }
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();
			try
			{
				_settings = new SettingsEditor(_idCompany);
				Enabled = _settings[EnabledSetting].BoolValue;
				// Casting an int to an enum does no range check, so a stored number outside the
				// enum is kept as it is.
				Protocol = (FiscalPrinterProtocol)_settings[ProtocolSetting].IntValue;
				CommType = (FiscalPrinterCommType)_settings[CommTypeSetting].IntValue;
				ComName = _settings[ComSetting].Value;
				// A stored 0 means unset: the baud rate falls back to 9600 and the data bits to 8.
				BaudRate = _settings[BaudRateSetting].IntValue > 0 ? _settings[BaudRateSetting].IntValue : 9600;
				DataBits = _settings[DataBitsSetting].IntValue > 0 ? _settings[DataBitsSetting].IntValue : 8;
				// A stored 0 would be StopBits.None, which SerialPort rejects, so it becomes One.
				StopBits = _settings[StopBitsSetting].IntValue > 0 ? (StopBits)_settings[StopBitsSetting].IntValue : StopBits.One;
				// Parity and Handshake need no default, since 0 is None for both.
				Parity = (Parity)_settings[ParitySetting].IntValue;
				Handshake = (Handshake)_settings[HandshakeSetting].IntValue;
				TcpHost = _settings[TcpHostSetting].Value;
				// The port is 0 when unset, which validation rejects for an enabled TCP printer.
				TcpPort = _settings[TcpPortSetting].IntValue;
				TechnicalZeroSymbol = _settings[TechnicalZeroSymbolSetting].Value;
				LoginPrint = _settings[LoginPrintSetting].BoolValue;
				NipForReceiver = _settings[NipForReceiverSetting].BoolValue;
			}
			catch (Exception ex)
			{
				MessageBox.ShowError("Nie można odczytać ustawień drukarki fiskalnej", ex);
			}
		}

		/// <summary>
		/// The connection is checked only for a printer in use.
		/// </summary>
		protected override bool OnValidate(int page)
		{
			if (Enabled && IsSerial)
				Validate(() => ComName, x => x == null || !Regex.IsMatch(x, @"^COM\d+$"), "Podaj port szeregowy drukarki, np. COM1.");
			if (Enabled && IsTcp)
			{
				Validate(() => TcpHost, string.IsNullOrWhiteSpace, "Podaj adres drukarki w sieci.");
				// The host and the port are checked separately, so both messages can show at once;
				// a port of 0 or 70000 fails.
				Validate(() => TcpPort, x => x < 1 || x > 65535, "Port TCP musi być liczbą od 1 do 65535.");
			}
			return base.OnValidate(page);
		}

		protected override bool OnSaving()
		{
			// _settings is null when reading failed in OnInitialize, so saving is refused.
			if (_settings == null)
				return false;

			try
			{
				// Every setting is written, even for a disabled printer and for the unused
				// connection type, so switching back later finds the earlier values.
				_settings.Set(EnabledSetting, Enabled);
				_settings.Set(ProtocolSetting, (int)Protocol);
				_settings.Set(CommTypeSetting, (int)CommType);
				_settings.Set(ComSetting, ComName);
				_settings.Set(BaudRateSetting, BaudRate);
				_settings.Set(DataBitsSetting, DataBits);
				_settings.Set(StopBitsSetting, (int)StopBits);
				_settings.Set(ParitySetting, (int)Parity);
				_settings.Set(HandshakeSetting, (int)Handshake);
				_settings.Set(TcpHostSetting, TcpHost);
				_settings.Set(TcpPortSetting, TcpPort);
				_settings.Set(TechnicalZeroSymbolSetting, TechnicalZeroSymbol);
				_settings.Set(LoginPrintSetting, LoginPrint);
				_settings.Set(NipForReceiverSetting, NipForReceiver);
				// The values set above are stored by this single Save; if it throws, the error is
				// shown and false is returned.
				_settings.Save();
				return base.OnSaving();
			}
			catch (Exception ex)
			{
				MessageBox.ShowError("Nie można zapisać ustawień drukarki fiskalnej", ex, View);
				return false;
			}
		}
	}
}
