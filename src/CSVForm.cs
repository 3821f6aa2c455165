/*
 * Edits the layout's CSV target: the box starts with u.xo.xl.csvfile, browsing fills it from a
 * save dialog, and OK writes it back while Cancel leaves the layout untouched.
 */
using System;
using System.Windows.Forms;
using miraliblite;

namespace miraformlite
{
	/// <summary>
	/// Chooses the comma delimited file that the viewer appends the layout's records to.
	/// </summary>
	public class CSVForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label l_file;
		private System.Windows.Forms.TextBox t_file;
		private System.Windows.Forms.Button b_browse;
		private System.Windows.Forms.Button b_ok;
		private System.Windows.Forms.Button b_cancel;
		private System.Windows.Forms.SaveFileDialog csvDialog;

		public CSVForm()
		{
			InitializeComponent();
			this.t_file.Text = u.xo.xl.csvfile;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.l_file = new System.Windows.Forms.Label();
			this.t_file = new System.Windows.Forms.TextBox();
			this.b_browse = new System.Windows.Forms.Button();
			this.b_ok = new System.Windows.Forms.Button();
			this.b_cancel = new System.Windows.Forms.Button();
			this.csvDialog = new System.Windows.Forms.SaveFileDialog();
			this.SuspendLayout();
			// 
			// l_file
			// 
			this.l_file.Location = new System.Drawing.Point(8, 12);
			this.l_file.Name = "l_file";
			this.l_file.Size = new System.Drawing.Size(56, 16);
			this.l_file.Text = "CSV file";
			// 
			// t_file
			// 
			this.t_file.Location = new System.Drawing.Point(72, 8);
			this.t_file.Name = "t_file";
			this.t_file.Size = new System.Drawing.Size(248, 20);
			this.t_file.TabIndex = 0;
			// 
			// b_browse
			// 
			this.b_browse.Location = new System.Drawing.Point(328, 7);
			this.b_browse.Name = "b_browse";
			this.b_browse.Size = new System.Drawing.Size(48, 22);
			this.b_browse.TabIndex = 1;
			this.b_browse.Text = "...";
			this.b_browse.Click += new System.EventHandler(this.b_browse_Click);
			// 
			// b_ok
			// 
			this.b_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.b_ok.Location = new System.Drawing.Point(220, 40);
			this.b_ok.Name = "b_ok";
			this.b_ok.TabIndex = 2;
			this.b_ok.Text = "OK";
			this.b_ok.Click += new System.EventHandler(this.b_ok_Click);
			// 
			// b_cancel
			// 
			this.b_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.b_cancel.Location = new System.Drawing.Point(301, 40);
			this.b_cancel.Name = "b_cancel";
			this.b_cancel.TabIndex = 3;
			this.b_cancel.Text = "Cancel";
			// 
			// csvDialog
			// 
			this.csvDialog.Filter = "Comma delimited files (*.csv)|*.csv|All files (*.*)|*.*";
			this.csvDialog.OverwritePrompt = false;
			this.csvDialog.Title = "Comma Delimited File";
			// 
			// CSVForm
			// 
			this.AcceptButton = this.b_ok;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.b_cancel;
			this.ClientSize = new System.Drawing.Size(384, 72);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.l_file,
																		  this.t_file,
																		  this.b_browse,
																		  this.b_ok,
																		  this.b_cancel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CSVForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Comma Delimited Files";
			this.ResumeLayout(false);
		}
		#endregion

		private void b_browse_Click(object sender, System.EventArgs e)
		{
			if (this.csvDialog.ShowDialog() == DialogResult.OK)
			{
				this.t_file.Text = this.csvDialog.FileName;
			}
		}

		private void b_ok_Click(object sender, System.EventArgs e)
		{
			// Trimmed; an empty box clears the CSV target, so the viewer's save then skips the CSV
			// step.
			u.xo.xl.csvfile = this.t_file.Text.Trim();
		}
	}
}
