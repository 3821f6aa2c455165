/*
 * Draws static text in black, sans serif, inside its item rectangle.
 */
using System.Drawing;

namespace miraliblite
{
	/// <summary>
	/// Static text, drawn in its rectangle.
	/// </summary>
	public class xlabel : xitem
	{
		private string m_text = "Label";

		public string text
		{
			get
			{
				return this.m_text;
			}
			set
			{
				this.m_text = value;
			}
		}

		protected override void draw_item(Graphics a_g, Rectangle a_r, int a_zoom)
		{
			// The font scales with zoom: 9pt at 20, 4.5pt at 10.
			using (Font os_f = new Font(FontFamily.GenericSansSerif, 9f * a_zoom / 20))
			{
				a_g.DrawString(this.m_text, os_f, Brushes.Black, a_r);
			}
		}
	}
}
