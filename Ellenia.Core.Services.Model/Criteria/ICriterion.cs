namespace Ellenia.Core.Services.Model.Criteria
{
	/// <summary>
	/// A filter condition built by the client and translated to NHibernate by CriteriaBuilder.
	/// </summary>
	public interface ICriterion
	{
	}
}
