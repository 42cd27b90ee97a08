/*
 * Lists search hits, each pairing an XML node with its matched text, in a list box. Callers empty
 * the list with Clear, append hits with Add, then call Update to redraw the rows. Choosing a row
 * asks the owning Form1 to select that node in its tree. Closing the window tells Form1 that it
 * has closed.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

namespace DataMiner
{
	public class FindAllWindow : Form
	{
		private System.Windows.Forms.ListBox FoundItemListBox;
		private System.Windows.Forms.Button CloseButton;

		/// <summary>
		/// Holds FoundEntry items in the same order as the list box rows, so a selected row index
		/// maps straight to its entry.
		/// </summary>
		private System.Collections.ArrayList FoundList;
		private System.Windows.Forms.Form ParentWindow;
		private System.Windows.Forms.Label FindAllLabel;
		private System.Windows.Forms.TextBox FindExpressionTextBox;
		private System.ComponentModel.Container components;

		public FindAllWindow(System.Windows.Forms.Form parent_window)
		{
			ParentWindow = parent_window;
            try
			{
				FoundList = new System.Collections.ArrayList();
			
				InitializeComponent();
			}
            catch
			{
                 // Releases any controls already built before the exception is rethrown.
                 this.Dispose(true);
                 throw;
            }
        }

		public string FindExpression
		{
            set 
			{
				FindExpressionTextBox.Text = value;
			}
            get 
			{
					return FindExpressionTextBox.Text;
			}
		}

		public void Clear()
		{
			FoundList.Clear();
			Update_List_View();
		}

		/// <summary>
		/// Does not redraw the list, so call Update once the hits are added.
		/// </summary>
		public void Add(XmlNodeClass node, string text)
		{
			FoundList.Add(new FoundEntry(node, text));
		}

		public void Update()
		{
			Update_List_View();
		}

		/// <summary>
		/// Rebuilds each row's path from its node at draw time, so a row reads like: Path:
		/// &lt;path&gt; Text:"abc".
		/// </summary>
		private void Update_List_View()
		{
			FoundItemListBox.Items.Clear();
			foreach (FoundEntry found in FoundList)
			{
                XmlPathClass path;
                path = new XmlPathClass();
                path.Set_Path_From_Node(found.Node);

				string str = string.Format("Path: {0} Text:\"{1}\"", path.Get_Path_Display_String(), found.Text);
				FoundItemListBox.Items.Add(str);
			}
		}

		private bool Select_Node(XmlNodeClass node)
		{
			// ParentWindow must be a Form1, or this cast throws; a false result means Form1 could
			// not select the node.
			return ((Form1)ParentWindow).Select_Tree_View_Node(node);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		class FoundEntry
		{
			public XmlNodeClass Node;
			public string Text;

			public FoundEntry(XmlNodeClass node, string text)
			{
				Node = node;
				Text = text;
			}
		}


		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.FoundItemListBox = new System.Windows.Forms.ListBox();
			this.CloseButton = new System.Windows.Forms.Button();
			this.FindAllLabel = new System.Windows.Forms.Label();
			this.FindExpressionTextBox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// FoundItemListBox
			// 
			this.FoundItemListBox.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.FoundItemListBox.Location = new System.Drawing.Point(16, 64);
			this.FoundItemListBox.Name = "FoundItemListBox";
			this.FoundItemListBox.Size = new System.Drawing.Size(696, 355);
			this.FoundItemListBox.TabIndex = 0;
			this.FoundItemListBox.SelectedIndexChanged += new System.EventHandler(this.FoundItemListBox_SelectedIndexChanged);
			// 
			// CloseButton
			// 
			this.CloseButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.CloseButton.Location = new System.Drawing.Point(640, 24);
			this.CloseButton.Name = "CloseButton";
			this.CloseButton.TabIndex = 1;
			this.CloseButton.Text = "Close";
			this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
			// 
			// FindAllLabel
			// 
			this.FindAllLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FindAllLabel.Location = new System.Drawing.Point(24, 24);
			this.FindAllLabel.Name = "FindAllLabel";
			this.FindAllLabel.Size = new System.Drawing.Size(40, 16);
			this.FindAllLabel.TabIndex = 2;
			this.FindAllLabel.Text = "Find:";
			this.FindAllLabel.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			// 
			// FindExpressionTextBox
			// 
			this.FindExpressionTextBox.Location = new System.Drawing.Point(72, 24);
			this.FindExpressionTextBox.Name = "FindExpressionTextBox";
			this.FindExpressionTextBox.ReadOnly = true;
			this.FindExpressionTextBox.Size = new System.Drawing.Size(472, 20);
			this.FindExpressionTextBox.TabIndex = 3;
			this.FindExpressionTextBox.Text = "Find Expression";
			// 
			// FindAllWindow
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(728, 438);
			this.Controls.Add(this.FindExpressionTextBox);
			this.Controls.Add(this.FindAllLabel);
			this.Controls.Add(this.CloseButton);
			this.Controls.Add(this.FoundItemListBox);
			this.MinimumSize = new System.Drawing.Size(648, 416);
			this.Name = "FindAllWindow";
			this.Text = "FindAllWindow";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FindAllWindow_Closing);
			this.ResumeLayout(false);

		}
		#endregion

		private void FoundItemListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// SelectedIndex is -1 when no row is selected, so the range check skips the lookup in
			// that case.
			if (FoundItemListBox.SelectedIndex >= 0 && FoundItemListBox.SelectedIndex < FoundList.Count)
			{
				FoundEntry found = (FoundEntry) FoundList[FoundItemListBox.SelectedIndex];
				if (!Select_Node(found.Node))
				{
					MessageBox.Show("That node has been edited (replaced), click Find All button to refresh Find All window.", "Obsolete Entry");
				}
			}
		}

		private void CloseButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void FindAllWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			((Form1)ParentWindow).FindAllWindowClosed();
		}
	}
}
