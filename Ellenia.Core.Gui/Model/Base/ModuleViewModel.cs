using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Ellenia.Core.Gui.Model.Base
{
	/// <summary>
	/// A module screen of the main window with its commands; it is initialized when first activated.
	/// </summary>
	public class ModuleViewModel : ViewModel
	{
		private ObservableCollection<ModuleCommand> _commands;
		private bool _initialized;

		public ObservableCollection<ModuleCommand> Commands
		{
			get { return _commands ?? (_commands = new ObservableCollection<ModuleCommand>(BuildCommands(new ModuleCommandBuilder()))); }
		}

		protected virtual IList<ModuleCommand> BuildCommands(IModuleCommandBuilder mcBuilder)
		{
			return mcBuilder.ToList();
		}

		/// <summary>
		/// Shows the module: initializes it once, then lets it refresh.
		/// </summary>
		public void Activate()
		{
			EnsureInitialized();
			OnActivate();
			RefreshCommandsState();
		}

		protected void EnsureInitialized()
		{
			if (_initialized)
				return;
			_initialized = true;
			OnInitialize();
		}

		protected virtual void OnActivate()
		{
		}

		public virtual void RefreshCommandsState()
		{
			foreach (var command in Commands)
				command.Refresh();
		}
	}
}
