/*
 * Checks the main window at start-up and the program's entry point. Two tests open a Gui on the
 * shared or copied data and read its menus, tabs, trees and messages. The third calls the
 * assembly's entry point through reflection on its own thread, where the missing licence ends the
 * start with no main form left open.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace XRGUI.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowOpensWithTheLibraryFromThePartDatabase()
        {
            using (Gui gui = new Gui())
            {
                MenuStrip menu = gui.Main.DMenuIcon.dMenu;
                Assert.Equal(new[] { "File", "3D Model Generator", "Import", "Tools", "Help" },
                             menu.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray());
                Assert.True(gui.Main.DMenuIcon.dIcons.Items.Count > 5);
                Assert.Equal("3D Library", gui.Main.DTabs.TabPages[0].Text);
                Assert.Equal("3D Library Tools", gui.Form.Text);

                TreeView parts = gui.Main.DTabs.FactoryTab.TreeView;
                Assert.Equal(new[] { "CP-R-10K", "CP-R-1K" }, Gui.Texts(Gui.Node(parts, "Customer Parts", "Resistors").Nodes));
                Assert.Equal(new[] { "Amplifiers", "Capacitors", "Imported", "Regulators", "Resistors", "User Parts" },
                             Gui.Texts(gui.Main.DTabs.LibTab.TreeView.Nodes[0].Nodes));
                Assert.Contains("Welcome to 3D Library Tools", gui.Messages);
                // The start message is one text with newlines between the library load, the count
                // of user parts and the mapping load.
                Assert.Contains("3D Library loaded\n2 User Parts in Database\nCustomer Mapping loaded", gui.Messages);
                // The model-mass message is expected as its label alone, with no value appended.
                Assert.Equal("Total model mass: ", gui.Main.GetMessage.MsgGet(XRG_Messages.EXRM_Message.EXRM_ModelMass));

                // the Model view, whose page is not among the tabs, leaves the user's tab switches working
                gui.Main.DTabs.Show(EXRTab.EXRTab_Model);
                gui.Series();
                Assert.Equal(EXRTab.EXRTab_Library, gui.Main.DTabs.CurrACGTab);
            }
        }

        [Fact]
        public void WithNoMappingTheTreeHoldsOnlyItsRoot()
        {
            string root = Gui.CopyData();
            // An empty Mapping.dat in a copied data folder gives a start with no mapping, so the
            // factory root is expected to stay childless.
            System.IO.File.WriteAllText(root + "/PartDB/Mapping/Mapping.dat", "");
            using (Gui gui = new Gui(root))
            {
                Assert.Contains("No mapping found", gui.Messages);
                Assert.Empty(Gui.Texts(gui.Main.DTabs.FactoryTab.TreeView.Nodes[0].Nodes));
            }
        }

        [Fact]
        public void StartEndsAtTheRefusedLicence()
        {
            // EntryPoint is the assembly's Main method, which is invoked here with an empty
            // argument array.
            MethodInfo main = typeof(XRGMainForm).Assembly.EntryPoint;
            Gui.OnOwnThread(() =>
            {
                var seen = Gui.Answer(() => main.Invoke(null, new object[] { new string[0] }), "OK");
                Assert.Equal(new[] { "Application License m3dplugin is Missing" }, seen);
                Assert.Empty(Application.OpenForms.OfType<XRGMainForm>());
            });
        }
    }
}
