using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

namespace miraliblite
{
	/// <summary>
	/// A layout: a background image, the items on it, its printer settings and its data target.
	/// </summary>
	public class xlayout
	{
		private string m_path = "";
		private string m_xname = "";
		public bool bg = false;
		public Bitmap bmorig = null;
		public Bitmap bmzoom = null;
		public List<iitem> xitems = new List<iitem>();
		public string csvfile = "";
		public string dbconn = "";
		public string dbtable = "";
		public PrinterSettings prs = new PrinterSettings();
		public PageSettings pgs;
		public PrintDocument pd = new PrintDocument();

		public xlayout()
		{
			// the document prints with the layout's own settings, which the dialogs edit
			this.pgs = new PageSettings(this.prs);
			this.pd.PrinterSettings = this.prs;
			this.pd.DefaultPageSettings = this.pgs;
		}

		[ReadOnly(true)]
		public string path
		{
			get
			{
				return this.m_path;
			}
			set
			{
				this.m_path = value;
			}
		}

		[ReadOnly(true)]
		public string xname
		{
			get
			{
				return this.m_xname;
			}
			set
			{
				this.m_xname = value;
			}
		}

		public bool load_image(Panel a_panel)
		{
			try
			{
				// read through a copy so the file is not kept locked
				using (Image os_img = Image.FromStream(new MemoryStream(File.ReadAllBytes(Path.Combine(u.datapath, this.m_xname + ".img")))))
				{
					this.bmorig = new Bitmap(os_img);
				}
			}
			catch (Exception)
			{
				return false;
			}
			this.zoom(a_panel);
			return true;
		}

		public void zoom(Panel a_panel)
		{
			this.bmzoom = new Bitmap(this.bmorig, this.bmorig.Width * u.xo.zoom / 20, this.bmorig.Height * u.xo.zoom / 20);
			a_panel.AutoScroll = true;
			a_panel.AutoScrollMinSize = this.bmzoom.Size;
		}

		public void pd_PrintPage(object sender, PrintPageEventArgs e)
		{
			if (this.bmorig != null && this.bg)
			{
				e.Graphics.DrawImage(this.bmorig, 0, 0, this.bmorig.Width, this.bmorig.Height);
			}
			foreach (iitem i in this.xitems)
			{
				i.draw(e.Graphics, false, 20);
			}
		}
	}
}
