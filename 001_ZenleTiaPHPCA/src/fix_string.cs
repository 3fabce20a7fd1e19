using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenleTia.PHPCA
{
	/// <summary>
	/// Places a localised string into its label.
	/// </summary>
	public class fix_string
	{
		/// <summary>
		/// Sets the text and the font size (family and style kept), places the control at
		/// (x, y) with the given width and makes it as high as the wrapped text needs, so a
		/// caller can place the next label below Top + Height.
		/// </summary>
		public static void PrintControl(string text, Control control, int width, float fontSize, int x, double y)
		{
			Font font = control.Font;
			control.Font = new Font(font.FontFamily, fontSize, font.Style, GraphicsUnit.Point);
			control.Text = text;

			int height;
			// Measured on a bitmap, so the control needs no window handle yet.
			using (Bitmap bitmap = new Bitmap(1, 1))
			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				SizeF size = graphics.MeasureString(text == null ? "" : text, control.Font, width);
				height = (int)Math.Ceiling(size.Height) + 2;
			}
			control.SetBounds(x, (int)Math.Round(y), width, height);
		}
	}
}
