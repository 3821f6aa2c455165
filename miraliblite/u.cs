/*
 * Holds the static state shared by the designer and the viewer, and reads and writes layouts as
 * XML. A layout root carries bg, csvfile, dbconn and dbtable, with one child per item: field with
 * a name or label with text, each with x, y, w and h. load_layout fills the existing u.xo.xl in
 * place, so u.xo and u.datapath must be set before it is called.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace miraliblite
{
	/// <summary>
	/// Shared state and helpers of the designer and the viewer.
	/// </summary>
	public class u
	{
		public static string exepath;  //folder of the running exe
		public static string datapath; //folder of the saved layouts
		public static xobj xo;

		public static void init()
		{
			u.exepath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
			u.datapath = Path.Combine(u.exepath, "layouts");
			Directory.CreateDirectory(u.datapath);
			u.xo = new xobj();
		}

		public static bool test_image_file(string a_fn)
		{
			try
			{
				// Decoding from an in-memory copy of the bytes keeps the file closed; any failure,
				// a missing file or a non-image, yields false.
				using (Image os_img = Image.FromStream(new MemoryStream(File.ReadAllBytes(a_fn))))
				{
					return true;
				}
			}
			catch (Exception)
			{
				return false;
			}
		}

		public static void load_layout(string a_name)
		{
			XmlDocument os_doc = new XmlDocument();
			os_doc.Load(Path.Combine(u.datapath, a_name + ".xml"));
			XmlElement os_root = os_doc.DocumentElement;
			xlayout os_l = u.xo.xl;
			os_l.xname = a_name;
			// Only the exact text true turns the background on; a missing attribute reads as an
			// empty string, so the data targets default to empty.
			os_l.bg = os_root.GetAttribute("bg") == "true";
			os_l.csvfile = os_root.GetAttribute("csvfile");
			os_l.dbconn = os_root.GetAttribute("dbconn");
			os_l.dbtable = os_root.GetAttribute("dbtable");
			os_l.xitems.Clear();
			foreach (XmlElement os_e in os_root.ChildNodes)
			{
				xitem os_i;
				// Any element not named field becomes a label.
				if (os_e.Name == "field")
				{
					xfield os_f = new xfield();
					os_f.name = os_e.GetAttribute("name");
					os_i = os_f;
				}
				else
				{
					xlabel os_lb = new xlabel();
					os_lb.text = os_e.GetAttribute("text");
					os_i = os_lb;
				}
				// int.Parse throws on a missing or non-numeric coordinate, leaving the items read
				// so far in the list.
				os_i.rect = new Rectangle(int.Parse(os_e.GetAttribute("x")), int.Parse(os_e.GetAttribute("y")),
					int.Parse(os_e.GetAttribute("w")), int.Parse(os_e.GetAttribute("h")));
				os_l.xitems.Add(os_i);
			}
		}

		public static void save_layout(xlayout a_l)
		{
			XmlDocument os_doc = new XmlDocument();
			XmlElement os_root = os_doc.CreateElement("layout");
			os_doc.AppendChild(os_root);
			os_root.SetAttribute("bg", a_l.bg ? "true" : "false");
			os_root.SetAttribute("csvfile", a_l.csvfile);
			os_root.SetAttribute("dbconn", a_l.dbconn);
			os_root.SetAttribute("dbtable", a_l.dbtable);
			foreach (iitem i in a_l.xitems)
			{
				XmlElement os_e;
				// Every item that isn't an xfield is cast to xlabel, mirroring load_layout's
				// split.
				if (i is xfield)
				{
					os_e = os_doc.CreateElement("field");
					os_e.SetAttribute("name", ((xfield)i).name);
				}
				else
				{
					os_e = os_doc.CreateElement("label");
					os_e.SetAttribute("text", ((xlabel)i).text);
				}
				os_e.SetAttribute("x", i.rect.X.ToString());
				os_e.SetAttribute("y", i.rect.Y.ToString());
				os_e.SetAttribute("w", i.rect.Width.ToString());
				os_e.SetAttribute("h", i.rect.Height.ToString());
				os_root.AppendChild(os_e);
			}
			os_doc.Save(Path.Combine(u.datapath, a_l.xname + ".xml"));
		}

		public static void mb_ok(string a_text)
		{
			MessageBox.Show(a_text, "Gartalia Form", MessageBoxButtons.OK);
		}

		public static bool mb_ok_cancel(string a_text)
		{
			return MessageBox.Show(a_text, "Gartalia Form", MessageBoxButtons.OKCancel) == DialogResult.OK;
		}
	}

	/// <summary>
	/// The designer's working objects: the current layout and the zoom (20 = 100%).
	/// </summary>
	public class xobj
	{
		public xlayout xl = new xlayout();
		public int zoom = 20;
	}
}
