/*
 * Works the Make Part dialog, XRGAddUserPart. The menu item stops at the missing licence, so most
 * tests build the dialog as the program does once its checks pass and then press its buttons
 * directly. They check the buttons enabled at each step, the message area, the made part after a
 * new start on a copy of the files, a single exit in the EE flow and the return to Add Mapping on
 * Cancel.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace XRGUI.Tests
{
    public class MakePartTests
    {
        /// <summary>The Make Part dialog as XRGACG.AddUserPart makes it once its licence checks pass.</summary>
        static XRGAddUserPart OpenBehindTheCheck(Gui aGui)
        {
            // Fills the Packages tab, makes the dialog, turns the menus off and sets
            // AddUserExists; the tests expect OK and Cancel to clear that flag again.
            XRGACG acg = aGui.Main.Acg;
            aGui.Main.DTabs.CreatePackages();
            acg.fAddUser = new XRGAddUserPart(acg);
            acg.DeactivateMenus();
            acg.AddUserExists = true;
            Gui.Pump();
            return acg.fAddUser;
        }

        static void PickPackage(Gui aGui, string aGroup, string aPackage)
        {
            TreeView tree = aGui.Main.DTabs.PackageTab.TreeView;
            // Setting SelectedNode raises the tree's selection events, and Pump lets them run
            // before the dialog's package box is read.
            tree.SelectedNode = Gui.Node(tree, "Package Types", aGroup, aPackage);
            Gui.Pump();
        }

        [Fact]
        public void MakePartIsRefusedWithoutItsLicence()
        {
            using (Gui gui = new Gui())
            {
                // Only a message box appears: no dialog is made, the Packages tab is current and
                // the menu item stays enabled.
                var seen = Gui.Answer(() => Gui.Click(gui.Menu("Make Part")), "OK");
                Assert.Equal(new[] { "m3dmodelgen license not found" }, seen);
                Assert.False(gui.Main.Acg.AddUserExists);
                Assert.Equal(EXRTab.EXRTab_Packages, gui.Main.DTabs.CurrACGTab);
                Assert.True(gui.Menu("Make Part").Enabled);
                Assert.False(LicenseManager.checkValidACGLicense());
            }
        }

        [Fact]
        public void AMadePartWithAnEditedParameterIsInTheLibraryAfterANewStart()
        {
            // Declared outside the using so that first.Root can still be read after disposal, to
            // copy the files it wrote for the second start.
            Gui first = new Gui();
            using (first)
            {
                Gui.Node(first.Main.DTabs.LibTab.TreeView, "3D Library", "User Parts");
                XRGAddUserPart dialog = OpenBehindTheCheck(first);
                dialog.UPNametextBox.Text = "MY-PART-1";
                // A name that is not yet in the database only writes a not-found message; choosing
                // a package afterwards enables Parameters.
                dialog.SearchB.PerformClick();
                Assert.Contains("MY-PART-1 not found in PartDB", first.Messages);
                PickPackage(first, "SMD", "SOIC8");
                Assert.Equal("SOIC8", dialog.SelPacktextBox.Text);
                Assert.True(dialog.ParametersB.Enabled);

                dialog.ParametersB.PerformClick();
                Gui.Pump();
                XRGSetParameters parameters = dialog.Param;
                // While the parameters window is open the dialog's Cancel is off; pressing OK in
                // the parameters window turns the dialog's OK and Cancel on.
                Assert.False(dialog.CancelB.Enabled);
                DataGridView grid = Gui.Find<DataGridView>(parameters);
                Assert.Equal(new[] { "LENGTH", "WIDTH", "HEIGHT", "PIN_NUMBER" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToArray());
                // Row 2 is HEIGHT; the value edited as 2.5 reads back as 2.50 after the new start.
                grid.Rows[2].Cells[2].Value = "2.5";
                parameters.OkB.PerformClick();
                Assert.True(dialog.OkB.Enabled);
                Assert.True(dialog.CancelB.Enabled);

                dialog.OkB.PerformClick();
                Gui.Pump();
                Assert.False(first.Main.Acg.AddUserExists);
                Assert.Contains("MY-PART-1", Gui.Texts(Gui.Node(first.Main.DTabs.LibTab.TreeView, "3D Library", "User Parts", "User").Nodes));
            }
            // A new start on a copy of the files the first start left behind.
            using (Gui again = new Gui(Gui.CopyData(first.Root)))
            {
                XRGLibraryTab tab = again.Series();
                Gui.Click(Gui.Item(tab, "User Tree"));
                tab.TreeView.SelectedNode = Gui.Node(tab.TreeView, "User Parts", "MY-PART-1");
                Gui.Click(Gui.Item(tab, "Show Details"));
                DataGridView grid = Gui.Find<DataGridView>(again.Main.InfoForm);
                Assert.Equal("2.50", grid.Rows[2].Cells[2].Value);
                Assert.Contains("Package: SOIC8", Gui.Find<RichTextBox>(again.Main.InfoForm, r => r.Name == "dTextBox").Text);
            }
        }

        [Fact]
        public void AnEmptyNameOrNoPackageIsRefusedAndParametersCancelChangesNothing()
        {
            using (Gui gui = new Gui())
            {
                XRGAddUserPart dialog = OpenBehindTheCheck(gui);
                // Search and Parameters start disabled with no name and no package, so they are
                // turned on by hand to reach the checks in their handlers; no parameters window is
                // made.
                dialog.SearchB.Enabled = true;
                dialog.SearchB.PerformClick();
                Assert.Contains("Error! Enter a number", gui.Messages);
                dialog.ParametersB.Enabled = true;
                dialog.ParametersB.PerformClick();
                Assert.Contains("Error! Select package", gui.Messages);
                Assert.Null(dialog.Param);

                dialog.UPNametextBox.Text = "MY-PART-2";
                dialog.SearchB.PerformClick();
                PickPackage(gui, "SMD", "R0603");
                dialog.ParametersB.PerformClick();
                Gui.Pump();
                // Cancelling the parameters leaves OK off, turns Parameters back on to try again,
                // and leaves Search off.
                dialog.Param.CancelB.PerformClick();
                Assert.False(dialog.OkB.Enabled);
                Assert.True(dialog.ParametersB.Enabled);
                Assert.False(dialog.SearchB.Enabled);
            }
        }

        [Fact]
        public void ClosingMakePartInTheEEFlowEndsTheProgramOnce()
        {
            // Closing the dialog in the EE flow is expected to end the program, so the test runs
            // on a separate STA thread with its own message queue and without a using.
            Gui.OnOwnThread(() =>
            {
                Gui gui = new Gui(null, EXR_ApplicationFlow.EXRG_EE);
                gui.Main.Acg.ManufacturerPartNumber = "EE-PART-1";
                XRGAddUserPart dialog = OpenBehindTheCheck(gui);
                Assert.Equal("EE-PART-1", dialog.UPNametextBox.Text);
                dialog.Close();
                Gui.Pump();
                Assert.False(gui.Form.Visible);
                string log = File.ReadAllText(gui.Root + "/WorkArea/XRGUI.log");
                // Equal first and last positions mean the exit line is logged no more than once;
                // both are -1 if the line is absent.
                Assert.Equal(log.IndexOf("Main : f1Exit() was called"), log.LastIndexOf("Main : f1Exit() was called"));
            });
        }

        [Fact]
        public void CancelFromAddMappingsMakePartReturnsToAddMapping()
        {
            using (Gui gui = new Gui())
            {
                XRGACG acg = gui.Main.Acg;
                Gui.Click(gui.Menu("Add Mapping"));
                XRGAddMapping map = acg.fAddMapping;
                map.FactorytextBox.Text = "CP-NEW-1";
                map.NewLibTexBox.Text = "NEW-PART-7";
                map.SearchB.PerformClick();
                Assert.True(map.AddUserB.Enabled);

                // Add Mapping's Make Part stops at the licence too
                Assert.Throws<Exception>(() => map.AddUserB.PerformClick());
                Assert.False(acg.AddUserExists);

                XRGAddUserPart dialog = OpenBehindTheCheck(gui);
                // The Add Mapping window is disabled first. Cancel must bring it back with its
                // text box on and its OK still off.
                acg.EnableAllControls(map, false);
                Gui.Find<Button>(dialog, b => b.Text == "Cancel").PerformClick();
                Gui.Pump();
                Assert.True(acg.AddMappingExists);
                Assert.True(map.NewLibTexBox.Enabled);
                Assert.False(map.OkB.Enabled);
                Assert.False(acg.AddUserExists);
            }
        }
    }
}
