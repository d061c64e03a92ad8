// Connection to a fiscal printer, used by the fiscal printer stand-ins in stubs/CoreGui/FiscalPrinter
// (the printers are devices and their driver code is not served here). Disposing closes the
// connection.
using System;

namespace Ellenia.Core.Gui.FiscalPrinter.Helpers
{
	public interface IComm : IDisposable
	{
		/// <summary>
		/// Opens the connection; throws InvalidOperationException when the device cannot be reached.
		/// </summary>
		void Open();
	}
}
