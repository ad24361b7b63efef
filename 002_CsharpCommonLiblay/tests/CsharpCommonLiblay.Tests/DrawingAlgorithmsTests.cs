/*
 * Unit tests for the line and fill algorithms. A small string-backed map records fills, and a
 * helper collects the points that the line algorithm calls back, so results can be compared with
 * literal expectations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Belretra.CsharpCommonLiblay.Tests
{
	public class DrawingAlgorithmsTests
	{
		/// <summary>
		/// Grid whose rows are given as digit strings, so each test can lay out its map in a
		/// readable form.
		/// </summary>
		private class RowsMap : IMap<byte>
		{
			private readonly byte[][] rows;
			/// <summary>
			/// Subtracting '0' maps each character to its digit, so "101" becomes the bytes 1,0,1;
			/// cells are stored as rows[y][x], and Width is read from the first row.
			/// </summary>
			public RowsMap(params string[] rows) { this.rows = rows.Select(r => r.Select(c => (byte)(c - '0')).ToArray()).ToArray(); }
			public int Width => rows[0].Length;
			public int Height => rows.Length;
			public byte this[Point p] { get => rows[p.Y][p.X]; set => rows[p.Y][p.X] = value; }
		}

		private static List<Point> LinePoints(Point begin, Point end)
		{
			var points = new List<Point>();
			DrawingAlgorithms.Line(begin, end, points.Add);
			return points;
		}

		[Fact]
		public void Line_CallsBackThePointsBetweenFallingAndRisingEnds()
		{
			// The ends are not returned: from (0,0) to (5,2) only four inner points come back, one
			// per x step, with y going 0,1,1,2.
			Assert.Equal(new[] { new Point(1, 0), new Point(2, 1), new Point(3, 1), new Point(4, 2) }, LinePoints(new Point(0, 0), new Point(5, 2)));
			Assert.Equal(new[] { new Point(1, 4), new Point(2, 3), new Point(3, 2), new Point(4, 1) }, LinePoints(new Point(0, 5), new Point(5, 0)));
			// A steep line steps once per y instead, and the next line runs right to left.
			Assert.Equal(new[] { new Point(0, 1), new Point(1, 2), new Point(1, 3), new Point(2, 4) }, LinePoints(new Point(0, 0), new Point(2, 5)));
			Assert.Equal(new[] { new Point(4, 0), new Point(3, 1), new Point(2, 1), new Point(1, 2) }, LinePoints(new Point(5, 0), new Point(0, 2)));
			Assert.Throws<ArgumentNullException>(() => DrawingAlgorithms.Line(new Point(0, 0), new Point(5, 2), null));
		}

		/// <summary>
		/// In the second case the 0 cells wind around the 1s from (0,0) to (3,0), so every 0 cell
		/// is reached, not just those in the start row.
		/// </summary>
		[Theory]
		[InlineData(new[] { "101", "101", "101", "111" }, 1, 0, "1,0 1,1 1,2")]
		[InlineData(new[] { "0100", "0101", "0001", "1111" }, 0, 0, "0,0 2,0 3,0 0,1 2,1 0,2 1,2 2,2")]
		public void Fill_ReachesTheWholeRegionOfTheStart(string[] rows, int x, int y, string expected)
		{
			var map = new RowsMap(rows);
			DrawingAlgorithms.Fill<byte>(map, new Point(x, y), p => map[p] = 2);
			// Filled cells are found by the value 2, which no input digit uses; both sides are
			// sorted, so the order of the callbacks does not matter.
			var filled = Extensions.Range2D(map.Width, map.Height).Where(p => map[p] == 2).Select(p => p.X + "," + p.Y);
			Assert.Equal(expected.Split(' ').OrderBy(s => s), filled.OrderBy(s => s));
		}

		[Fact]
		public void Fill_RejectsAStartOutsideTheMapAndANullCallback()
		{
			var map = new RowsMap("00", "00");
			// x = 2 equals Width, one cell past the right edge.
			Assert.Throws<ArgumentOutOfRangeException>(() => DrawingAlgorithms.Fill<byte>(map, new Point(2, 0), p => map[p] = 2));
			Assert.Throws<ArgumentOutOfRangeException>(() => DrawingAlgorithms.Fill<byte>(map, new Point(0, -1), p => map[p] = 2));
			Assert.Throws<ArgumentNullException>(() => DrawingAlgorithms.Fill<byte>(map, new Point(0, 0), null));
		}
	}
}
