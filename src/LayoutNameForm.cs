/*
 * Asks for a layout name; the caller reads xname after the dialog returns OK.
 */
using System;
using System.Windows.Forms;

namespace miraformlite
{
	/// <summary>
	/// Asks for the name of a layout.
	/// </summary>
	public class LayoutNameForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label l_name;
		private System.Windows.Forms.TextBox t_name;
		private System.Windows.Forms.Button b_ok;
		private System.Windows.Forms.Button b_cancel;

		public string xname = "";

		public LayoutNameForm()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.l_name = new System.Windows.Forms.Label();
			this.t_name = new System.Windows.Forms.TextBox();
			this.b_ok = new System.Windows.Forms.Button();
			this.b_cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// l_name
			// 
			this.l_name.Location = new System.Drawing.Point(8, 12);
			this.l_name.Name = "l_name";
			this.l_name.Size = new System.Drawing.Size(80, 16);
			this.l_name.Text = "Layout name";
			// 
			// t_name
			// 
			this.t_name.Location = new System.Drawing.Point(96, 8);
			this.t_name.Name = "t_name";
			this.t_name.Size = new System.Drawing.Size(184, 20);
			this.t_name.TabIndex = 0;
			// 
			// b_ok
			// 
			this.b_ok.Location = new System.Drawing.Point(124, 40);
			this.b_ok.Name = "b_ok";
			this.b_ok.TabIndex = 1;
			this.b_ok.Text = "OK";
			this.b_ok.Click += new System.EventHandler(this.b_ok_Click);
			// 
			// b_cancel
			// 
			this.b_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.b_cancel.Location = new System.Drawing.Point(205, 40);
			this.b_cancel.Name = "b_cancel";
			this.b_cancel.TabIndex = 2;
			this.b_cancel.Text = "Cancel";
			// 
			// LayoutNameForm
			// 
			this.AcceptButton = this.b_ok;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.b_cancel;
			this.ClientSize = new System.Drawing.Size(288, 72);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.l_name,
																		  this.t_name,
																		  this.b_ok,
																		  this.b_cancel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LayoutNameForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Layout Name";
			this.ResumeLayout(false);
		}
		#endregion

		private void b_ok_Click(object sender, System.EventArgs e)
		{
			// an empty name is not accepted
			this.xname = this.t_name.Text.Trim();
			// OK has no DialogResult of its own, so a blank or whitespace-only name keeps the
			// dialog open.
			if (this.xname != "")
			{
				this.DialogResult = DialogResult.OK;
			}
		}
	}
}
