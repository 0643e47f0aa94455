using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;

// Drives the form as Main builds it; needs a display (xvfb-run) and Mono, where `\` is a plain
// folder name relative to the current directory.
public class TreeViewSampleTests : IDisposable
{
	private readonly string oldDirectory = Environment.CurrentDirectory;
	private readonly string temp = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
	private readonly TreeViewSample.TreeViewSample form = new TreeViewSample.TreeViewSample();

	public TreeViewSampleTests()
	{
		string root = Path.Combine(this.temp, @"\");
		Directory.CreateDirectory(Path.Combine(root, "Docs", "Sub"));
		Directory.CreateDirectory(Path.Combine(root, "Empty"));
		File.WriteAllText(Path.Combine(root, "Docs", "Sub", "deep.txt"), "d");
		File.WriteAllText(Path.Combine(root, "Docs", "doc.txt"), "d");
		File.WriteAllText(Path.Combine(root, "top.txt"), "t");
		Environment.CurrentDirectory = this.temp;
		this.form.Show();
	}

	public void Dispose()
	{
		this.form.Close();
		Environment.CurrentDirectory = this.oldDirectory;
		Directory.Delete(this.temp, true);
	}

	private T Field<T>(string name)
	{
		return (T)typeof(TreeViewSample.TreeViewSample).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this.form);
	}

	private TreeView Tree { get { return this.Field<TreeView>("treeViewCtr"); } }

	private void ClickList()
	{
		this.Field<Button>("btnListTree").PerformClick();
	}

	[DllImport("libc", SetLastError = true)]
	private static extern int chmod(string path, int mode);

	[DllImport("libc", SetLastError = true)]
	private static extern int capget(int[] header, int[] data);

	[DllImport("libc", SetLastError = true)]
	private static extern int capset(int[] header, int[] data);

	// Clicks with folder `name` unreadable. Root reads it anyway, so this thread gives up
	// CAP_DAC_OVERRIDE and CAP_DAC_READ_SEARCH for the click.
	private void ClickListWithUnreadable(string name)
	{
		string folder = Path.Combine(this.temp, @"\", name);
		int[] header = { 0x20080522, 0 }, caps = new int[6];
		Assert.Equal(0, capget(header, caps));
		int effective = caps[0];
		caps[0] &= ~6;
		Assert.Equal(0, chmod(folder, 0));
		Assert.Equal(0, capset(header, caps));
		try
		{
			this.ClickList();
		}
		finally
		{
			caps[0] = effective;
			capset(header, caps);
			chmod(folder, Convert.ToInt32("755", 8));
		}
	}

	private static string[] Texts(TreeNodeCollection nodes)
	{
		return nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
	}

	private void AssertListed()
	{
		TreeNodeCollection top = this.Tree.Nodes;
		Assert.Equal(new[] { "Docs", "Empty", "top.txt" }, Texts(top).Take(2).OrderBy(t => t).Concat(Texts(top).Skip(2)));
		TreeNode docs = top.Cast<TreeNode>().Single(n => n.Text == "Docs");
		Assert.Equal(new[] { "Sub", "doc.txt" }, Texts(docs.Nodes));
		Assert.Equal(new[] { "deep.txt" }, Texts(docs.Nodes[0].Nodes));
		Assert.Empty(docs.Nodes[1].Nodes);
		Assert.Empty(top.Cast<TreeNode>().Single(n => n.Text == "Empty").Nodes);
	}

	[Fact]
	public void ListingShowsFoldersThenFilesNestedAsOnDisk()
	{
		this.ClickList();
		this.AssertListed();

		Directory.CreateDirectory(Path.Combine(this.temp, @"\", "Empty", "Locked"));
		File.WriteAllText(Path.Combine(this.temp, @"\", "Empty", "Locked", "secret.txt"), "s");
		this.ClickListWithUnreadable(Path.Combine("Empty", "Locked"));
		Assert.Equal(new[] { "Docs", "Empty", "top.txt" }, Texts(this.Tree.Nodes).OrderBy(t => t));
		TreeNode empty = this.Tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Empty");
		Assert.Equal(new[] { "Locked" }, Texts(empty.Nodes));
		Assert.Empty(empty.Nodes[0].Nodes);
	}

	[Fact]
	public void ListingAgainRebuildsAndWithoutRootLeavesTreeEmpty()
	{
		this.ClickList();
		this.ClickList();
		this.AssertListed();

		Directory.CreateDirectory(Path.Combine(this.temp, "none"));
		Environment.CurrentDirectory = Path.Combine(this.temp, "none");
		this.ClickList();
		Assert.Empty(this.Tree.Nodes);
	}

	[Fact]
	public void SelectingNodeShowsItsDevicePath()
	{
		this.ClickList();
		TreeNode docs = this.Tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Docs");
		this.Tree.SelectedNode = docs.Nodes[0].Nodes[0];
		Assert.Equal(@"\Docs\Sub\deep.txt", this.Field<Label>("lblSelectedItem").Text);
	}

	[Fact]
	public void FixPathDropsDoubledBackslashPastIndexOneOnly()
	{
		TreeView tree = new TreeView();
		TreeNode child = tree.Nodes.Add(@"ab\").Nodes.Add("c");
		Assert.Equal(@"ab\c", this.form.FixPath(child));
		child = tree.Nodes.Add(@"a\").Nodes.Add("c");
		Assert.Equal(@"a\\c", this.form.FixPath(child));
		Assert.Equal("", this.form.FixPath(new TreeNode("x")));
	}
}
