/*
 * Edits the layout's ODBC connection string and table: both boxes start from u.xo.xl, OK writes
 * them back, and Cancel changes nothing.
 */
using System;
using System.Windows.Forms;
using miraliblite;

namespace miraformlite
{
	/// <summary>
	/// Chooses the database (an ODBC connection string and a table) that the viewer inserts the
	/// layout's records into.
	/// </summary>
	public class DataForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label l_conn;
		private System.Windows.Forms.TextBox t_conn;
		private System.Windows.Forms.Label l_table;
		private System.Windows.Forms.TextBox t_table;
		private System.Windows.Forms.Button b_ok;
		private System.Windows.Forms.Button b_cancel;

		public DataForm()
		{
			InitializeComponent();
			this.t_conn.Text = u.xo.xl.dbconn;
			this.t_table.Text = u.xo.xl.dbtable;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.l_conn = new System.Windows.Forms.Label();
			this.t_conn = new System.Windows.Forms.TextBox();
			this.l_table = new System.Windows.Forms.Label();
			this.t_table = new System.Windows.Forms.TextBox();
			this.b_ok = new System.Windows.Forms.Button();
			this.b_cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// l_conn
			// 
			this.l_conn.Location = new System.Drawing.Point(8, 12);
			this.l_conn.Name = "l_conn";
			this.l_conn.Size = new System.Drawing.Size(104, 16);
			this.l_conn.Text = "ODBC connection";
			// 
			// t_conn
			// 
			this.t_conn.Location = new System.Drawing.Point(112, 8);
			this.t_conn.Name = "t_conn";
			this.t_conn.Size = new System.Drawing.Size(264, 20);
			this.t_conn.TabIndex = 0;
			// 
			// l_table
			// 
			this.l_table.Location = new System.Drawing.Point(8, 40);
			this.l_table.Name = "l_table";
			this.l_table.Size = new System.Drawing.Size(104, 16);
			this.l_table.Text = "Table";
			// 
			// t_table
			// 
			this.t_table.Location = new System.Drawing.Point(112, 36);
			this.t_table.Name = "t_table";
			this.t_table.Size = new System.Drawing.Size(264, 20);
			this.t_table.TabIndex = 1;
			// 
			// b_ok
			// 
			this.b_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.b_ok.Location = new System.Drawing.Point(220, 68);
			this.b_ok.Name = "b_ok";
			this.b_ok.TabIndex = 2;
			this.b_ok.Text = "OK";
			this.b_ok.Click += new System.EventHandler(this.b_ok_Click);
			// 
			// b_cancel
			// 
			this.b_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.b_cancel.Location = new System.Drawing.Point(301, 68);
			this.b_cancel.Name = "b_cancel";
			this.b_cancel.TabIndex = 3;
			this.b_cancel.Text = "Cancel";
			// 
			// DataForm
			// 
			this.AcceptButton = this.b_ok;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.b_cancel;
			this.ClientSize = new System.Drawing.Size(384, 100);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.l_conn,
																		  this.t_conn,
																		  this.l_table,
																		  this.t_table,
																		  this.b_ok,
																		  this.b_cancel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DataForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Database";
			this.ResumeLayout(false);
		}
		#endregion

		private void b_ok_Click(object sender, System.EventArgs e)
		{
			// Both are trimmed; an empty connection string clears the database target, and the
			// table text later goes into the INSERT as typed.
			u.xo.xl.dbconn = this.t_conn.Text.Trim();
			u.xo.xl.dbtable = this.t_table.Text.Trim();
		}
	}
}
