using System.Windows;

namespace Ellenia.Core.Gui.Model.Base
{
	/// <summary>
	/// A dialog that edits one item.
	/// </summary>
	public class DialogModel<T> : DialogModel
	{
		private T _item;

		public DialogModel(Window view) : base(view)
		{
		}

		public T Item
		{
			get { return _item; }
			set { SetProperty(ref _item, value, () => Item); }
		}
	}
}
