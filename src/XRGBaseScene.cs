/*
 * Base user control for scenes that holds the tab a scene belongs to. It also exposes the
 * adapter's picture lookup. ShowScene does nothing here, so subclasses supply what showing means.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace XRGUI
{
    public class XRGBaseScene : UserControl
    {
        private System.ComponentModel.IContainer components;
        protected XRBaseTab mTab;

        /// <summary>
        /// Fills the buffer at aJpgPath with a picture path for item aID in the given tree view.
        /// The caller allocates that buffer and frees it.
        /// </summary>
        [DllImport("XRobustAdapter.dll")]
        public static extern void XRDB_GetJpg(EXRDB_TreeView aTree, int aID, System.IntPtr aJpgPath);

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        public XRGBaseScene()
        {
            InitializeComponent();
        }

        public virtual void ShowScene()
        {

        }
        public virtual XRBaseTab Tab
        {
            get
            {
                return mTab;
            }
            set
            {
                mTab = value;
            }
        }
    }
}
