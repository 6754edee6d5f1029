using global::System;

/// <summary>
/// A node: a value and a handle whose low 32 bits are its index in the tree's tables.
/// </summary>
public struct Node<TMNode>
{
	public Node(TMNode value, HandleBits handle)
	{
		this.Value = value;
		this.Handle = handle;
	}

	public TMNode Value;

	public HandleBits Handle;

	public static bool operator ==(Node<TMNode> left, Node<TMNode> right)
	{
		return left.Handle == right.Handle;
	}

	public static bool operator !=(Node<TMNode> left, Node<TMNode> right)
	{
		return left.Handle != right.Handle;
	}

	public override bool Equals(object obj)
	{
		return obj is Node<TMNode> other && other.Handle == this.Handle;
	}

	public override int GetHashCode()
	{
		return this.Handle.GetHashCode();
	}

	[Flags]
	public enum HandleBits : long
	{
		Invalid = -1,
		IndexMask = 0xFFFFFFFF
	}
}
