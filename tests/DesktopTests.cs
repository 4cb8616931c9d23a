/*
 * Tests the message boxes in Util, which block while open. Before each box opens, a timer is armed
 * to click a chosen button on it and record the box's caption. The tests also call the beep and
 * check that a screen capture is the size of the whole virtual desktop.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LorriMex;
using Xunit;

namespace Tests
{
    public class DesktopTests
    {
        /// <summary>
        /// Clicks the named button of the next box that opens, and notes the box's caption
        /// </summary>
        private static void Answer(string ButtonText, List<string> Captions)
        {
            // A Windows Forms timer ticks on the UI message loop, which keeps running while a
            // modal box is open. Each 50 ms tick looks for the box until it appears.
            Timer Clicker = new Timer { Interval = 50 };
            Clicker.Tick += (Sender, Args) =>
            {
                foreach (Form Box in Application.OpenForms.Cast<Form>().ToList())
                {
                    Button Button = Box.Controls.OfType<Button>().FirstOrDefault(B => B.Text == ButtonText);
                    if (Button != null)
                    {
                        // The timer stops before clicking, so one armed timer answers only one box
                        // and not a later one.
                        Clicker.Stop();
                        Captions.Add(Box.Text);
                        Button.PerformClick();
                        return;
                    }
                }
            };
            Clicker.Start();
        }

        [Fact]
        public void MessageBoxesAreAnswered()
        {
            List<string> Captions = new List<string>();

            Answer("Yes", Captions);
            Assert.True(Util.YesNoBox("Buy it?"));
            Answer("No", Captions);
            Assert.False(Util.YesNoBox("Buy it?"));
            Answer("OK", Captions);
            Util.OkBox("Bought");
            Answer("OK", Captions);
            Util.ErrorBox("Sold out");

            Assert.Equal(new[] { "Question", "Question", "Note", "Error" }, Captions);
        }

        [Fact]
        public void BeepReachesMessageBeep()
        {
            Util.Beep();
        }

        [Fact]
        public void ScreenCaptureCoversTheDesktop()
        {
            using (System.Drawing.Bitmap Bmp = Util.GetScreenAsBmp())
            {
                Assert.Equal(SystemInformation.VirtualScreen.Size, Bmp.Size);
            }
        }
    }
}
