using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

/// <summary>
/// Test helpers: reach the program's private members, and answer the modal windows it opens.
/// </summary>
static class ui
{
	public static int answered;

	public static object call(object a_o, string a_name, params object[] a_args)
	{
		return a_o.GetType().GetMethod(a_name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(a_o, a_args);
	}

	public static object get(object a_o, string a_name)
	{
		return a_o.GetType().GetField(a_name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(a_o);
	}

	/// <summary>
	/// Answers the next modal windows in turn, a pair of strings each: the text for its first
	/// box or list (null for none), then the caption of the button to click.
	/// </summary>
	public static void answer(params string[] a_steps)
	{
		Queue<string> os_q = new Queue<string>(a_steps);
		Form os_last = null;
		Timer os_t = new Timer();
		os_t.Interval = 100;
		os_t.Tick += delegate
		{
			foreach (Form f in Application.OpenForms)
			{
				if (f.Modal && f.Visible && f != os_last)
				{
					os_last = f;
					answered++;
					string os_text = os_q.Dequeue();
					string os_button = os_q.Dequeue();
					if (os_q.Count == 0)
					{
						os_t.Stop();
					}
					foreach (Control c in f.Controls)
					{
						if (os_text != null && (c is TextBox || c is ListBox || (c is ComboBox && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown)))
						{
							if (c is ListBox)
							{
								((ListBox)c).SelectedItem = os_text;
							}
							c.Text = os_text;
							os_text = null;
						}
					}
					foreach (Control c in f.Controls)
					{
						if (c is Button && c.Text == os_button)
						{
							((Button)c).PerformClick();
							return;
						}
					}
					return;
				}
			}
		};
		os_t.Start();
	}
}
