using Ellenia.Core.Gui.Model.Base;

namespace Ellenia.Core.Gui.Model.Config
{
	/// <summary>
	/// A kind of schemes (Scheme.Type) as the schemes module lists it.
	/// </summary>
	public class SchemaTypeViewModel : ViewModel
	{
		public SchemaTypeViewModel(int type, string caption, bool canAdd)
		{
			Type = type;
			Caption = caption;
			CanAdd = canAdd;
		}

		public int Type { get; private set; }

		public string Caption { get; private set; }

		/// <summary>
		/// Whether the user may add schemes of this kind (and copies of them).
		/// </summary>
		public bool CanAdd { get; private set; }

		public override string ToString()
		{
			return Caption;
		}
	}
}
