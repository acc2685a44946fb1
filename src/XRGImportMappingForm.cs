/*
 * Shows an always-on-top dialog that imports a mapping file into a native library or clears the
 * mapping it holds. LoadForm shows the dialog and sets the file picker's start folder to the
 * parent of the work area that XDConfig.dll reports. The import button passes the chosen path to
 * XRDB_UpdateMapping inside a fixed-size EXD_UnicodeString, and the clear button calls
 * XRDB_ClearMapping. The results go into two flags that the owner reads through MapWasRead and
 * MapWasCleared, and the owner's callback reports that the user has finished an action. A user
 * close hides the form instead of destroying it unless mExitRequestFromGui is set.
 */
namespace XRGUI
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public class XRGImportMappingForm : Form
    {
        private IContainer components = null;
        private Button ImportB;
        private Button CancelB;
        private OpenFileDialog openFileDialog1;
        private Label label2;
        private Button button1;
        private Label label3;
        /// <summary>
        /// Sets the capacity of EXD_UnicodeString.mData in characters. The same struct carries both
        /// the work-area path and the chosen mapping path.
        /// </summary>
        public const int XRDB_PathLen = 512;
        private XRGUIMain mFather;
        private XRG_Messages mMessage;
        /// <summary>
        /// Set through CallbackFunction and invoked without a null check. The owner must assign it
        /// before the user can cancel, close, import or clear.
        /// </summary>
        private CallbackFunc mCallback;
        /// <summary>
        /// While this is false, FormClosing cancels every close and only hides the form. The owner
        /// sets it to true when it really wants the form to close.
        /// </summary>
        public bool mExitRequestFromGui;
        public bool mMapWasRead;
        public bool mMapWasCleared;

        public delegate void CallbackFunc();

        [DllImport("XRobustAdapter.dll")]
        public static extern void XRDB_UpdateMapping(IntPtr MapFileName);
        [DllImport("XRobustAdapter.dll")]
        public static extern void XRDB_ClearMapping();
        [DllImport("XDConfig.dll")]
        private static extern void XRG_GetXRWorkArea(IntPtr aWorkArea);

        /// <summary>
        /// Reads the captions from the parent's message table and places the dialog over the
        /// parent. The parent's Location and Size must therefore already be meaningful.
        /// </summary>
        public XRGImportMappingForm(XRGUIMain aFather)
        {
            this.InitializeComponent();
            this.mMessage = aFather.GetMessage;
            this.mFather = aFather;
            this.ImportB.Text = this.mMessage.Forms_MessageName(XRG_Messages.EXRM_FormsMessages.EXRM_ImportMapping);
            this.CancelB.Text = this.mMessage.Forms_MessageName(XRG_Messages.EXRM_FormsMessages.EXRM_Cancel);
            this.label2.Text = this.mMessage.Forms_MessageName(XRG_Messages.EXRM_FormsMessages.EXRM_Read_Update);
            this.button1.Text = this.mMessage.Forms_MessageName(XRG_Messages.EXRM_FormsMessages.EXRM_ClearMapping);
            this.label3.Text = this.mMessage.Forms_MessageName(XRG_Messages.EXRM_FormsMessages.EXRM_CompletellyRemove);
            this.Text = this.mMessage.Forms_MessageName(XRG_Messages.EXRM_FormsMessages.EXRM_ImportMappingForm);
            this.mExitRequestFromGui = false;
            this.mMapWasRead = false;
            this.mMapWasCleared = false;
            this.TopMost = true;
            this.Change_location(0.35, 0.43);
        }

        /// <summary>
        /// The arguments x and y are fractions of the parent's width and height. For example, a
        /// parent at (100,50) sized 800x600 with (0.35,0.43) gives (100+280, 50+258), which is
        /// (380,308).
        /// </summary>
        private void Change_location(double x, double y)
        {
            Point mFatherP = this.mFather.Location;
            Size mFatherS = this.mFather.Size;
            Point SizeP = new Point(mFatherS.Width, mFatherS.Height);
            this.Location = new Point((int)(mFatherP.X + (SizeP.X * x)), (int)(mFatherP.Y + (SizeP.Y * y)));
        }

        /// <summary>
        /// Hides the form and hands control back. The flags keep the values set by LoadForm or by
        /// an earlier action.
        /// </summary>
        private void CancelB_Click(object sender, EventArgs e)
        {
            this.Hide();
            this.mCallback();
        }

        /// <summary>
        /// Shows the form, clears both result flags for this session and points the file picker at
        /// the work area's parent folder.
        /// </summary>
        public void LoadForm()
        {
            this.Show();
            this.mMapWasRead = false;
            this.mMapWasCleared = false;
            EXD_UnicodeString lWork = new EXD_UnicodeString();
            // Allocates an unmanaged block the size of the marshalled struct for the native call
            // to fill, then converts the block back into a managed struct.
            IntPtr PWork = Marshal.AllocHGlobal(Marshal.SizeOf(lWork));
            XRG_GetXRWorkArea(PWork);
            lWork = (EXD_UnicodeString) Marshal.PtrToStructure(PWork, typeof(EXD_UnicodeString));
            // Drops the last path component. For example, "C:\A\Work" becomes "C:\A". A path with
            // no backslash makes LastIndexOf return -1, and Substring then throws.
            lWork.mData = lWork.mData.Substring(0, lWork.mData.LastIndexOf('\\'));
            this.openFileDialog1.InitialDirectory = lWork.mData;
            Marshal.FreeHGlobal(PWork);
        }

        private bool Check_Password()
        {
            return true;
        }

        private void ImportB_Click(object sender, EventArgs e)
        {
            string lMessage;
            string lCaption;
            if (this.Check_Password())
            {
                // If the user cancels the file picker, the method returns without calling the
                // callback, and the form stays visible.
                if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    lMessage = "Importing Map file maybe time consuming. Do you want to continue?";
                    lCaption = "Warning";
                    if (MessageBox.Show(lMessage, lCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel)
                    {
                        // The user declined the warning. The owner is told, but the form is not
                        // hidden.
                        this.mCallback();
                    }
                    else
                    {
                        EXD_UnicodeString lNameString = new EXD_UnicodeString();
                        IntPtr PFile = Marshal.AllocHGlobal(Marshal.SizeOf(lNameString));
                        lNameString.mData = this.openFileDialog1.FileName;
                        // Copies the path into the inline UTF-16 buffer so the native call
                        // receives a pointer to a fixed-size block.
                        Marshal.StructureToPtr(lNameString, PFile, true);
                        XRDB_UpdateMapping(PFile);
                        lMessage = "Mapping file " + this.openFileDialog1.FileName + " has been imported";
                        lCaption = "Mapping read";
                        MessageBox.Show(lMessage, lCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        // The flags are set before the callback so the owner reads the new state
                        // when it is notified.
                        this.mMapWasRead = true;
                        this.mMapWasCleared = false;
                        this.Hide();
                        this.mCallback();
                        // The block is freed only after the native call has returned.
                        Marshal.FreeHGlobal(PFile);
                    }
                }
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (this.Check_Password())
            {
                string lMessage = "Are you sure you want to clear mapping ?";
                string lCaption = "Warning";
                if (MessageBox.Show(lMessage, lCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel)
                {
                    this.mCallback();
                }
                else
                {
                    // Unlike a successful import, a successful clear leaves the form visible when
                    // the callback runs.
                    XRDB_ClearMapping();
                    lMessage = "Mapping File was cleared";
                    lCaption = "Mapping cleared";
                    MessageBox.Show(lMessage, lCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.mMapWasCleared = true;
                    this.mMapWasRead = false;
                    this.mCallback();
                }
            }
        }

        /// <summary>
        /// The hidden form can be shown again later with LoadForm.
        /// </summary>
        private void XRGImportMappingForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!this.mExitRequestFromGui)
            {
                e.Cancel = true;
                this.Hide();
                this.mCallback();
            }
        }

        public bool MapWasRead
        {
            get
            {
                return this.mMapWasRead;
            }
        }

        public bool MapWasCleared
        {
            get
            {
                return this.mMapWasCleared;
            }
        }

        /// <summary>
        /// This property is write-only. The owner supplies the callback that every button and close
        /// path uses to report back.
        /// </summary>
        public CallbackFunc CallbackFunction
        {
            set
            {
                this.mCallback = value;
            }
        }

        private void XRGImportMappingForm_Load(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// StartPosition is Manual, so Windows Forms keeps the location that Change_location
        /// computes instead of repositioning the dialog.
        /// </summary>
        private void InitializeComponent()
        {
            this.ImportB = new Button();
            this.CancelB = new Button();
            this.openFileDialog1 = new OpenFileDialog();
            this.label2 = new Label();
            this.button1 = new Button();
            this.label3 = new Label();
            this.SuspendLayout();
            this.ImportB.Location = new Point(16, 121);
            this.ImportB.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ImportB.Name = "ImportB";
            this.ImportB.Size = new Size(147, 39);
            this.ImportB.TabIndex = 2;
            this.ImportB.UseVisualStyleBackColor = true;
            this.ImportB.Click += new EventHandler(this.ImportB_Click);
            this.CancelB.Location = new Point(395, 121);
            this.CancelB.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.CancelB.Name = "CancelB";
            this.CancelB.Size = new Size(147, 39);
            this.CancelB.TabIndex = 3;
            this.CancelB.UseVisualStyleBackColor = true;
            this.CancelB.Click += new EventHandler(this.CancelB_Click);
            this.openFileDialog1.DefaultExt = "xdm";
            this.openFileDialog1.Filter = "Mapping Files (*.xdm, *.edm)|*.xdm;*.edm";
            this.openFileDialog1.Title = "Choose Mapping File";
            this.label2.AutoSize = true;
            this.label2.Location = new Point(75, 23);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0, 17);
            this.label2.TabIndex = 4;
            this.button1.Location = new Point(209, 121);
            this.button1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.button1.Name = "button1";
            this.button1.Size = new Size(147, 39);
            this.button1.TabIndex = 5;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            this.label3.AutoSize = true;
            this.label3.Location = new Point(75, 53);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0, 17);
            this.label3.TabIndex = 6;
            this.AutoScaleDimensions = new SizeF(8f, 16f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(557, 175);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.CancelB);
            this.Controls.Add(this.ImportB);
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MaximizeBox = false;
            this.MaximumSize = new Size(576, 214);
            this.Name = "XRGImportMappingForm";
            this.StartPosition = FormStartPosition.Manual;
            this.TopMost = true;
            this.Load += new EventHandler(this.XRGImportMappingForm_Load);
            this.FormClosing += new FormClosingEventHandler(this.XRGImportMappingForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Fixed inline layout for passing a path to and from the native libraries. CharSet.Auto
        /// means UTF-16 on Windows NT, so the buffer is XRDB_PathLen (512) chars, which is 1024
        /// bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
        public struct EXD_UnicodeString
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=XRDB_PathLen)]
            public string mData;
        }
    }
}
