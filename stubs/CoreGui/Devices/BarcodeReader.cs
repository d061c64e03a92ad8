// Stand-in for the barcode reader, a device that is not here (its driver code is not served either).
// The program never opens a reader (MainWindowModel.BarcodeReaderInitialize only returns true), so
// Release has nothing to close.
namespace Ellenia.Core.Gui.Barcode
{
	public static class BarcodeReader
	{
		/// <summary>
		/// Releases the reader at logout; nothing is held here.
		/// </summary>
		public static void Release()
		{
		}
	}
}
