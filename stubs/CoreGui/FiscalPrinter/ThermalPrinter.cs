// Stand-in for a Thermal fiscal printer, a device that is not here: see CommPrinter.
using Ellenia.Core.Gui.FiscalPrinter.Helpers;

namespace Ellenia.Core.Gui.FiscalPrinter
{
	public class ThermalPrinter : CommPrinter
	{
		public ThermalPrinter(IComm comm, string technicalZeroSymbol, bool nipForReceiver) : base(comm)
		{
		}
	}
}
