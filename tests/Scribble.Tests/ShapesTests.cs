/*
 * Checks the ScribbleForm that keeps its shapes, and its Ellipse type, through the form's own
 * controls. Each test shows a new form and drags strokes or ellipses over its panel with Ui. It
 * clicks the colour, undo, redo and clear controls and samples pixels from the screen, or from the
 * panel painted into a bitmap in the repaint test. The strokes lie on separate rows, so a sample
 * at x=60 on each row shows which shapes are showing.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using scribble;

namespace Scribble.Tests
{
    /// <summary>
    /// ScribbleShapes, driven through the form's own controls and read back from the screen.
    /// </summary>
    public class ShapesTests
    {
        /// <summary>
        /// These are ARGB integers, the same form Ui.Screen returns, so the assertions compare
        /// plain numbers.
        /// </summary>
        private static readonly int Black = Color.Black.ToArgb();
        private static readonly int Red = Color.Red.ToArgb();
        private static readonly int White = Color.White.ToArgb();

        // Strokes along y = 30, 60 and 90.
        private static readonly Point[] Upper = { new Point(20, 30), new Point(60, 30), new Point(100, 30) };
        private static readonly Point[] Middle = { new Point(20, 60), new Point(60, 60), new Point(100, 60) };
        private static readonly Point[] Lower = { new Point(20, 90), new Point(60, 90), new Point(100, 90) };

        /// <summary>
        /// PerformClick does not pump messages, so the pump lets any redraw the handler asked for
        /// reach the screen before a sample is read.
        /// </summary>
        private static void Click(Form form, string button)
        {
            Ui.Get<Button>(form, button).PerformClick();
            Ui.Pump();
        }

        [Fact]
        public void DragDrawsStrokeAndBareMoveDoesNothing()
        {
            using (ScribbleForm form = Ui.Show(new ScribbleForm()))
            {
                Panel panel = Ui.Get<Panel>(form, "panel_");
                // Moves with no button held, before any shape and after one, draw nothing.
                Ui.Mouse(panel, "MouseMove", MouseButtons.None, 60, 90);
                Ui.Drag(panel, Upper);
                Ui.Mouse(panel, "MouseMove", MouseButtons.None, 100, 90);

                Assert.Equal(Black, Ui.Screen(panel, 40, 30));
                Assert.Equal(Black, Ui.Screen(panel, 80, 30));
                Assert.Equal(White, Ui.Screen(panel, 100, 60));
            }
        }

        [Fact]
        public void EllipseFollowsDragWhicheverWayItGoes()
        {
            using (ScribbleForm form = Ui.Show(new ScribbleForm()))
            {
                Panel panel = Ui.Get<Panel>(form, "panel_");
                Ui.Get<CheckBox>(form, "ellipse_").Checked = true;

                // Up and to the left of the press: the outline is bounded by (100,50) and (200,150).
                Ui.Mouse(panel, "MouseDown", MouseButtons.Left, 200, 150);
                Ui.Mouse(panel, "MouseMove", MouseButtons.Left, 100, 50);
                // The box spans x 100..200 and y 50..150, so the outline's leftmost point is
                // (100,100).
                Assert.Equal(Black, Ui.Screen(panel, 100, 100));

                // Bounded by (140,90) and (200,150): the earlier outline is erased.
                Ui.Mouse(panel, "MouseMove", MouseButtons.Left, 140, 90);
                // The new box spans x 140..200 and y 90..150. White at the old leftmost point
                // shows the earlier outline was wiped, and (140,120) is the new leftmost point.
                Assert.Equal(White, Ui.Screen(panel, 100, 100));
                Assert.Equal(Black, Ui.Screen(panel, 140, 120));

                Ui.Mouse(panel, "MouseUp", MouseButtons.Left, 140, 90);
                // After release the outline stays. Its left (140,120), right (200,120), top
                // (170,90) and bottom (170,150) are black, while the centre (170,120) stays white,
                // so the ellipse is not filled.
                Assert.Equal(Black, Ui.Screen(panel, 140, 120));
                Assert.Equal(Black, Ui.Screen(panel, 200, 120));
                Assert.Equal(Black, Ui.Screen(panel, 170, 90));
                Assert.Equal(Black, Ui.Screen(panel, 170, 150));
                Assert.Equal(White, Ui.Screen(panel, 170, 120));
            }

            // Mono draws an ellipse of negative width too, which Windows does not: the corners' order
            // is read from the rule itself.
            MethodInfo bound = typeof(Ellipse).GetMethod("bound", BindingFlags.Static | BindingFlags.NonPublic);
            // With press (200,150) and current point (140,90), the rectangle takes the smaller of
            // each coordinate as its corner. Its width and height are the differences 200-140 and
            // 150-90.
            Assert.Equal(new Rectangle(140, 90, 60, 60), bound.Invoke(null, new object[] { new Point(200, 150), new Point(140, 90) }));
        }

        [Fact]
        public void ColourButtonColoursTheNextShape()
        {
            using (ScribbleForm form = Ui.Show(new ScribbleForm()))
            {
                Panel panel = Ui.Get<Panel>(form, "panel_");
                Ui.Drag(panel, Upper);
                Ui.Get<RadioButton>(form, "red_").PerformClick();
                Ui.Drag(panel, Middle);

                // The stroke drawn before red was chosen keeps its black; only the next shape
                // takes red.
                Assert.Equal(Black, Ui.Screen(panel, 60, 30));
                Assert.Equal(Red, Ui.Screen(panel, 60, 60));
            }
        }

        [Fact]
        public void UndoTakesNewestShapeAndRedoBringsItBack()
        {
            using (ScribbleForm form = Ui.Show(new ScribbleForm()))
            {
                Panel panel = Ui.Get<Panel>(form, "panel_");
                // Undo and redo with no shapes kept must do nothing, because an exception thrown
                // from their handlers would end the test here.
                Click(form, "undo_");
                Click(form, "redo_");

                Ui.Drag(panel, Upper);
                Ui.Drag(panel, Middle);
                Click(form, "undo_");
                Assert.Equal(Black, Ui.Screen(panel, 60, 30));
                Assert.Equal(White, Ui.Screen(panel, 60, 60));

                Click(form, "redo_");
                Assert.Equal(Black, Ui.Screen(panel, 60, 60));

                // A new shape empties the redo list.
                Click(form, "undo_");
                Ui.Drag(panel, Lower);
                Click(form, "redo_");
                // After the new lower stroke, redo finds nothing to bring back, so the undone
                // middle stroke stays away.
                Assert.Equal(White, Ui.Screen(panel, 60, 60));
                Assert.Equal(Black, Ui.Screen(panel, 60, 90));
            }
        }

        [Fact]
        public void ClearTakesShapesAndRedoList()
        {
            using (ScribbleForm form = Ui.Show(new ScribbleForm()))
            {
                Panel panel = Ui.Get<Panel>(form, "panel_");
                Ui.Drag(panel, Upper);
                Ui.Drag(panel, Middle);
                // The undo leaves the middle stroke waiting to be redone, so the redo after clear
                // shows whether clear emptied that list too.
                Click(form, "undo_");

                Click(form, "clear_");
                Assert.Equal(White, Ui.Screen(panel, 60, 30));

                Click(form, "redo_");
                Assert.Equal(White, Ui.Screen(panel, 60, 60));
            }
        }

        [Fact]
        public void RepaintDrawsEveryKeptShapeNewestOnTop()
        {
            using (ScribbleForm form = Ui.Show(new ScribbleForm()))
            {
                Panel panel = Ui.Get<Panel>(form, "panel_");
                Ui.Drag(panel, Upper);
                Ui.Drag(panel, Middle);
                Ui.Get<CheckBox>(form, "ellipse_").Checked = true;
                Ui.Drag(panel, new Point(200, 50), new Point(300, 150));
                // A newer red stroke across both, and a press whose stroke has one point so far.
                Ui.Get<CheckBox>(form, "ellipse_").Checked = false;
                Ui.Get<RadioButton>(form, "red_").PerformClick();
                // A red vertical stroke at x=60 from y=10 to 100 crosses both black strokes. With
                // only two points, the drag is a press and a release with no move between them.
                Ui.Drag(panel, new Point(60, 10), new Point(60, 100));
                // This press is never released, so the repaint below runs with a stroke still in
                // progress.
                Ui.Mouse(panel, "MouseDown", MouseButtons.Left, 150, 150);

                using (Bitmap bitmap = new Bitmap(panel.Width, panel.Height))
                {
                    // DrawToBitmap makes the panel paint itself, so these samples show what its
                    // paint code redraws from the kept shapes, not what the drags left on screen.
                    panel.DrawToBitmap(bitmap, new Rectangle(Point.Empty, panel.Size));
                    Assert.Equal(Black, bitmap.GetPixel(40, 30).ToArgb());
                    Assert.Equal(Black, bitmap.GetPixel(40, 60).ToArgb());
                    // (200,100) is the leftmost outline point of the ellipse bounded by (200,50)
                    // and (300,150).
                    Assert.Equal(Black, bitmap.GetPixel(200, 100).ToArgb());
                    // The newest shape lies on top.
                    Assert.Equal(Red, bitmap.GetPixel(60, 30).ToArgb());
                }
            }
        }
    }
}
