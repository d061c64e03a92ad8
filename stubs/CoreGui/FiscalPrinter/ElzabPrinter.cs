// Stand-in for an Elzab fiscal printer, a device that is not here: see CommPrinter. It takes the
// serial port (8 data bits, one stop bit, no parity, no handshake) or TCP address itself.
using System.IO.Ports;
using Ellenia.Core.Gui.FiscalPrinter.Helpers;

namespace Ellenia.Core.Gui.FiscalPrinter
{
	public class ElzabPrinter : CommPrinter
	{
		public ElzabPrinter(int comPort, int baudRate, string technicalZeroSymbol, bool nipForReceiver)
			: base(new SerialPortComm("COM" + comPort, baudRate, 8, StopBits.One, Parity.None, Handshake.None))
		{
		}

		public ElzabPrinter(string host, int port, string technicalZeroSymbol, bool nipForReceiver)
			: base(new TcpClientComm(host, port))
		{
		}
	}
}
