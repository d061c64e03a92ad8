/*
 * Code-behind for the shelter module. A left double-click on a volunteer row asks the volunteers'
 * view model to edit the selected volunteer.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Ellenia.Shelter.Gui.Model;

namespace Ellenia.Shelter.Gui.View.Modules
{
	/// <summary>
	/// The shelter's company module (DataContext: ShelterViewModel). A double-click on a
	/// volunteer edits him.
	/// </summary>
	public partial class ShelterView : UserControl
	{
		public ShelterView()
		{
			InitializeComponent();
		}

		private void Volunteers_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			var grid = (DataGrid)sender;
			var volunteers = (DataContext as ShelterViewModel)?.VolunteersViewModel;
			// A click on a header or on empty grid space has no DataGridRow container, so it edits
			// nothing. A missing view model, no selection or another mouse button also return
			// early.
			if (volunteers == null || volunteers.SelectedItem == null || e.ChangedButton != MouseButton.Left
				|| !(ItemsControl.ContainerFromElement(grid, e.OriginalSource as DependencyObject) is DataGridRow))
				return;

			volunteers.OnEditUser();
			// Handling the event stops it from travelling further up the visual tree after the
			// edit has started.
			e.Handled = true;
		}
	}
}
