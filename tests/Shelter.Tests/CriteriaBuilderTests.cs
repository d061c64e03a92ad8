/*
 * Tests how CriteriaBuilder turns criteria into text, and that it refuses a null criterion.
 */
using Ellenia.Core.Services;
using Xunit;
using Expression = Ellenia.Core.Services.Model.Criteria.Expression;

namespace Ellenia.Shelter.Tests
{
	public class CriteriaBuilderTests
	{
		[Fact]
		public void MultiLikeBecomesAlternativesOfAllWords()
		{
			// Worked example: "czarny kot|pies" splits at | into two alternatives. Words split at
			// spaces inside an alternative are joined with and, so "czarny kot" needs both words
			// and "pies" alone is enough.
			var criterion = CriteriaBuilder.Create(Expression.MultiLike("Description", "czarny kot|pies"));

			Assert.Equal("((Description like %czarny% and Description like %kot%) or Description like %pies%)", criterion.ToString());
		}

		[Fact]
		public void UnknownCriterionIsRefused()
		{
			// Assert.Throws matches the exact type, so only a plain System.Exception passes, not a
			// derived one.
			Assert.Throws<System.Exception>(() => CriteriaBuilder.Create((Ellenia.Core.Services.Model.Criteria.ICriterion)null));
		}
	}
}
