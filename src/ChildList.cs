using global::System.Collections;
using global::System.Collections.Generic;

/// <summary>
/// One row of the child table: a node's children in order.
/// </summary>
public class ChildList<T> : List<T>
{
	public ChildList(params T[] items) : base(items)
	{
	}

	/// <summary>
	/// A view of one row that enumerates its items.
	/// </summary>
	public struct Slot : IEnumerable<T>
	{
		private readonly ChildList<T> row;

		public Slot(ChildList<T> row)
		{
			this.row = row;
		}

		public IEnumerator<T> GetEnumerator()
		{
			return this.row.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}
}
