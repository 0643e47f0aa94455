using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;


namespace TreeViewSample
{
	/// <summary>
	/// Summary description for TreeViewSample.
	/// </summary>
	public class TreeViewSample : System.Windows.Forms.Form
	{

		private System.Windows.Forms.TreeView treeViewCtr;
		private System.Windows.Forms.Button btnListTree;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblSelectedItem;
		private System.Windows.Forms.MainMenu mainMenu1;

		public TreeViewSample()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.treeViewCtr = new System.Windows.Forms.TreeView();
			this.btnListTree = new System.Windows.Forms.Button();
			this.lblTitle = new System.Windows.Forms.Label();
			this.lblSelectedItem = new System.Windows.Forms.Label();
			// 
			// treeViewCtr
			// 
			this.treeViewCtr.Font = new System.Drawing.Font("Verdana", 8F);
			this.treeViewCtr.Location = new System.Drawing.Point(0, 0);
			this.treeViewCtr.Size = new System.Drawing.Size(240, 158);
			this.treeViewCtr.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewCtr_AfterSelect);
			// 
			// btnListTree
			// 
			this.btnListTree.Font = new System.Drawing.Font("Verdana", 8F);
			this.btnListTree.Location = new System.Drawing.Point(41, 167);
			this.btnListTree.Size = new System.Drawing.Size(146, 20);
			this.btnListTree.Text = "List Files and  Folder";
			this.btnListTree.Click += new System.EventHandler(this.btnListTree_Click);
			// 
			// lblTitle
			// 
			this.lblTitle.Location = new System.Drawing.Point(57, 191);
			this.lblTitle.Size = new System.Drawing.Size(100, 14);
			this.lblTitle.Text = "Selected Item :";
			// 
			// lblSelectedItem
			// 
			this.lblSelectedItem.Font = new System.Drawing.Font("Verdana", 8F);
			this.lblSelectedItem.Location = new System.Drawing.Point(16, 216);
			this.lblSelectedItem.Size = new System.Drawing.Size(206, 40);
			// 
			// TreeViewSample
			// 
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.lblSelectedItem);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.btnListTree);
			this.Controls.Add(this.treeViewCtr);
			this.Menu = this.mainMenu1;
			this.MinimizeBox = false;
			this.Text = "Tree View Sample";

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		static void Main() 
		{
			Application.Run(new TreeViewSample());
		}

		private void btnListTree_Click(object sender, System.EventArgs e)
		{
			//clear the tree
			treeViewCtr.Nodes.Clear();

			TreeNode tnode;
			
			//verify the path
			if (Directory.Exists(@"\"))
			{
				DirectoryInfo dri = new DirectoryInfo(@"\");
				DirectoryInfo[] diArr = dri.GetDirectories();
				if(diArr.Length > 0)
				{
					foreach(DirectoryInfo dr1 in diArr)
					{	
						// Folders are added before files, so each level lists its folders first.
						tnode = treeViewCtr.Nodes.Add(dr1.Name);
						// The whole subtree is filled before the next sibling is added, so nesting
						// depth matches folder depth on disk.
						getFiles(dr1,tnode);
					}
				}
				FileInfo [] fiArr = dri.GetFiles("*.*");
				if(fiArr.Length > 0)
				{
					for (int j=0;j<fiArr.Length;j++)
						treeViewCtr.Nodes.Add(fiArr[j].Name);
				}
			}
		}


		//get list of files and folder
		private void getFiles(DirectoryInfo dri,TreeNode node)
		{	
			
			DirectoryInfo[] diArr;
			try
			{
				diArr = dri.GetDirectories();
			}
			catch (UnauthorizedAccessException)
			{
				// a folder the user may not read is listed without its contents
				return;
			}
			TreeNode tnode; 
			//get Directory
			if(diArr.Length > 0)
			{		
				foreach(DirectoryInfo dr1 in diArr)
				{
					tnode = node.Nodes.Add(dr1.Name);
					getFiles(dr1,tnode);
				}
			}
			
			//get files
			FileInfo [] fiArr = dri.GetFiles("*.*");
			if(fiArr.Length > 0)
			{
				for (int j=0;j<fiArr.Length;j++)
					node.Nodes.Add(fiArr[j].Name);
			}
		}
		
		// This function will fix the path
		public string FixPath(TreeNode treeNode)
		{
			string fullPath = "";
			try 
			{
				// Gets the treeNode full path.
				fullPath = treeNode.FullPath;
				// Fix the full path using Remove function of the string class.
				int pos = fullPath.IndexOf(@"\\");
				// FullPath joins node texts with the tree's separator, a backslash by default, so
				// "a\\b" becomes "a\b". Only the first doubled backslash past index 1 loses one
				// character.
				if (pos > 1)
					fullPath = treeNode.FullPath.Remove(pos, 1);
			}
			catch (Exception) 
			{
				// Any failure here returns whatever fullPath held when it was thrown, which is the
				// empty string if FullPath itself threw.
			}
			// return the result
			return fullPath;
		}

		private void treeViewCtr_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// display the selected item
			lblSelectedItem.Text = @"\" + FixPath(e.Node);
			lblSelectedItem.Refresh();
		}
	}
}
