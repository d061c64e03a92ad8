using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Gui.Model.Main;

namespace Ellenia.Core.Gui.View.Main
{
	/// <summary>
	/// The modules of the main window (DataContext: ModulesViewModel); it shows while the model's
	/// IsVisible is set. The keys of the current screen's commands run them,
	/// except keys typed into a text box.
	/// </summary>
	public partial class ModulesView : UserControl
	{
		public ModulesView()
		{
			InitializeComponent();
			SetBinding(VisibilityProperty, new Binding("IsVisible") { Converter = new System.Windows.Controls.BooleanToVisibilityConverter() });
		}

		private void OnKeyDown(object sender, KeyEventArgs e)
		{
			var model = (DataContext as ModulesViewModel)?.CurrentModule?.CurrentOption?.Model;
			if (model == null || e.OriginalSource is System.Windows.Controls.Primitives.TextBoxBase)
				return;

			var key = e.Key == Key.System ? e.SystemKey : e.Key;
			var command = Flatten(model.Commands).FirstOrDefault(x => x.Key != Key.None && x.Key == key && x.ModifierKeys == Keyboard.Modifiers
				&& x.IsVisible && x.Command != null && x.Command.CanExecute(null));
			if (command == null)
				return;

			command.Command.Execute(null);
			e.Handled = true;
		}

		private static IEnumerable<ModuleCommand> Flatten(IEnumerable<ModuleCommand> commands)
		{
			return commands.SelectMany(x => new[] { x }.Concat(Flatten(x.Children)));
		}
	}
}
