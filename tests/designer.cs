/*
 * Tests the designer form Miraform. Each test gets a new form, a unique temporary folder set as
 * u.datapath, and a 200 by 100 white scan with a black 50 by 50 square at its top-right; Dispose
 * deletes the folder. Because u keeps the layout and paths in static fields, parallel runs are
 * off.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using Xunit;
using miraformlite;
using miraliblite;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The designer, run through Miraform's own handlers; dialogs are answered as a user would.
/// </summary>
public class designer : IDisposable
{
	private Miraform f;
	private string dir;
	private string scan;

	public designer()
	{
		// Mono's file dialog opens the desktop folder when its last folder is gone
		Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
		this.f = new Miraform();
		this.dir = Path.Combine(Path.GetTempPath(), "miraform" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(this.dir);
		// Every layout file and image these tests write goes to this folder.
		u.datapath = this.dir;
		this.scan = Path.Combine(this.dir, "scan.png");
		using (Bitmap b = new Bitmap(200, 100))
		{
			using (Graphics g = Graphics.FromImage(b))
			{
				g.Clear(Color.White);
				// The square spans x 150 to 199 and y 0 to 49; the preview test expects dark
				// pixels there and none to its left.
				g.FillRectangle(Brushes.Black, 150, 0, 50, 50);
			}
			b.Save(this.scan);
		}
	}

	public void Dispose()
	{
		this.f.Dispose();
		Directory.Delete(this.dir, true);
	}

	private void layout(string a_name)
	{
		ui.answer(a_name, "OK", this.scan, "Open");
		ui.call(this.f, "layout_new");
	}

	private void mouse(string a_event, int x, int y)
	{
		ui.call(this.f, "img_panel_Mouse" + a_event, null, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
	}

	/// <summary>
	/// Equal start and end points give a click, used to select an item.
	/// </summary>
	private void drag(int x0, int y0, int x1, int y1)
	{
		this.mouse("Down", x0, y0);
		this.mouse("Move", x1, y1);
		this.mouse("Up", x1, y1);
	}

	[Fact]
	public void new_takes_a_name_then_an_image_and_refuses_other_files()
	{
		LayoutNameForm n = new LayoutNameForm();
		ui.call(n, "b_ok_Click", null, EventArgs.Empty);
		Assert.Equal(DialogResult.None, n.DialogResult);

		File.WriteAllText(Path.Combine(this.dir, "notes.png"), "not an image");
		ui.answered = 0;
		ui.answer("bad", "OK", Path.Combine(this.dir, "notes.png"), "Open", null, "OK");
		ui.call(this.f, "layout_new");
		Assert.Equal(3, ui.answered);
		// A file that isn't an image leaves the layout without a name or bitmap.
		Assert.Equal("", u.xo.xl.xname);
		Assert.Null(u.xo.xl.bmorig);

		this.layout("form");
		Assert.Equal("form", u.xo.xl.xname);
		Assert.Equal(200, u.xo.xl.bmzoom.Width);
		Assert.True(File.Exists(Path.Combine(this.dir, "form.img")));
	}

	[Fact]
	public void tools_place_a_field_and_a_label_and_delete_removes_the_selected_one()
	{
		this.layout("form");
		this.f.mode = 'F';
		this.drag(10, 10, 60, 30);
		this.f.mode = 'L';
		this.drag(10, 50, 90, 70);
		Assert.Equal('N', this.f.mode);
		Assert.IsType<xfield>(u.xo.xl.xitems[0]);
		// Dragging from (10, 10) to (60, 30) includes both end points: width 60 - 10 + 1 = 51,
		// height 30 - 10 + 1 = 21.
		Assert.Equal(new Rectangle(10, 10, 51, 21), u.xo.xl.xitems[0].rect);
		Assert.IsType<xlabel>(u.xo.xl.xitems[1]);

		this.drag(30, 20, 30, 20);
		ui.call(this.f, "e_delete_Click", null, EventArgs.Empty);
		Assert.Single(u.xo.xl.xitems);
		Assert.IsType<xlabel>(u.xo.xl.xitems[0]);
	}

	[Theory]
	[InlineData(20)]
	[InlineData(10)]
	public void each_handle_moves_only_its_edges(int a_zoom)
	{
		this.layout("form");
		ui.call(this.f, "apply_zoom", a_zoom);
		Assert.Equal(200 * a_zoom / 20, u.xo.xl.bmzoom.Width);
		// the point grabbed in layout units for codes 0 to 8, and the rect after a drag by (6, 4)
		int[,] os_cases = {
			{60, 50, 46, 44, 40, 20}, {80, 60, 40, 40, 46, 24}, {40, 60, 46, 40, 34, 24},
			{80, 40, 40, 44, 46, 16}, {40, 40, 46, 44, 34, 16}, {80, 50, 40, 40, 46, 20},
			{60, 60, 40, 40, 40, 24}, {40, 50, 46, 40, 34, 20}, {60, 40, 40, 44, 40, 16}};
		xlabel os_l = new xlabel();
		u.xo.xl.xitems.Add(os_l);
		for (int i = 0; i < 9; i++)
		{
			// The label is reset each time to left 40, top 40, right 80, bottom 60; in row 2, (40,
			// 60) hits the sw corner, so a drag by (6, 4) gives left 46, width 34, height 24.
			os_l.rect = new Rectangle(40, 40, 40, 20);
			// check's reach is 80 / zoom layout units, 4 at zoom 20 and 8 at zoom 10, so each
			// point grabs only its intended edges.
			Assert.Equal(i, os_l.check(os_cases[i, 0], os_cases[i, 1]));
			// At zoom 10, (80, 60) becomes (40, 30) on screen and the end (86, 64) becomes (43,
			// 32).
			this.drag(os_cases[i, 0] * a_zoom / 20, os_cases[i, 1] * a_zoom / 20,
				(os_cases[i, 0] + 6) * a_zoom / 20, (os_cases[i, 1] + 4) * a_zoom / 20);
			Assert.Equal(new Rectangle(os_cases[i, 2], os_cases[i, 3], os_cases[i, 4], os_cases[i, 5]), os_l.rect);
		}
		// (20, 50) is 20 units left of the left edge, past either reach, so it misses.
		Assert.True(os_l.check(20, 50) < 0);
	}

	[Fact]
	public void save_load_and_save_as_keep_items_data_target_and_image()
	{
		this.layout("form");
		xfield os_f = new xfield();
		os_f.name = "surname";
		os_f.rect = new Rectangle(5, 6, 70, 20);
		u.xo.xl.xitems.Add(os_f);
		ui.answer("/tmp/out.csv", "OK");
		ui.call(this.f, "d_csv_Click", null, EventArgs.Empty);
		// This dialog is cancelled, so the CSV target stays /tmp/out.csv, as asserted after
		// reloading.
		ui.answer("/tmp/other.csv", "Cancel");
		ui.call(this.f, "d_csv_Click", null, EventArgs.Empty);
		ui.call(this.f, "layout_save");

		ui.answer("copy", "OK");
		ui.call(this.f, "l_save_as_Click", null, EventArgs.Empty);
		Assert.True(File.Exists(Path.Combine(this.dir, "copy.img")));
		// again under the same name, then onto the existing form.img
		ui.answer("copy", "OK");
		ui.call(this.f, "l_save_as_Click", null, EventArgs.Empty);
		Assert.Equal(new FileInfo(this.scan).Length, new FileInfo(Path.Combine(this.dir, "copy.img")).Length);
		ui.answer("form", "OK");
		ui.call(this.f, "l_save_as_Click", null, EventArgs.Empty);

		xlayout os_xl = u.xo.xl;
		ui.answer("form", "Load");
		ui.call(this.f, "layout_load");
		// Loading refills the existing xlayout instead of replacing it, so the reference taken
		// before stays valid.
		Assert.Same(os_xl, u.xo.xl);
		Assert.Equal("form", u.xo.xl.xname);
		Assert.Equal("/tmp/out.csv", u.xo.xl.csvfile);
		Assert.Equal("surname", ((xfield)u.xo.xl.xitems[0]).name);
		Assert.Equal(new Rectangle(5, 6, 70, 20), u.xo.xl.xitems[0].rect);
		Assert.NotNull(u.xo.xl.bmzoom);
		// With form.img gone, loading copy still finds its own image.
		File.Delete(Path.Combine(this.dir, "form.img"));

		ui.answer("copy", "Load");
		ui.call(this.f, "layout_load");
		Assert.Equal("copy", u.xo.xl.xname);
		Assert.NotNull(u.xo.xl.bmorig);

		ui.call(this.f, "init_form");
		Assert.Equal("", u.xo.xl.csvfile);
	}

	[Fact]
	public void preview_of_a_loaded_layout_prints_background_and_items()
	{
		this.layout("form");
		xlabel os_l = new xlabel();
		os_l.text = "WWWWWW";
		os_l.rect = new Rectangle(10, 60, 100, 30);
		u.xo.xl.xitems.Add(os_l);
		ui.call(this.f, "layout_save");
		u.load_layout("form");
		// PreviewPrintController renders each page to an image instead of a printer.
		u.xo.xl.pd.PrintController = new PreviewPrintController();
		u.xo.xl.pd.Print();
		PreviewPageInfo[] os_pages = ((PreviewPrintController)u.xo.xl.pd.PrintController).GetPreviewPageInfo();
		Bitmap os_page = new Bitmap(os_pages[0].Image, os_pages[0].PhysicalSize);
		// The square holds 2500 pixels; more than 2000 of them must be dark.
		Assert.True(this.dark(os_page, new Rectangle(150, 0, 50, 50)) > 2000);
		Assert.True(this.dark(os_page, new Rectangle(10, 60, 100, 30)) > 20);
		// The scan is white there and no item falls inside, so no dark pixel is expected.
		Assert.Equal(0, this.dark(os_page, new Rectangle(0, 0, 140, 50)));
	}

	private int dark(Bitmap a_b, Rectangle a_r)
	{
		int os_n = 0;
		for (int x = a_r.Left; x < a_r.Right; x++)
		{
			for (int y = a_r.Top; y < a_r.Bottom; y++)
			{
				Color c = a_b.GetPixel(x, y);
				if (c.A > 0 && c.GetBrightness() < 0.5)
				{
					os_n++;
				}
			}
		}
		return os_n;
	}

	[Fact]
	public void closing_with_unsaved_changes_offers_to_save()
	{
		this.layout("form");
		ui.answer(null, "OK");
		ui.call(this.f, "Miraform_Closing", null, new System.ComponentModel.CancelEventArgs());
		// Answering OK to the close prompt saves the layout, so form.xml exists afterwards.
		Assert.True(File.Exists(Path.Combine(this.dir, "form.xml")));
	}
}
