// Stand-in for an Elzab fiscal printer, a device that is not here (its driver code is not served
// either). Initialize really opens the serial port or TCP connection given to the constructor, so it
// fails with a clear exception when no printer answers there; LogoutUser sends nothing to the printer.
using System;
using System.IO.Ports;
using Ellenia.Core.Gui.FiscalPrinter.Helpers;

namespace Ellenia.Core.Gui.FiscalPrinter
{
	public class ElzabPrinter : IFiscalPrinter
	{
		private readonly IComm _comm;
		private bool _initialized;

		/// <summary>
		/// A printer on port COM{comPort}. The settings give only the baud rate for Elzab, so the
		/// port is opened as 8 data bits, one stop bit, no parity and no handshake. The technical zero
		/// symbol and the NIP-for-receiver flag are accepted and not used: this stand-in prints no
		/// receipts.
		/// </summary>
		public ElzabPrinter(int comPort, int baudRate, string technicalZeroSymbol, bool nipForReceiver)
		{
			_comm = new SerialPortComm("COM" + comPort, baudRate, 8, StopBits.One, Parity.None, Handshake.None);
		}

		/// <summary>
		/// A printer reached over TCP at host:port.
		/// </summary>
		public ElzabPrinter(string host, int port, string technicalZeroSymbol, bool nipForReceiver)
		{
			_comm = new TcpClientComm(host, port);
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
