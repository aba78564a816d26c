// Stand-in for the maker's Syrofen.Support.Library.MathLibrary: the one comparison the engine calls.
using System;

namespace Syrofen.Support.Library
{
	public class MathLibrary
	{
		public static bool EqualsWithinAbsoluteTolerance(double value1, double value2, double tolerance)
		{
			return Math.Abs(value1 - value2) <= tolerance;
		}
	}
}
