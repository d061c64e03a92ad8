using System.Windows.Controls;
using System.Windows.Input;
using Ellenia.Shelter.Gui.Model;
using Ellenia.Shelter.Services.Model.Animals;

namespace Ellenia.Shelter.Gui.View.Modules
{
	/// <summary>
	/// The animal card screen (DataContext: AnimalCardViewModel).
	/// </summary>
	public partial class AnimalCardView : UserControl
	{
		public AnimalCardView()
		{
			InitializeComponent();
		}

		private AnimalCardViewModel Model
		{
			get { return DataContext as AnimalCardViewModel; }
		}

		/// <summary>
		/// A suggestion chosen from the list shows that animal at once; the list emptied or
		/// replaced while typing chooses nothing.
		/// </summary>
		private void Suggestions_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			var identifiers = suggestions.SelectedItem as AnimalIdentifiersView;
			if (identifiers != null && e.AddedItems.Count > 0 && Model != null)
				Model.SetAnimal(identifiers);
		}

		private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			if (e.ClickCount == 2 && Model != null)
				Model.OnShowPicture();
		}

		/// <summary>
		/// The view model forgets the selected operation when the page changes, so the grids
		/// forget theirs too; a row chosen again on return is then reported anew. Selection
		/// changes of the grids bubble here as well and are let through.
		/// </summary>
		private void Pages_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (e.OriginalSource != pages)
				return;

			// The grids not yet loaded while the page is first chosen are null.
			foreach (var grid in new[] { events, changeBoxes, weightings, vaccinations, cures, walks })
				grid?.UnselectAll();
		}
	}
}
