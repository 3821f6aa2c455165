using System.Drawing;

namespace miraliblite
{
	/// <summary>
	/// An item placed on a layout, in layout units (the background's pixels at 100%).
	/// </summary>
	public interface iitem
	{
		Rectangle rect
		{
			get;
			set;
		}
		int check(int x, int y);
		void draw(Graphics a_g, bool a_selected, int a_zoom);
	}
}
