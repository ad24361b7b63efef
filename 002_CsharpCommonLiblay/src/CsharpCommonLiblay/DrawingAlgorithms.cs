/*
 * Draws a straight line between two grid points and flood-fills a region of equal cells in an
 * IMap. It reports each point it produces to a callback supplied by the caller and writes nothing
 * itself. Fill runs a scanline fill driven by an int stack of four-value records (left, right, y,
 * pattern). PushStack scans the row above or below a filled span and pushes one record for each
 * run of matching cells. Push_DHCG pushes runs whose right end is already known. TypePattern holds
 * the vertical direction and which horizontal searches are still needed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belretra.CsharpCommonLiblay
{
	public static class DrawingAlgorithms
	{
		/// <summary>
		/// Bresenham-style stepping that passes the callback only the points strictly between begin
		/// and end, excluding both, so equal endpoints give no calls; e.g. (0,0)→(4,2) gives (1,0),
		/// (2,1), (3,1).
		/// </summary>
		public static void Line(Point begin, Point end, Action<Point> callback)
		{
			if ( callback == null )
				throw new ArgumentNullException( "callback" );
			

			Point current = begin;
			Point distance = new Point(Math.Abs( end.X - begin.X ), Math.Abs( end.Y - begin.Y ));
			// On a steep line Y advances every step and X only when the error drops below zero;
			// otherwise the two axes swap roles.
			bool steep = distance.Y > distance.X;
			// The error starts at half the major distance, so the minor axis steps near the middle
			// of each run.
			int error = Math.Max( distance.X, distance.Y ) / 2;
			int dir = ((end.Y < begin.Y) ? -1 : 1 ); //上下に動くために使用する
			int dirX = ((end.X < begin.X) ? -1 : 1 );
			while (current != end)
			{
				if (current != begin) 
					callback(current);

				if (steep) current.Y += dir; else current.X += dirX;
				error = error - Math.Min( distance.X, distance.Y );

				if (error < 0)
				{
					if (steep) current.X += dirX; else current.Y += dir;
					error = error + Math.Max( distance.X, distance.Y );
				}
			}
		}


		/// <summary>
		/// Reports every cell joined to start through horizontal or vertical neighbours whose value
		/// equals the value at start; the map is only read.
		/// </summary>
		public static void Fill<TElement> ( IMap<TElement> map, Point start, Action<Point> callback )
			where TElement : IEquatable<TElement> 
		{
			if ( start.X < 0 || start.Y < 0 || start.X >= map.Width || start.Y >= map.Height )
				throw new ArgumentOutOfRangeException( "start" );

			if ( callback == null )
				throw new ArgumentNullException( "callback" );


			TypePattern	pattern = TypePattern.A;
			var targetElement = map[ start ];
			Stack<int> stack = new Stack<int>();
			
			// Column 0 has nothing to its left, so pattern B skips the leftward search.
			if ( start.X == 0 )
				pattern = TypePattern.B;
			else if ( start.X == map.Width )
				pattern = TypePattern.D;


			// Each record is pushed as left, right, y, pattern and popped in reverse order; the
			// start is seeded twice, once toward lower y (A) and once toward higher y (E), so both
			// records report the start row.
			stack.Push( start.X );
			stack.Push( start.X );
			stack.Push( start.Y );
			stack.Push( (int)pattern );
			stack.Push( start.X );
			stack.Push( start.X );
			stack.Push( start.Y );
			stack.Push( (int)pattern + 4 ); //下へ進むパターン(E,F,H)でも積む

			while ( stack.Count > 0 )
			{
				pattern = (TypePattern)stack.Pop();
				int y  = stack.Pop();
				int right = stack.Pop();
				int	left = stack.Pop();
				int ret_left = left;
				int ret_right = right;

				// The span left..right is already known to match; C/G skip both searches, B/F skip
				// the leftward one, and D/H skip the rightward one.
				switch ( pattern )
				{
					case TypePattern.C:
					case TypePattern.G:
						break;

					default:
						switch ( pattern )
						{
							case TypePattern.B:
							case TypePattern.F:
								break;

							default:
								//左端に到達するまで探索する
								for ( ret_left--; ret_left >= 0 && targetElement.Equals( map[ new Point( ret_left, y ) ] ); ret_left-- )
									;
								// Each search loop stops one column past the last match, so it
								// steps back one.
								ret_left++;
								break;
						}
						switch ( pattern )
						{
							case TypePattern.D:
							case TypePattern.H:
								break;

							default:
								//右端に到達するまで探索する
								for ( ret_right++; ret_right < map.Width && targetElement.Equals( map[ new Point( ret_right, y ) ] ); ret_right++ )
									;
								ret_right--;
								break;
						}
						break;
				}

				foreach ( var item in Enumerable.Range( ret_left, ret_right - ret_left + 1 ).Select( (x) => new Point( x, y ) ) )
					callback( item );

				// The whole widened span continues in the record's own direction, while only the
				// overhangs beyond the original left..right are checked back toward the row the
				// span came from.
				switch ( pattern )
				{
					case TypePattern.A:
						PushStack( stack, ret_left, left - 1, y, 1, map, targetElement );
						PushStack( stack, right + 1, ret_right, y, 1, map, targetElement );
						PushStack( stack, ret_left, ret_right, y, -1, map, targetElement );
						break;

					case TypePattern.B:
						PushStack( stack, right + 1, ret_right, y, 1, map, targetElement );
						PushStack( stack, ret_left, ret_right, y, -1, map, targetElement );
						break;

					case TypePattern.C:
						PushStack( stack, ret_left, ret_right, y, -1, map, targetElement );
						break;

					case TypePattern.D:
						PushStack( stack, ret_left, left - 1, y, 1, map, targetElement );
						PushStack( stack, ret_left, ret_right, y, -1, map, targetElement );
						break;

					case TypePattern.E:
						PushStack( stack, ret_left, left - 1, y, -1, map, targetElement );
						PushStack( stack, right + 1, ret_right, y, -1, map, targetElement );
						PushStack( stack, ret_left, ret_right, y, 1, map, targetElement );
						break;

					case TypePattern.F:
						PushStack( stack, right + 1, ret_right, y, -1, map, targetElement );
						PushStack( stack, ret_left, ret_right, y, 1, map, targetElement );
						break;

					case TypePattern.G:
						PushStack( stack, ret_left, ret_right, y, 1, map, targetElement );
						break;

					case TypePattern.H:
						PushStack( stack, ret_left, left - 1, y, -1, map, targetElement );
						PushStack( stack, ret_left, ret_right, y, 1, map, targetElement );
						break;
				}
				
			}
		}

		/// <summary>
		/// インデックスを積んでくスタック
		/// </summary>
		private static void PushStack<TElement>( Stack<int> stack, int xl, int xr, int y, int dir , IMap<TElement> map, IEquatable<TElement> element ) 
			where TElement : IEquatable<TElement>   
		{
			int left = 0;
			bool leftOpen = false;
			bool secondLineResult = false;
			bool resultBuf = false;
			
			// Moves to row y+dir and splits columns xl..xr into runs of matching cells, pushing
			// one record per run; dir −1 gives patterns A–D and +1 gives E–H.
			y += dir;

			//yが上下限を超えていた場合は処理を終了する
			if ( y < 0 || y >= map.Height )
				return;

			//結果を格納
			secondLineResult = (( xl != 0 ) && ( element.Equals( map[ new Point( xl - 1, y ) ]) ));

			//もし結果が真だった場合は左端チェック
			if ( secondLineResult )
				leftOpen = (( xl != 0 ) && ( element.Equals( map[ new Point( xl - 1, y ) ] ) ));

			left = xl;

			for ( int n = xl; n <= xr; ++n )
			{
				//真偽値を格納
				secondLineResult = ( element.Equals( map[ new Point( n, y ) ] ) );

				//前回の値とが異なる場合
				if ( secondLineResult != resultBuf )
				{
					// A run that has just ended at n−1 has a known right end, so it gets D/H or
					// C/G; leftOpen is then cleared, so later runs get C/G.
					if ( !secondLineResult )
					{
						stack.Push( left );
						stack.Push( n - 1 );
						stack.Push( y );

						if ( leftOpen == true )
						{
							if ( dir == -1 )
								stack.Push( (int)TypePattern.D );
							else
								stack.Push( (int)TypePattern.H );

							leftOpen = false;
						}
						else if ( dir == -1 )
							stack.Push( (int)TypePattern.C );
						else
							stack.Push( (int)TypePattern.G );
					}
					else
					{
						left = n;
					}
				}
				resultBuf = secondLineResult;
			}

			// At the last column a trailing run ends at the border, so no rightward search is
			// needed.
			if ( xr == map.Width - 1 )
			{
				if ( secondLineResult )
					Push_DHCG( stack, xr, y, dir, left, leftOpen );
			}
			else
			{
				// If the cell after xr matches and the trailing run reaches xr, the run goes on
				// past the range and keeps the rightward search (A/E, or B/F without leftOpen).
				secondLineResult = element.Equals(map[ new Point( xr + 1, y ) ]);

				//最後の一つの時
				if ( secondLineResult )
				{
					if ( resultBuf )
					{
						stack.Push( left );
						stack.Push( xr );
						stack.Push( y );

						if ( leftOpen )
						{
							if ( dir == -1 )
								stack.Push( (int)TypePattern.A );
							else
								stack.Push( (int)TypePattern.E );
						}
						else if ( dir == -1 )
							stack.Push( (int)TypePattern.B );
						else
							stack.Push( (int)TypePattern.F );

						return;
					}
				}

				if ( ( resultBuf == true ) && ( secondLineResult == false ) )
					Push_DHCG( stack, xr, y, dir, left, leftOpen );
			}
		}

		/// <summary>
		/// Pushes the run left..xr, whose right end is fixed; D/H when leftOpen still needs a
		/// leftward search, else C/G.
		/// </summary>
		private static void Push_DHCG( Stack<int> stack, int xr, int y, int dir, int left, bool leftOpen )
		{
			stack.Push( left );
			stack.Push( xr );
			stack.Push( y );

			if ( leftOpen == true )
			{
				if ( dir == -1 )
					stack.Push( (int)TypePattern.D );
				else
					stack.Push( (int)TypePattern.H );
			}
			else if ( dir == -1 )
				stack.Push( (int)TypePattern.C );
			else
				stack.Push( (int)TypePattern.G );
		}


		/// <summary>
		/// Values 0–3 continue toward lower y and 4–7 toward higher y; adding 4 switches between
		/// the two halves, as the seed push does.
		/// </summary>
		private enum TypePattern : int
		{
			A = 0,
			B = 1,
			C = 2,
			D = 3,
			E = 4,
			F = 5,
			G = 6,
			H = 7,
		}

	}



}
