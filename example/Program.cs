using global::System;

// A root with two children, a and b; each table is indexed by a node's index bits. A node's
// parent slot holds the node itself while it is in the tree, and its root link holds its parent.
Node<string> root = new Node<string>("root", (Node<string>.HandleBits)0);
Node<string> a = new Node<string>("a", (Node<string>.HandleBits)1);
Node<string> b = new Node<string>("b", (Node<string>.HandleBits)2);
NodeTree<string> tree = TreeExtensions.Create(
	new NodeLink<string>(root, root, root),
	new NodeMap<string, Node<string>>(root, a, b),
	new NodeMap<string, ChildList<Node<string>>>(new ChildList<Node<string>>(a, b), new ChildList<Node<string>>(), new ChildList<Node<string>>()));

tree.TryGetParent(a, out Node<string> parent);
Console.WriteLine("parent of a: " + parent.Value);
Console.WriteLine("children of root: " + tree.GetChildCount(root));
foreach (Node<string> child in tree.GetChildren(root))
{
	Console.WriteLine("  " + child.Value);
}
Console.WriteLine("contains x: " + tree.Contains(new Node<string>("x", (Node<string>.HandleBits)7)));
