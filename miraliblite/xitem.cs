using System;
using System.Drawing;

namespace miraliblite
{
	/// <summary>
	/// What labels and fields share: the rectangle, the handle codes and the handles.
	/// </summary>
	public abstract class xitem : iitem
	{
		private Rectangle m_rect;

		public Rectangle rect
		{
			get
			{
				return this.m_rect;
			}
			set
			{
				this.m_rect = value;
			}
		}

		/// <summary>
		/// Handle code under a point: 0 inside, 1 to 4 the corners (se, sw, ne, nw), 5 to 8 the
		/// edges (e, s, w, n), -1 a miss. A handle reaches about 4 screen pixels at any zoom.
		/// </summary>
		public int check(int x, int y)
		{
			int os_t = 80 / u.xo.zoom;
			Rectangle r = this.m_rect;
			if (x < r.Left - os_t || x > r.Right + os_t || y < r.Top - os_t || y > r.Bottom + os_t)
			{
				return -1;
			}
			bool os_l = Math.Abs(x - r.Left) <= os_t;
			bool os_r = Math.Abs(x - r.Right) <= os_t;
			bool os_n = Math.Abs(y - r.Top) <= os_t;
			bool os_s = Math.Abs(y - r.Bottom) <= os_t;
			if (os_s && os_r) return 1;
			if (os_s && os_l) return 2;
			if (os_n && os_r) return 3;
			if (os_n && os_l) return 4;
			if (os_r) return 5;
			if (os_s) return 6;
			if (os_l) return 7;
			if (os_n) return 8;
			return 0;
		}

		public void draw(Graphics a_g, bool a_selected, int a_zoom)
		{
			Rectangle r = new Rectangle(this.m_rect.X * a_zoom / 20, this.m_rect.Y * a_zoom / 20,
				this.m_rect.Width * a_zoom / 20, this.m_rect.Height * a_zoom / 20);
			this.draw_item(a_g, r, a_zoom);
			if (a_selected)
			{
				foreach (int hx in new int[] {r.Left, r.Left + r.Width / 2, r.Right})
				{
					foreach (int hy in new int[] {r.Top, r.Top + r.Height / 2, r.Bottom})
					{
						a_g.FillRectangle(Brushes.Blue, hx - 2, hy - 2, 5, 5);
					}
				}
			}
		}

		protected abstract void draw_item(Graphics a_g, Rectangle a_r, int a_zoom);
	}
}
