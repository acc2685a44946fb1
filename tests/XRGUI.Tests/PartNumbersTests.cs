/*
 * Checks the factory tab's tree of customer parts: its three views, the gallery that follows the
 * expanded rows, Change Selection, Show Details, and the double-click that opens Add Mapping.
 * Every test opens a fresh Gui and reaches the tab through the static Tab helper. Toolbar buttons
 * are pressed with Gui.Click on items looked up by their text, and nodes are reached by the path
 * of texts from the root. One test restarts on a copy of the first run's data to show that a
 * change was written to disk.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace XRGUI.Tests
{
    public class PartNumbersTests
    {
        /// <summary>
        /// Reads the factory tab from the Gui's main form on every call.
        /// </summary>
        static XRGFactoryTab Tab(Gui aGui) { return aGui.Main.DTabs.FactoryTab; }

        [Fact]
        public void TheThreeViewsShowTheirCustomerParts()
        {
            using (Gui gui = new Gui())
            {
                TreeView tree = Tab(gui).TreeView;
                Gui.Click(Gui.Item(Tab(gui), "No Mapping"));
                // In the test data, No Mapping is expected to hold exactly CP-NEW-1 and CP-NEW-2,
                // in that order.
                Assert.Equal(new[] { "CP-NEW-1", "CP-NEW-2" }, Gui.Texts(Gui.Node(tree, "No Mapping").Nodes));

                Gui.Click(Gui.Item(Tab(gui), "Partial Mapping"));
                // Under Partial Mapping, a customer part lists its manufacturer parts. The node
                // Type separates the selected one (XRDB_CLS_MapSelectedLibPart) from one flagged
                // XRDB_CLS_MapMissingLibPart.
                Assert.Equal(new[] { "AMS1117-3.3", "LM1117MPX-3.3" }, Gui.Texts(Gui.Node(tree, "Partial Mapping", "CP-U-LDO").Nodes));
                Assert.Equal(XRBaseTab.XRDB_CLS_MapSelectedLibPart, Gui.Node(tree, "Partial Mapping", "CP-U-LDO", "LM1117MPX-3.3").Type);
                Assert.Equal(XRBaseTab.XRDB_CLS_MapMissingLibPart, Gui.Node(tree, "Partial Mapping", "CP-U-LDO", "AMS1117-3.3").Type);

                Gui.Click(Gui.Item(Tab(gui), "Tree View"));
                Assert.Equal(new[] { "CP-U-LDO" }, Gui.Texts(Gui.Node(tree, "Customer Parts", "Regulators").Nodes));
                Assert.Equal(new[] { "CRCW06031K00FKEA" }, Gui.Texts(Gui.Node(tree, "Customer Parts", "Resistors", "CP-R-1K").Nodes));
                // the gallery follows the rows in view: the expanded part's manufacturer part
                Assert.Contains("CRCW06031K00FKEA", Gui.Gallery(Tab(gui)));

                tree.SelectedNode = Gui.Node(tree, "Customer Parts", "Capacitors");
                // Expand Sub Tree on the Capacitors group is expected to expand its customer parts
                // too, which brings their manufacturer parts into the gallery.
                Gui.Click(Gui.Item(Tab(gui), "Expand Sub Tree"));
                Assert.True(Gui.Node(tree, "Customer Parts", "Capacitors", "CP-C-100N").IsExpanded);
                Assert.Contains("GRM188R71H103KA01D", Gui.Gallery(Tab(gui)));

                // the root collapsed and expanded again reads its groups again
                tree.Nodes[0].Collapse();
                tree.Nodes[0].Expand();
                Gui.Pump();
                Assert.Contains("Resistors", Gui.Texts(tree.Nodes[0].Nodes));
            }
        }

        [Fact]
        public void TheGalleryShowsEachPartOnceWhenTheTreeHasMoreRowsThanItShows()
        {
            using (Gui gui = new Gui())
            {
                TreeView tree = Tab(gui).TreeView;
                // A 420-pixel window leaves more tree rows than fit. The gallery is then expected
                // to list each manufacturer part once.
                gui.Form.Height = 420;
                Gui.Pump();
                tree.SelectedNode = Gui.Node(tree, "Customer Parts");
                Gui.Click(Gui.Item(Tab(gui), "Expand Sub Tree"));
                string[] gallery = Gui.Gallery(Tab(gui));
                Assert.Contains("CRCW06031K00FKEA", gallery);
                // Comparing the list with its Distinct copy keeps the order and fails on any
                // repeated name.
                Assert.Equal(gallery.Distinct().ToArray(), gallery);
            }
        }

        [Fact]
        public void ChangeSelectionIsSavedWhenTheTabChanges()
        {
            // The first Gui is declared outside its using block so that its Root can still be
            // copied for a second start after it is disposed.
            Gui first = new Gui();
            using (first)
            {
                TreeView tree = Tab(first).TreeView;
                // Change Selection on a manufacturer-part node makes that part the selected one
                // and turns the previously selected sibling into a plain mapped part.
                tree.SelectedNode = Gui.Node(tree, "Customer Parts", "Capacitors", "CP-C-100N", "GRM188R71H103KA01D");
                Gui.Click(Gui.Item(Tab(first), "Change Selection"));
                Assert.Equal(XRBaseTab.XRDB_CLS_MapSelectedLibPart, Gui.Node(tree, "Customer Parts", "Capacitors", "CP-C-100N", "GRM188R71H103KA01D").Type);
                Assert.Equal(XRBaseTab.XRDB_CLS_MapLibPart, Gui.Node(tree, "Customer Parts", "Capacitors", "CP-C-100N", "GRM188R71H104KA93D").Type);
                Assert.Contains("Customer part: CP-C-100N Selection changed to: GRM188R71H103KA01D", first.Messages);
                // Switching to the Series tab is expected to save the change, which the second
                // start then reads back.
                first.Series();
            }
            using (Gui again = new Gui(Gui.CopyData(first.Root)))
            {
                TreeView tree = Tab(again).TreeView;
                Assert.Equal(XRBaseTab.XRDB_CLS_MapSelectedLibPart, Gui.Node(tree, "Customer Parts", "Capacitors", "CP-C-100N", "GRM188R71H103KA01D").Type);
            }
        }

        [Fact]
        public void ChangeSelectionTakesOnlyAnUnselectedManufacturerPart()
        {
            using (Gui gui = new Gui())
            {
                TreeView tree = Tab(gui).TreeView;
                // The button is pressed first with the initial selection and then with a customer
                // part rather than a manufacturer part selected. Neither press changes the
                // selection, so GRM188R71H104KA93D stays selected and MappingSelectedWasChanged
                // stays false.
                Gui.Click(Gui.Item(Tab(gui), "Change Selection"));
                tree.SelectedNode = Gui.Node(tree, "Customer Parts", "Capacitors", "CP-C-100N");
                Gui.Click(Gui.Item(Tab(gui), "Change Selection"));
                Assert.Equal(XRBaseTab.XRDB_CLS_MapSelectedLibPart, Gui.Node(tree, "Customer Parts", "Capacitors", "CP-C-100N", "GRM188R71H104KA93D").Type);
                Assert.False(Tab(gui).MappingSelectedWasChanged);
            }
        }

        [Fact]
        public void DetailsShowTheSelectedPartsText()
        {
            using (Gui gui = new Gui())
            {
                TreeView tree = Tab(gui).TreeView;
                XRG_InfoForm info = gui.Main.InfoForm;

                // For a manufacturer part, Show Details gives its number and manufacturer. For a
                // customer part it gives the selected part and the electrical path. For a group
                // node it gives a not-supported message.
                tree.SelectedNode = Gui.Node(tree, "Customer Parts", "Amplifiers", "CP-U-OPAMP", "LM358DR");
                Gui.Click(Gui.Item(Tab(gui), "Show Details"));
                Assert.True(info.Visible);
                Assert.Contains("Manufacturer Part Number: LM358DR\nManufacturer: TI", Gui.Find<RichTextBox>(info, r => r.Name == "dTextBox").Text);

                tree.SelectedNode = Gui.Node(tree, "Customer Parts", "Amplifiers", "CP-U-OPAMP");
                Gui.Click(Gui.Item(Tab(gui), "Show Details"));
                string text = Gui.Find<RichTextBox>(info, r => r.Name == "dTextBox").Text;
                Assert.Contains("Selected Manufacturer Part Is :LM358DR", text);
                Assert.Contains("The electrical path is :Amplifiers", text);

                tree.SelectedNode = Gui.Node(tree, "Customer Parts", "Amplifiers");
                Gui.Click(Gui.Item(Tab(gui), "Show Details"));
                Assert.Contains("Details option for this type is not supported", gui.Messages);
            }
        }

        [Fact]
        public void DoubleClickOnAnUnmappedPartOpensAddMappingWithIt()
        {
            using (Gui gui = new Gui())
            {
                TreeView tree = Tab(gui).TreeView;
                Gui.Click(Gui.Item(Tab(gui), "No Mapping"));
                XRGTreeNode part = Gui.Node(tree, "No Mapping", "CP-NEW-2");
                // The double-click handler is non-public, so it is called through reflection on
                // XRBaseTab with a left-button, two-click event for the unmapped node.
                typeof(XRBaseTab).GetMethod("Tree_MouseDoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(Tab(gui), new object[] { tree, new TreeNodeMouseClickEventArgs(part, MouseButtons.Left, 2, 0, 0) });
                Gui.Pump();
                Assert.True(gui.Main.Acg.AddMappingExists);
                Assert.Equal("CP-NEW-2", gui.Main.Acg.fAddMapping.FactorytextBox.Text);
            }
        }
    }
}
