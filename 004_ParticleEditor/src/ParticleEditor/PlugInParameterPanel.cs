/*
 * Builds a collapsible header for one plug-in: a name label, a collapse toggle and an action
 * button sit above ControlPanel, which holds the caller's parameter controls reached through
 * ParameterControls. Collapsing hides ControlPanel and shrinks the control by its height, and
 * expanding restores it. Each change raises an event carrying CollapseEventArgs so a parent can
 * move the controls around it. The ModifierPanel flag picks both the action button caption and
 * which of DeleteClicked or SetClicked a click raises. After adding parameter controls, callers
 * can call Size_To_Control_Panel to fit the client area around the auto-sized ControlPanel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ParticleEditor
{
    /// <summary>
    /// Event data for ControlCollapsed and ControlExpanded. Set_Collapsed_State fills SizeChange
    /// with ControlPanel's height and OriginalSize with the control's height before the change. The
    /// events are declared as EventHandler, so subscribers receive this as EventArgs and must cast
    /// it.
    /// </summary>
    public class CollapseEventArgs : EventArgs {
        public int SizeChange;
        public int OriginalSize;
        
        public CollapseEventArgs (int size_change,int original_size) {
            SizeChange = size_change;
            OriginalSize = original_size;
        }
    }

	/// <summary>
	/// Summary description for PlugInParameterPanel.
	/// </summary>
    public partial class PlugInParameterPanel : UserControl
    {

        /// <summary>
        /// Backing state for Collapsed. It is written only at the end of Set_Collapsed_State, after
        /// the event has been raised.
        /// </summary>
        private bool IsCollapsed;
        /// <summary>
        /// True selects the Del caption and DeleteClicked, and false selects the Set caption and
        /// SetClicked. The constructor starts it true.
        /// </summary>
        private bool IsModifierPanel;

    
        /// <summary>
        /// The controls embedded in this UserControl
        /// </summary>
        public ControlCollection ParameterControls {
            get {
                return this.ControlPanel.Controls;
            }
        }

        public string PluginName {
            get {
                return this.PluginNameLabel.Text;
            }
            set {
                PluginNameLabel.Text = value;
            }
        }
        
        /// <summary>
        /// Expanded or collapsed?
        /// </summary>
        public bool Collapsed {
            get {
                return IsCollapsed;
            }
            set {
                Set_Collapsed_State (value);
            }
        }

        public bool ModifierPanel {
            get {
                return IsModifierPanel;
            }
            set {
                IsModifierPanel = value;
                if (value) {
                    ActionButton.Text = "Del";
                }
                else {
                    ActionButton.Text = "Set";
                }
            }
        }
        
       
        // Sizes the height of the control panel to encompass the parameter controls
        public void Size_To_Control_Panel() {

            int i,j;
            Size T = new Size();

            Point P = ControlPanel.Location;
            Padding P2 = ControlPanel.Margin;

            // Width is ControlPanel's left offset plus its right margin plus its width. With the
            // designer's X of 3 and a margin of 3, a 150-wide panel gives 156.
            i = P.X + P2.Right;
            j = ControlPanel.Width;
            T.Width = i + j;

            Point P3 = ControlPanel.Location;
            Padding P4 = ControlPanel.Margin;
            // Height follows the same rule from the top, so the header row above ControlPanel
            // stays included. A Y of 33 plus a bottom margin of 3 plus a 60-high panel gives 96.
            i = P3.Y + P4.Bottom;
            j = ControlPanel.Height;
            T.Height = i + j;

            // Setting ClientSize rather than Size keeps any border out of the computed figures.
            this.ClientSize = T;
        }
        
        private void Set_Collapsed_State (bool is_collapsed) {
            int original_size;

            // Nothing to do?
            if (is_collapsed == IsCollapsed) {
                return ;
            }

            // Hide the control panel
            original_size = this.Height;            
            // original_size is taken before any height change, so both events report the height
            // from before the toggle.
            if (is_collapsed == true) {

                // Collapse the control panel    
                ControlPanel.Visible = false;
                // Shrinks by exactly ControlPanel's height. Expanding later adds the same height
                // back, which restores the original size.
                this.Height -= ControlPanel.Height;
                this.CollapseButton.Text = "+";

                // Send message to parent
                this.raise_ControlCollapsed(this,new CollapseEventArgs(ControlPanel.Height,original_size));

            } else {
                // Expand the control panel
                ControlPanel.Visible = true;
                this.Height = ControlPanel.Height + this.Height;
                this.CollapseButton.Text = "-";
                
                // Send message to parent
                this.raise_ControlExpanded(this,new CollapseEventArgs(ControlPanel.Height,original_size));
            }

            // Updated only after the event fires, so handlers that read Collapsed during
            // ControlCollapsed or ControlExpanded still see the previous state.
            IsCollapsed = is_collapsed;
        }

        // Event functions
        public event EventHandler ControlCollapsed;
        /// <summary>
        /// Each raise_ helper invokes its event only when a handler is attached.
        /// </summary>
        protected void raise_ControlCollapsed(Object sender,EventArgs e) { if (ControlCollapsed != null) ControlCollapsed(sender,e); }
        
        public event EventHandler ControlExpanded;
        protected void raise_ControlExpanded(Object sender,EventArgs e) { if (ControlExpanded != null) ControlExpanded(sender,e); }
        
        public event EventHandler DeleteClicked;
        protected void raise_DeleteClicked(Object sender,EventArgs e) { if (DeleteClicked != null) DeleteClicked(sender,e); }
        
        public event EventHandler SetClicked;
        protected void raise_SetClicked(Object sender,EventArgs e) { if (SetClicked != null) SetClicked(sender,e); }
        
        /// <summary>
        /// Toggles through the Collapsed property, so the same resize and event path runs as for a
        /// change made in code.
        /// </summary>
        private void CollapseButton_Click (object sender, System.EventArgs e) {
            if (Collapsed) {
                Collapsed = false;
            } else {
                Collapsed = true;
            }
        }
        
        /// <summary>
        /// Both events are raised with this panel as sender and null event data.
        /// </summary>
        private void ActionButton_Click(object sender, System.EventArgs e) {
            if (IsModifierPanel) {
                raise_DeleteClicked(this,null);
            } else {
                raise_SetClicked(this,null);
            }
        }

        /// <summary>
        /// These defaults match the designer layout: expanded, with the Del caption.
        /// </summary>
        public PlugInParameterPanel() {
            InitializeComponent();
            IsCollapsed = false;
            IsModifierPanel = true;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
    }
}
