/*
 * Shows one Lua table's members in a four-column list and lets the user open any member whose
 * value is itself a table in a new browser window. The owner sets ConnectionID, ScriptID, TableID,
 * TableVariable and Descenders before calling Show, because OnLoad passes them to
 * Module1.Dump_Table to request the rows; the TableMembers setter later fills the list.
 * Double-click, Enter and the context menu all lead to Browse_Member_Index, which copies this
 * window's path, appends one step and opens a child browser registered with the Form1 parent.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace LuaDebuggerNET
{
    public class TableBrowser : System.Windows.Forms.Form
    {
        /// <summary>
        /// Owning window. It is cast to Form1 when browsing and closing, so passing any other Form
        /// type makes those casts throw InvalidCastException.
        /// </summary>
        private Form ParentWindow;

        private String TableVariableNameProp;
        /// <summary>
        /// Path of steps from the root variable down to this table. Each browse adds one
        /// TableDescederClass to a copy of this list.
        /// </summary>
        private ArrayList DescenderListProp;
        private Int32 ConnectionIDProp;
        private Int32 ScriptIDProp;
        private Int32 TableIDProp;
        /// <summary>
        /// Rows as last received. List view row i matches element i, and Browse_Member_Index relies
        /// on that match.
        /// </summary>
        private ArrayList TableMembersProp;

        private TextBox TableNameTextBox;
        private ListView TableValuesListView;
        private ColumnHeader KeyColumn;
        private ColumnHeader ValueColumn;
        private ColumnHeader KeyTypeColumn;
        private ColumnHeader ValueTypeColumn;
        private ContextMenu TableMemberPopUpMenu;
        private MenuItem MemberViewPopUpBrowseTableMenuItem;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public TableBrowser(Form parent_window)
		{
            ParentWindow = parent_window;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            TableValuesListView.Focus();
		}

        public Int32 ConnectionID
        {
            set
            {this.ConnectionIDProp = value;}
            get
            {return ConnectionIDProp;}
        }
        
        public Int32 ScriptID
        {
            set
            {this.ScriptIDProp = value;}
            get
            {return ScriptIDProp;}
        }
        
        public Int32 TableID
        {
            set
            {this.TableIDProp = value;}
            get
            {return TableIDProp;}
        }

        public ArrayList Descenders
        {
            set
            {this.DescenderListProp = value;}
            get
            {return DescenderListProp;}
        }

        public String TableVariable
        {
            set
            {
                this.TableVariableNameProp = value;
                // Child browsers are given the same root name, so the text box shows the root
                // variable rather than the nested key; the nesting is carried by Descenders.
                TableNameTextBox.Text = value;
            }
            get
            {return TableVariableNameProp;}
        }

        public ArrayList TableMembers
        {
            set
            {
                // The list is stored before the view is rebuilt, so later browsing indexes exactly
                // the rows shown.
                this.TableMembersProp = value;
                // Clearing first means each assignment replaces the view instead of appending to
                // it.
                TableValuesListView.Items.Clear();
                ListViewItem newlistviewitem = null;
                GCLuaTableMemberClass member;

                for (Int32 i=0; i<value.Count; i++)
                {
                    member = (GCLuaTableMemberClass) value[i];
                    // Subitems are added in KeyType, Key, ValueType, Value order to match the
                    // column order set in InitializeComponent.
                    newlistviewitem = new ListViewItem(
                        Module1.LuaTypeToString(member.KeyType));
                    newlistviewitem.SubItems.Add(member.KeyValue);
                    newlistviewitem.SubItems.Add(Module1.LuaTypeToString(member.ValueType));
                    newlistviewitem.SubItems.Add(member.ValueString);

                    TableValuesListView.Items.Add(newlistviewitem);
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // When disposing is false, only the base cleanup runs. The finally still runs
            // base.Dispose if disposing components throws.
            if( disposing )
            {
                try
                {
                    if (components != null) 
                    {
                        components.Dispose();
                    }
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            else
            {
                base.Dispose(disposing);
            }
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.TableNameTextBox = new System.Windows.Forms.TextBox();
            this.TableValuesListView = new System.Windows.Forms.ListView();
            this.KeyTypeColumn = new System.Windows.Forms.ColumnHeader();
            this.KeyColumn = new System.Windows.Forms.ColumnHeader();
            this.ValueTypeColumn = new System.Windows.Forms.ColumnHeader();
            this.ValueColumn = new System.Windows.Forms.ColumnHeader();
            this.TableMemberPopUpMenu = new System.Windows.Forms.ContextMenu();
            this.MemberViewPopUpBrowseTableMenuItem = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();

            //
            // TableNameTextBox
            //
            this.TableNameTextBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.TableNameTextBox.Location = new System.Drawing.Point(0, 0);
            this.TableNameTextBox.Name = "TableNameTextBox";
            this.TableNameTextBox.ReadOnly = true;
            this.TableNameTextBox.Size = new System.Drawing.Size(560, 20);
            this.TableNameTextBox.TabIndex = 0;
            this.TableNameTextBox.Text = "Table";

            //
            // TableValuesListView
            //
            this.TableValuesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                                  this.KeyTypeColumn,
                                                                                                  this.KeyColumn,
                                                                                                  this.ValueTypeColumn,
                                                                                                  this.ValueColumn});
            this.TableValuesListView.ContextMenu = this.TableMemberPopUpMenu;
            this.TableValuesListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TableValuesListView.FullRowSelect = true;
            this.TableValuesListView.GridLines = true;
            this.TableValuesListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.TableValuesListView.Location = new System.Drawing.Point(0, 20);
            this.TableValuesListView.Name = "TableValuesListView";
            this.TableValuesListView.Size = new System.Drawing.Size(560, 258);
            this.TableValuesListView.TabIndex = 1;
            this.TableValuesListView.View = System.Windows.Forms.View.Details;
            this.TableValuesListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TableValuesListView_KeyDown);
            this.TableValuesListView.DoubleClick += new System.EventHandler(this.TableValuesListView_DoubleClick);

            //
            // Column Headers (with column widths)
            //
            this.KeyTypeColumn.Text = "Key Type";
            this.KeyColumn.Text = "Index / Key";
            this.KeyColumn.Width = 149;
            this.ValueTypeColumn.Text = "Type";
            this.ValueColumn.Text = "Value";
            this.ValueColumn.Width = 407;

            //
            // Popup Menu
            //
            this.TableMemberPopUpMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								  this.MemberViewPopUpBrowseTableMenuItem});

            //
            // Menu Items
            //
            this.MemberViewPopUpBrowseTableMenuItem.Index = 0;
            this.MemberViewPopUpBrowseTableMenuItem.Text = "Browse Table";
            this.MemberViewPopUpBrowseTableMenuItem.Click += new System.EventHandler(this.MemberViewPopUpBrowseTableMenuItem_Click);

            //
            // Main Window
            //
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(560, 278);
            this.Controls.Add(this.TableValuesListView);
            this.Controls.Add(this.TableNameTextBox);
            this.Name = "TableBrowser";
            this.Text = "Table Browser";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.TableBrowser_Closing);
            this.ResumeLayout(false);
        }
        #endregion

        private void Browse_Member_Index(Int32 index)
        {
            TableBrowser newtablebrowser;
            TableDescederClass newdescender;
            ArrayList descenderlist;

            // Out-of-range indices are ignored without any message.
            if( (index>=0) && (index<TableMembersProp.Count) )
            {
                Form1 parent = (Form1) ParentWindow;

                GCLuaTableMemberClass newtablemember = 
                    (GCLuaTableMemberClass) this.TableMembersProp[index];
                // Only value type 5 can be browsed, and the error text treats that code as the
                // table type.
                if (newtablemember.ValueType != 5)
                {
                    MessageBox.Show(
                        String.Format("Table Member '{0}' does not have TABLE as its type",
                        newtablemember.KeyValue), "Error...");
                }
                else
                {
                    newdescender = new TableDescederClass();
                    newdescender.Index = index;
                    newdescender.KeyName = newtablemember.KeyValue;

                    // Copying leaves this window's Descenders unchanged while the child gets the
                    // path plus one step. For example, path [a] browsed at row 3 with key "b"
                    // becomes [a, b@3] for the child only.
                    descenderlist = new ArrayList(this.Descenders);
                    descenderlist.Add(newdescender);

                    // Every property is set before Show because showing triggers OnLoad, which
                    // sends them to Dump_Table; setting them afterwards would request the wrong
                    // table.
                    newtablebrowser = new TableBrowser(ParentWindow);
                    parent.Add_Table_Browser(newtablebrowser);
                    // Each child gets a fresh ID from the parent rather than reusing this window's
                    // TableID.
                    newtablebrowser.TableID = parent.Get_New_Table_ID();
                    newtablebrowser.ConnectionID = this.ConnectionID;
                    newtablebrowser.ScriptID = this.ScriptID;
                    newtablebrowser.TableVariable = this.TableVariable;
                    newtablebrowser.Descenders = descenderlist;
                    newtablebrowser.Show();
                    newtablebrowser.Update();
                }
            }
        }
        /// <summary>
        /// Asks the game for the table's rows once shown; Dump_Table_Response fills them in.
        /// </summary>
        protected override unsafe void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Module1.Dump_Table(Module1.DebuggerHandle, ConnectionID, ScriptID, TableID, TableVariable, Descenders);
        }

        private void TableBrowser_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Form1 parent = (Form1) ParentWindow;
            // Tells the Form1 owner this browser is going away; the close itself is never
            // cancelled here.
            parent.TableBrowserClosed(this);
        }

        private void TableValuesListView_DoubleClick(object sender, System.EventArgs e)
        {
            Int32 index;
            index = this.TableValuesListView.SelectedIndices[0];
            Browse_Member_Index(index);
        }

        private void MemberViewPopUpBrowseTableMenuItem_Click(object sender, System.EventArgs e)
        {
            Int32 index;
            // The context menu and the Enter key check for a selection first, so with nothing
            // selected nothing happens.
            if (this.TableValuesListView.SelectedIndices.Count > 0)
            {
                index = this.TableValuesListView.SelectedIndices[0];
                Browse_Member_Index(index);
            }
        }

        private void TableValuesListView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            Int32 index;
            // Keys other than Return are ignored.
            if (e.KeyCode == Keys.Return)
            {
                if ( this.TableValuesListView.SelectedIndices.Count > 0)
                {
                    index = this.TableValuesListView.SelectedIndices[0];
                    Browse_Member_Index(index);
                }
            }
        }
        
    }

}

#region Various Support Classes

//*****************************************************************************
//*****************************************************************************
class TableDescederClass
{
    /// <summary>
    /// KeyName and Index record which member of the parent table a step went through; Index is that
    /// member's row position in the parent's TableMembers.
    /// </summary>
    public String KeyName;
    public Int32 Index;
}

#endregion
