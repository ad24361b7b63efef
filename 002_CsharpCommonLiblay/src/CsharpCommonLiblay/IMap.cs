/*
 * Read-only grid of equatable elements with size, indexed by Point.
 */
using System;

namespace Belretra.CsharpCommonLiblay 
{
	public interface IMap<TElement>
		where TElement : IEquatable<TElement>
	{
		int Width { get; }
		int Height { get; }
		TElement this[ Point p ] { get; }

	}
}
