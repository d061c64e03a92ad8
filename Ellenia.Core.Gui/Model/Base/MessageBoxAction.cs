using System;

namespace Ellenia.Core.Gui.Model.Base
{
	/// <summary>
	/// An extra button of a message: its title, icon and what it does.
	/// </summary>
	public class MessageBoxAction
	{
		public string Title { get; set; }

		public string Icon { get; set; }

		public Action Action { get; set; }
	}
}
