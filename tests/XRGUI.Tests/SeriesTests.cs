/*
 * Checks the Series (library) tab's trees, namely electrical, manufacturer's and user, along with
 * the package tab, the gallery and the details window. gui.Series() switches to the library tab
 * and returns it. Each test then switches trees with toolbar buttons and reads nodes by their text
 * path. Several tests collapse and expand a root and call Gui.Pump before reading, to check that
 * the children are read again. Others check that the gallery lists each part once and releases the
 * pictures it showed before.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace XRGUI.Tests
{
    public class SeriesTests
    {
        [Fact]
        public void EachSeriesTreeListsThePartsUnderTheirGroupOrVendor()
        {
            using (Gui gui = new Gui())
            {
                XRGLibraryTab tab = gui.Series();
                TreeView tree = tab.TreeView;
                // While the library tab is shown, its scene is expected to be the first control in
                // the main window's tab panel.
                Assert.Same(tab.Scene, gui.Main.TabPanel.Controls[0]);
                Assert.Equal(new[] { "CRCW060310K0FKEA", "CRCW06031K00FKEA" }, Gui.Texts(Gui.Node(tree, "3D Library", "Resistors", "Vishay").Nodes));

                // The button text contains a typographic apostrophe (’), which the lookup string
                // must match.
                Gui.Click(Gui.Item(tab, "Manufacturer’s Tree"));
                // Manufacturers are expected in alphabetical order, and each one's parts sorted as
                // well.
                Assert.Equal(new[] { "Murata", "TI", "User", "Vishay" }, Gui.Texts(Gui.Node(tree, "Manufacturers").Nodes));
                Assert.Equal(new[] { "LM1117MPX-3.3", "LM358DR", "UA7805CKCS" }, Gui.Texts(Gui.Node(tree, "Manufacturers", "TI").Nodes));
                Assert.Contains("LM358DR", Gui.Gallery(tab));
                // collapsing and expanding the root reads the vendors again
                tree.Nodes[0].Collapse();
                tree.Nodes[0].Expand();
                Gui.Pump();
                Assert.Equal(new[] { "Murata", "TI", "User", "Vishay" }, Gui.Texts(tree.Nodes[0].Nodes));

                Gui.Click(Gui.Item(tab, "User Tree"));
                Assert.Equal(new[] { "HDR-2X4", "SENSOR-1" }, Gui.Texts(Gui.Node(tree, "User Parts").Nodes));

                Gui.Click(Gui.Item(tab, "Electrical Tree"));
                Assert.NotNull(Gui.Node(tree, "3D Library", "Amplifiers", "TI", "LM358DR"));
            }
        }

        [Fact]
        public void EachTreeKeepsItsLoadedNodesAcrossSwitchesAndUpdates()
        {
            using (Gui gui = new Gui())
            {
                XRGLibraryTab tab = gui.Series();
                TreeView tree = tab.TreeView;
                // The electrical tree is the one checked when the tab opens.
                Assert.True(((ToolStripButton)Gui.Item(tab, "Electrical Tree")).Checked);
                // the electric root collapsed and expanded again reads its groups again
                tree.Nodes[0].Collapse();
                tree.Nodes[0].Expand();
                Gui.Pump();
                Assert.Contains("Resistors", Gui.Texts(tree.Nodes[0].Nodes));

                // The Vishay node is loaded in the electrical tree before the switch to the
                // manufacturer's tree.
                Gui.Node(tree, "3D Library", "Resistors", "Vishay");
                Gui.Click(Gui.Item(tab, "Manufacturer’s Tree"));

                // an update from another view reloads the group from the electric tree
                tab.UpdateNode("Resistors", "CRCW060310K0FKEA");
                // After the update, the Resistors group of the 3D Library tree is expected to hold
                // Vishay as its only vendor.
                Assert.Equal(new[] { "Vishay" }, Gui.Texts(Gui.Node(tree, "3D Library", "Resistors").Nodes));
            }
        }

        [Fact]
        public void TheGalleryShowsEachExpandedPartOnceAfterATreeSwitch()
        {
            using (Gui gui = new Gui())
            {
                XRGLibraryTab tab = gui.Series();
                TreeView tree = tab.TreeView;
                tree.SelectedNode = tree.Nodes[0];
                // Capacitors is expanded in the electrical tree before the switch, so the gallery
                // already holds pictures from another tree.
                Gui.Node(tree, "3D Library", "Capacitors");
                Gui.Click(Gui.Item(tab, "Manufacturer’s Tree"));
                // the first expand after the switch fills the gallery, and the last row only once
                Gui.Node(tree, "Manufacturers", "Vishay");
                Assert.Equal(new[] { "CRCW060310K0FKEA", "CRCW06031K00FKEA" }, Gui.Gallery(tab));
                // Keeps the first picture shown. Once TI is expanded, reading Width on a disposed
                // GDI+ image throws ArgumentException, which shows the picture was released.
                System.Drawing.Image shown = Gui.All<Panel>(((XRJpgScene)tab.Scene).FlowPanel).First(p => p.BackgroundImage != null).BackgroundImage;
                Gui.Node(tree, "Manufacturers", "TI");
                // the pictures shown before are released when the gallery is filled again
                Assert.Throws<ArgumentException>(() => shown.Width);
                string[] gallery = Gui.Gallery(tab);
                Assert.Contains("LM358DR", gallery);
                Assert.Equal(gallery.Distinct().ToArray(), gallery);
            }
        }

        [Fact]
        public void ShowDetailsFillsTheWindowsTextAndParameters()
        {
            using (Gui gui = new Gui())
            {
                XRGLibraryTab tab = gui.Series();
                XRG_InfoForm info = gui.Main.InfoForm;
                // UA7805CKCS is expected to show its package in dTextBox and its model file name
                // in the InfoPanel label.
                tab.TreeView.SelectedNode = Gui.Node(tab.TreeView, "3D Library", "Regulators", "TI", "UA7805CKCS");
                Gui.Click(Gui.Item(tab, "Show Details"));
                Assert.True(info.Visible);
                Assert.Contains("Package: TO220", Gui.Find<RichTextBox>(info, r => r.Name == "dTextBox").Text);
                Assert.Equal("UA7805CKCS.hsf", Gui.Find<Label>(info, l => l.Name == "InfoPanel").Text);

                // The Dimensions page fills a grid. Column 0 names each parameter, column 1 holds
                // the unit ("qty" for PIN_NUMBER) and column 2 the value ("10.20" for LENGTH).
                // Blank name rows are left out of the comparison.
                ToolStripButton dimensions = (ToolStripButton)Gui.Item(info, "Dimensions");
                dimensions.PerformClick();
                DataGridView grid = Gui.Find<DataGridView>(info);
                Assert.Equal(new[] { "LENGTH", "WIDTH", "HEIGHT", "PIN_NUMBER" },
                             grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).Where(v => v != "").ToArray());
                Assert.Equal("10.20", grid.Rows[0].Cells[2].Value);
                Assert.Equal("qty", grid.Rows[3].Cells[1].Value);

                // a part with no dimension drawing shows the built-in picture
                System.IO.File.Delete(gui.Root + "/PartDB/Pictures/LM358DR_D.jpg");
                tab.TreeView.SelectedNode = Gui.Node(tab.TreeView, "3D Library", "Amplifiers", "TI", "LM358DR");
                Gui.Click(Gui.Item(tab, "Show Details"));
                Assert.Contains("Package: SOIC8", Gui.Find<RichTextBox>(info, r => r.Name == "dTextBox").Text);

                tab.TreeView.SelectedNode = Gui.Node(tab.TreeView, "3D Library", "Regulators");
                Gui.Click(Gui.Item(tab, "Show Details"));
                Assert.Contains("Details option for this type is not supported", gui.Messages);

                // The message box raised by the click is answered with OK, and its text is what
                // the call returns.
                var seen = Gui.Answer(() => Gui.Click(Gui.Item(tab, "Show Part Numbers")), "OK");
                Assert.Equal(new[] { "The part numbers option is not supported yet" }, seen);
            }
        }

        [Fact]
        public void PackageTypesListThePackagesAndTheGeometricFolders()
        {
            using (Gui gui = new Gui())
            {
                // CreatePackages builds the package tab, which is then read from DTabs.PackageTab.
                gui.Main.DTabs.CreatePackages();
                Gui.Pump();
                XRGPackageTab tab = gui.Main.DTabs.PackageTab;
                TreeView tree = tab.TreeView;
                // The Package Types root holds three groups in alphabetical order, and the SMD
                // group holds four packages.
                Assert.Equal(new[] { "Imported", "SMD", "THT" }, Gui.Texts(tree.Nodes[0].Nodes));
                Assert.Equal(new[] { "C0603", "R0603", "SOIC8", "SOT223" }, Gui.Texts(Gui.Node(tree, "Package Types", "SMD").Nodes));
                Assert.Contains("SOT223", Gui.Gallery(tab));

                // The Geometric tree nests each package folder under its group, with a leaf of the
                // same name where there is one.
                Gui.Click(Gui.Item(tab, "Display Geometric Tree"));
                Assert.Equal(new[] { "R0603" }, Gui.Texts(Gui.Node(tree, "Geometric", "SMD", "R0603").Nodes));
                // a package folder without a picture has no leaf
                Assert.Empty(Gui.Texts(Gui.Node(tree, "Geometric", "THT", "DIP8").Nodes));
                tree.Nodes[0].Collapse();
                tree.Nodes[0].Expand();
                Gui.Pump();
                Assert.Equal(new[] { "Imported", "SMD", "THT" }, Gui.Texts(tree.Nodes[0].Nodes));

                // an update, as an import makes it, keeps the view shown and each tree its own
                tab.UpdateUserPackage();
                // UpdateUserPackage keeps whichever tree is shown: Geometric here, and Package
                // Types after the switch. The Geometric tree still reads its three groups
                // afterwards, including after a collapse and expand.
                Assert.Equal("Geometric", tree.Nodes[0].Text);
                Gui.Click(Gui.Item(tab, "Display Package Tree"));
                tab.UpdateUserPackage();
                Assert.Equal("Package Types", tree.Nodes[0].Text);
                Gui.Click(Gui.Item(tab, "Display Geometric Tree"));
                Assert.Equal(new[] { "Imported", "SMD", "THT" }, Gui.Texts(tree.Nodes[0].Nodes));
                tree.Nodes[0].Collapse();
                tree.Nodes[0].Expand();
                Gui.Pump();
                Assert.Equal(new[] { "Imported", "SMD", "THT" }, Gui.Texts(tree.Nodes[0].Nodes));
            }
        }
    }
}
