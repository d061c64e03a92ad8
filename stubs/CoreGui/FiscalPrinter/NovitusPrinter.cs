// Stand-in for a Novitus fiscal printer, a device that is not here: see CommPrinter.
using Ellenia.Core.Gui.FiscalPrinter.Helpers;

namespace Ellenia.Core.Gui.FiscalPrinter
{
	public class NovitusPrinter : CommPrinter
	{
		public NovitusPrinter(IComm comm, string technicalZeroSymbol, bool nipForReceiver) : base(comm)
		{
		}
	}
}
