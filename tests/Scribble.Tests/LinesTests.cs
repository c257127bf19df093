/*
 * Checks the line-drawing ScribbleForm, reached through the lines alias, as a user would see it.
 * Each test shows a new form, feeds its panel mouse events and button clicks through Ui, and then
 * samples screen pixels on or off the drawn stroke; the using block disposes the form at the end.
 */
extern alias lines;

using System.Drawing;
using System.Windows.Forms;
using Xunit;
using ScribbleForm = lines::scribble.ScribbleForm;

namespace Scribble.Tests
{
    /// <summary>
    /// ScribbleLines, driven through the form's own controls and read back from the screen.
    /// </summary>
    public class LinesTests
    {
        /// <summary>
        /// The stroke presses at (20,30), moves through (60,30) and releases at (100,30), so the
        /// samples at x=40 and x=80 fall on its two segments.
        /// </summary>
        private static readonly Point[] Line = { new Point(20, 30), new Point(60, 30), new Point(100, 30) };

        [Fact]
        public void DragDrawsLineAndBareMoveDrawsNothing()
        {
            using (ScribbleForm form = Ui.Show(new ScribbleForm()))
            {
                Panel panel = Ui.Get<Panel>(form, "panel_");
                Ui.Drag(panel, Line);
                Ui.Mouse(panel, "MouseMove", MouseButtons.None, 60, 90);

                Assert.Equal(Color.Black.ToArgb(), Ui.Screen(panel, 40, 30));
                Assert.Equal(Color.Black.ToArgb(), Ui.Screen(panel, 80, 30));
                // (60,60) is off the stroke, so white here is the test's evidence that the move
                // with no button held drew nothing.
                Assert.Equal(Color.White.ToArgb(), Ui.Screen(panel, 60, 60));
            }
        }

        [Fact]
        public void ColourButtonColoursTheNextLine()
        {
            using (ScribbleForm form = Ui.Show(new ScribbleForm()))
            {
                Panel panel = Ui.Get<Panel>(form, "panel_");
                Ui.Get<RadioButton>(form, "red_").PerformClick();
                Ui.Drag(panel, Line);

                Assert.Equal(Color.Red.ToArgb(), Ui.Screen(panel, 60, 30));
            }
        }

        [Fact]
        public void ClearErasesTheLines()
        {
            using (ScribbleForm form = Ui.Show(new ScribbleForm()))
            {
                Panel panel = Ui.Get<Panel>(form, "panel_");
                Ui.Drag(panel, Line);
                Ui.Get<Button>(form, "clear_").PerformClick();
                // PerformClick does not pump messages the way Ui.Mouse does, so the repaint has to
                // be let through before the screen is read.
                Ui.Pump();

                Assert.Equal(Color.White.ToArgb(), Ui.Screen(panel, 60, 30));
            }
        }
    }
}
