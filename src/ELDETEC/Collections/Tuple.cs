/*
 * Two-value pair whose items can be set only through the constructor.
 */
using System;

namespace ELDETEC.Collections
{
	public class Tuple<T1, T2>
	{
		public Tuple(T1 i1, T2 i2) {
			Item1 = i1;
			Item2 = i2;
		}

		public T1 Item1 { get; private set; }
		public T2 Item2 { get; private set; }
	}
}
