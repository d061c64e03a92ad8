/*
 * Filter for invoice lists; it adds no criteria or fields beyond what PointFilterModel provides.
 */
using Ellenia.Core.Gui.Model.Common;
using Ellenia.Shelter.Services.Model.Cash;
using Ellenia.Shelter.Services.Model;

namespace Ellenia.Shelter.Gui.Model
{
	public class InvoicesFilterModel : PointFilterModel
	{
		public InvoicesFilterModel()
		{
		}
	}
}
