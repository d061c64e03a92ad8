/*
 * Loads the barcode reader window's markup, then passes it to DialogOwner.Set.
 */
using System.Windows;

namespace Ellenia.Core.Gui.View.Main
{
	public partial class BarcodeReaderView : Window
	{
		public BarcodeReaderView()
		{
			InitializeComponent();
			DialogOwner.Set(this);
		}
	}
}
