/*
 * Each test gets its own temporary folder, which the constructor creates, points u.datapath at,
 * and fills with a 300 by 200 image and a two-field layout named order; Dispose deletes the folder
 * again. A test writes a save target into that layout, stores it with u.save_layout, then calls
 * save, which opens a Miraview, types values into its boxes and clicks its save handler. save also
 * asserts that exactly one modal window was answered.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;
using miraformlite;
using miraformviewlite;
using miraliblite;

/// <summary>
/// The viewer: a layout saved by the designer, filled in and saved as a record.
/// </summary>
public class viewer : IDisposable
{
	private string dir;

	public viewer()
	{
		// The "N" format gives 32 hex digits with no dashes, so each instance gets a fresh folder.
		this.dir = Path.Combine(Path.GetTempPath(), "miraview" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(this.dir);
		u.init();
		u.datapath = this.dir;
		u.xo.xl.xname = "order";
		u.xo.xl.bg = true;
		new Bitmap(300, 200).Save(Path.Combine(this.dir, "order.img"));
		string[] os_names = {"item", "qty"};
		for (int i = 0; i < 2; i++)
		{
			xfield os_f = new xfield();
			os_f.name = os_names[i];
			// Fields stack 30 pixels apart: item at y 10, qty at y 40.
			os_f.rect = new Rectangle(10, 10 + 30 * i, 100, 20);
			u.xo.xl.xitems.Add(os_f);
		}
	}

	public void Dispose()
	{
		Directory.Delete(this.dir, true);
	}

	/// <summary>
	/// Values fill the boxes in order, so the first goes to item and the second to qty.
	/// </summary>
	private void save(string a_path, string a_name, params string[] a_values)
	{
		Miraview v = new Miraview(a_path, a_name);
		List<TextBox> os_boxes = (List<TextBox>)ui.get(v, "boxes");
		for (int i = 0; i < a_values.Length; i++)
		{
			os_boxes[i].Text = a_values[i];
		}
		// answered is static and keeps counting across calls, so it is reset before each save.
		ui.answered = 0;
		ui.answer(null, "OK");
		// The timer started by ui.answer must already be running, because the handler blocks on
		// its modal window until OK is clicked.
		ui.call(v, "f_save_Click", null, EventArgs.Empty);
		Assert.Equal(1, ui.answered);
		v.Dispose();
	}

	[Fact]
	public void save_appends_a_quoted_csv_record_after_one_header()
	{
		u.xo.xl.csvfile = Path.Combine(this.dir, "orders.csv");
		u.save_layout(u.xo.xl);
		this.save(this.dir, "order", "nuts, \"bolts\"", "3");
		this.save(this.dir, "order", "pins", "4");
		// The header holds the field names; the value nuts, "bolts" gets its quotes doubled and is
		// wrapped in quotes because it holds a comma.
		Assert.Equal(new string[] {"item,qty", "\"nuts, \"\"bolts\"\"\",3", "pins,4"}, File.ReadAllLines(u.xo.xl.csvfile));
	}

	[Fact]
	public void save_inserts_a_record_into_the_database()
	{
		string os_conn = "Driver=SQLite3;Database=" + Path.Combine(this.dir, "orders.db");
		using (OdbcConnection c = new OdbcConnection(os_conn))
		{
			c.Open();
			new OdbcCommand("CREATE TABLE orders (item TEXT, qty TEXT)", c).ExecuteNonQuery();
			u.xo.xl.dbconn = os_conn;
			u.xo.xl.dbtable = "orders";
			u.save_layout(u.xo.xl);
			this.save(this.dir, "order", "it's", "5");
			Assert.Equal("it's/5", new OdbcCommand("SELECT item || '/' || qty FROM orders", c).ExecuteScalar());
		}
	}

	[Fact]
	public void save_without_a_target_or_to_a_missing_folder_only_says_so()
	{
		u.save_layout(u.xo.xl);
		this.save(this.dir, "order", "a", "1");
		u.xo.xl.csvfile = Path.Combine(this.dir, "no", "orders.csv");
		u.save_layout(u.xo.xl);
		this.save(this.dir, "order", "a", "1");
		// The missing folder must not be created by the failed save.
		Assert.False(Directory.Exists(Path.Combine(this.dir, "no")));
	}

	[Fact]
	public void exported_layout_runs_from_its_own_folder()
	{
		u.xo.xl.csvfile = Path.Combine(this.dir, "orders.csv");
		u.save_layout(u.xo.xl);
		Miraform f = new Miraform();
		u.datapath = this.dir;
		u.load_layout("order");
		ui.answer(Path.Combine(this.dir, "export"), "Save");
		ui.call(f, "m_export_Click", null, EventArgs.Empty);
		// The second export goes to the same folder, and the last assertion checks that the
		// exported layout writes to orders2.csv.
		u.xo.xl.csvfile = Path.Combine(this.dir, "orders2.csv");
		u.save_layout(u.xo.xl);
		ui.answer(Path.Combine(this.dir, "export"), "Save");
		ui.call(f, "m_export_Click", null, EventArgs.Empty);
		f.Dispose();
		string os_ex = Path.Combine(this.dir, "export");
		Assert.True(File.Exists(Path.Combine(os_ex, "miraformviewlite.exe")));
		Assert.True(File.Exists(Path.Combine(os_ex, "miraliblite.dll")));
		Assert.True(File.Exists(Path.Combine(os_ex, "help", "miraformviewerlite.htm")));
		this.save(Path.Combine(os_ex, "layout"), "layout", "bolt", "2");
		Assert.NotNull(u.xo.xl.bmzoom);
		Assert.Equal("bolt,2", File.ReadAllLines(Path.Combine(this.dir, "orders2.csv"))[1]);
	}
}
