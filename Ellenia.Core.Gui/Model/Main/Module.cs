using System.Collections.Generic;
using System.Linq;
using Ellenia.Core.Gui.Model.Base;

namespace Ellenia.Core.Gui.Model
{
	/// <summary>
	/// A module of the main window: its options (screens) under one caption and icon. A module
	/// with no caption and no options is a separator.
	/// </summary>
	public class Module : ViewModel
	{
		private string _info;
		private IList<Option> _allowedOptions = new List<Option>();
		private Option _currentOption;

		public Module(string caption, string tooltip, string imageUri, IList<Option> options)
		{
			Caption = caption;
			Tooltip = tooltip;
			ImageUri = imageUri;
			Options = options ?? new List<Option>();
		}

		public string Caption { get; private set; }

		public string Tooltip { get; private set; }

		public string ImageUri { get; private set; }

		public IList<Option> Options { get; private set; }

		public bool IsSeparator
		{
			get { return Caption == null && Options.Count == 0; }
		}

		/// <summary>
		/// Badge shown beside the caption, e.g. the number of today's tasks; null shows none.
		/// </summary>
		public string Info
		{
			get { return _info; }
			set { SetProperty(ref _info, value, () => Info); }
		}

		/// <summary>
		/// The options the logged-in user may open.
		/// </summary>
		public IList<Option> AllowedOptions
		{
			get { return _allowedOptions; }
			private set { SetProperty(ref _allowedOptions, value, () => AllowedOptions); }
		}

		public Option CurrentOption
		{
			get { return _currentOption; }
			set { SetProperty(ref _currentOption, value, () => CurrentOption); }
		}

		/// <summary>
		/// Takes the options the current principal may open; false when none is left.
		/// </summary>
		internal bool ApplyPermissions()
		{
			AllowedOptions = Options.Where(x => x.IsAllowed).ToList();
			if (CurrentOption != null && !AllowedOptions.Contains(CurrentOption))
				CurrentOption = null;
			return AllowedOptions.Any();
		}
	}
}
