using global::System.Collections;
using global::System.Collections.Generic;

/// <summary>
/// A node with a slot of items; enumerates the slot's items.
/// </summary>
public struct NodeCursor<T, TSlot> : IEnumerable<T> where TSlot : IEnumerable<T>
{
	public NodeCursor(T node, TSlot slot)
	{
		this.Node = node;
		this.Slot = slot;
	}

	public T Node;

	public TSlot Slot;

	public IEnumerator<T> GetEnumerator()
	{
		return this.Slot.GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return this.GetEnumerator();
	}
}
