/*
 * Checks the Tools and File menu commands: the Options dialog, About, Save Picture, Exit, closing
 * the window, and the licence checks. Blocking dialogs are driven through Gui.Answer, which is
 * given either a button text to press or an action that works the opened form. Tests that end the
 * program run inside Gui.OnOwnThread. Some tests read the data folder afterwards, XDConfig.dat for
 * options and WorkArea/XRGUI.log for the log, to see what was written.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace XRGUI.Tests
{
    public class ToolsTests
    {
        [Fact]
        public void AChangedOptionIsSavedAndReadAfterANewStart()
        {
            Gui first = new Gui();
            // pages is filled inside the dialog callback but asserted only after the using block.
            string[] pages = null;
            using (first)
            {
                Gui.Answer(() => Gui.Click(first.Menu("Options")), (Action<Form>)(f =>
                {
                    pages = Gui.Find<ListBox>(f).Items.Cast<string>().ToArray();
                    Assert.Equal(new[] { "None", "All", "Middle", "System", "GUI" },
                                 Gui.Find<ComboBox>(f, c => c.Name == "comboBox_LogLevel").Items.Cast<string>().ToArray());
                    Assert.True(Gui.Find<CheckBox>(f, c => c.Name == "checkBox_LogTimeStamp").Checked);
                    // The tab font size is set to 12 and logging is switched off. Both settings
                    // are checked again after the restart.
                    Gui.Find<TextBox>(f, t => t.Name == "textBox_TabFont").Text = "12.0";
                    Gui.Find<ComboBox>(f, c => c.Name == "comboBox_LogLevel").SelectedItem = "None";
                    Gui.Find<Button>(f, b => b.Name == "buttonOk").PerformClick();
                }));
            }
            Assert.Equal(new[] { "General", "GUI", "Logger" }, pages);
            string root = Gui.CopyData(first.Root);
            // The old log is deleted so that its absence after the second start shows the None log
            // level was read back.
            File.Delete(root + "/WorkArea/XRGUI.log");
            using (Gui again = new Gui(root))
            {
                Assert.Equal(12f, again.Main.DTabs.FactoryTab.TreeView.Font.Size);
                Assert.False(File.Exists(again.Root + "/WorkArea/XRGUI.log"));
            }
            // The first run's log, written before the level was changed, still holds the welcome
            // line.
            Assert.Contains("Welcome to 3D Library Tools", File.ReadAllText(first.Root + "/WorkArea/XRGUI.log"));
        }

        [Fact]
        public void AnOutOfRangeOrWrongTypeValueIsRefused()
        {
            using (Gui gui = new Gui())
            {
                string error = null, type = null;
                Gui.Answer(() => Gui.Click(gui.Menu("Options")), (Action<Form>)(f =>
                {
                    // Icon width 100 is outside the allowed range, and 2.5 is not an integer.
                    // ValidateChildren runs validation on each value so that labelError shows the
                    // reason.
                    TextBox width = Gui.Find<TextBox>(f, t => t.Name == "textBox_IconWidth");
                    width.Text = "100";
                    f.ValidateChildren();
                    error = Gui.Find<Label>(f, l => l.Name == "labelError").Text;
                    width.Text = "2.5";
                    f.ValidateChildren();
                    type = Gui.Find<Label>(f, l => l.Name == "labelError").Text;
                    Gui.Find<Button>(f, b => b.Name == "buttonCancel").PerformClick();
                }));
                Assert.Equal("Value Range", error);
                Assert.Equal("Type integer value", type);
                // After Cancel, the IconWidth row in XDConfig.dat is expected to keep 23 as its
                // value.
                Assert.Contains("IconWidth\tGUI\tIcon width\tint\t23\t", File.ReadAllText(gui.Root + "/XDConfig.dat"));
            }
        }

        [Fact]
        public void AboutShowsTheEditionsTitle()
        {
            using (Gui gui = new Gui())
            {
                Gui.Click(gui.Menu("About 3D Library Tools"));
                XrgAboutForm about = gui.Main.DMenuIcon.mAboutForm;
                Assert.True(about.Visible);
                Assert.Equal("About 3D Library Tools", about.Text);
                Assert.Equal("3D Library Tools", Gui.Find<Label>(about).Text);
                Gui.Find<Button>(about).PerformClick();
                Assert.False(about.Visible);
            }
        }

        [Fact]
        public void SavePictureWritesTheCaptureAsJpg()
        {
            using (Gui gui = new Gui())
            {
                string picture = Path.Combine(gui.Root, "WorkArea", "capture.jpg");
                // The window is placed at the screen's top-left corner before the capture is
                // taken.
                gui.Form.Location = new System.Drawing.Point(0, 0);
                // Cancelling the menu's save dialog writes nothing. Answering the toolbar's dialog
                // with a path writes the capture to that path.
                Gui.Answer(() => Gui.Click(gui.Menu("Save Picture")), "Cancel");
                Assert.False(File.Exists(picture));
                Gui.Answer(() => Gui.Click(Gui.Item(gui.Main.DMenuIcon.dIcons, "Save Picture")), picture);
                byte[] jpg = File.ReadAllBytes(picture);
                // A JPEG file starts with the start-of-image marker bytes FF D8.
                Assert.Equal(new byte[] { 0xFF, 0xD8 }, jpg.Take(2).ToArray());
            }
        }

        [Fact]
        public void ExitAsksAndEndsThroughCloseGUI()
        {
            Gui.OnOwnThread(() =>
            {
                Gui gui = new Gui();
                // Cancel on the confirm question keeps the window visible.
                var seen = Gui.Answer(() => Gui.Click(gui.Menu("Exit")), "Cancel");
                Assert.Equal(new[] { "Are you sure you want to exit XRobust?" }, seen);
                Assert.True(gui.Form.Visible);

                // While BlockExit is set, Exit is expected to raise no message box at all.
                gui.Main.BlockExit = true;
                Assert.Empty(Gui.Answer(() => Gui.Click(gui.Menu("Exit"))));
                gui.Main.BlockExit = false;

                Gui.Answer(() => Gui.Click(gui.Menu("Exit")), "OK");
                Assert.False(gui.Form.Visible);
                string log = File.ReadAllText(gui.Root + "/WorkArea/XRGUI.log");
                // The log must record the f1Exit call before its closing line.
                Assert.True(log.IndexOf("Main : f1Exit() was called") < log.IndexOf("Closing application"));
                Assert.True(gui.Main.IsExitFromGUI);
            });
        }

        [Fact]
        public void ClosingTheWindowEndsTheSameWay()
        {
            Gui.OnOwnThread(() =>
            {
                Gui gui = new Gui();
                gui.Form.Close();
                Gui.Pump();
                // After Close, the form may be either disposed or only hidden, so both outcomes
                // are accepted.
                Assert.True(gui.Form.IsDisposed || !gui.Form.Visible);
                // XRSM_Main.f1Exit ran (after CloseGUI had closed the log)
                Assert.True(gui.Main.IsExitFromGUI);
            });
        }

        [Fact]
        public void EveryLicenceCallRefuses()
        {
            // each refusal that ends the program asks Application.Exit, so each runs on its own thread
            bool halt = true, plugin = true, other = false;
            Gui.OnOwnThread(() => Assert.Equal(new[] { "Application License xrvirtualhalt is Missing" },
                                               Gui.Answer(() => halt = LicenseManager.CheckVirtualHalt(), "OK")));
            Gui.OnOwnThread(() => Assert.Equal(new[] { "Application License m3dplugin is Missing" },
                                               Gui.Answer(() => plugin = LicenseManager.CheckLicense(new[] { "m3dplugin" }), "OK")));
            Gui.OnOwnThread(() => Assert.Equal(new[] { "Application License m3dreport is Missing" },
                                               Gui.Answer(() => other = LicenseManager.CheckLicense(new[] { "m3dreport" }), "OK")));
            // A refused xrvirtualhalt or m3dplugin check returns false. The m3dreport check shows
            // its missing message but still returns true.
            Assert.False(halt);
            Assert.False(plugin);
            Assert.True(other);
            // checkValidACGLicense is called directly, not through Gui.Answer, and is expected to
            // return false.
            Assert.False(LicenseManager.checkValidACGLicense());
        }
    }
}
