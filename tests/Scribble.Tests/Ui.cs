using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// Two forms on two threads crash the test host under Mono.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Scribble.Tests
{
    /// <summary>
    /// Drives a shown form through its own controls, as a user would, and reads back what it drew.
    /// </summary>
    internal static class Ui
    {
        internal static T Get<T>(Form form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        internal static T Show<T>(T form) where T : Form
        {
            form.Show();
            Pump();
            return form;
        }

        internal static void Pump()
        {
            for (int i = 0; i < 5; i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Raises MouseDown, MouseMove or MouseUp on the control, which runs the handlers the form hooked to it.
        /// </summary>
        internal static void Mouse(Control control, string name, MouseButtons buttons, int x, int y)
        {
            MethodInfo raise = typeof(Control).GetMethod("On" + name, BindingFlags.Instance | BindingFlags.NonPublic);
            raise.Invoke(control, new object[] { new MouseEventArgs(buttons, 1, x, y, 0) });
            Pump();
        }

        /// <summary>
        /// Presses at the first point, drags through the ones between and releases at the last.
        /// </summary>
        internal static void Drag(Control control, params Point[] points)
        {
            Mouse(control, "MouseDown", MouseButtons.Left, points[0].X, points[0].Y);
            for (int i = 1; i < points.Length - 1; i++)
            {
                Mouse(control, "MouseMove", MouseButtons.Left, points[i].X, points[i].Y);
            }
            Mouse(control, "MouseUp", MouseButtons.Left, points[points.Length - 1].X, points[points.Length - 1].Y);
        }

        /// <summary>
        /// The colour on the screen at a point of the control, as ARGB.
        /// </summary>
        internal static int Screen(Control control, int x, int y)
        {
            using (Bitmap bitmap = new Bitmap(1, 1))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.CopyFromScreen(control.PointToScreen(new Point(x, y)), Point.Empty, new Size(1, 1));
                }
                return bitmap.GetPixel(0, 0).ToArgb();
            }
        }
    }
}
