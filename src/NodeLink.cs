/// <summary>
/// The root link table: a node table that is also read and written through a node's index bits.
/// </summary>
public class NodeLink<TMNode> : NodeMap<TMNode, Node<TMNode>>
{
	public NodeLink(params Node<TMNode>[] values) : base(values)
	{
	}

	public Node<TMNode> this[Node<TMNode> node]
	{
		get
		{
			return this[(int)(node.Handle & Node<TMNode>.HandleBits.IndexMask)];
		}
		set
		{
			this[(int)(node.Handle & Node<TMNode>.HandleBits.IndexMask)] = value;
		}
	}
}
