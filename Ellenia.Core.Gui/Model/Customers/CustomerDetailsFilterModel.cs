using System.Collections.Generic;
using Ellenia.Core.Gui.Model.Common;
using Ellenia.Core.Services.Model.Criteria;

namespace Ellenia.Core.Gui.Model
{
	/// <summary>
	/// Filter of a customer's details tab: the rows of the customer (IdCustomer) in the current point.
	/// </summary>
	public class CustomerDetailsFilterModel : PointFilterModel
	{
		private int _idCustomer;

		public int IdCustomer
		{
			get { return _idCustomer; }
			set { SetProperty(ref _idCustomer, value, () => IdCustomer); }
		}

		public override IList<ICriterion> BuildCriterions()
		{
			var criterions = base.BuildCriterions();
			criterions.Add(Expression.Eq("IdCustomer", IdCustomer));
			return criterions;
		}
	}
}
