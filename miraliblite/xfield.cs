using System.Drawing;

namespace miraliblite
{
	/// <summary>
	/// A named, editable field: the viewer puts an input box over it.
	/// </summary>
	public class xfield : xitem
	{
		private string m_name = "field";

		public string name
		{
			get
			{
				return this.m_name;
			}
			set
			{
				this.m_name = value;
			}
		}

		protected override void draw_item(Graphics a_g, Rectangle a_r, int a_zoom)
		{
			a_g.DrawRectangle(Pens.Gray, a_r);
			using (Font os_f = new Font(FontFamily.GenericSansSerif, 7f * a_zoom / 20))
			{
				a_g.DrawString(this.m_name, os_f, Brushes.Gray, a_r);
			}
		}
	}
}
