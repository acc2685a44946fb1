/*
 * Drives the customer-part and mapping dialogs of the main window through their controls, then
 * checks the messages, tree nodes, gallery and data files that result. Each test builds its own
 * Gui inside a using block. It reaches a dialog through gui.Main.Acg after a menu or toolbar
 * click, fills its text boxes, presses its buttons with PerformClick and then asserts. Where a
 * test needs changed data, it copies the data folder with Gui.CopyData, edits a file in the copy
 * and passes that root to the Gui constructor.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace XRGUI.Tests
{
    public class MappingTests
    {
        [Fact]
        public void ANewCustomerPartIsAddedThenMapped()
        {
            using (Gui gui = new Gui())
            {
                XRGFactoryTab tab = gui.Main.DTabs.FactoryTab;
                Gui.Click(Gui.Item(tab, "No Mapping"));
                Gui.Click(gui.Menu("Handle Customer Part"));
                XRGAddFactory add = gui.Main.Acg.fAddFactory;
                Assert.Equal("Handle Customer Part", add.Text);
                add.FactorytextBox.Text = "CP-X-1";
                // Searching for an unknown part reports it missing. AddB then adds it, and the new
                // part is expected under the No Mapping node.
                add.SearchB.PerformClick();
                Assert.Contains("CP-X-1 not found in PartDB", gui.Messages);
                add.AddB.PerformClick();
                Gui.Pump();
                Assert.Contains("CP-X-1 added to PartDB", gui.Messages);
                Assert.Contains("CP-X-1", Gui.Texts(Gui.Node(tab.TreeView, "No Mapping").Nodes));

                // After AddB, an Add Mapping dialog is expected to be open already with the new
                // customer part filled in, so the test takes it from Acg without clicking
                // anything.
                XRGAddMapping map = gui.Main.Acg.fAddMapping;
                Assert.True(gui.Main.Acg.AddMappingExists);
                Assert.Equal("CP-X-1", map.FactorytextBox.Text);
                map.NewLibTexBox.Text = "LM358DR";
                // With the dialog's check box ticked, the vendor box is expected to list these
                // four manufacturers in this order.
                Gui.Find<CheckBox>(map).Checked = true;
                Assert.Equal(new[] { "Vishay", "Murata", "TI", "User" }, map.VendorNameBox.Items.Cast<string>().ToArray());
                map.VendorNameBox.Text = "Murata";
                // LM358DR searched under Murata is expected not to be found. The search under TI
                // that follows is expected to find it and enable OkB.
                map.SearchB.PerformClick();
                Assert.Contains("LM358DR not found in PartDB", gui.Messages);
                map.VendorNameBox.Text = "TI";
                // Setting the text to a different value and then back raises the box's
                // text-changed handling twice before the search runs again.
                map.NewLibTexBox.Text = "LM358DR ";
                map.NewLibTexBox.Text = "LM358DR";
                map.SearchB.PerformClick();
                Assert.True(map.OkB.Enabled);
                map.OkB.PerformClick();
                Gui.Pump();
                // After OkB the dialog is expected to close, the part to move under Customer
                // Parts/Amplifiers with LM358DR as its only child, and the Handle Customer Part
                // menu item to be enabled again.
                Assert.False(gui.Main.Acg.AddMappingExists);
                Assert.Equal(new[] { "LM358DR" }, Gui.Texts(Gui.Node(tab.TreeView, "Customer Parts", "Amplifiers", "CP-X-1").Nodes));
                Assert.True(gui.Menu("Handle Customer Part").Enabled);
            }
        }

        [Fact]
        public void AMappingOnAPathNewToTheTreeLeavesTheGalleryFollowingIt()
        {
            using (Gui gui = new Gui())
            {
                XRGFactoryTab tab = gui.Main.DTabs.FactoryTab;
                Gui.Click(gui.Menu("Add Mapping"));
                XRGAddMapping map = gui.Main.Acg.fAddMapping;
                // No vendor is chosen here, and the new customer part is expected to land under
                // Customer Parts/User Parts.
                map.FactorytextBox.Text = "CP-NEW-1";
                map.NewLibTexBox.Text = "HDR-2X4";
                map.SearchB.PerformClick();
                map.OkB.PerformClick();
                Gui.Pump();
                Assert.False(gui.Main.Acg.AddMappingExists);
                // This call is made only for its lookup along the new path; its result is not
                // kept.
                Gui.Node(tab.TreeView, "Customer Parts", "User Parts", "CP-NEW-1");
                Assert.Contains("HDR-2X4", Gui.Gallery(tab));
            }
        }

        [Fact]
        public void ThePartIsMappedUnderTheManufacturerItWasFoundWith()
        {
            string root = Gui.CopyData();
            // Appends a tab-separated Library.dat row that gives LM358DR a second manufacturer,
            // User, with package SOIC8 and an 8-pin parameter.
            System.IO.File.AppendAllText(root + "/PartDB/Library.dat", "LM358DR\tUser\tAmplifiers\tSOIC8\t-\tUser copy\tPIN_NUMBER=8\n");
            using (Gui gui = new Gui(root))
            {
                Gui.Click(gui.Menu("Add Mapping"));
                XRGAddMapping map = gui.Main.Acg.fAddMapping;
                map.FactorytextBox.Text = "CP-NEW-1";
                map.NewLibTexBox.Text = "LM358DR";
                Gui.Find<CheckBox>(map).Checked = true;
                map.VendorNameBox.Text = "User";
                map.SearchB.PerformClick();
                map.OkB.PerformClick();
                Gui.Pump();
                // The mapping file is expected to record the manufacturer the search used, User,
                // in the third tab-separated field.
                Assert.Contains("CP-NEW-1\tLM358DR\tUser", System.IO.File.ReadAllText(root + "/PartDB/Mapping/Mapping.dat"));
            }
        }

        [Fact]
        public void AnExistingMappingOrCustomerPartIsReported()
        {
            using (Gui gui = new Gui())
            {
                TreeView tree = gui.Main.DTabs.FactoryTab.TreeView;
                // Selecting a part that is already mapped before opening Add Mapping is expected
                // to prefill the library list with its current manufacturer part.
                tree.SelectedNode = Gui.Node(tree, "Customer Parts", "Amplifiers", "CP-U-OPAMP");
                Gui.Click(gui.Menu("Add Mapping"));
                XRGAddMapping map = gui.Main.Acg.fAddMapping;
                Assert.Equal("LM358DR", map.LibraryListBox.Text.Trim());
                map.NewLibTexBox.Text = "LM358DR";
                map.SearchB.PerformClick();
                map.OkB.PerformClick();
                Gui.Pump();
                // Mapping the same manufacturer part again is refused, and the dialog stays open.
                Assert.Contains("Mapping already exists", gui.Messages);
                Assert.True(gui.Main.Acg.AddMappingExists);

                // a manufacturer part on another electrical path is refused
                map.NewLibTexBox.Text = "UA7805CKCS";
                // UA7805CKCS is refused for CP-U-OPAMP, and the message names the differing
                // electrical path on its second line.
                map.SearchB.PerformClick();
                map.OkB.PerformClick();
                Assert.Contains("CP-U-OPAMP failed to add to mapping\nElectrical path is different", gui.Messages);
                Gui.Find<Button>(map, b => b.Text == "Cancel").PerformClick();
            }
        }

        [Fact]
        public void AnEmptyFieldIsRefusedAndCancelBringsTheMenusBack()
        {
            using (Gui gui = new Gui())
            {
                // from the Series tab
                gui.Series();
                // Opening Handle Customer Part from the toolbar while the Series tab is shown
                // disables both that menu item and Import Mapping while the dialog is open.
                Gui.Click(Gui.Item(gui.Main.DMenuIcon.dIcons, "Handle Customer Part"));
                XRGAddFactory add = gui.Main.Acg.fAddFactory;
                Assert.False(gui.Menu("Handle Customer Part").Enabled);
                Assert.False(gui.Menu("Import Mapping").Enabled);
                // An empty customer-part field is refused. An existing part is reported as such,
                // and AddB stays disabled.
                add.SearchB.PerformClick();
                Assert.Contains("Error! Select Customer Part", gui.Messages);
                add.FactorytextBox.Text = "CP-R-10K";
                add.SearchB.PerformClick();
                Assert.Contains("CP-R-10K already exists in PartDB", gui.Messages);
                Assert.False(add.AddB.Enabled);

                // Cancel is expected to close the dialog and to re-enable both the menu item and
                // the toolbar's Import Mapping icon.
                Gui.Find<Button>(add, b => b.Text == "Cancel").PerformClick();
                Gui.Pump();
                Assert.False(gui.Main.Acg.AddFactoryExists);
                Assert.True(gui.Menu("Handle Customer Part").Enabled);
                Assert.True(Gui.Item(gui.Main.DMenuIcon.dIcons, "Import Mapping").Enabled);
                // the dialogs open again
                Gui.Click(gui.Menu("Add Mapping"));
                Assert.True(gui.Main.Acg.AddMappingExists);
            }
        }
    }
}
