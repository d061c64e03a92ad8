using Ellenia.Core.Gui.Model.Base;
using Ellenia.Shelter.Gui.View.Animals;

namespace Ellenia.Shelter.Gui.Model.Animals
{
	/// <summary>
	/// Edits the notes of an animal; the caller saves them.
	/// </summary>
	public class AnnotationViewModel : DialogModel
	{
		private string _description;

		public AnnotationViewModel() : base(new AnnotationView())
		{
		}

		public string Description
		{
			get { return _description; }
			set { SetProperty(ref _description, value, () => Description); }
		}
	}
}
