/*
 * Filter for the inventory list; it defines no criteria of its own, so building and clearing both
 * come unchanged from PointFilterModel.
 */
using Ellenia.Core.Gui.Model;
using Ellenia.Core.Gui.Model.Common;
using Ellenia.Core.Services.Model.Criteria;

namespace Ellenia.Shelter.Gui.Model
{
	public class StoreInventoryFilterModel : PointFilterModel
	{
		public StoreInventoryFilterModel()
		{
		}
	}
}
