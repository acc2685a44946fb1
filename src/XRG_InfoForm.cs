/*
 * Shows a details window for one selected part: a description text, a 3D scene or a picture on the
 * left, and on the right either the description or a grid of dimension parameters. ShowText fills
 * the description, builds the caption from the classification code and switches to the scene view.
 * SetHsfAndJpg loads a model into an XRInfoScene panel and a picture into pictureBox1. The panel
 * is created on first load and falls back to a dummy model from the templates directory.
 * GetDimensionsDetails queries the native adapter in a fixed order (path, fill, count, then
 * repeated next-parameter calls) and fills the grid. The dimensions button swaps between the scene
 * with description and the picture with grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;

using XRHPanel;

namespace XRGUI
{
    public class XRG_InfoForm : Form
    {
        // libpart classification code constants
        public const int XRDB_CLS_LibLeaf = 203;
        /// <summary>
        /// Codes 1001 to 1003, together with 211, make ShowText use the factory-part caption and
        /// hide the dimensions button.
        /// </summary>
        public const int XRDB_CLS_FactoryNoMap = 1001;
        public const int XRDB_CLS_FactoryPartialMap = 1002;
        public const int XRDB_CLS_FactoryUnknownMap = 1003;
		public const int XRDB_CLS_MapFPart = 211;
        /// <summary>
        /// Codes 212 and 214 to 222 make ShowText use the library-part caption and show the
        /// dimensions button.
        /// </summary>
        public const int XRDB_CLS_MapLibPart = 212;
		public const int XRDB_CLS_MapSelectedLibPart = 214;
        public const int XRDB_CLS_MapMissingLibPart = 215;
        public const int XRDB_CLS_MapSelMissLibPart = 216;
		public const int XRDB_CLS_MapUserLibPart = 217;	
		public const int XRDB_CLS_MapSelUserLibPart = 218;	
        public const int XRDB_CLS_MapObsoliteLibPart = 219;	
		public const int XRDB_CLS_MapSelObsLibPart = 220; 
        public const int XRDB_CLS_MapUserObsLibPart = 221;	
		public const int XRDB_CLS_MapSelUserObsLibPart = 222;
                        
        /// <summary>
        /// Codes 230 to 234 make ShowText use the reference-designator caption and also show the
        /// dimensions button.
        /// </summary>
        public const int XRDB_CLS_FactoryRefDes = 230;

        public const int XRDB_CLS_Failed1RefDes = 231;
        public const int XRDB_CLS_Failed2RefDes = 232;
        public const int XRDB_CLS_Failed3RefDes = 233;
        public const int XRDB_CLS_Failed4RefDes = 234;

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton dimensionB;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.DataGridViewTextBoxColumn ParamListColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn UnitsColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ValueColumn;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton mConstRotate;
        private System.Windows.Forms.RichTextBox dTextBox1;
        private System.Windows.Forms.RichTextBox dTextBox;

        /// <summary>
        /// Used only in the constructor, to obtain the message source.
        /// </summary>
        private XRGUIMain mFather;
        /// <summary>
        /// Supplies the window title and every caption fragment used by ShowText.
        /// </summary>
        private XRG_Messages mMessage;

        // The geometry panel.
        XRInfoScene mInfoPanel;

        // This function fills in library part details for the given library part
        // of the given project document.
        [DllImport("XRobustAdapter.dll")]
        public static extern void XRDB_FillDetailsParameters(IntPtr aPTDPath,IntPtr aLibPartName);

        // This function returns the next library part detail parameter name and it's value.
        [DllImport("XRobustAdapter.dll")]
        public static extern void XRDB_GetNextParameter(IntPtr aParamName,IntPtr value);

        // This function returns the num of library part detail parameters.
        [DllImport("XRobustAdapter.dll")]
        public static extern int XRDB_GetNumOfParameters();

        // This function returns the current Active PTD path
        [DllImport("XRobustAdapter.dll")]
        public static extern void XRDB_GetPTDPath(IntPtr aPTDPath);

        // This function returns the XRobust templetes directory
        [DllImport("XDConfig.dll")]
        public static extern void XRG_GetXRTemplatesDir(IntPtr aTemplatesDir);

        /// <summary>
        /// Unchecks the rotation button, disposes the scene panel and hides the window. A later
        /// SetHsf rebuilds the panel through AddHoopsPanel, because the reference is left null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
			mConstRotate.Checked = false;
            RemoveHoopsPanel();
            this.Hide();
        }

        /// <summary>
        /// The left split panel holds the picture, and later the scene panel. The right panel holds
        /// the grid, the note box dTextBox1 and the description dTextBox. Which of these is seen is
        /// decided by BringToFront calls, not by visibility.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XRG_InfoForm));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.ParamListColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UnitsColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ValueColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dTextBox1 = new System.Windows.Forms.RichTextBox();
            this.dTextBox = new System.Windows.Forms.RichTextBox();
            this.mConstRotate = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.dimensionB = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitContainer1.Location = new System.Drawing.Point(0, 31);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.pictureBox1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.dataGridView1);
            this.splitContainer1.Panel2.Controls.Add(this.dTextBox1);
            this.splitContainer1.Panel2.Controls.Add(this.dTextBox);
            this.splitContainer1.Size = new System.Drawing.Size(1031, 464);
            this.splitContainer1.SplitterDistance = 506;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 2;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.BackgroundImage")));
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(506, 464);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeColumns = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridView1.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ParamListColumn,
            this.UnitsColumn,
            this.ValueColumn});
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.Margin = new System.Windows.Forms.Padding(4);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowTemplate.Height = 24;
            this.dataGridView1.Size = new System.Drawing.Size(523, 373);
            this.dataGridView1.TabIndex = 9;
            // 
            // ParamListColumn
            // 
            this.ParamListColumn.FillWeight = 119.97F;
            this.ParamListColumn.HeaderText = "Parameters List";
            this.ParamListColumn.Name = "ParamListColumn";
            this.ParamListColumn.ReadOnly = true;
            // 
            // UnitsColumn
            // 
            this.UnitsColumn.FillWeight = 19.90409F;
            this.UnitsColumn.HeaderText = "Units";
            this.UnitsColumn.Name = "UnitsColumn";
            this.UnitsColumn.ReadOnly = true;
            // 
            // ValueColumn
            // 
            this.ValueColumn.FillWeight = 30.12595F;
            this.ValueColumn.HeaderText = "Value";
            this.ValueColumn.Name = "ValueColumn";
            this.ValueColumn.ReadOnly = true;
            // 
            // dTextBox1
            // 
            this.dTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dTextBox1.Cursor = System.Windows.Forms.Cursors.No;
            this.dTextBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dTextBox1.Location = new System.Drawing.Point(4, 371);
            this.dTextBox1.Margin = new System.Windows.Forms.Padding(4);
            this.dTextBox1.Name = "dTextBox1";
            this.dTextBox1.ReadOnly = true;
            this.dTextBox1.Size = new System.Drawing.Size(521, 93);
            this.dTextBox1.TabIndex = 3;
            this.dTextBox1.Text = "\nNote: 3D model is indicative of the component geometry but may not reflect actua" +
    "l dimensions/parameters\n";
            // 
            // dTextBox
            // 
            this.dTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dTextBox.Cursor = System.Windows.Forms.Cursors.No;
            this.dTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dTextBox.Location = new System.Drawing.Point(0, 0);
            this.dTextBox.Margin = new System.Windows.Forms.Padding(4);
            this.dTextBox.Name = "dTextBox";
            this.dTextBox.ReadOnly = true;
            this.dTextBox.Size = new System.Drawing.Size(524, 464);
            this.dTextBox.TabIndex = 2;
            this.dTextBox.Text = "";
            this.dTextBox.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.dTextBox_LinkClicked);
            // 
            // mConstRotate
            // 
            this.mConstRotate.CheckOnClick = true;
            this.mConstRotate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mConstRotate.Image = ((System.Drawing.Image)(resources.GetObject("mConstRotate.Image")));
            this.mConstRotate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mConstRotate.Name = "mConstRotate";
            this.mConstRotate.Size = new System.Drawing.Size(23, 22);
            this.mConstRotate.Text = "ConstRotate";
            this.mConstRotate.ToolTipText = "Constant Rotation";
            this.mConstRotate.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dimensionB,
            this.toolStripSeparator1,
            this.mConstRotate});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(41, 25);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // dimensionB
            // 
            this.dimensionB.CheckOnClick = true;
            this.dimensionB.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.dimensionB.Image = ((System.Drawing.Image)(resources.GetObject("dimensionB.Image")));
            this.dimensionB.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.dimensionB.Name = "dimensionB";
            this.dimensionB.Size = new System.Drawing.Size(23, 22);
            this.dimensionB.Text = "Dimensions";
            this.dimensionB.Visible = false;
            this.dimensionB.Click += new System.EventHandler(this.dimensionB_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // XRG_InfoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(1031, 495);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.splitContainer1);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "XRG_InfoForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.XRG_InfoForm_FormClosing);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public XRG_InfoForm(XRGUIMain aFather): base()
        {
            // mInfoPanel stays null until the first SetHsf call creates the scene panel.
            InitializeComponent();
            mFather = aFather;
            mMessage = mFather.GetMessage;
            this.Text = mMessage.Forms_MessageName(XRG_Messages.EXRM_FormsMessages.EXRM_InfoForm);
            this.TopMost = true;
            mInfoPanel = null;
        }

        /// <summary>
        /// Builds the scene panel at most once, docked to fill Panel1. It hides the picture box so
        /// the scene is what shows by default.
        /// </summary>
        private void AddHoopsPanel()
        {
            // Create the panel for the hoops display
            if (null == mInfoPanel)
            {
                mInfoPanel = new XRInfoScene();

                mInfoPanel.Dock = System.Windows.Forms.DockStyle.Fill;
                mInfoPanel.Location = new System.Drawing.Point(0, 0);
                mInfoPanel.Name = "InfoPanel";
                mInfoPanel.Size = new System.Drawing.Size(354, 366);
                mInfoPanel.TabIndex = 3;

                mInfoPanel.ShowScene();
                mInfoPanel.BringToFront();
                pictureBox1.Visible = false;
                splitContainer1.Panel1.Controls.Add(mInfoPanel);
            }
        }

        /// <summary>
        /// Clears the reference even when no panel exists, so the next SetHsf always finds null and
        /// builds a fresh panel.
        /// </summary>
        private void RemoveHoopsPanel()
        {
            if (null != mInfoPanel)
                mInfoPanel.DisposeAll();
            mInfoPanel = null;
        }

        /// <summary>
        /// Dereferences mInfoPanel without a null check, so a panel must already exist from an
        /// earlier SetHsf. Rotation is disabled because a still picture is shown.
        /// </summary>
        public void ShowJpg()
        {
            mConstRotate.Enabled = false;
            mInfoPanel.Visible = false;
            pictureBox1.Visible = true;
            pictureBox1.BringToFront();
        }
        /// <summary>
        /// Unlike ShowJpg, this tolerates a missing panel. It then only hides the picture and
        /// enables rotation.
        /// </summary>
        public void ShowHSF()
        {
            pictureBox1.Visible = false;
			mConstRotate.Enabled = true;
            if (null != mInfoPanel)
            {
                mInfoPanel.Visible = true;
                mInfoPanel.BringToFront();
            }
        }
        public void ActivateInfoFormIcons(bool activate)
        {
			// Both toolbar buttons are enabled or disabled together.
			mConstRotate.Enabled = dimensionB.Enabled = activate;
        }

        public void GetDimensionsDetails(XRGTreeNode aNode)
        {
            // Reads the active PTD path from the adapter into an unmanaged buffer sized for one
            // EXD_UnicodeString.
            EXD_UnicodeString wStr = new EXD_UnicodeString();
            IntPtr ptrU = Marshal.AllocHGlobal(Marshal.SizeOf(wStr));
            XRDB_GetPTDPath(ptrU);
            wStr = (EXD_UnicodeString)Marshal.PtrToStructure(ptrU, typeof(EXD_UnicodeString));

            // The path and the node name are each copied into fresh unmanaged buffers, since the
            // native fill call takes pointers to structures.
            EXD_UnicodeString lPath = new EXD_UnicodeString();
            lPath.mData = wStr.mData;
            IntPtr lPathP = Marshal.AllocHGlobal(Marshal.SizeOf(lPath));
            Marshal.StructureToPtr(lPath, lPathP, true);

            EXD_UnicodeString lLibPartName = new EXD_UnicodeString();
            lLibPartName.mData = aNode.Name;
            IntPtr lNameP = Marshal.AllocHGlobal(Marshal.SizeOf(lLibPartName));
            Marshal.StructureToPtr(lLibPartName, lNameP, true);

            // Prepares the parameter set that the count call and the next-parameter calls below
            // then read, so it must come first.
            XRDB_FillDetailsParameters(lPathP, lNameP);

            int numOfParams = XRDB_GetNumOfParameters();
            int numOfRows = 0;
            EXD_UnicodeString wParam = new EXD_UnicodeString();
            // Sized to the reported count and indexed by loop position, so skipped MASS and NP
            // entries still occupy slots.
            TXRG_Param[] param = new TXRG_Param[numOfParams];
            IntPtr ptrParam = Marshal.AllocHGlobal(Marshal.SizeOf(wParam));
            EXD_UnicodeString wValue = new EXD_UnicodeString();
            IntPtr ptrValue = Marshal.AllocHGlobal(Marshal.SizeOf(wValue));
            dataGridView1.Rows.Clear();
            for (int i = 0; i < numOfParams; i++)
            {
                double value;
                XRDB_GetNextParameter(ptrParam, ptrValue);
                if ((ptrParam == System.IntPtr.Zero) || (ptrValue == System.IntPtr.Zero))
                    break;
                wParam = (EXD_UnicodeString)Marshal.PtrToStructure(ptrParam, typeof(EXD_UnicodeString));
                wValue = (EXD_UnicodeString)Marshal.PtrToStructure(ptrValue, typeof(EXD_UnicodeString));
                param[i].Name = wParam.mData;

                // A value that does not parse is stored as 9999.0 and still shown. For example,
                // "12.5" shows as 12.50, and a non-numeric text shows as 9999.00.
                if (double.TryParse(wValue.mData, out value))
                    param[i].Value = value;
                else
                    param[i].Value = 9999.0;

                // These rows are skipped after parsing and do not count toward numOfRows. A part
                // with only MASS and NP therefore gets no padding.
                if ((param[i].Name == "MASS") || (param[i].Name == "NP"))	// exclude these rows
                    continue;

                // Any name containing NUMBER counts as a quantity; everything else is taken as
                // millimetres.
                if (param[i].Name.Contains("NUMBER"))
                    param[i].Unit = "qty";
                else
                    param[i].Unit = "mm";

                FillData(wParam.mData, param[i].Unit, param[i].Value);
                numOfRows++;

            }

            // Gives the whole value column a highlight colour. The padding rows below reset it on
            // their own cells.
            dataGridView1.Columns[2].DefaultCellStyle.BackColor = System.Drawing.Color.YellowGreen;
            // Pads short tables with blank rows from index numOfRows through 9 inclusive. For
            // example, 3 real rows get 7 blanks, 10 rows in all. An empty table gets no padding.
            if (numOfRows < 9 && numOfRows>0)
            {
                for (int i = numOfRows; i <= 9; i++)
                {
                    string[] blankValues = { "", "", "" };
                    DataGridViewRow blankRow = new DataGridViewRow();
                    blankRow.SetValues(blankValues);
                    blankRow.ReadOnly = true;
                    dataGridView1.Rows.Add(blankRow);
                    dataGridView1["ValueColumn", i].Style.BackColor = System.Drawing.SystemColors.Window;
                }
            }

            dataGridView1.AllowUserToAddRows = false;
            // All five unmanaged buffers are released here. An exception from the native calls or
            // from parsing before this point would skip these frees.
            Marshal.FreeHGlobal(ptrU);
            Marshal.FreeHGlobal(lPathP);
            Marshal.FreeHGlobal(lNameP);
            Marshal.FreeHGlobal(ptrParam);
            Marshal.FreeHGlobal(ptrValue);
        }

        public void ClearDimensionsDetails()
        {
            dataGridView1.Rows.Clear();
        }

        /// <summary>
        /// Quantities use the default number format and all other units use two decimals. For
        /// example, 4 qty shows as "4" and 2.5 mm as "2.50". Both formats follow the current
        /// culture.
        /// </summary>
        private void FillData(string param, string units, double value)
        {
            string result= value.ToString();
            if(units!="qty")
            result = string.Format("{0:0.00}", value);  
            string[] columnValues = { param, units, result };
            dataGridView1.Rows.Add(columnValues);
        }

        /// <summary>
        /// Replaces the description, sets the caption to the details prefix, the class text and the
        /// name, then shows the form in scene view.
        /// </summary>
        public void ShowText(StringBuilder data, string name, int type)
        {
            dTextBox.Clear();
            dTextBox.AppendText(data.ToString());

            string compInfo = "";
            switch (type)
            {
                // Series leaves the dimensions button as it was. An unknown code falls to default,
                // with an empty class text and the button also unchanged.
                case XRDB_CLS_LibLeaf:
                    compInfo = mMessage.MsgGet(XRG_Messages.EXRM_Message.EXRM_Series);
                    break;
                case XRDB_CLS_MapFPart:
                case XRDB_CLS_FactoryNoMap:
                case XRDB_CLS_FactoryPartialMap:
                case XRDB_CLS_FactoryUnknownMap:
                    dimensionB.Visible = false;
                    compInfo = mMessage.MsgGet(XRG_Messages.EXRM_Message.EXRM_FactoryPart);
                    break;
                case XRDB_CLS_MapLibPart:
                case XRDB_CLS_MapSelectedLibPart:
                case XRDB_CLS_MapMissingLibPart:
                case XRDB_CLS_MapSelMissLibPart:
                case XRDB_CLS_MapUserLibPart:
                case XRDB_CLS_MapSelUserLibPart:
                case XRDB_CLS_MapObsoliteLibPart:
                case XRDB_CLS_MapSelObsLibPart:
                case XRDB_CLS_MapUserObsLibPart:
                case XRDB_CLS_MapSelUserObsLibPart:
                    dimensionB.Visible = true;
                    compInfo = mMessage.MsgGet(XRG_Messages.EXRM_Message.EXRM_LibPart);
                    break;
                case XRDB_CLS_FactoryRefDes:
                case XRDB_CLS_Failed1RefDes:
                case XRDB_CLS_Failed2RefDes:
                case XRDB_CLS_Failed3RefDes:
                case XRDB_CLS_Failed4RefDes:
                    dimensionB.Visible = true;
                    compInfo = mMessage.MsgGet(XRG_Messages.EXRM_Message.EXRM_RefDes);
                    break;
                default:
                    break;
            }

            this.Text = mMessage.MsgGet(XRG_Messages.EXRM_Message.EXRM_Detailsof) + compInfo + name;
            // Resetting the toggle keeps the button state in step with the scene view that ShowHSF
            // selects below.
            dimensionB.Checked = false;
            dTextBox.BringToFront();
            ShowHSF();
            base.Show();
            this.Refresh();
        }

        /// <summary>
        /// Replaces the left picture with either the file at aJpgPath or, for null, the built-in
        /// resource picture.
        /// </summary>
        private void SetBackgroundPicture(string aJpgPath)
        {
            System.Drawing.Image lwShown = pictureBox1.BackgroundImage;
            if (null == aJpgPath)
            {
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XRG_InfoForm));
                pictureBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.BackgroundImage")));
            }
            else
            {
                // Image.FromFile throws if the file cannot be read as an image. The only caller
                // checks that the file exists first.
                pictureBox1.BackgroundImage = System.Drawing.Image.FromFile(aJpgPath);
            }
            // The picture shown before is released once the new one is in place.
            if (null != lwShown)
                lwShown.Dispose();
            this.Refresh();
        }

        /// <summary>
        /// Both files are derived from one base path. For "abc", these are "abc.hsf" and
        /// "abc_D.jpg". A null or empty path falls back to the built-in picture and the dummy
        /// model, as a missing picture or model file does.
        /// </summary>
        public void SetHsfAndJpg(string aPath)
        {
            // Both files come from one base path. For "abc", these are "abc.hsf" and "abc_D.jpg".
            // A missing picture falls back to the built-in image.
            if (null == aPath || aPath.Length == 0)
            {
                SetHsf(null);
                SetBackgroundPicture(null);
            }
            else
            {
                SetHsf(aPath + ".hsf");
                SetBackgroundPicture(File.Exists(aPath + "_D.jpg") ? aPath + "_D.jpg" : null);
            }
        }
        public void DimmedDimensions(bool not_to_dimm)
        {
            // The separator follows the dimensions button, so the toolbar shows no stray divider
            // when the button is hidden.
            toolStripSeparator1.Visible = dimensionB.Visible = not_to_dimm;
        }
        public void SetModel1Used()
        {
            // A static call on XRInfoScene; no state of this form changes.
            XRInfoScene.SkipModel1();
        }
        /// <summary>
        /// Loads a model into the scene panel, creating the panel first if needed. A null path or a
        /// file that does not exist loads the dummy model "xd_dummy_prt.hsf" from the templates
        /// directory instead.
        /// </summary>
        private void SetHsf(string aHsfPath)
        {
            if (null == mInfoPanel)
            {
                AddHoopsPanel();
            }
            string lHsfFilePath;
            EXD_UnicodeString wStr = new EXD_UnicodeString();
            IntPtr ptrU = Marshal.AllocHGlobal(Marshal.SizeOf(wStr));

            XRG_GetXRTemplatesDir(ptrU);
            wStr = (EXD_UnicodeString)Marshal.PtrToStructure(ptrU, typeof(EXD_UnicodeString));
            if (null == aHsfPath)
            {
                lHsfFilePath = wStr.mData + "/xd_dummy_prt.hsf";
            }
            else
            {
                FileInfo lhsfFile = new FileInfo(aHsfPath);
                if (!lhsfFile.Exists)
                {
                    lHsfFilePath = wStr.mData + "/xd_dummy_prt.hsf";
                }
                else
                {
                    lHsfFilePath = lhsfFile.FullName;
                }
            }
            // The templates buffer is freed before loading, since the path string has already been
            // copied into managed memory.
            Marshal.FreeHGlobal(ptrU);
            mInfoPanel.ReadHSF(lHsfFilePath);
            // Set again after loading so the window stays above others once the scene has been
            // rebuilt.
            this.TopMost = true;
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            // Wired to the rotation button. It needs an existing scene panel, which ShowText and
            // SetHsf provide.
            mInfoPanel.SwitchViewMode();
        }

        /// <summary>
        /// Checked shows the picture with the grid and the note box in front. Unchecked returns to
        /// the scene with the description in front.
        /// </summary>
        private void dimensionB_Click(object sender, EventArgs e)
        {
            if (dimensionB.Checked)
            {
                ShowJpg();
                mConstRotate.Enabled = false;
                dataGridView1.BringToFront();
                dTextBox1.BringToFront();
            }
            else
            {
                ShowHSF();
                mConstRotate.Enabled = true;
                dTextBox.BringToFront();
            }
            this.Refresh();
        }

        private void XRG_InfoForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Both toggles are reset so the next ShowText starts from the plain scene view.
            dimensionB.Checked = false;
            mConstRotate.Checked = false;
            // The scene panel is gone once the window has been closed (see Dispose).
            if (null != mInfoPanel)
            {
                // isSpining is forced to true before switching, so the switch always starts from
                // the spinning state, whatever the button showed.
                mInfoPanel.isSpining = true;
                mInfoPanel.SwitchViewMode();
            }
        }

        private void dTextBox_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            // Hands the clicked link text to the operating system shell, which opens it with its
            // default handler.
            Process.Start(e.LinkText);
        }
      }
}
