/*
 * A fixed-size dialog with a text label and an OK button that closes it with DialogResult.OK; it
 * keeps no state.
 */
using System;
using System.Windows.Forms;

namespace miraformlite
{
	/// <summary>
	/// Names the program.
	/// </summary>
	public class AboutForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label l_about;
		private System.Windows.Forms.Button b_ok;

		public AboutForm()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.l_about = new System.Windows.Forms.Label();
			this.b_ok = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// l_about
			// 
			this.l_about.Location = new System.Drawing.Point(8, 12);
			this.l_about.Name = "l_about";
			this.l_about.Size = new System.Drawing.Size(272, 48);
			this.l_about.Text = "Gartalia Form Designer Lite\nLay out labels and fields over a scanned form,\nprint it and fill it in.";
			// 
			// b_ok
			// 
			this.b_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.b_ok.Location = new System.Drawing.Point(205, 64);
			this.b_ok.Name = "b_ok";
			this.b_ok.TabIndex = 0;
			this.b_ok.Text = "OK";
			// 
			// AboutForm
			// 
			this.AcceptButton = this.b_ok;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(288, 96);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.l_about,
																		  this.b_ok});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About Gartalia Form Designer Lite";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
