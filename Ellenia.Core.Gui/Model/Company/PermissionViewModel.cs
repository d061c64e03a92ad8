using System.Collections.Generic;
using System.Linq;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Services.Model.Security;

namespace Ellenia.Core.Gui.Model
{
	/// <summary>
	/// A node of the user's permission tree: ticking it ticks its children and its parents (a
	/// permission is of no use without its group); clearing it clears its children.
	/// </summary>
	public class PermissionViewModel : ViewModel
	{
		private readonly PermissionViewModel _parent;
		private bool _isChecked;
		private bool _isExpanded = true;

		public PermissionViewModel(Permission permission, PermissionViewModel parent, ICollection<string> checkedIds)
		{
			_parent = parent;
			Id = permission.Id;
			Name = permission.Name;
			_isChecked = checkedIds.Contains(permission.Id);
			Children = permission.Children.Select(x => new PermissionViewModel(x, this, checkedIds)).ToList();
		}

		public string Id { get; private set; }

		public string Name { get; private set; }

		public IList<PermissionViewModel> Children { get; private set; }

		public bool IsExpanded
		{
			get { return _isExpanded; }
			set { SetProperty(ref _isExpanded, value, () => IsExpanded); }
		}

		public bool IsChecked
		{
			get { return _isChecked; }
			set
			{
				if (!SetProperty(ref _isChecked, value, () => IsChecked))
					return;
				foreach (var child in Children)
					child.IsChecked = value;
				if (value && _parent != null)
					_parent.CheckUp();
			}
		}

		/// <summary>
		/// The ids of the ticked nodes of this subtree.
		/// </summary>
		public IEnumerable<string> CheckedIds()
		{
			return (IsChecked ? new[] { Id } : new string[0]).Concat(Children.SelectMany(x => x.CheckedIds()));
		}

		private void CheckUp()
		{
			if (SetProperty(ref _isChecked, true, () => IsChecked) && _parent != null)
				_parent.CheckUp();
		}
	}
}
