using System.Threading;
using Ellenia.Core.Gui.Model.Base;

namespace Ellenia.Core.Gui.Model
{
	/// <summary>
	/// One screen of a module; Permission is the role the user needs to open it (none: everybody).
	/// </summary>
	public class Option
	{
		public Option(string caption, string tooltip, string permission, ModuleViewModel model)
		{
			Caption = caption;
			Tooltip = tooltip;
			Permission = permission;
			Model = model;
		}

		public string Caption { get; private set; }

		public string Tooltip { get; private set; }

		public string Permission { get; private set; }

		public ModuleViewModel Model { get; private set; }

		public bool IsAllowed
		{
			get { return string.IsNullOrEmpty(Permission) || Thread.CurrentPrincipal.IsInRole(Permission); }
		}
	}
}
