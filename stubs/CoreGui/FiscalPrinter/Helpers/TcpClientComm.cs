// TCP connection to a fiscal printer, used by the fiscal printer stand-ins (the printers are devices
// and their driver code is not served here). It really connects through
// System.Net.Sockets.TcpClient.
using System;
using System.Net.Sockets;

namespace Ellenia.Core.Gui.FiscalPrinter.Helpers
{
	public class TcpClientComm : IComm
	{
		private readonly string _host;
		private readonly int _port;
		private TcpClient _client;

		public TcpClientComm(string host, int port)
		{
			_host = host;
			_port = port;
		}

		public void Open()
		{
			if (_client != null && _client.Connected)
			{
				return;
			}

			if (string.IsNullOrEmpty(_host))
			{
				throw new InvalidOperationException("Nie podano adresu drukarki fiskalnej.");
			}

			var client = new TcpClient();
			try
			{
				client.Connect(_host, _port);
			}
			catch (Exception ex) when (ex is SocketException || ex is ArgumentException)
			{
				client.Close();
				throw new InvalidOperationException($"Nie można połączyć się z drukarką fiskalną {_host}:{_port}: {ex.Message}", ex);
			}

			_client = client;
		}

		public void Dispose()
		{
			_client?.Close();
			_client = null;
		}
	}
}
