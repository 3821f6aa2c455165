/*
 * A print preview window filled by a PrintPreviewControl; ppc is public so the caller can assign
 * its document before showing it.
 */
using System;
using System.Windows.Forms;

namespace miraformlite
{
	/// <summary>
	/// Print preview window; the caller sets ppc.Document.
	/// </summary>
	public class xpp : System.Windows.Forms.Form
	{
		public System.Windows.Forms.PrintPreviewControl ppc;

		public xpp()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.ppc = new System.Windows.Forms.PrintPreviewControl();
			this.SuspendLayout();
			// 
			// ppc
			// 
			this.ppc.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ppc.Name = "ppc";
			this.ppc.TabIndex = 0;
			// 
			// xpp
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(600, 700);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.ppc});
			this.Name = "xpp";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Print Preview";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
