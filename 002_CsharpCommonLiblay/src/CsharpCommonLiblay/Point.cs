/*
 * Mutable integer grid coordinate used by the drawing algorithms; equality compares both
 * coordinates, and Empty is (0, 0).
 */
namespace Belretra.CsharpCommonLiblay
{
	// 構造体でやってみる!
	public struct Point
	{
		public Point( int x, int y ) : this() {
			X = x;
			Y = y;
		}

		public int X { get; set; }
		public int Y { get; set; }

		public static bool operator ==( Point a, Point b ) => a.X == b.X && a.Y == b.Y;
		public static bool operator !=( Point a, Point b ) => a.X != b.X || a.Y != b.Y;
		public override string ToString() {
			// Doubled braces print as literal braces, so (3,4) gives "X:{3},Y:{4}".
			return string.Format("X:{{{0}}},Y:{{{1}}}",this.X,this.Y);
		}


		public static readonly Point Empty = new Point();

	}


}
