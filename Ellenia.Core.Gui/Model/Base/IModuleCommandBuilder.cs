/*
 * Collects a module's ribbon commands in order through chained calls, each returning the builder
 * itself; ToList gives the collected list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Ellenia.Core.Gui.Model.Base
{
	/// <summary>
	/// Builds the commands of a module one after another.
	/// </summary>
	public interface IModuleCommandBuilder
	{
		IModuleCommandBuilder AddNewCommand(ICommand command, string caption, string tooltip, string permission, string icon, Key key = Key.None, Func<bool> visible = null);

		IModuleCommandBuilder AddNewGroup(string caption, string tooltip, string permission, string icon, params ModuleCommand[] commands);

		IList<ModuleCommand> ToList();
	}

	internal class ModuleCommandBuilder : IModuleCommandBuilder
	{
		private readonly List<ModuleCommand> _commands = new List<ModuleCommand>();

		public IModuleCommandBuilder AddNewCommand(ICommand command, string caption, string tooltip, string permission, string icon, Key key = Key.None, Func<bool> visible = null)
		{
			_commands.Add(new ModuleCommand(command, caption, permission, icon, key) { Tooltip = tooltip, VisibleWhen = visible });
			return this;
		}

		public IModuleCommandBuilder AddNewGroup(string caption, string tooltip, string permission, string icon, params ModuleCommand[] commands)
		{
			// A group has no command of its own, no key and no visibility condition; the given
			// commands become its Children in the order passed.
			var group = new ModuleCommand(null, caption, permission, icon) { Tooltip = tooltip };
			foreach (var command in commands)
				group.Children.Add(command);
			_commands.Add(group);
			return this;
		}

		public IList<ModuleCommand> ToList()
		{
			// The builder's own list, not a copy: commands added after this call appear in it too.
			return _commands;
		}
	}
}
