/*
 * Small extension helpers: a nullable-bool test, a wrapper over Regex.Replace, and a copy of a
 * sequence into a collection supplied by the caller, which is then returned.
 */
using System;
using System.Collections.Generic;

namespace Belretra.CsharpCommonLiblay
{
	public static partial class Extensions
	{
		#region boolオブジェクト拡張
		public static bool IsTrue( this bool? st )
		{
			// Null counts as false.
			return ( st != null && st == true );
		}   
		#endregion  
		
		#region Stringオブジェクト拡張
		public static string RegexReplace( this string input , string pattern , string replacement, System.Text.RegularExpressions.RegexOptions options = System.Text.RegularExpressions.RegexOptions.None)
		{
			return System.Text.RegularExpressions.Regex.Replace(input, pattern, replacement, options );
		}
		#endregion
    
		#region IEnumerable<T>オブジェクト拡張
		/// <summary>
		/// Adds the items in enumeration order without clearing first, so the existing contents
		/// stay ahead of them.
		/// </summary>
		public static TReturn ToCollection<T , TReturn>( this IEnumerable<T> source , TReturn collection )where TReturn : ICollection<T>
		{
			//listが参照渡しなので、呼び出し側のlistが見れる
			foreach( var item in source )
				collection.Add(item);

			return collection;
		}

		#endregion
	}
}
