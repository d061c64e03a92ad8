/*
 * Dialog window that loads its markup before DialogOwner chooses its owner.
 */
using System.Windows;

namespace Ellenia.Core.Gui.View.Main
{
	public partial class FiscalPrinterView : Window
	{
		public FiscalPrinterView()
		{
			InitializeComponent();
			DialogOwner.Set(this);
		}
	}
}
