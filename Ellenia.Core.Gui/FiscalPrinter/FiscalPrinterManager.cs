/*
 * Builds the fiscal printer driver that the settings' protocol and communication type select.
 * Elzab drivers take their connection parameters directly, while the other protocols get a serial
 * or TCP channel that is built first and passed into the driver.
 */
using Ellenia.Core.Gui.FiscalPrinter.Helpers;
using Ellenia.Core.Services.Model;
using System;

namespace Ellenia.Core.Gui.FiscalPrinter
{
    public class FiscalPrinterManager
    {
        public static IFiscalPrinter GetPrinter(CoreSettings settings)
        {
            // Elzab is handled before any channel is built, because its constructors take a port
            // number or a host and port rather than an IComm.
            if (settings.FiscalPrinterProtocol == Services.Model.FiscalPrinterProtocol.Elzab)
            {
                switch (settings.FiscalPrinterCommType)
                {
                    case Services.Model.FiscalPrinterCommType.RS232:
                        // "COM" is removed and the rest is parsed, so "COM3" gives 3. A name whose
                        // remainder is not an integer makes int.Parse throw FormatException.
                        return new ElzabPrinter(int.Parse(settings.FiscalPrinterCOMName.Replace("COM", "")), settings.FiscalPrinterBaudRate, settings.FiscalPrinterTechnicalZeroSymbol, settings.FiscalPrinterNipForReceiver);
                    case Services.Model.FiscalPrinterCommType.TCP:
                        return new ElzabPrinter(settings.FiscalPrinterTcpHost, settings.FiscalPrinterTcpPort, settings.FiscalPrinterTechnicalZeroSymbol, settings.FiscalPrinterNipForReceiver);
                    default:
                        throw new NotImplementedException("Nieobługiwany protokół drukarki fiskalnej");
                }
            }

            // Any communication type other than RS232 uses TCP here, whereas the Elzab branch
            // throws for types it does not list.
            var comm = (settings.FiscalPrinterCommType == Services.Model.FiscalPrinterCommType.RS232 ?
               (IComm)new SerialPortComm(settings.FiscalPrinterCOMName, settings.FiscalPrinterBaudRate, settings.FiscalPrinterDataBits, settings.FiscalPrinterStopBits, settings.FiscalPrinterParity, settings.FiscalPrinterHandshake) :
               new TcpClientComm(settings.FiscalPrinterTcpHost, settings.FiscalPrinterTcpPort));

            switch (settings.FiscalPrinterProtocol)
            {
                case Services.Model.FiscalPrinterProtocol.Thermal:                
                    return new ThermalPrinter(comm, settings.FiscalPrinterTechnicalZeroSymbol, settings.FiscalPrinterNipForReceiver);

                case Services.Model.FiscalPrinterProtocol.POSnet:
                    return new PosnetPrinter(comm, settings.FiscalPrinterTechnicalZeroSymbol, settings.FiscalPrinterNipForReceiver);
                

                case Services.Model.FiscalPrinterProtocol.Novitus:
                    return new NovitusPrinter(comm, settings.FiscalPrinterTechnicalZeroSymbol, settings.FiscalPrinterNipForReceiver);
            }
            // Reached for any protocol that matches none of the cases above.
            throw new NotImplementedException("Nieobługiwany protokół drukarki fiskalnej");
        }
    }
}
