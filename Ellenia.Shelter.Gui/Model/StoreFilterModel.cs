/*
 * Filter for store listings. Each field that is set adds one criterion to the list built by
 * PointFilterModel and appends a readable label to CriterionDescription, so a printout can show
 * what was filtered. Zero, null or empty means "no filter" for every field. The category list is
 * looked up by StoreId, so it follows the chosen store. ClearCriterions puts each field back to
 * that unfiltered value, then calls the base reset.
 */
using System.Collections.Generic;
using System.Linq;

using Ellenia.Core.Gui.Model;
using Ellenia.Core.Gui.Model.Common;
using Ellenia.Shelter.Gui.Model.Common;
using Ellenia.Shelter.Gui.Properties;
using Ellenia.Shelter.Services.Model.Stores;
using Ellenia.Core.Services.Model.Criteria;

namespace Ellenia.Shelter.Gui.Model
{
	public class StoreFilterModel : PointFilterModel
	{
		public StoreFilterModel()
		{
			// Zero is the "any status" value, since BuildCriterions filters on Status only when it
			// is positive.
			Status = 0;
		}

		private string _description;
		public string Description
		{
			get
			{
				return _description;
			}
			set
			{
				SetProperty(ref _description, value, () => Description);
			}
		}

		/// <summary>
		/// Zero means no store chosen; only a positive id produces a criterion and also selects
		/// which category list Categories returns.
		/// </summary>
		private int _storeId;
		public int StoreId
		{
			get
			{
				return _storeId;
			}
			set
			{
				SetProperty(ref _storeId, value, () => StoreId);
			}
		}

		public IList<Store> Stores
		{
			get
			{
				return Global.Stores;
			}
		}

		private CategoryViewModel _category;
		public CategoryViewModel Category
		{
			get
			{
				return _category;
			}
			set
			{
				SetProperty(ref _category, value, () => Category);
			}
		}

		/// <summary>
		/// Reads the global category tree indexed by the current StoreId, so the returned list
		/// changes whenever StoreId changes.
		/// </summary>
		public IList<CategoryViewModel> Categories
		{
			get
			{
				return Global.CategoriesTree[StoreId];
			}
		}

		private int _status;
		public int Status
		{
			get
			{
				return _status;
			}
			set
			{
				SetProperty(ref _status, value, () => Status);
			}
		}
		/// <summary>
		/// Gives the label for each Status value in CriterionDescription; any positive Status must
		/// be a key here, or the dictionary indexer in BuildCriterions throws KeyNotFoundException.
		/// </summary>
		public IDictionary<int, string> Statuses = new Dictionary<int, string>() 
												{ 
                                                    { 0, ""},
													{ 1, ""}
						};

		/// <summary>
		/// Builds criteria used to filter items.
		/// </summary>
		/// <returns></returns>
		public override IList<ICriterion> BuildCriterions()
		{
			// Starts from the base criteria and appends to that list; CriterionDescription is
			// extended with +=, so labels pile up after whatever the base wrote.
			IList<ICriterion> criterions = base.BuildCriterions();

			if (StoreId > 0)
			{
				criterions.Add(Expression.Eq("IdStore", StoreId));
				// Label text is the matching store's Description from Global.Stores; if no store
				// has that id, FirstOrDefault gives null and string.Format leaves the value after
				// the colon empty.
				CriterionDescription += string.Format(Resources.FIELD_STORE_HISTORY_STORE + ": {0}",
					Stores.Where(x => x.Id == StoreId).Select(x => x.Description).FirstOrDefault());
			}

			if (Category != null && Category.Id > 0)
			{
				// Keeps rows in the chosen category or directly under it: with Category.Id 5, rows
				// with IdCategory 5 or IdParentCategory 5 both pass.
				criterions.Add(Expression.Or(
					Expression.Eq("IdCategory", Category.Id),
					Expression.Eq("IdParentCategory", Category.Id)));

				CriterionDescription += string.Format(Resources.FIELD_STORE_HISTORY_CATEGORY + ": {0}",
					Categories.Where(x => x.Id == Category.Id).Select(x => x.FullDescription).FirstOrDefault());
			}

			if (Status > 0)
			{
				criterions.Add(Expression.Eq("Status", Status));
				CriterionDescription += string.Format(Resources.FIELD_STORE_HISTORY_STATUS + ": {0}", Statuses[Status]);
			}

			// A description filter matches Description by MultiLike or MoreDescription exactly, so
			// one text box searches two columns.
			if (!string.IsNullOrEmpty(Description))
			{
				criterions.Add(Expression.Or(
					Expression.MultiLike("Description", Description), 
					Expression.Eq("MoreDescription", Description)));

				CriterionDescription += string.Format(Resources.FIELD_STORE_HISTORY_DESCRIPTION + ": {0}", Description);
			}

			return criterions;
		}

		/// <summary>
		/// Clears all criteria.
		/// </summary>
		public override void ClearCriterions()
		{
			// Resets to the same values BuildCriterions treats as unset, so the next build adds
			// none of these criteria.
			StoreId = 0;
			Status = 0;
			Category = null;
			Description = null;
			base.ClearCriterions();
		}
	}
}
