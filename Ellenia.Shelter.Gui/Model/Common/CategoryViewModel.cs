/*
 * Turns a flat list of Category records into a two-level tree of selectable, expandable nodes for
 * a tree view. The static Get groups the records by IdParent and makes a node for each category
 * with no parent. Each such node gets child nodes built from the group whose key equals its Id,
 * and the constructor points each child's Parent back at the new node. Those Parent links are what
 * FullDescription and GetHierarchy walk upward through.
 */
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Gui.View.Base;
using Ellenia.Shelter.Services.Model.Stores;
using System.Collections.Generic;
using System.Linq;

namespace Ellenia.Shelter.Gui.Model.Common
{
    public class CategoryViewModel : ViewModel, ITreeViewItemModel
    {
        public CategoryViewModel(Category category, List<CategoryViewModel> children)
        {
            Category = category;
            Children = children;

            if (Children != null)
            {
                // Children are built before their parent exists, so the parent link is filled in
                // here, after construction.
                Children.ForEach(ch => ch.Parent = this);
            }
        }

        public Category Category { get; private set; }

        public int Id => Category.Id;

        public string Description => Category.Description;

        public string FullDescription
        {
            get
            {
                if (Parent == null)
                {
                    return Description;
                }
                else
                {
                    // Only the direct parent's own Description is prefixed, not its
                    // FullDescription, so the result spans at most two levels, such as "Parent -
                    // Child".
                    return Parent.Description + " - " + Description;
                }
            }
        }

        public CategoryViewModel Parent { get; set; }

        public List<CategoryViewModel> Children { get; set; }

        public string SelectedValuePath => Description;

        public string DisplayValuePath => Description;

        private bool _isExpanded;
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set { SetProperty(ref _isExpanded, value, () => IsExpanded); }
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set { SetProperty(ref _isSelected, value, () => IsSelected); }
        }

        public IEnumerable<ITreeViewItemModel> GetHierarchy()
        {
            // The ascending walk yields this node and then each ancestor up to the root; reversing
            // it gives root first. For a child under a root, that is root, then child.
            return GetAscendingHierarchy().Reverse();
        }

        public IEnumerable<ITreeViewItemModel> GetChildren()
        {
            return this.Children;
        }

        IEnumerable<CategoryViewModel> GetAscendingHierarchy()
        {
            yield return this;
            for (CategoryViewModel current = this; current.Parent != null; current = current.Parent)
                yield return current.Parent;
        }

        public static IList<CategoryViewModel> Get(IList<Category> categories)
        {
            var grouped = categories.GroupBy(x => x.IdParent).ToList();
            // First throws when no category has a null IdParent. Categories whose IdParent matches
            // no root are dropped. Children are created with null Children, so grandchildren never
            // appear, and a root with no matching group gets null Children.
            return grouped.First(x => !x.Key.HasValue).ToList()
                .Select(c => new CategoryViewModel(c, grouped.FirstOrDefault(g => g.Key == c.Id)?.Select(x => new CategoryViewModel(x, null)).ToList()))
                .ToList();
        }
    }
}
