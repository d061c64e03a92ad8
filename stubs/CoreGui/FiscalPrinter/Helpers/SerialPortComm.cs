// Serial (RS232) connection to a fiscal printer, used by the fiscal printer stand-ins (the printers
// are devices and their driver code is not served here). It really opens the port through
// System.IO.Ports.SerialPort.
using System;
using System.IO;
using System.IO.Ports;

namespace Ellenia.Core.Gui.FiscalPrinter.Helpers
{
	public class SerialPortComm : IComm
	{
		private readonly string _portName;
		private readonly int _baudRate;
		private readonly int _dataBits;
		private readonly StopBits _stopBits;
		private readonly Parity _parity;
		private readonly Handshake _handshake;
		private SerialPort _port;

		public SerialPortComm(string portName, int baudRate, int dataBits, StopBits stopBits, Parity parity, Handshake handshake)
		{
			_portName = portName;
			_baudRate = baudRate;
			_dataBits = dataBits;
			_stopBits = stopBits;
			_parity = parity;
			_handshake = handshake;
		}

		public void Open()
		{
			if (_port != null && _port.IsOpen)
			{
				return;
			}

			if (string.IsNullOrEmpty(_portName))
			{
				throw new InvalidOperationException("Nie podano portu COM drukarki fiskalnej.");
			}

			var port = new SerialPort();
			try
			{
				port.PortName = _portName;
				port.BaudRate = _baudRate;
				port.DataBits = _dataBits;
				port.StopBits = _stopBits;
				port.Parity = _parity;
				port.Handshake = _handshake;
				port.Open();
			}
			catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is InvalidOperationException)
			{
				port.Dispose();
				throw new InvalidOperationException($"Nie można otworzyć portu {_portName} drukarki fiskalnej: {ex.Message}", ex);
			}

			_port = port;
		}

		public void Dispose()
		{
			_port?.Dispose();
			_port = null;
		}
	}
}
