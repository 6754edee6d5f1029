/*
 * Exercises the tree built from three tables: root links, parent slots and child rows. Each test
 * builds a fresh four-node tree so mutations don't leak between tests, then checks lookups or the
 * slots that a take or relink rewrites.
 */
using global::System;
using global::Xunit;

public class TreeTests
{
	/// <summary>
	/// Handle -1 sets every bit. It fills node 3's parent slot in Tree().
	/// </summary>
	private static readonly Node<string> Invalid = new Node<string>(null, Node<string>.HandleBits.Invalid);

	private static Node<string> N(int index)
	{
		// The handle is the index itself, so the high bits are zero. Node equality compares only
		// handles, so the "n" value never affects Assert.Equal.
		return new Node<string>("n" + index, (Node<string>.HandleBits)index);
	}

	// Root maps index i to node i + 1, so a wrong slot shows; node 0 is contained, node 3 is not.
	private static NodeTree<string> Tree()
	{
		return TreeExtensions.Create(
			new NodeLink<string>(N(1), N(2), N(3), N(0)),
			new NodeMap<string, Node<string>>(N(0), N(2), N(3), Invalid),
			new NodeMap<string, ChildList<Node<string>>>(new ChildList<Node<string>>(N(1), N(2)), new ChildList<Node<string>>(), new ChildList<Node<string>>(), new ChildList<Node<string>>(N(0), N(1), N(2), N(3))));
	}

	[Fact]
	public void CreateHoldsTheTables()
	{
		NodeLink<string> root = new NodeLink<string>();
		NodeMap<string, Node<string>> parents = new NodeMap<string, Node<string>>();
		NodeMap<string, ChildList<Node<string>>> children = new NodeMap<string, ChildList<Node<string>>>();
		// Assert.Same shows the tree keeps these exact table instances, not copies.
		NodeTree<string> tree = TreeExtensions.Create(root, parents, children);
		Assert.Same(root, tree.Root);
		Assert.Same(parents, tree.Parents);
		Assert.Same(children, tree.Children);
	}

	[Fact]
	public void Contains()
	{
		NodeTree<string> tree = Tree();
		Assert.True(tree.Contains(N(0)));
		// Handle 1<<32 masks to index 0, the same slot as N(0). Its full handle differs, so it is
		// expected to be absent.
		Assert.False(tree.Contains(new Node<string>("stale", (Node<string>.HandleBits)(1L << 32))));
		Assert.False(tree.Contains(N(3)));
		Assert.False(tree.Contains(Invalid));
		// Index 4 lies past every four-entry table.
		Assert.False(tree.Contains(N(4)));
	}

	[Fact]
	public void TryGetParent()
	{
		NodeTree<string> tree = Tree();
		Assert.True(tree.TryGetParent(N(0), out Node<string> parent));
		Assert.Equal(N(1), parent);
		Assert.False(tree.TryGetParent(N(3), out parent));
		// On failure, the out value is expected to be the default node.
		Assert.Equal(default(Node<string>), parent);
	}

	[Fact]
	public void GetChildCount()
	{
		NodeTree<string> tree = Tree();
		Assert.Equal(2, tree.GetChildCount(N(0)));
		Assert.Equal(0, tree.GetChildCount(Invalid));
		Assert.Throws<InvalidOperationException>(() => tree.GetChildCount(N(3)));
	}

	[Fact]
	public void GetChild()
	{
		// Row 0 slot 1 holds N(2), and Root[2] is N(3), which is the value expected.
		Assert.Equal(N(3), Tree().GetChild(N(0), 1));
	}

	[Fact]
	public void GetChildren()
	{
		Assert.Equal(new[] { N(1), N(2) }, Tree().GetChildren(N(0)));
	}

	[Fact]
	public void TakeParent()
	{
		NodeTree<string> tree = Tree();
		Assert.Equal(N(0), tree.TakeParent(N(2)));
		Assert.Equal(N(0), tree.Parents[2]);
	}

	[Fact]
	public void TakeNext()
	{
		NodeTree<string> tree = Tree();
		Assert.Equal(N(3), tree.TakeNext());
		Assert.Equal(N(3), tree.Parents[1]);
	}

	[Fact]
	public void Relink()
	{
		NodeTree<string> tree = Tree();
		tree.Relink(N(2));
		Assert.Equal(N(3), tree.Parents[1]);
		Assert.Equal(N(3), tree.Root[3]);
		Assert.Equal(Invalid, tree.Parents[2]);
	}

	[Fact]
	public void ResetEmptiesTheTree()
	{
		NodeTree<string> tree = Tree();
		tree.Reset();
		// A zero sum means all three tables are empty.
		Assert.Equal(0, tree.Root.Length + tree.Parents.Length + tree.Children.Length);
	}
}
