/*
 * Static helpers, mostly extensions sharing no state: they flatten or read two-dimensional arrays,
 * join sequences to text, zip keys with values into dictionaries, run actions over sequences and
 * split them into pairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections;

namespace Belretra.CsharpCommonLiblay
{
	public static partial class Extensions
	{
		#region generic コレクション拡張
		public static Dictionary<string, TEnum> GetEnumNameValuePar<TEnum >()
		{
			// Keys are each value's ToString, i.e. its member name.
			return Enum.GetValues(typeof(TEnum)).Cast<TEnum>().ToDictionary(e => e.ToString(), e => e);
		}

		public static IList AddRenge<TList>(this TList list, object[] add )
			where TList : IList
		{
			for (int n = 0; n < add.Length; n++)
			{
				list.Add(add[n]);
			}
			return list;
		}

		public static T[] To1DArray<T>(this T[,] array)
		{
			T[] ret = new T[ array.GetLength(0) * array.GetLength(1) ];

			for (int n = 0; n < ret.Length; n++)
				ret[n] = array[n % array.GetLength(0), n / array.GetLength(0)];

			return ret;
		}

		public static IEnumerable<Point> Range2D(int witdh, int height)
		{
			// x is the outer loop: (0,0),(0,1)... come before (1,0).
			return from x in Enumerable.Range(0, witdh)
					 from y in Enumerable.Range(0, height)
					 select ( new Point() { X = x, Y = y } );
		}

		/// <summary>
		/// Arrayの値を列指定して列挙する
		/// </summary>
		public static IEnumerable<T> EnumerateRowValue<T>(this T[,] array, int colom)
		{
			for (int n = 0; n < array.GetLength(1); n++)
			{
				// First index stays fixed at colom; the second runs its full length.
				yield return array[colom, n];
			}
		}

		/// <summary>
		/// Arrayの値を行指定して列挙する
		/// </summary>
		public static IEnumerable<T> EnumerateColumValue<T>(this T[,] array, int row)
		{
			for (int n = 0; n < array.GetLength(0); n++)
			{
				yield return array[n, row];
			}
		}
		#endregion

		#region generic 型指定総称メソッド
		public static string Join<TItem, TSep>(this IEnumerable<TItem> enuml, TSep separator)
		{
			if (enuml == null)
				return string.Empty;

			var builder = new StringBuilder();

			using (var en = enuml.GetEnumerator())
				if (en != null && en.MoveNext())
				{
					builder.Append(en.Current);


					while (en.MoveNext())
						builder.Append(separator).Append(en.Current);
				}

			return builder.ToString();
		}

		public static Dictionary<TKey, TValue> ToDictionary<TKey,TValue>(this IEnumerable<TKey> IEkeys ,IEnumerable<TValue> IEvalues)
		{
			var ret = new Dictionary<TKey, TValue>();
			var keys = IEkeys.ToArray();
			var values = IEvalues.ToArray();

			// Both are materialized to compare lengths; a duplicate key still throws from Add.
			if (keys.Length != values.Length)
				throw new ArgumentException("keys.Lengeth != values.Length");

			for (int n = 0; n < keys.Length; n++)
				ret.Add(keys[n], values[n]);


			return  ret ;
		}
		#endregion

		#region Do拡張
		public static IEnumerable<T> Do<T>(this IEnumerable<T> collection, Action<T> func)
		{
			// Runs eagerly and returns the same sequence, which later consumers enumerate again.
			foreach (var item in collection)
				func(item);

			return collection;
		}

		public static IEnumerable<Tuple<T,T>> Pairwise<T>(this IEnumerable<T> collection)
		{
			// Zip with Skip(1) yields overlapping pairs; keeping even indices makes them disjoint,
			// so [1,2,3,4,5] gives (1,2),(3,4) and drops the 5.
			return collection.Zip(collection.Skip(1), Tuple.Create)
				.Where((_, i) => i % 2 == 0);
		}
		#endregion
	}
}
