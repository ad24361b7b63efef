/*
 * Unit tests for Point and the library's extension methods. They cover nullable-bool and regex
 * helpers, collection builders and enumerators, and the flattening and walking of two-dimensional
 * arrays, each checked against literal results.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Belretra.CsharpCommonLiblay.Tests
{
	public class ExtensionsTests
	{
		/// <summary>
		/// Explicit values let the name-to-value dictionary be checked exactly.
		/// </summary>
		private enum Color { Red = 1, Blue = 2 }

		[Fact]
		public void Point_ComparesAndPrints()
		{
			Assert.True(new Point(1, 2) == new Point(1, 2));
			Assert.True(new Point(1, 2) != new Point(1, 3));
			Assert.False(new Point(0, 0) != Point.Empty);
			// The printed form keeps braces around each coordinate.
			Assert.Equal("X:{1},Y:{2}", new Point(1, 2).ToString());
		}

		[Fact]
		public void IsTrueAndRegexReplace()
		{
			Assert.True(((bool?)true).IsTrue());
			Assert.False(((bool?)false).IsTrue());
			// A null value counts as not true.
			Assert.False(((bool?)null).IsTrue());
			// Each run of digits becomes one dash, so "22" yields a single "-".
			Assert.Equal("a-B-c", "a1B22c".RegexReplace("[0-9]+", "-"));
			Assert.Equal("a-c", "aBc".RegexReplace("b", "-", RegexOptions.IgnoreCase));
		}

		[Fact]
		public void CollectionExtensions()
		{
			var list = new List<int> { 0 };
			// Items are appended to the given collection, which keeps its 0 and is returned.
			Assert.Same(list, new[] { 1, 2 }.ToCollection(list));
			Assert.Equal(new[] { 0, 1, 2 }, list);

			var arrayList = new ArrayList();
			Assert.Same(arrayList, arrayList.AddRenge(new object[] { 1, "x" }));
			Assert.Equal(new object[] { 1, "x" }, arrayList.Cast<object>());

			Assert.Equal(new Dictionary<string, int> { ["a"] = 1, ["b"] = 2 }, new[] { "a", "b" }.ToDictionary(new[] { 1, 2 }));
			// Keys and values of different lengths are rejected.
			Assert.Throws<ArgumentException>(() => new[] { "a", "b" }.ToDictionary(new[] { 1 }));
			Assert.Equal(new Dictionary<string, Color> { ["Red"] = Color.Red, ["Blue"] = Color.Blue }, Extensions.GetEnumNameValuePar<Color>());

			var seen = new List<int>();
			var source = new[] { 1, 2, 3, 4, 5 };
			Assert.Same(source, source.Do(seen.Add));
			Assert.Equal(source, seen);
			// Pairs do not overlap; the leftover 5 is dropped.
			Assert.Equal(new[] { Tuple.Create(1, 2), Tuple.Create(3, 4) }, source.Pairwise());

			Assert.Equal("1, 2, 3", new[] { 1, 2, 3 }.Join(", "));
			// Both null and empty input join to an empty string.
			Assert.Equal("", ((int[])null).Join(','));
			Assert.Equal("", new int[0].Join(','));
		}

		[Fact]
		public void TwoDimensionalArrayExtensions()
		{
			var array = new[,] { { 1, 2, 3 }, { 4, 5, 6 } };
			// The first index varies fastest: 1,4 is column 0, then 2,5 and 3,6.
			Assert.Equal(new[] { 1, 4, 2, 5, 3, 6 }, array.To1DArray());
			Assert.Equal(new[] { 4, 5, 6 }, array.EnumerateRowValue(1));
			Assert.Equal(new[] { 3, 6 }, array.EnumerateColumValue(2));
			// Points run x-major, with y from 0 to height - 1 inside each x.
			Assert.Equal(new[] { new Point(0, 0), new Point(0, 1), new Point(1, 0), new Point(1, 1), new Point(2, 0), new Point(2, 1) }, Extensions.Range2D(3, 2));
		}
	}
}
