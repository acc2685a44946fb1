/*
 * Drives the main window's import features, each test on a fresh copy of the data files: importing
 * and clearing a part mapping, importing a STEP model with or without its _NTBR variant, a new
 * start whose material file cannot be read, and what the Import Library dialog refuses. Modal
 * windows are answered in turn through Gui.Answer, and the tests check the texts it returns, the
 * files written under the copy and the trees rebuilt afterwards.
 */
using System;
using System.IO;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using XRGUI.XRGMaterial;
using Xunit;

namespace XRGUI.Tests
{
    public class ImportTests
    {
        /// <summary>
        /// Reads two private fields by reflection, the main GUI's active state machine and then its
        /// current state, so the tests can compare the result against EXRSM_State values.
        /// </summary>
        static object ActiveState(Gui aGui)
        {
            return Gui.Field(Gui.Field(aGui.Main, "_mActiveSm"), "mCurrState");
        }

        [Fact]
        public void AMappingFileIsImportedAndTheMappingCleared()
        {
            using (Gui gui = new Gui())
            {
                XRGFactoryTab tab = gui.Main.DTabs.FactoryTab;
                Gui.Click(Gui.Item(tab, "No Mapping"));
                // from the Series tab: the mapping is shown on the Part Numbers tab
                gui.Series();
                Gui.Click(gui.Menu("Import Mapping"));
                Assert.Equal(EXRTab.EXRTab_Factory, gui.Main.DTabs.CurrACGTab);
                XRGImportMappingForm form = gui.Main.ImportMapForm;
                Assert.True(form.Visible);

                // The answers go in turn: the file dialog takes the mapping file's path, then OK
                // twice. The third text seen, seen[2], is therefore the message box that reports
                // the import.
                var seen = Gui.Answer(() => Gui.Find<Button>(form, b => b.Text == "Import Mapping").PerformClick(),
                                      gui.Root + "/WorkArea/Mapping.xdm", "OK", "OK");
                Assert.Equal("Mapping file " + gui.Root + "/WorkArea/Mapping.xdm has been imported", seen[2]);
                Assert.False(form.Visible);
                Assert.Equal(EXRSM_State.EXRSM_sA3FP, ActiveState(gui));
                Assert.Equal(new[] { "UA7805CKCS" }, Gui.Texts(Gui.Node(tab.TreeView, "Customer Parts", "Regulators", "CP-U-5V").Nodes));
                Assert.Equal(new[] { "CRCW060310K0FKEA" }, Gui.Texts(Gui.Node(tab.TreeView, "Customer Parts", "Resistors", "CP-R-10K").Nodes));
                Gui.Click(Gui.Item(tab, "No Mapping"));
                Assert.Equal(new[] { "CP-NEW-1", "CP-NEW-2", "CP-NEW-3" }, Gui.Texts(Gui.Node(tab.TreeView, "No Mapping").Nodes));

                Gui.Click(Gui.Item(gui.Main.DMenuIcon.dIcons, "Import Mapping"));
                // Clear asks for confirmation first, and both OK answers go to message boxes, so
                // seen holds only the question and the result.
                seen = Gui.Answer(() => Gui.Find<Button>(form, b => b.Text == "Clear Mapping").PerformClick(), "OK", "OK");
                Assert.Equal(new[] { "Are you sure you want to clear mapping ?", "Mapping File was cleared" }, seen);
                Assert.Equal(EXRSM_State.EXRSM_sA3Empty, ActiveState(gui));
                Assert.Empty(Gui.Texts(tab.TreeView.Nodes[0].Nodes));
                Assert.Contains("No mapping found", gui.Messages);
                // Clearing keeps the file but empties its second line. Split('\n')[1] needs at
                // least one line break in the file, or it throws.
                Assert.Equal("", File.ReadAllText(gui.Root + "/PartDB/Mapping/Mapping.dat").Split('\n')[1]);
            }
        }

        /// <summary>The Import Library dialog as the user fills it: a model, then a mass, then Import.</summary>
        static Action<Form> Browse() { return f => f.BeginInvoke((Action)Gui.Find<Button>(f, b => b.Name == "buttonImportModel").PerformClick); }

        /// <summary>
        /// BeginInvoke posts the Import click so that it runs after this timer tick returns; the
        /// windows the click opens then come on top later and get the next answers.
        /// </summary>
        static Action<Form> Import(decimal aMass)
        {
            return f =>
            {
                // NumericUpDown throws when Value is outside Minimum..Maximum, so Import(0)
                // working here shows that zero is in range and is refused only on Import.
                Gui.Find<NumericUpDown>(f, n => n.Name == "totalMassNumericUpDown").Value = aMass;
                f.BeginInvoke((Action)Gui.Find<Button>(f, b => b.Name == "Import").PerformClick);
            };
        }

        [Fact]
        public void AStepModelIsImportedIntoTheLibrary()
        {
            using (Gui gui = new Gui())
            {
                string model = Path.Combine(gui.Root, "WorkArea", "DIODE-7.stp");
                // The model is SENSOR-1's STEP file under a new name, with a DIODE-7_NTBR.stp
                // beside it that the import takes along as the variant.
                File.Copy(gui.Root + "/PartDB/Packages/Imported/SENSOR-1/SENSOR-1.stp", model);
                File.Copy(model, Path.Combine(gui.Root, "WorkArea", "DIODE-7_NTBR.stp"));

                // Browse opens the file dialog, which takes the model's path. When the Import
                // Library dialog comes on top again it counts as a new window and gets Import(2).
                // The last OK answers the success message.
                var seen = Gui.Answer(() => Gui.Click(gui.Menu("Import Library")),
                                      Browse(), model, Import(2), "OK");
                Assert.Equal("Import part finished successfully!", seen.Last());
                Assert.True(File.Exists(gui.Root + "/PartDB/Packages/Imported/DIODE-7/DIODE-7_NTBR.stp"));
                Assert.Contains("DIODE-7\t0\t", File.ReadAllText(gui.Root + "/PartDB/Material/PackageMaterial.dat"));

                XRGLibraryTab lib = gui.Main.DTabs.LibTab;
                Assert.Equal(new[] { "DIODE-7", "SENSOR-1" }, Gui.Texts(Gui.Node(lib.TreeView, "3D Library", "Imported", "User").Nodes));
                Assert.Contains("DIODE-7", Gui.Texts(Gui.Node(gui.Main.DTabs.PackageTab.TreeView, "Package Types", "Imported").Nodes));
            }
        }

