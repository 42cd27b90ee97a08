/*
 * Property panel for an InvokeLuaFunction action. It loads the action's function name into a text
 * box, then validates the text on every edit. Valid text is written back to the action; invalid
 * text shows an error icon beside the box.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ZenvoTia.GUI;

namespace GUIEditor
{
	public class InvokeLuaProperties : System.Windows.Forms.UserControl
    {

        InvokeLuaFunction Action;

        ScriptableClass Scriptable;


		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox EditFunctionName;
		private System.Windows.Forms.ErrorProvider NameError;
		private System.ComponentModel.Container components = null;

        public InvokeLuaProperties(InvokeLuaFunction action, ScriptableClass scriptable)
        {
            // Must run before Init_Controls, which writes to the text box created here.
            InitializeComponent();

            Action = action;

            Scriptable = scriptable;

            Init_Controls();
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.EditFunctionName = new System.Windows.Forms.TextBox();
			this.NameError = new System.Windows.Forms.ErrorProvider();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(0, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(81, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Function Name";
			// 
			// EditFunctionName
			// 
			this.EditFunctionName.Location = new System.Drawing.Point(0, 24);
			this.EditFunctionName.Name = "EditFunctionName";
			this.EditFunctionName.Size = new System.Drawing.Size(168, 20);
			this.EditFunctionName.TabIndex = 1;
			this.EditFunctionName.Text = "";
			this.EditFunctionName.TextChanged += new System.EventHandler(this.EditFunctionName_TextChanged);
			// 
			// NameError
			// 
			this.NameError.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this.NameError.ContainerControl = this;
			// 
			// InvokeLuaProperties
			// 
			this.Controls.Add(this.EditFunctionName);
			this.Controls.Add(this.label1);
			this.Name = "InvokeLuaProperties";
			this.Size = new System.Drawing.Size(208, 56);
			this.ResumeLayout(false);

		}
		#endregion

        void Init_Controls()
        {
            // Assigning Text raises TextChanged, so a non-empty loaded name is validated and
            // written back straight away.
            EditFunctionName.Text = Action.FunctionName;
        }



        private void EditFunctionName_TextChanged(object sender, System.EventArgs e)
        {
            //
            // Clear any old error
            //

            NameError.SetError(EditFunctionName, null);

            try
            {
                // Validate_Name reports a bad name by throwing ArgumentException. The assignment
                // below is then skipped, so the action keeps its last valid name.
                GUIEditorForm.Validate_Name(EditFunctionName.Text, null);

                Action.FunctionName = EditFunctionName.Text;
            }
            catch(ArgumentException ex)
            {
                NameError.SetError(EditFunctionName, ex.Message);
            }
        }

	}
}
