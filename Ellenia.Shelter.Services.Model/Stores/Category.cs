/*
 * Store category that may nest under a parent. New instances start with Id -1, and the Parent
 * setter keeps IdParent in step with the parent, so IsChildren is true exactly when a parent id is
 * set.
 */
namespace Ellenia.Shelter.Services.Model.Stores
{
	[System.Serializable]
	public class Category
	{
		private Category _parent;
		private int _idStore;
		private Store _store;

		public Category()
		{
			Id = -1;
		}

		public Category(Store store)
		{
			Id = -1;
			Store = store;
		}

		public int Id { get; set;  }

		public int? IdParent { get; set;  }

		public Category Parent
		{
			get { return _parent; }
			set
			{
				_parent = value;
				// Unlike the other links here, a null parent also clears IdParent.
				IdParent = (_parent != null ? _parent.Id : (int?) null);
			}
		}

		public bool IsChildren
		{
			get { return IdParent.HasValue; }
		}

		public Store Store
		{
			get { return _store; }
			set
			{
				_store = value;
				if (value != null) _idStore = value.Id;
			}
		}

		public string Description { get; set;  }

		public int Sequence { get; set;  }

		public string FullDescription
		{

			get
			{
                // Only one parent level is shown, so a grandparent's description is not included.
                if (Parent == null) return Description;
                else return Parent.Description + " - " + Description;
			}
		}

		public int Unit { get; set;  }

		public int Sort { get; set;  }
	}
}
