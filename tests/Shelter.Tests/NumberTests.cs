/*
 * Checks the Number type, which needs no database, so the class is outside the Database
 * collection. It covers numbering per month, stepping and parsing with a prefix, the sort order
 * and LIKE pattern of the stored form, and validation of typed numbers.
 */
using System;
using Ellenia.Core.Services.Model;
using Xunit;

namespace Ellenia.Shelter.Tests
{
	public class NumberTests
	{
		[Fact]
		public void NumbersOfAPeriodStepAndSortAsStored()
		{
			var first = Number.First(NumberingType.byMonth, new DateTime(2024, 5, 7));
			Assert.Equal("1/05/2024", first.ToShortString());

			var typed = new Number("9/05/2024", "P");
			Assert.Equal("P 10/05/2024", typed.Next().ToString());
			Assert.Equal(typed, Number.Parse("P 9/05/2024"));

			// The stored form of number 10 sorts after number 9 of the same period and matches its pattern.
			Assert.True(string.CompareOrdinal(typed.Next().RawNumber, typed.RawNumber) > 0);
			// AllIn yields a pattern for the whole month; with its trailing % removed, it is a
			// prefix of the stored May number.
			var pattern = ((Number)Number.AllIn(NumberingType.byMonth, new DateTime(2024, 5, 30), "P")).RawNumber;
			Assert.StartsWith(pattern.TrimEnd('%'), typed.RawNumber);
		}

		/// <summary>
		/// A by-year number needs its /year part, month 13 is refused, and a sequence number needs
		/// at least minLength digits, so 12 fails and 012 passes.
		/// </summary>
		[Theory]
		[InlineData("12/2024", NumberingType.byYear, 1, true)]
		[InlineData("12", NumberingType.byYear, 1, false)]
		[InlineData("12/13/2024", NumberingType.byMonth, 1, false)]
		[InlineData("12", NumberingType.Sequence, 3, false)]
		[InlineData("012", NumberingType.Sequence, 3, true)]
		public void TypedNumberMustFitTheNumbering(string number, NumberingType type, int minLength, bool valid)
		{
			Assert.Equal(valid, Number.IsValidNumber(number, type, minLength));
		}

		[Fact]
		public void TextThatIsNoNumberIsNotValid()
		{
			Assert.False(Number.Parse("Burek").IsValidFormat);
		}
	}
}
