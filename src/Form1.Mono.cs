using System;
using System.Drawing;
using System.Windows.Forms;

namespace AnemometerApplication
{
    public partial class Form1
    {
        /// <summary>
        /// Mono's Control.DrawToBitmap paints the control alone, not the controls on it, so under
        /// Mono the window snapshot that printing takes draws each visible control on top.
        /// </summary>
        public new void DrawToBitmap(Bitmap bitmap, Rectangle targetBounds)
        {
            base.DrawToBitmap(bitmap, targetBounds);
            if (Type.GetType("Mono.Runtime") != null) DrawControls(this, bitmap, targetBounds.Location);
        }

        private static void DrawControls(Control parent, Bitmap bitmap, Point origin)
        {
            for (int i = parent.Controls.Count - 1; i >= 0; i--)
            {
                Control control = parent.Controls[i];
                if (!control.Visible) continue;
                Point location = new Point(origin.X + control.Left, origin.Y + control.Top);
                control.DrawToBitmap(bitmap, new Rectangle(location, control.Size));
                DrawControls(control, bitmap, location);
            }
        }
    }
}
