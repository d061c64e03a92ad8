// Stand-in for a POSnet fiscal printer, a device that is not here (its driver code
// is not served either). Initialize really opens the given connection, so it fails with a clear
// exception when no printer answers at that port or address; LogoutUser sends nothing to the printer.
using System;
using Ellenia.Core.Gui.FiscalPrinter.Helpers;

namespace Ellenia.Core.Gui.FiscalPrinter
{
	public class PosnetPrinter : IFiscalPrinter
	{
		private readonly IComm _comm;
		private bool _initialized;

		/// <summary>
		/// The technical zero symbol and the NIP-for-receiver flag are accepted and not used: this
		/// stand-in prints no receipts.
		/// </summary>
		public PosnetPrinter(IComm comm, string technicalZeroSymbol, bool nipForReceiver)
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
