using System;
using System.Linq;
using System.Windows.Forms;
using XRGUI.XRGForms;

namespace XRGUI
{
    /// <summary>
    /// form to save the current project under a new name and location
    /// </summary>
    public partial class SaveVirtualPrototypeForm : Form
    {
        /// <summary>
        /// current opened project path
        /// </summary>
        private string mCurrProjPath;

        /// <summary>
        /// current opened project name
        /// </summary>
        private string mCurrProjName;

        /// <summary>
        /// callback function to unblock the main GUI after the save as is done
        /// </summary>
        private CallBackDelegate callbackfunction;

        public delegate void CallBackDelegate();

        /// <summary>
        /// str is the folder of the open project. callback must be non-null, because it is invoked
        /// unconditionally when the form closes.
        /// </summary>
        public SaveVirtualPrototypeForm(string str, CallBackDelegate callback)
        {
            InitializeComponent();

            //Startup path in the project browse option
            mPath.Text = SaveAsUtil.GetWorkArea();

            mCurrProjPath = str;
            callbackfunction = callback;
            // str must contain a backslash, since LastIndexOf returns -1 otherwise and
            // Substring(-1) throws. The result keeps the separator: "C:\Work\Proj" gives "\Proj".
            mCurrProjName = mCurrProjPath.Substring(mCurrProjPath.LastIndexOf("\\"));

            //make sure to bring it to front, since the focus from main GUI to this form is blocked
            //a bug in the behavisoral code cause that the main GUI lost the focus
            this.BringToFront();
        }

        /// <summary>
        /// browse for the new location folder
        /// </summary>
        private void mBrowse_Click(object sender, EventArgs e)
        {
            if (mFolderBrowser.ShowDialog() == DialogResult.OK)
            {
                mPath.Text = mFolderBrowser.SelectedPath;
            }
        }

        /// <summary>
        /// launch save as function from the adapter by passing all the input info
        /// </summary>
        private void mSave_Click(object sender, EventArgs e)
        {
            // SaveAs returns false both for rejected input and for Cancel at the confirmation box,
            // so the form stays open and the fields can be edited.
            bool b = SaveAsUtil.SaveAs(mPath.Text, mNewName.Text, mCurrProjPath, true); // true means no simulation files
            if (!b)
            {
                // means error occurred
                return;
            }
            this.Close();
        }

        /// <summary>
        /// cancel and close the form
        /// </summary>
        private void mCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// on closuing the form callback function based on the user callback is executed
        /// </summary>
        private void SaveAsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // FormClosing fires for Save, Cancel and the title-bar close alike, so the main GUI is
            // released on every exit path.
            callbackfunction.Invoke();
        }

        /// <summary>
        /// disable the save button if there is any field not filled
        /// </summary>
        private void FieldTextChanged(object sender, EventArgs e)
        {
            // Only emptiness is checked here, so spaces count as filled. The designer starts mSave
            // disabled, so this handler is the only place it gets enabled.
            if (mPath.Text.Length > 0 && mNewName.Text.Length > 0)
            {
                mSave.Enabled = true;
            }
            else
            {
                mSave.Enabled = false;
            }
        }
    }
}
