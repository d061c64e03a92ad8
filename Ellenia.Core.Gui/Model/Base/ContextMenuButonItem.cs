using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Ellenia.Core.Gui.Model.Base
{
	/// <summary>
	/// An entry of a button's drop-down menu; one with children opens a submenu.
	/// </summary>
	public class ContextMenuButonItem
	{
		public ContextMenuButonItem(string caption, Action action) : this(caption, action, false, null)
		{
		}

		public ContextMenuButonItem(string caption, Action action, bool isSeparated, IList<ContextMenuButonItem> children)
		{
			Caption = caption;
			Command = action != null ? new DelegateCommand(action) : null;
			IsSeparated = isSeparated;
			Children = children ?? new List<ContextMenuButonItem>();
		}

		public string Caption { get; private set; }

		public ICommand Command { get; private set; }

		/// <summary>
		/// A separator stands before the entry.
		/// </summary>
		public bool IsSeparated { get; private set; }

		public IList<ContextMenuButonItem> Children { get; private set; }
	}
}
