/*
 * Serializable bag of the program's common settings, one property per settings row whose id sits
 * in the trailing comment; the class holds no logic and reads or writes nothing itself. The rows
 * group by hundreds: 2xx general behaviour, 3xx the fiscal printer, 4xx the bar code reader, SMS
 * and signature pad, while 17, 23 and 24 are low rows. A new instance carries language defaults:
 * false, 0, null, and 0 for each enum, e.g. the Elzab protocol, the RS232 link and StopBits.None.
 */
using System;
using System.IO.Ports;

namespace Ellenia.Core.Services.Model
{
	/// <summary>
	/// Settings of the program common to every module; the number in each comment is the id of
	/// the settings row that fills it.
	/// </summary>
	[Serializable]
	public class CoreSettings
	{
		/// <summary>
		/// Ids of settings rows; modules add their own in a derived class.
		/// </summary>
		public class CoreIdentifiers
		{
		}

		public bool AutoBackups { get; set; }                       // 201
		public bool GetUpdates { get; set; }                        // 202
		public string ColorScheme { get; set; }                     // 203
		public bool AutoPrinting { get; set; }                      // 204
		public string LastLoggedUser { get; set; }                  // 205
		public bool QuestionBeforeExit { get; set; }                // 206
		public bool RememberLastLoggedUser { get; set; }            // 207
		public RegistryShowDetails RegistryShowDetails { get; set; } // 208
		public string LastViewedChangelog { get; set; }             // 209
		public string EditorProgram { get; set; }                   // 212
		public string EditorProgramArgs { get; set; }               // 213
		/// <summary>
		/// Defaults to Normal (0); Lower is 1 and Upper is 2.
		/// </summary>
		public CharacterCasing CharacterCasing { get; set; }        // 215
		public int AutoLoggoutTime { get; set; }                    // 217
		public int ScannerDpi { get; set; }                         // 218
		public int ScannerQuality { get; set; }                     // 219
		public bool MinTabMode { get; set; }                        // 220
		public bool HeadersDuringExports { get; set; }              // 222
		/// <summary>
		/// Row 17 fills an array, the only multi-valued property in this class.
		/// </summary>
		public string[] CustomizedDescriptions { get; set; }        // 17
		public string AddressPrefix { get; set; }                   // 23
		public bool HideSourceOfIncome { get; set; }                // 24

		public bool FiscalPrinter { get; set; }                     // 301
		public int FiscalPrinterCOM { get; set; }                   // 302
		/// <summary>
		/// Shares row 302 with FiscalPrinterCOM, so one setting is held twice, once as an int and
		/// once as a string.
		/// </summary>
		public string FiscalPrinterCOMName { get; set; }            // 302
		public int FiscalPrinterBaudRate { get; set; }              // 303
		public FiscalPrinterProtocol FiscalPrinterProtocol { get; set; } // 304
		public string FiscalPrinterTechnicalZeroSymbol { get; set; } // 305
		public int FiscalPrinterDataBits { get; set; }              // 308
		/// <summary>
		/// These three System.IO.Ports enums, with the baud rate (303) and data bits (308), make up
		/// the serial line settings.
		/// </summary>
		public StopBits FiscalPrinterStopBits { get; set; }         // 309
		public Parity FiscalPrinterParity { get; set; }             // 310
		public Handshake FiscalPrinterHandshake { get; set; }       // 311
		public bool FiscalPrinterLoginPrint { get; set; }           // 313
		public bool FiscalPrinterNipForReceiver { get; set; }       // 315
		/// <summary>
		/// Defaults to RS232 (0); TCP is 1.
		/// </summary>
		public FiscalPrinterCommType FiscalPrinterCommType { get; set; } // 316
		public string FiscalPrinterTcpHost { get; set; }            // 317
		public int FiscalPrinterTcpPort { get; set; }               // 318

		public int BarCodeCOM { get; set; }                         // 403
		/// <summary>
		/// Shares row 403 with BarCodeCOM, the same setting held as a string.
		/// </summary>
		public string BarCodeCOMName { get; set; }                  // 403

		public bool SmsEnabled { get; set; }                        // 410
		public int SmsGateway { get; set; }                         // 411
		public string SmsParameter1 { get; set; }                   // 412
		public string SmsParameter2 { get; set; }                   // 413

		public bool SignaturePad { get; set; }                      // 420
		public int SignaturePadType { get; set; }                   // 421
		public int SignaturePadPen { get; set; }                    // 422
	}
}
