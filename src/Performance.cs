/*
 * Keeps a node tree as three tables indexed by the masked bits of a node handle: a link table
 * (Root), a parent table and a per-node child table, with extension methods that read and rewrite
 * them. Most lookups mask the handle with IndexMask, pass the index through Parents or Children,
 * then resolve that entry through Root. Relink chains TakeNext, SetLink and CopyParent in that
 * order, so parent slot 1 has already advanced before the node's link and slot are updated.
 */
using global::System;
using global::System.Collections;
using global::System.Collections.Generic;
using global::System.Reflection;

public struct NodeTree<TMNode>
{
	internal NodeTree(in NodeLink<TMNode> root, in NodeMap<TMNode, Node<TMNode>> parents, in NodeMap<TMNode, ChildList<Node<TMNode>>> children)
	{
		this.Root = root;
		this.Parents = parents;
		this.Children = children;
	}

	/// <summary>
	/// NullNode is built once per TMNode with the Invalid handle bits, giving Contains a value to
	/// reject even when a parent slot matches the node.
	/// </summary>
	static NodeTree()
	{
		NodeTree<TMNode>.NullNode = new Node<TMNode>(default(TMNode), Node<TMNode>.HandleBits.Invalid);
	}

	internal static readonly Node<TMNode> NullNode;

	public NodeLink<TMNode> Root;

	public NodeMap<TMNode, Node<TMNode>> Parents;

	public NodeMap<TMNode, ChildList<Node<TMNode>>> Children;
}

public static class TreeExtensions
{
	public static NodeTree<TMNode> Create<TMNode>(in NodeLink<TMNode> root, in NodeMap<TMNode, Node<TMNode>> parents, in NodeMap<TMNode, ChildList<Node<TMNode>>> children)
	{
		return new NodeTree<TMNode>(root, parents, children);
	}

	public static void Reset<TMNode>(this ref NodeTree<TMNode> tree)
	{
		// Assigning through the ref parameter replaces the caller's own tree with three fresh
		// default tables.
		tree = new NodeTree<TMNode>(new NodeLink<TMNode>(), new NodeMap<TMNode, Node<TMNode>>(), new NodeMap<TMNode, ChildList<Node<TMNode>>>());
	}

	public static bool Contains<TMNode>(this in NodeTree<TMNode> tree, Node<TMNode> node)
	{
		int index = (int)(node.Handle & Node<TMNode>.HandleBits.IndexMask);
		// A node is accepted only when its parent slot equals it and holds something other than
		// NullNode, so a stale handle is not; an index of -1 or past the parent table is rejected first.
		return index != -1 && index < tree.Parents.Length && (tree.Parents[index] == node && tree.Parents[index] != NodeTree<TMNode>.NullNode);
	}

	public static Node<TMNode> TakeNext<TMNode>(this ref NodeTree<TMNode> tree)
	{
		// Parent slot 1 acts as a cursor: its value is resolved through Root and stored back, so
		// repeated calls follow the chain one link per call.
		Node<TMNode> result = tree.Root[tree.Parents[1]];
		tree.Parents[1] = result;
		return result;
	}

	public static Node<TMNode> TakeParent<TMNode>(this ref NodeTree<TMNode> tree, Node<TMNode> node)
	{
		// Same read-resolve-write-back step as TakeNext, but on the node's own parent slot.
		Node<TMNode> result = tree.Root[tree.Parents[(int)(node.Handle & Node<TMNode>.HandleBits.IndexMask)]];
		tree.Parents[(int)(node.Handle & Node<TMNode>.HandleBits.IndexMask)] = result;
		return result;
	}

	public static void Relink<TMNode>(this ref NodeTree<TMNode> tree, Node<TMNode> node)
	{
		Node<TMNode> next = tree.TakeNext<TMNode>();
		tree.SetLink<TMNode>(node, next);
		tree.CopyParent<TMNode>(node, next);
	}

	public static bool TryGetParent<TMNode>(this in NodeTree<TMNode> tree, Node<TMNode> node, out Node<TMNode> parent)
	{
		// Contains runs first so an out-of-range or stale handle yields false and default instead
		// of indexing Parents.
		if (TreeExtensions.Contains<TMNode>(tree, node))
		{
			parent = tree.Root[tree.Parents[(int)(node.Handle & Node<TMNode>.HandleBits.IndexMask)]];
			return true;
		}
		parent = default(Node<TMNode>);
		return false;
	}

	public static int GetChildCount<TMNode>(this in NodeTree<TMNode> tree, Node<TMNode> node)
	{
		int index = (int)(node.Handle & Node<TMNode>.HandleBits.IndexMask);
		if (index == -1)
		{
			return 0;
		}
		// The row is scanned until the int.MaxValue sentinel, whose position is the count; entries
		// 4, 7, MaxValue give 2. A row without a sentinel within Children.Length throws.
		int i = 0;
		while (i < tree.Children.Length)
		{
			if (tree.Children[index, i] == int.MaxValue)
			{
				return i;
			}
			i++;
		}
		throw new InvalidOperationException("Failed to insert a value into max-height SparseTable.");
	}

	public static Node<TMNode> GetChild<TMNode>(this in NodeTree<TMNode> tree, Node<TMNode> node, int index)
	{
		// No Contains or bounds check: the handle picks the row, index picks the column, and the
		// stored value is resolved through Root.
		return tree.Root[tree.Children[(int)(node.Handle & Node<TMNode>.HandleBits.IndexMask), index]];
	}

	public static NodeCursor<Node<TMNode>, ChildList<Node<TMNode>>.Slot> GetChildren<TMNode>(this in NodeTree<TMNode> tree, Node<TMNode> node)
	{
		int index = (int)(node.Handle & Node<TMNode>.HandleBits.IndexMask);
		// The cursor starts at the node's resolved parent-slot value and walks the node's child
		// row.
		return new NodeCursor<Node<TMNode>, ChildList<Node<TMNode>>.Slot>(tree.Root[tree.Parents[index]], tree.Children.GetRow(index));
	}

	internal static void SetLink<TMNode>(this ref NodeTree<TMNode> tree, Node<TMNode> node, Node<TMNode> other)
	{
		int index = (int)(node.Handle & Node<TMNode>.HandleBits.IndexMask);
		// Writes into Root at the position named by the node's parent slot, leaving the slot
		// itself unchanged.
		tree.Root[tree.Parents[index]] = other;
	}

	internal static void CopyParent<TMNode>(this ref NodeTree<TMNode> tree, Node<TMNode> node, Node<TMNode> other)
	{
		// Copies other's raw parent-slot value, unresolved, into node's slot.
		tree.Parents[(int)(node.Handle & Node<TMNode>.HandleBits.IndexMask)] = tree.Parents[(int)(other.Handle & Node<TMNode>.HandleBits.IndexMask)];
	}
}
