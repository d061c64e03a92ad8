using System.Windows.Controls;
using System.Windows.Input;
using Ellenia.Shelter.Gui.Model;
using Ellenia.Shelter.Services.Model.Animals;

namespace Ellenia.Shelter.Gui.View.Modules
{
	/// <summary>
	/// The notification card screen (DataContext: NotificationCardViewModel).
	/// </summary>
	public partial class NotificationCardView : UserControl
	{
		public NotificationCardView()
		{
			InitializeComponent();
		}

		private NotificationCardViewModel Model
		{
			get { return DataContext as NotificationCardViewModel; }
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
	}
}
