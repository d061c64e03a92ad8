// Common part of the fiscal printer stand-ins (Elzab, Thermal, POSnet, Novitus), devices that are
// not here (their driver code is not served either). Initialize really opens the printer's serial
// port or TCP connection, so it fails with a clear exception when no printer answers there;
// LogoutUser sends nothing to the printer. The technical zero symbol and the NIP-for-receiver flag
// are accepted and not used: these stand-ins print no receipts.
using System;
using Ellenia.Core.Gui.FiscalPrinter.Helpers;

namespace Ellenia.Core.Gui.FiscalPrinter
{
	public abstract class CommPrinter : IFiscalPrinter
	{
		private readonly IComm _comm;
		private bool _initialized;

		protected CommPrinter(IComm comm)
		{
			_comm = comm ?? throw new ArgumentNullException(nameof(comm));
		}

		public void Initialize()
		{
			_comm.Open();
			_initialized = true;
		}

		public void LogoutUser(string login, string posId, bool print)
		{
			if (!_initialized)
			{
				throw new InvalidOperationException("Drukarka fiskalna nie została zainicjowana.");
			}
		}

		public void Dispose()
		{
			_comm.Dispose();
			_initialized = false;
		}
	}
}
