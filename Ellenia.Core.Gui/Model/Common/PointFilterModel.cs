using System.Collections.Generic;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Criteria;

namespace Ellenia.Core.Gui.Model.Common
{
	/// <summary>
	/// Filter of a registry: its criteria always keep to the point (company) the user works for;
	/// CriterionDescription tells them in words for printouts.
	/// </summary>
	public class PointFilterModel : ViewModel
	{
		private string _criterionDescription;

		public string CriterionDescription
		{
			get { return _criterionDescription; }
			set { SetProperty(ref _criterionDescription, value, () => CriterionDescription); }
		}

		public virtual IList<ICriterion> BuildCriterions()
		{
			CriterionDescription = string.Empty;
			var criterions = new List<ICriterion>();
			var identity = PrincipalHelper.Identity;
			if (identity != null && identity.Company != null)
				criterions.Add(Expression.Eq("IdCompany", identity.Company.Id));
			return criterions;
		}

		public virtual void ClearCriterions()
		{
			CriterionDescription = string.Empty;
		}

		/// <summary>
		/// A document number typed in part or whole, e.g. "15/2024" finds "PZ 15/2024".
		/// </summary>
		protected ICriterion DocNumberCriterion(string propertyName, string value)
		{
			return Expression.Like(propertyName, "%" + value.Trim() + "%");
		}
	}
}
