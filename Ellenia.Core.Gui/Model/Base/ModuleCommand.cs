using System.Collections.Generic;
using System.Threading;
using System.Windows.Input;

namespace Ellenia.Core.Gui.Model.Base
{
	/// <summary>
	/// A command of a module shown in the main window's ribbon; a group holds its commands as
	/// Children. Permission is the role the user needs (none: everybody).
	/// </summary>
	public class ModuleCommand : ViewModel
	{
		public ModuleCommand(ICommand command, string caption, string permission, string icon)
			: this(command, caption, permission, icon, Key.None)
		{
		}

		public ModuleCommand(ICommand command, string caption, string permission, string icon, Key key)
		{
			Command = command;
			Caption = caption;
			Permission = permission;
			Icon = icon;
			Key = key;
			Children = new List<ModuleCommand>();
		}

		public ICommand Command { get; private set; }

		public string Caption { get; private set; }

		public string Tooltip { get; set; }

		public string Permission { get; private set; }

		public string Icon { get; private set; }

		public Key Key { get; private set; }

		public ModifierKeys ModifierKeys { get; set; }

		public IList<ModuleCommand> Children { get; private set; }

		internal System.Func<bool> VisibleWhen { get; set; }

		/// <summary>
		/// Shown when the user holds the permission and the module allows it now.
		/// </summary>
		public bool IsVisible
		{
			get
			{
				return (string.IsNullOrEmpty(Permission) || Thread.CurrentPrincipal.IsInRole(Permission))
					&& (VisibleWhen == null || VisibleWhen());
			}
		}

		public void Refresh()
		{
			(Command as DelegateCommand)?.RaiseCanExecuteCommand();
			OnPropertyChanged(() => IsVisible);
			foreach (var child in Children)
				child.Refresh();
		}
	}
}
