using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Ellenia.Core.Gui.Model.Base;

namespace Ellenia.Shelter.Gui.View.Modules
{
	/// <summary>
	/// Runs a module's own command from its screen, e.g. a double-click on a row runs the command
	/// bound to Enter (details, edit), as the key would.
	/// </summary>
	public static class ModuleCommands
	{
		/// <summary>
		/// Runs the first visible and enabled command of the module bound to the key; false when
		/// there is none.
		/// </summary>
		public static bool Execute(object module, Key key)
		{
			var model = module as ModuleViewModel;
			if (model == null)
				return false;

			var command = Flatten(model.Commands).FirstOrDefault(x => x.Key == key && x.ModifierKeys == ModifierKeys.None
				&& x.IsVisible && x.Command != null && x.Command.CanExecute(null));
			if (command == null)
				return false;

			command.Command.Execute(null);
			return true;
		}

		/// <summary>
		/// A double-click on a row of the grid (not on its header or empty space) runs the
		/// module's command bound to Enter.
		/// </summary>
		public static void OnRowDoubleClick(DataGrid grid, MouseButtonEventArgs e)
		{
			if (e.ChangedButton != MouseButton.Left || !(ItemsControl.ContainerFromElement(grid, e.OriginalSource as DependencyObject) is DataGridRow))
				return;

			if (Execute(grid.DataContext, Key.Return))
				e.Handled = true;
		}

		private static IEnumerable<ModuleCommand> Flatten(IEnumerable<ModuleCommand> commands)
		{
			return commands.SelectMany(x => new[] { x }.Concat(Flatten(x.Children)));
		}
	}
}
