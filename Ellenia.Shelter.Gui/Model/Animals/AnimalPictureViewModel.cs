using System.Windows.Media.Imaging;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Shelter.Gui.View.Animals;

namespace Ellenia.Shelter.Gui.Model.Animals
{
	/// <summary>
	/// Shows a picture of an animal in its own window.
	/// </summary>
	public class AnimalPictureViewModel : DialogModel
	{
		public AnimalPictureViewModel() : base(new AnimalPictureView())
		{
		}

		public BitmapSource Image { get; private set; }

		public bool Show(BitmapSource image)
		{
			Image = image;
			OnPropertyChanged(() => Image);
			return Show();
		}
	}
}
