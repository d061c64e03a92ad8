// Stand-in for a POSnet fiscal printer, a device that is not here: see CommPrinter.
using Ellenia.Core.Gui.FiscalPrinter.Helpers;

namespace Ellenia.Core.Gui.FiscalPrinter
{
	public class PosnetPrinter : CommPrinter
	{
		public PosnetPrinter(IComm comm, string technicalZeroSymbol, bool nipForReceiver) : base(comm)
		{
		}
	}
}
