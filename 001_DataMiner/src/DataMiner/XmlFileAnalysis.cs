/*
 * Shows the analysis messages for one XML file in a list box. Form1 sets the Filename and Messages
 * properties. Double-clicking a row or pressing Enter hands that message's Tag back to Form1, and
 * messages whose Tag is null are ignored. Escape or the Close button closes the window, and
 * closing notifies Form1.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

namespace DataMiner
{
	public class XmlFileAnalysis : Form
	{
		private System.Windows.Forms.Button CloseBtn;
		private System.Windows.Forms.Label FilenameLabel;

		/// <summary>
		/// Stays null until Messages is set; its order matches the list box rows.
		/// </summary>
		private System.Collections.ArrayList MessageList;
		private System.Windows.Forms.Form ParentWindow;
		private System.Windows.Forms.ListBox MessageListBox;
		private System.ComponentModel.Container components;

		public XmlFileAnalysis(System.Windows.Forms.Form parent_window)
		{
			ParentWindow = parent_window;
            try
			{
				InitializeComponent();
			}
            catch
			{
                 this.Dispose(true);
                 throw;
            }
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

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.CloseBtn = new System.Windows.Forms.Button();
			this.FilenameLabel = new System.Windows.Forms.Label();
			this.MessageListBox = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// CloseBtn
			// 
			this.CloseBtn.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.CloseBtn.Location = new System.Drawing.Point(690, 16);
			this.CloseBtn.Name = "CloseBtn";
			this.CloseBtn.TabIndex = 0;
			this.CloseBtn.Text = "Close";
			this.CloseBtn.Click += new System.EventHandler(this.CloseBtn_Click);
			// 
			// FilenameLabel
			// 
			this.FilenameLabel.Location = new System.Drawing.Point(24, 16);
			this.FilenameLabel.Name = "FilenameLabel";
			this.FilenameLabel.Size = new System.Drawing.Size(608, 32);
			this.FilenameLabel.TabIndex = 2;
			this.FilenameLabel.Text = "XML File: (no files loaded)";
			// 
			// MessageListBox
			// 
			this.MessageListBox.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.MessageListBox.Location = new System.Drawing.Point(16, 64);
			this.MessageListBox.Name = "MessageListBox";
			this.MessageListBox.Size = new System.Drawing.Size(752, 615);
			this.MessageListBox.TabIndex = 5;
			this.MessageListBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MessageListBox_KeyDown);
			this.MessageListBox.DoubleClick += new System.EventHandler(this.MessageListBox_DoubleClick);
			// 
			// XmlFileAnalysis
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(784, 694);
			this.Controls.Add(this.MessageListBox);
			this.Controls.Add(this.FilenameLabel);
			this.Controls.Add(this.CloseBtn);
			this.MinimumSize = new System.Drawing.Size(648, 296);
			this.Name = "XmlFileAnalysis";
			this.Text = "Analysis";
			this.Closed += new System.EventHandler(this.XmlFileAnalysis_Closed);
			this.ResumeLayout(false);

		}
		#endregion

		private void CloseBtn_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		public string Filename
		{
			set 
			{
				FilenameLabel.Text = value;
			}
			get 
			{
			return FilenameLabel.Text;
			}
		}

		public System.Collections.ArrayList Messages
		{
			set 
			{
				MessageList = value;
				MessageListBox.Items.Clear();
				// Every element must be a DisplayMessageClass, or the cast here throws.
				foreach (DisplayMessageClass message in value)
				{
					MessageListBox.Items.Add(message.Message);
				}
			}
		}

		private void MessageListBox_DoubleClick(object sender, System.EventArgs e)
		{
			if (MessageListBox.SelectedIndex < 0)
			{
				return;
			}
			// The row index is used as a list index because rows were added in list order.
			object tag = ((DisplayMessageClass)MessageList[MessageListBox.SelectedIndex]).Tag;
			if (tag != null)
			{
				((Form1)ParentWindow).Display_Message_Select(tag);
			}
		}

		private void XmlFileAnalysis_Closed(object sender, System.EventArgs e)
		{
			((Form1)ParentWindow).XML_Analysis_Window_Closed();
		}

		private void MessageListBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Return:
				{
					if (MessageListBox.SelectedIndex >= 0)
					{
						object tag = ((DisplayMessageClass)MessageList[MessageListBox.SelectedIndex]).Tag;
						if (tag != null)
						{
							((Form1)ParentWindow).Display_Message_Select(tag);
						}
					}
					// Marks Enter as handled even when no row is selected.
					e.Handled = true;
					break;
				}
				case Keys.Escape:
				{
					Close();
					e.Handled = true;
					break;
				}
			}
		}
	}
}
