/*
 * Runs a saved layout as a data-entry window. The constructor loads the layout and its background
 * into the shared u.xo and lays a TextBox over each field's rectangle, while labels are painted on
 * the picture box. Save pairs each field name with its box's text and appends them as a CSV row,
 * inserts them as an ODBC row, or both, depending on the layout's data target.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using miraliblite;

namespace miraformviewlite
{
	/// <summary>
	/// The viewer: runs a layout as a fill-in form and saves what was typed as one record.
	/// </summary>
	public class Miraview : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem f_save;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem f_exit;
		private System.Windows.Forms.Panel img_panel;
		private System.Windows.Forms.PictureBox img;

		/// <summary>
		/// Parallel lists filled together in the layout's item order: boxes[i] holds what was typed
		/// for fields[i], and f_save_Click relies on that pairing.
		/// </summary>
		private List<xfield> fields = new List<xfield>();
		private List<TextBox> boxes = new List<TextBox>();

		/// <summary>
		/// Opens a_name from the folder a_path, as the designer saved it.
		/// </summary>
		public Miraview(string a_path, string a_name)
		{
			InitializeComponent();
			// A fresh xobj has zoom 20, i.e. 100%, so the background is scaled 1:1 and field
			// rectangles in layout units serve directly as TextBox bounds.
			u.xo = new xobj();
			u.datapath = a_path;
			u.xo.xl.path = a_path;
			u.load_layout(a_name);
			if (u.xo.xl.bg)
			{
				// If the image can't be read, load_image returns false and bmzoom stays null; the
				// form still opens and img_Paint skips the background.
				u.xo.xl.load_image(this.img_panel);
			}
			foreach (iitem i in u.xo.xl.xitems)
			{
				if (i is xfield)
				{
					TextBox os_t = new TextBox();
					os_t.Bounds = i.rect;
					this.img.Controls.Add(os_t);
					this.fields.Add((xfield)i);
					this.boxes.Add(os_t);
				}
			}
			this.Text = u.xo.xl.xname + " - Gartalia Form";
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.f_save = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.f_exit = new System.Windows.Forms.MenuItem();
			this.img_panel = new System.Windows.Forms.Panel();
			this.img = new System.Windows.Forms.PictureBox();
			this.img_panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem1});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.f_save,
																					  this.menuItem2,
																					  this.f_exit});
			this.menuItem1.Text = "File";
			// 
			// f_save
			// 
			this.f_save.Index = 0;
			this.f_save.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			this.f_save.Text = "Save";
			this.f_save.Click += new System.EventHandler(this.f_save_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 1;
			this.menuItem2.Text = "-";
			// 
			// f_exit
			// 
			this.f_exit.Index = 2;
			this.f_exit.Text = "Exit";
			this.f_exit.Click += new System.EventHandler(this.f_exit_Click);
			// 
			// img_panel
			// 
			this.img_panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.img_panel.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.img});
			this.img_panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.img_panel.Name = "img_panel";
			// 
			// img
			// 
			this.img.Dock = System.Windows.Forms.DockStyle.Fill;
			this.img.Name = "img";
			this.img.TabStop = false;
			this.img.Paint += new System.Windows.Forms.PaintEventHandler(this.img_Paint);
			// 
			// Miraview
			// 
			this.ClientSize = new System.Drawing.Size(744, 540);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.img_panel});
			this.Menu = this.mainMenu1;
			this.Name = "Miraview";
			this.Text = "Gartalia Form";
			this.img_panel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// With the data folder and the layout name it opens that layout; with no arguments, the
		/// exported one in layout\ beside the exe.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			string os_path = Path.Combine(Application.StartupPath, "layout");
			string os_name = "layout";
			// Only exactly two arguments override the defaults, which read layout.xml from the
			// layout folder under the startup path.
			if (args.Length == 2)
			{
				os_path = args[0];
				os_name = args[1];
			}
			Miraview os_v;
			try
			{
				os_v = new Miraview(os_path, os_name);
			}
			catch (Exception)
			{
				u.mb_ok("Cannot load layout " + Path.Combine(os_path, os_name + ".xml"));
				return;
			}
			Application.Run(os_v);
		}

		private void img_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (u.xo.xl.bmzoom != null && u.xo.xl.bg)
			{
				e.Graphics.DrawImageUnscaled(u.xo.xl.bmzoom, 0, 0);
			}
			foreach (iitem i in u.xo.xl.xitems)
			{
				if (i is xlabel)
				{
					i.draw(e.Graphics, false, 20);
				}
			}
		}

		private void f_save_Click(object sender, System.EventArgs e)
		{
			xlayout os_l = u.xo.xl;
			if (os_l.csvfile == "" && os_l.dbconn == "")
			{
				u.mb_ok("No data target: choose a comma delimited file or a database in the designer's Data menu");
				return;
			}
			List<string> os_names = new List<string>();
			List<string> os_values = new List<string>();
			for (int i = 0; i < this.fields.Count; i++)
			{
				os_names.Add(this.fields[i].name);
				os_values.Add(this.boxes[i].Text);
			}
			try
			{
				// With both targets set, the CSV row is written first; an exception from either
				// write skips the rest and the success message.
				if (os_l.csvfile != "")
				{
					csv_append(os_l.csvfile, os_names, os_values);
				}
				if (os_l.dbconn != "")
				{
					db_insert(os_l.dbconn, os_l.dbtable, os_names, os_values);
				}
			}
			catch (Exception ex)
			{
				u.mb_ok("Cannot save the record: " + ex.Message);
				return;
			}
			u.mb_ok("Record saved");
		}

		private void csv_append(string a_fn, List<string> a_names, List<string> a_values)
		{
			// The header of field names is written only when the file is missing or empty, so
			// later saves add just a values line.
			bool os_new = ! File.Exists(a_fn) || new FileInfo(a_fn).Length == 0;
			using (StreamWriter os_w = new StreamWriter(a_fn, true))
			{
				if (os_new)
				{
					os_w.WriteLine(csv_line(a_names));
				}
				os_w.WriteLine(csv_line(a_values));
			}
		}

		private string csv_line(List<string> a_values)
		{
			string[] os_q = new string[a_values.Count];
			for (int i = 0; i < a_values.Count; i++)
			{
				os_q[i] = a_values[i];
				if (os_q[i].IndexOfAny(new char[] {',', '"', '\r', '\n'}) >= 0)
				{
					// Only values containing a comma, quote, CR or LF are quoted, with inner
					// quotes doubled: say "hi" becomes "say ""hi""", while Smith stays as is.
					os_q[i] = "\"" + os_q[i].Replace("\"", "\"\"") + "\"";
				}
			}
			return string.Join(",", os_q);
		}

		private void db_insert(string a_conn, string a_table, List<string> a_names, List<string> a_values)
		{
			using (OdbcConnection os_c = new OdbcConnection(a_conn))
			{
				os_c.Open();
				OdbcCommand os_cmd = os_c.CreateCommand();
				string[] os_marks = new string[a_values.Count];
				for (int i = 0; i < a_values.Count; i++)
				{
					// ODBC binds ? markers by position, so parameters are added in the same order
					// as the column names.
					os_marks[i] = "?";
					os_cmd.Parameters.Add(new OdbcParameter("p" + i, a_values[i]));
				}
				// For names surname and age this gives INSERT INTO t (surname, age) VALUES (?, ?);
				// table and column names go into the text as stored, and only values are bound.
				os_cmd.CommandText = "INSERT INTO " + a_table + " (" + string.Join(", ", a_names.ToArray())
					+ ") VALUES (" + string.Join(", ", os_marks) + ")";
				os_cmd.ExecuteNonQuery();
			}
		}

		private void f_exit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