        [Fact]
        public void TheVariantFollowsTheBoxAndTheModelLastChosen()
        {
            using (Gui gui = new Gui())
            {
                string work = Path.Combine(gui.Root, "WorkArea"), imported = gui.Root + "/PartDB/Packages/Imported/";
                foreach (string name in new[] { "DIODE-8", "DIODE-8_NTBR", "DIODE-9" })
                    File.Copy(gui.Root + "/PartDB/Packages/Imported/SENSOR-1/SENSOR-1.stp", Path.Combine(work, name + ".stp"));
                // Adding two Action<Form> delegates makes one that runs both, left first, on the
                // same window, so a box setting and a click share one turn.
                Func<bool, Action<Form>> box = aChecked => f => Gui.Find<CheckBox>(f, c => c.Name == "checkBoxImportNTBR").Checked = aChecked;

                // the variant is left out when the box is unchecked before the model is chosen
                Gui.Answer(() => Gui.Click(gui.Menu("Import Library")),
                           box(false) + Browse(), Path.Combine(work, "DIODE-8.stp"), Import(2), "OK");
                Assert.True(File.Exists(imported + "DIODE-8/DIODE-8.stp"));
                Assert.False(File.Exists(imported + "DIODE-8/DIODE-8_NTBR.stp"));

                // a model without a variant does not take the one found for the model chosen before it
                Gui.Answer(() => Gui.Click(gui.Menu("Import Library")),
                           Browse(), Path.Combine(work, "DIODE-8.stp"), Browse(), Path.Combine(work, "DIODE-9.stp"),
                           box(false) + box(true) + Import(2), "OK");
                Assert.True(File.Exists(imported + "DIODE-9/DIODE-9.stp"));
                Assert.False(File.Exists(imported + "DIODE-9/DIODE-9_NTBR.stp"));
            }
        }

        [Fact]
        public void AMaterialFileThatFailsGivesEveryDefaultMaterial()
        {
            string root = Gui.CopyData();
            // Writes content that fails as a PCB material file; the start is expected to fall back
            // to the default materials with one message.
            File.WriteAllText(root + "/PartDB/Material/PCBMaterial.dat", "Package\nPlastic\t0\nend\n");
            // a new start, under a culture whose group separator is the dot
            FieldInfo instance = typeof(MaterialManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static);
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Gui gui = null;
            try
            {
                instance.SetValue(null, null);
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                // The window is built inside Answer because the material message box opens during
                // construction; gui is disposed in finally rather than by using.
                var seen = Gui.Answer(() => gui = new Gui(root), "OK");
                Assert.Equal(new[] { "Failed to read PCBMaterial.dat, create default Materials properties" }, seen);
                Assert.Equal(new[] { "RO4350B", "RO4003C", "RT6002" }, MaterialManager.Instance.DielectricMatNames.Skip(3).Take(3).ToArray());
                Assert.Equal("MULTICLAD_HF", MaterialManager.Instance.DielectricMatNames.Last());
                // Plastic, 1.85E-10, shown divided by 1.02E-10
                Assert.Equal(1.81373, (double)Gui.Find<NumericUpDown>(gui.Main.ImportLibrary, n => n.Name == "massDensityNumericUpDown").Value, 5);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
                // Restoring the culture and clearing the instance again keeps the failed load and
                // de-DE from reaching later tests.
                instance.SetValue(null, null);
                if (gui != null)
                    gui.Dispose();
            }
        }

        [Fact]
        public void NoModelZeroMassAndAnExistingPartAreRefused()
        {
            using (Gui gui = new Gui())
            {
                string model = gui.Root + "/PartDB/Packages/Imported/SENSOR-1/SENSOR-1.stp";
                Action<Form> cancel = f => f.BeginInvoke((Action)Gui.Find<Button>(f, b => b.Name == "buttonCancel").PerformClick);
                // The answers in turn are: Import with no model, then OK; Browse to SENSOR-1's own
                // file, Import with mass 0, then OK; Import again, then Cancel on the override
                // question; finally the dialog's Cancel closes it.
                var seen = Gui.Answer(() => Gui.Click(gui.Menu("Import Library")),
                                      Import(2), "OK", Browse(), model, Import(0), "OK", Import(2), "Cancel", cancel);
                // Keeping only the texts with ! or ? drops the titles of the file dialog and the
                // Import Library dialog, which leaves the three refusals.
                Assert.Equal(new[] { "No file was selected to import!", "Mass can not be Zero!", "This part already exist, Do you want to override it?" },
                             seen.Where(s => s.Contains("!") || s.Contains("?")).ToArray());
                Assert.True(File.Exists(model));
                Assert.Contains("SENSOR-1\tUser\tImported", File.ReadAllText(gui.Root + "/PartDB/Library.dat"));
            }
        }
    }
}
