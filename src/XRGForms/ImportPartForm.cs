/*
 * A Windows Forms dialog that collects a STEP model file, an optional companion "_NTBR" model, a
 * package material, a mount type and a mass or density, then hands them to
 * XRGImportPartUtil.ImportUserPart. The constructor copies the material names and structs from the
 * MaterialManager singleton and fills the combo box. Browsing for a model sets mModelFullPath and
 * mModelName and looks for a sibling NTBR file. The radio and checkbox handlers record the user's
 * choices in fields. Import_Click runs ImportUserPart, which validates and scales the inputs,
 * imports (asking before overwriting an existing part), refreshes the parent window's tabs and
 * closes.
 */
using System;
using System.IO;
using System.Windows.Forms;
using XRGUI.XRGMaterial;
using XRGUI.Properties;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace XRGUI.XRGForms
{
    public class ImportPartForm : Form
    {
        private const int XRDB_PathLen = 512;

		//XRobust package and partlib file
		private const string XD_ConductiveFile			= "ConductiveMat.dat";
		private const string XD_DielectricFile			= "DielectricMat.dat";

        private const string NTBR_EXTENTION = "_NTBR";        
        private const int ARR_INT_SIZE = 10;       
		private const string SLASH = @"\";

        /// <summary>
        /// Main window: its bounds position this form, and its package and library tabs are
        /// refreshed after a successful import.
        /// </summary>
        private XRGUIMain mFather;
        private XRGImportPartUtil mImportPartUtil;
        private MaterialManager mMaterialManager;

        /// <summary>
        /// Kept in the same order as mPackageMaterialNames, so a combo box index selects the
        /// matching struct.
        /// </summary>
        private EXD_MaterialStruct[] mPackageMaterialArr;
        private EXD_MaterialStruct mMaterial;
        private EXRDB_MASS_PROP mMassProp;
        private EXRDB_ITHS mITHS;
        private double mMassValue;
        private double mDensityValue;
        private string mModelFullPath;
        private string mModelName;
        private string mNTBRFullPath;

        private string[] mPackageMaterialNames;

        /// <summary>
        /// When marshalled, mData becomes a fixed inline character buffer of XRDB_PathLen (512)
        /// characters.
        /// </summary>
        public struct EXD_UnicodeString
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = XRDB_PathLen)]
            public String mData;
        }

        public ImportPartForm(XRGUIMain aFather)
        {
            InitializeComponent();
            mFather = aFather;
            mMaterialManager = MaterialManager.Instance;
            mPackageMaterialNames = mMaterialManager.PackageMatNames.Clone() as string[];
            mPackageMaterialArr = (mMaterialManager.PackageMatArr.Clone() as EXD_MaterialStruct[]);
            // Must follow the array copies above: selecting index 0 raises SelectedIndexChanged,
            // which reads mPackageMaterialArr to pre-fill the density box.
            initMaterialRanges();
            mModelFullPath = null;
            mModelName = null;
            mNTBRFullPath = null;

            mImportPartUtil = new XRGImportPartUtil();
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            Change_location(0.35, 0.43); // activate the function to place the form on the center
        }

        //change location to the middle
        void Change_location(double x, double y)
        {
            // Places the form's corner at a fraction of the parent's size from the parent's
            // corner, e.g. parent at (100,50) sized 1000x800 with 0.35/0.43 gives (450,394).
            Point current_location = mFather.Location;
            Size size = mFather.Size;
            Point point = new Point(size.Width, size.Height);
            Location = new Point((int)(current_location.X + point.X * x), (int)(current_location.Y + point.Y * y));
        }

        private void ImportUserPart()
        {
            try
            {
                string _Report;
                if (mModelName == null || textFieldModel.Text == "")
                {
                    _Report = "No file was selected to import!";
                    MessageBox.Show(_Report, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);            // window shows message	
                    return;
                }
                string _Report1;
                // In density mode the mass comes from the utility's default; the density is read
                // and checked in both modes.
                if (mMassProp == EXRDB_MASS_PROP.MASS_DENSITY)
                {
                    mMassValue = mImportPartUtil.DefaultMass;
                }
                else
                {
                    // Grams from the up-down are scaled by 1e-7, e.g. 2.5 g becomes 2.5e-7; the
                    // up-down's minimum is 0, so the zero check below is reachable.
                    mMassValue = ((double)totalMassNumericUpDown.Value) * 1e-7;
                    if (mMassValue == 0.0)
                    {
                        _Report1 = "Mass can not be Zero!";
                        MessageBox.Show(_Report1, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);            // window shows message	
                        return;
                    }
                }

                // Density in gram/cm^3 is scaled by 1.02e-10, e.g. 8.96 becomes 9.1392e-10;
                // MaterialComboBox_SelectedIndexChanged divides by the same factor.
                mDensityValue = ((double)massDensityNumericUpDown.Value) * 1.02e-10;
                if (mDensityValue == 0.0)
                {
                    string report =  "Mass Density can not be Zero!";
                    MessageBox.Show(report, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);            // window shows message	
                    return;
                }

                // find lead material
                int index = materialComboBox.SelectedIndex;
                mMaterial = mPackageMaterialArr[index];

                // Must run before the space check, since mNTBRFullPath can still be null here.
                SetUserNTBR();                 // if no user specifies the exact NTBR file path, here to set

                //check input file name
                if (mModelFullPath.Contains(" ") || mNTBRFullPath.Contains(" "))     // not correct
                {
                    _Report = "The input file name/directory is invalid!";
                    MessageBox.Show(_Report, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);            // window shows message	
                    return;
                }

                //Import User part and return result after import
                EXRDB_Import_RetVal _ImportRetVal = mImportPartUtil.ImportUserPart(mModelFullPath, mNTBRFullPath, mModelName,
                    mDensityValue, mMassValue, mMaterial, mITHS, false);

                // The first call passes false; an existing part is only replaced after the user
                // confirms and the call is repeated with true. Messages come from the Report table
                // keyed by the return value.
                if (_ImportRetVal == EXRDB_Import_RetVal.EXRDBI_Part_Exist)
                {
                    DialogResult _result = MessageBox.Show(mImportPartUtil.Report[_ImportRetVal], "Warning",
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                    if (_result == DialogResult.OK)
                    {
                        //Check lib for duplicated part and overwrite
                        _ImportRetVal = mImportPartUtil.ImportUserPart(mModelFullPath, mNTBRFullPath, mModelName,
                            mDensityValue, mMassValue, mMaterial, mITHS, true);
                    }
                    else
                    {
                        return;
                    }
                }

                // Tests the result of the retry when one was made.
                if (_ImportRetVal == EXRDB_Import_RetVal.EXRDBI_OK)
                {
                    mFather.DTabs.PackageTab.UpdateUserPackage();
                    mFather.DTabs.LibTab.UpdateNode("Imported", mModelName);

                    MessageBox.Show(mImportPartUtil.Report[_ImportRetVal], "Import Part Information",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Close();
                }
                else
                {
                    MessageBox.Show(mImportPartUtil.Report[_ImportRetVal], "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch
            {
                // Any exception during validation or import removes the directories for this model
                // name before showing the generic failure text.
                mImportPartUtil.CleanDirectories(mModelName);
                MessageBox.Show(mImportPartUtil.Report[EXRDB_Import_RetVal.EXRDBI_Fail], "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void SetUserNTBR()
        {
            // The text field wins over a detected variant; an empty field, e.g. with the checkbox
            // cleared, falls back to the model itself as the NTBR input.
            mNTBRFullPath = textFieldNTBR.Text;    // user selected NTBR file
            if (mNTBRFullPath == "") //if user do not specify NTBR file path, here to set the default
            {
                mNTBRFullPath = mModelFullPath;
            }
        }

        private void Import_Click(object sender, EventArgs e)
        {
            // ImportUserPart catches its own exceptions, so this handler only sees ones thrown
            // from inside that catch block, such as from CleanDirectories.
            try
            {
                ImportUserPart();
            }
            catch
            {
                MessageBox.Show("Catch an exception during import Part", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ModelOpenFileDialog_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Step Files (*.stp, *.step)|*.stp;*.step";  // limit the input format of input file
            openFileDialog.FilterIndex = 1;
            openFileDialog.Multiselect = true;

            DialogResult userClickedOK = openFileDialog.ShowDialog();

            if (userClickedOK == DialogResult.OK)
            {
                // FileName holds the first selected file even though several may be selected.
                mModelFullPath = openFileDialog.FileName;    //user specified file
                mModelName = Path.GetFileNameWithoutExtension(mModelFullPath);  // remove the extension name end with"."

                textFieldModel.Text = mModelFullPath;
                // State from a previous model is cleared first, so an earlier model's NTBR variant
                // never carries over.
                textFieldNTBR.Clear();
                mNTBRFullPath = null;
                SetNTBRFile();
            }
        }

        /// <summary>
        /// Looks for a variant beside the model named &lt;name&gt;_NTBR&lt;ext&gt;, e.g.
        /// C:\parts\R1.stp gives C:\parts\R1_NTBR.stp. The field is filled only if that file
        /// exists and the variant is asked for.
        /// </summary>
        private void SetNTBRFile()
        {
            string _NTBRFile = null;
            if (mModelFullPath != null && mModelName != null)
            {
                _NTBRFile = Path.GetDirectoryName(mModelFullPath);
                _NTBRFile += SLASH;
                _NTBRFile += mModelName;
                _NTBRFile += NTBR_EXTENTION;
                _NTBRFile += Path.GetExtension(mModelFullPath);
                // The browse button follows the checkbox whether or not a variant file exists.
                buttonImportNTBR.Enabled = checkBoxImportNTBR.Checked;
                if (File.Exists(_NTBRFile))
                {
                    if (checkBoxImportNTBR.Checked)
                        textFieldNTBR.Text = _NTBRFile;
                    // Stored even with the checkbox cleared, so ImportNTBR_CheckedChanged can show
                    // it when the box is checked again.
                    mNTBRFullPath = _NTBRFile;
                }
            }
        }

        private void NTBROpenFileDialog_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Step Files (*.stp, *.step)|*.stp;*.step";
            openFileDialog.FilterIndex = 1;
            openFileDialog.Multiselect = true;

            DialogResult userClickedOK = openFileDialog.ShowDialog();

            if (userClickedOK == DialogResult.OK)
            {
                // Only the text field is set; SetUserNTBR copies it into mNTBRFullPath at import
                // time.
                textFieldNTBR.Text = openFileDialog.FileName;
            }
        }

        public void MaterialComboBox_SelectedIndexChanged(Object sender, EventArgs e)
        {
            //Get Selected Material information
            int index = materialComboBox.SelectedIndex;
            mMaterial = mPackageMaterialArr[index];
            // Divides by the factor ImportUserPart multiplies by, so a stored 9.1392e-10 shows as
            // 8.96. The Value setter throws if the result exceeds the up-down's Maximum of
            // 1000000.
            double _Density = mMaterial.massDensity / 1.02e-10; // CONVERT TO Kg/m3
            massDensityNumericUpDown.Value = Convert.ToDecimal(_Density);
        }

        private void TotalMassRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // ImportUserPart reads the mass from the up-down this enables.
            mMassProp = EXRDB_MASS_PROP.TOTAL_MASS;
            totalMassNumericUpDown.Enabled = true;
            massDensityNumericUpDown.Enabled = false;
        }

        private void MassDensityRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            mMassProp = EXRDB_MASS_PROP.MASS_DENSITY;
            massDensityNumericUpDown.Enabled = true;
            totalMassNumericUpDown.Enabled = false;
        }

        private void SMTRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Passed unchanged to ImportUserPart as the mount type.
            mITHS = EXRDB_ITHS.SMT;
        }

        private void THTRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            mITHS = EXRDB_ITHS.THT;
        }

        private void ImportNTBR_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxImportNTBR.Checked)
            {
                buttonImportNTBR.Enabled = true;
                // Restores the variant found by SetNTBRFile, which clearing the box does not
                // forget.
                if (mNTBRFullPath != null)
                {
                    textFieldNTBR.Text = mNTBRFullPath;
                }
            }
            else
            {
                buttonImportNTBR.Enabled = false;
                // An empty field makes SetUserNTBR fall back to the model path.
                textFieldNTBR.Clear();
            }
        }

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void initMaterialRanges()
        {
            materialComboBox.Items.AddRange(mPackageMaterialNames);
            // Raises SelectedIndexChanged, which loads the first material's density.
            materialComboBox.SelectedIndex = 0;
        }
        /// <summary>
        /// Disposes the designer container only on an explicit dispose, then lets the base form
        /// release its handle.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds and wires the controls; handlers attached here also fire during later setup, as
        /// with SelectedIndexChanged in initMaterialRanges. The NTBR browse button starts disabled
        /// until SetNTBRFile or the checkbox enables it.
        /// </summary>
        private void InitializeComponent()
        {
            ImportFileLabel = new System.Windows.Forms.Label();
            leadMaterialLabel = new System.Windows.Forms.Label();
            buttonImportModel = new System.Windows.Forms.Button();
            textFieldModel = new System.Windows.Forms.TextBox();
            materialComboBox = new System.Windows.Forms.ComboBox();
            totalMassRadioButton = new System.Windows.Forms.RadioButton();
            massDensityRadioButton = new System.Windows.Forms.RadioButton();
            totalMassNumericUpDown = new System.Windows.Forms.NumericUpDown();
            massDensityNumericUpDown = new System.Windows.Forms.NumericUpDown();
            Import = new System.Windows.Forms.Button();
            checkBoxImportNTBR = new System.Windows.Forms.CheckBox();
            textFieldNTBR = new System.Windows.Forms.TextBox();
            buttonImportNTBR = new System.Windows.Forms.Button();
            buttonCancel = new System.Windows.Forms.Button();
            mountTypeLabel = new System.Windows.Forms.Label();
            massLabel = new System.Windows.Forms.Label();
            SMTRadioButton = new System.Windows.Forms.RadioButton();
            THTRadioButton = new System.Windows.Forms.RadioButton();
            ITHSPanel = new System.Windows.Forms.Panel();
            MassPanel = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(totalMassNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(massDensityNumericUpDown)).BeginInit();
            ITHSPanel.SuspendLayout();
            MassPanel.SuspendLayout();
            SuspendLayout();
            // 
            // ImportFileLabel
            // 
            ImportFileLabel.Font = new System.Drawing.Font(
                "Microsoft Sans Serif", 9F,
                System.Drawing.FontStyle.Regular
                , System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            ImportFileLabel.Location = new System.Drawing.Point(15, 18);
            ImportFileLabel.Name = "ImportFileLabel";
            ImportFileLabel.Size = new System.Drawing.Size(151, 23);
            ImportFileLabel.TabIndex = 0;
            ImportFileLabel.Text = "Model Location:";
            // 
            // leadMaterialLabel
            // 
            leadMaterialLabel.AutoSize = true;
            leadMaterialLabel.Font = new System.Drawing.Font(
                "Microsoft Sans Serif", 9F,
                System.Drawing.FontStyle.Regular
                , System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            leadMaterialLabel.Location = new System.Drawing.Point(15, 161);
            leadMaterialLabel.Name = "leadMaterialLabel";
            leadMaterialLabel.Size = new System.Drawing.Size(68, 18);
            leadMaterialLabel.TabIndex = 1;
            leadMaterialLabel.Text = "Material :";
            // 
            // buttonImportModel
            // 
            buttonImportModel.Image = XRGUI.Properties.Resources.browse_icon_list;
            buttonImportModel.Location = new System.Drawing.Point(449, 41);
            buttonImportModel.Name = "buttonImportModel";
            buttonImportModel.Size = new System.Drawing.Size(30, 25);
            buttonImportModel.TabIndex = 4;
            buttonImportModel.UseVisualStyleBackColor = true;
            buttonImportModel.Click += new System.EventHandler(ModelOpenFileDialog_Click);
            // 
            // textFieldModel
            // 
            textFieldModel.Cursor = System.Windows.Forms.Cursors.Default;
            textFieldModel.ForeColor = System.Drawing.Color.WhiteSmoke;
            textFieldModel.Location = new System.Drawing.Point(18, 44);
            textFieldModel.Name = "textFieldModel";
            textFieldModel.ReadOnly = true;
            textFieldModel.Size = new System.Drawing.Size(425, 22);
            textFieldModel.TabIndex = 5;
            // 
            // materialComboBox
            // 
            materialComboBox.FormattingEnabled = true;
            materialComboBox.Location = new System.Drawing.Point(188, 155);
            materialComboBox.Name = "materialComboBox";
            materialComboBox.Size = new System.Drawing.Size(255, 24);
            materialComboBox.TabIndex = 6;
            materialComboBox.SelectedIndexChanged += new System.EventHandler(MaterialComboBox_SelectedIndexChanged);
            // 
            // totalMassRadioButton
            // 
            totalMassRadioButton.AutoSize = true;
            totalMassRadioButton.Checked = true;
            totalMassRadioButton.Font = new System.Drawing.Font(
                "Microsoft Sans Serif", 9F,
                System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            totalMassRadioButton.Location = new System.Drawing.Point(57, 31);
            totalMassRadioButton.Name = "totalMassRadioButton";
            totalMassRadioButton.Size = new System.Drawing.Size(154, 22);
            totalMassRadioButton.TabIndex = 7;
            totalMassRadioButton.TabStop = true;
            totalMassRadioButton.Text = "Total Mass  [gram] ";
            totalMassRadioButton.UseVisualStyleBackColor = true;
            totalMassRadioButton.CheckedChanged += new System.EventHandler(TotalMassRadioButton_CheckedChanged);
            // 
            // massDensityRadioButton
            // 
            massDensityRadioButton.AutoSize = true;
            massDensityRadioButton.Font = new System.Drawing.Font(
                "Microsoft Sans Serif", 9F,
                System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            massDensityRadioButton.Location = new System.Drawing.Point(56, 63);
            massDensityRadioButton.Name = "massDensityRadioButton";
            massDensityRadioButton.Size = new System.Drawing.Size(206, 22);
            massDensityRadioButton.TabIndex = 8;
            massDensityRadioButton.TabStop = true;
            massDensityRadioButton.Text = "Mass Density  [gram/cm^3]";
            massDensityRadioButton.UseVisualStyleBackColor = true;
            massDensityRadioButton.CheckedChanged += new System.EventHandler(MassDensityRadioButton_CheckedChanged);
            // 
            // totalMassNumericUpDown
            // 
            totalMassNumericUpDown.DecimalPlaces = 2;
            totalMassNumericUpDown.Increment = new decimal(new int[] {
    5,
    0,
    0,
    65536});
            totalMassNumericUpDown.Location = new System.Drawing.Point(346, 327);
            totalMassNumericUpDown.Margin = new System.Windows.Forms.Padding(4);
            totalMassNumericUpDown.Maximum = new decimal(new int[] {
    1000000,
    0,
    0,
    0});
            totalMassNumericUpDown.Name = "totalMassNumericUpDown";
            totalMassNumericUpDown.Size = new System.Drawing.Size(133, 22);
            totalMassNumericUpDown.TabIndex = 7;
            totalMassNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // massDensityNumericUpDown
            // 
            massDensityNumericUpDown.DecimalPlaces = 5;
            massDensityNumericUpDown.Enabled = false;
            massDensityNumericUpDown.Increment = new decimal(new int[] {
    5,
    0,
    0,
    65536});
            massDensityNumericUpDown.Location = new System.Drawing.Point(346, 357);
            massDensityNumericUpDown.Margin = new System.Windows.Forms.Padding(4);
            massDensityNumericUpDown.Maximum = new decimal(new int[] {
    1000000,
    0,
    0,
    0});
            massDensityNumericUpDown.Name = "massDensityNumericUpDown";
            massDensityNumericUpDown.Size = new System.Drawing.Size(133, 22);
            massDensityNumericUpDown.TabIndex = 15;
            massDensityNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Import
            // 
            Import.Location = new System.Drawing.Point(103, 423);
            Import.Name = "Import";
            Import.Size = new System.Drawing.Size(128, 32);
            Import.TabIndex = 10;
            Import.Text = "Import";
            Import.UseVisualStyleBackColor = true;
            Import.Click += new System.EventHandler(this.Import_Click);
            // 
            // checkBoxImportNTBR
            // 
            checkBoxImportNTBR.AutoSize = true;
            checkBoxImportNTBR.Checked = true;
            checkBoxImportNTBR.CheckState = System.Windows.Forms.CheckState.Checked;
            checkBoxImportNTBR.Font = new System.Drawing.Font(
                "Microsoft Sans Serif", 9F,
                System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            checkBoxImportNTBR.Location = new System.Drawing.Point(17, 88);
            checkBoxImportNTBR.Name = "checkBoxImportNTBR";
            checkBoxImportNTBR.Size = new System.Drawing.Size(210, 22);
            checkBoxImportNTBR.TabIndex = 11;
            checkBoxImportNTBR.Text = "Use NTBR Model (if found):";
            checkBoxImportNTBR.UseVisualStyleBackColor = true;
            checkBoxImportNTBR.CheckedChanged += new System.EventHandler(this.ImportNTBR_CheckedChanged);
            // 
            // textFieldNTBR
            // 
            textFieldNTBR.Location = new System.Drawing.Point(17, 116);
            textFieldNTBR.Name = "textFieldNTBR";
            textFieldNTBR.ReadOnly = true;
            textFieldNTBR.Size = new System.Drawing.Size(426, 22);
            textFieldNTBR.TabIndex = 12;
            // 
            // buttonImportNTBR
            // 
            buttonImportNTBR.Enabled = false;
            buttonImportNTBR.Image = XRGUI.Properties.Resources.browse_icon_list;
            buttonImportNTBR.Location = new System.Drawing.Point(453, 113);
            buttonImportNTBR.Name = "buttonImportNTBR";
            buttonImportNTBR.Size = new System.Drawing.Size(30, 25);
            buttonImportNTBR.TabIndex = 13;
            buttonImportNTBR.UseVisualStyleBackColor = true;
            buttonImportNTBR.Click += new System.EventHandler(NTBROpenFileDialog_Click);
            // 
            // buttonCancel
            // 
            buttonCancel.Location = new System.Drawing.Point(252, 423);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new System.Drawing.Size(128, 32);
            buttonCancel.TabIndex = 14;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += new System.EventHandler(buttonCancel_Click);
            // 
            // mountTypeLabel
            // 
            mountTypeLabel.AutoSize = true;
            mountTypeLabel.Font = new System.Drawing.Font(
                "Microsoft Sans Serif", 9F,
                System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point,
                ((byte)(0)));
            mountTypeLabel.Location = new System.Drawing.Point(2, 7);
            mountTypeLabel.Name = "mountTypeLabel";
            mountTypeLabel.Size = new System.Drawing.Size(94, 18);
            mountTypeLabel.TabIndex = 16;
            mountTypeLabel.Text = "Mount Type: ";
            // 
            // massLabel
            // 
            massLabel.AutoSize = true;
            massLabel.Font = new System.Drawing.Font(
                "Microsoft Sans Serif", 9F,
                System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point,
                ((byte)(0)));
            massLabel.Location = new System.Drawing.Point(3, 0);
            massLabel.Name = "massLabel";
            massLabel.Size = new System.Drawing.Size(80, 18);
            massLabel.TabIndex = 17;
            massLabel.Text = "Use Mass:";
            // 
            // SMTRadioButton
            // 
            SMTRadioButton.AutoSize = true;
            SMTRadioButton.BackColor = System.Drawing.SystemColors.Control;
            SMTRadioButton.Checked = true;
            SMTRadioButton.Font = new System.Drawing.Font(
                "Microsoft Sans Serif", 9F,
                System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            SMTRadioButton.Location = new System.Drawing.Point(61, 40);
            SMTRadioButton.Name = "SMTRadioButton";
            SMTRadioButton.Size = new System.Drawing.Size(273, 22);
            SMTRadioButton.TabIndex = 18;
            SMTRadioButton.TabStop = true;
            SMTRadioButton.Text = "SMT ( for surface mount technology) ";
            SMTRadioButton.UseVisualStyleBackColor = false;
            SMTRadioButton.CheckedChanged += new System.EventHandler(SMTRadioButton_CheckedChanged);
            // 
            // THTRadioButton
            // 
            THTRadioButton.AutoSize = true;
            THTRadioButton.Font = new System.Drawing.Font(
                "Microsoft Sans Serif", 9F,
                System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point,
                ((byte)(0)));
            THTRadioButton.Location = new System.Drawing.Point(61, 68);
            THTRadioButton.Name = "THTRadioButton";
            THTRadioButton.Size = new System.Drawing.Size(249, 22);
            THTRadioButton.TabIndex = 19;
            THTRadioButton.TabStop = true;
            THTRadioButton.Text = "THT (for through hole technology)";
            THTRadioButton.UseVisualStyleBackColor = true;
            THTRadioButton.CheckedChanged += new System.EventHandler(THTRadioButton_CheckedChanged);
            // 
            // ITHSPanel
            // 
            ITHSPanel.BackColor = System.Drawing.SystemColors.Control;
            ITHSPanel.Controls.Add(THTRadioButton);
            ITHSPanel.Controls.Add(SMTRadioButton);
            ITHSPanel.Controls.Add(mountTypeLabel);
            ITHSPanel.Location = new System.Drawing.Point(12, 191);
            ITHSPanel.Name = "ITHSPanel";
            ITHSPanel.Size = new System.Drawing.Size(467, 94);
            ITHSPanel.TabIndex = 20;
            // 
            // MassPanel
            // 
            MassPanel.BackColor = System.Drawing.SystemColors.Control;
            MassPanel.Controls.Add(massDensityRadioButton);
            MassPanel.Controls.Add(massLabel);
            MassPanel.Controls.Add(totalMassRadioButton);
            MassPanel.Location = new System.Drawing.Point(12, 289);
            MassPanel.Name = "MassPanel";
            MassPanel.Size = new System.Drawing.Size(467, 119);
            MassPanel.TabIndex = 21;
            // 
            // ImportPartForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(495, 467);
            Controls.Add(ITHSPanel);
            Controls.Add(buttonCancel);
            Controls.Add(buttonImportNTBR);
            Controls.Add(textFieldNTBR);
            Controls.Add(checkBoxImportNTBR);
            Controls.Add(Import);
            Controls.Add(totalMassNumericUpDown);
            Controls.Add(massDensityNumericUpDown);
            Controls.Add(materialComboBox);
            Controls.Add(textFieldModel);
            Controls.Add(buttonImportModel);
            Controls.Add(leadMaterialLabel);
            Controls.Add(ImportFileLabel);
            Controls.Add(MassPanel);
            Name = "ImportPartForm";
            Text = "Import User Part";
            TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.totalMassNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.massDensityNumericUpDown)).EndInit();
            ITHSPanel.ResumeLayout(false);
            ITHSPanel.PerformLayout();
            MassPanel.ResumeLayout(false);
            MassPanel.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
        #region Variables

        /// <summary>
        /// Stays null because no designer components are added; Dispose checks for that.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label ImportFileLabel;
        private System.Windows.Forms.Label leadMaterialLabel;
        private System.Windows.Forms.Button buttonImportModel;
        private System.Windows.Forms.TextBox textFieldModel;
        private System.Windows.Forms.ComboBox materialComboBox;
        private System.Windows.Forms.RadioButton totalMassRadioButton;
        private System.Windows.Forms.RadioButton massDensityRadioButton;
        private System.Windows.Forms.NumericUpDown totalMassNumericUpDown;
        private System.Windows.Forms.NumericUpDown massDensityNumericUpDown;
        private System.Windows.Forms.Button Import;
        private System.Windows.Forms.CheckBox checkBoxImportNTBR;
        private System.Windows.Forms.TextBox textFieldNTBR;
        private System.Windows.Forms.Button buttonImportNTBR;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label mountTypeLabel;
        private System.Windows.Forms.Label massLabel;
        private System.Windows.Forms.RadioButton SMTRadioButton;
        private System.Windows.Forms.RadioButton THTRadioButton;
        private System.Windows.Forms.Panel ITHSPanel;
        private System.Windows.Forms.Panel MassPanel;
        #endregion
    }
}
