/// <summary>
/// A table of values indexed by node index; a table of child rows is also read as a sparse table.
/// </summary>
public class NodeMap<TMNode, TValue>
{
	private readonly TValue[] values;

	public NodeMap(params TValue[] values)
	{
		this.values = values;
	}

	public int Length
	{
		get
		{
			return this.values.Length;
		}
	}

	public TValue this[int index]
	{
		get
		{
			return this.values[index];
		}
		set
		{
			this.values[index] = value;
		}
	}

	/// <summary>
	/// The index bits of the child at that slot of the row, or int.MaxValue past the row's end.
	/// </summary>
	public int this[int index, int slot]
	{
		get
		{
			ChildList<Node<TMNode>> row = this.values[index] as ChildList<Node<TMNode>>;
			return slot < row.Count ? (int)(row[slot].Handle & Node<TMNode>.HandleBits.IndexMask) : int.MaxValue;
		}
	}

	public ChildList<Node<TMNode>>.Slot GetRow(int index)
	{
		return new ChildList<Node<TMNode>>.Slot(this.values[index] as ChildList<Node<TMNode>>);
	}
}
