using System.Windows.Controls;
using Ellenia.Core.Services.Model.Customers;
using Ellenia.Shelter.Gui.Model.Common;

namespace Ellenia.Shelter.Gui.View.Common
{
	public partial class CustomerDataView : UserControl
	{
		public CustomerDataView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// A customer picked from the search results becomes the operation's customer; the selection
		/// is then cleared, so the same row can be picked again for the other slot.
		/// </summary>
		private void Results_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			var model = DataContext as CustomerDataViewModel;
			var customer = results.SelectedItem as Customer;
			if (model == null || customer == null)
				return;
			model.SetCustomer(customer);
			results.SelectedItem = null;
		}
	}
}
