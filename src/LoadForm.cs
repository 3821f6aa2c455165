/*
 * Lists the saved layouts by XML file name without extension, sorted, and returns the selected one
 * in xname; double-clicking an entry does the same as Load.
 */
using System;
using System.IO;
using System.Windows.Forms;
using miraliblite;

namespace miraformlite
{
	/// <summary>
	/// Lists the layouts saved in u.datapath and returns the chosen one's name.
	/// </summary>
	public class LoadForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox lb_layouts;
		private System.Windows.Forms.Button b_ok;
		private System.Windows.Forms.Button b_cancel;

		public string xname = "";

		public LoadForm()
		{
			InitializeComponent();
			// Throws if u.datapath doesn't exist.
			string[] os_files = Directory.GetFiles(u.datapath, "*.xml");
			Array.Sort(os_files);
			foreach (string os_fn in os_files)
			{
				this.lb_layouts.Items.Add(Path.GetFileNameWithoutExtension(os_fn));
			}
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lb_layouts = new System.Windows.Forms.ListBox();
			this.b_ok = new System.Windows.Forms.Button();
			this.b_cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lb_layouts
			// 
			this.lb_layouts.Location = new System.Drawing.Point(8, 8);
			this.lb_layouts.Name = "lb_layouts";
			this.lb_layouts.Size = new System.Drawing.Size(272, 160);
			this.lb_layouts.TabIndex = 0;
			this.lb_layouts.DoubleClick += new System.EventHandler(this.b_ok_Click);
			// 
			// b_ok
			// 
			this.b_ok.Location = new System.Drawing.Point(124, 176);
			this.b_ok.Name = "b_ok";
			this.b_ok.TabIndex = 1;
			this.b_ok.Text = "Load";
			this.b_ok.Click += new System.EventHandler(this.b_ok_Click);
			// 
			// b_cancel
			// 
			this.b_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.b_cancel.Location = new System.Drawing.Point(205, 176);
			this.b_cancel.Name = "b_cancel";
			this.b_cancel.TabIndex = 2;
			this.b_cancel.Text = "Cancel";
			// 
			// LoadForm
			// 
			this.AcceptButton = this.b_ok;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.b_cancel;
			this.ClientSize = new System.Drawing.Size(288, 208);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.lb_layouts,
																		  this.b_ok,
																		  this.b_cancel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LoadForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Load Layout";
			this.ResumeLayout(false);
		}
		#endregion

		private void b_ok_Click(object sender, System.EventArgs e)
		{
			// With nothing selected the dialog stays open.
			if (this.lb_layouts.SelectedItem != null)
			{
				this.xname = this.lb_layouts.SelectedItem.ToString();
				this.DialogResult = DialogResult.OK;
			}
		}
	}
}
