using System;

namespace Ellenia.Core.Gui.FiscalPrinter
{
	/// <summary>
	/// A fiscal printer as the program drives it; FiscalPrinterManager picks the implementation
	/// from the settings. Disposing closes the connection to the device.
	/// </summary>
	public interface IFiscalPrinter : IDisposable
	{
		/// <summary>
		/// Opens the connection to the printer; throws when the printer cannot be reached.
		/// </summary>
		void Initialize();

		/// <summary>
		/// Logs the cashier out of the printer, with a printout when print is true.
		/// </summary>
		void LogoutUser(string login, string posId, bool print);
	}
}
