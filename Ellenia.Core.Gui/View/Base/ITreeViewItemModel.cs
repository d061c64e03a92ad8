using System.Collections.Generic;

namespace Ellenia.Core.Gui.View.Base
{
	/// <summary>
	/// A node of a tree chosen from a drop-down (ComboBoxEx).
	/// </summary>
	public interface ITreeViewItemModel
	{
		string SelectedValuePath { get; }

		string DisplayValuePath { get; }

		bool IsExpanded { get; set; }

		bool IsSelected { get; set; }

		IEnumerable<ITreeViewItemModel> GetHierarchy();

		IEnumerable<ITreeViewItemModel> GetChildren();
	}
}
