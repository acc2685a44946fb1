/*
 * Shows the program's title over an OK button in a fixed, topmost dialog centred on screen. The
 * constructor builds the controls, then fills the caption, the title and the button's text from
 * the message table, and the button only closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace XRGUI
{
    /// <summary>
    /// The About box: the program's title from the message table it is given, closed by its
    /// button. It is shown non-modal.
    /// </summary>
    public class XrgAboutForm : Form
    {
        private Label dTitleL;
        private Button dOkB;

        public XrgAboutForm(XRG_Messages aMessage, EXR_ApplicationFlow aAppType)
        {
            // Runs first, because it creates the label and the button that the next lines set.
            InitializeComponent();
            // The XRobust edition has its own About item; the others are 3D Library Tools.
            Text = aMessage.MenuIcon_NameGet(aAppType == EXR_ApplicationFlow.EXRG_XRobust ?
                XRG_Messages.ExrmMenuIcons.EXRM_MAboutXRobust : XRG_Messages.ExrmMenuIcons.EXRM_MAboutXDModel);
            dTitleL.Text = aMessage.GetTitle();
            dOkB.Text = aMessage.ACG_MessageGet(XRG_Messages.EXRM_ACG_Messages.EXRM_Ok);
        }

        private void dOkB_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.dTitleL = new System.Windows.Forms.Label();
            this.dOkB = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // dTitleL
            // 
            this.dTitleL.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.dTitleL.Location = new System.Drawing.Point(12, 20);
            this.dTitleL.Name = "dTitleL";
            this.dTitleL.Size = new System.Drawing.Size(336, 30);
            this.dTitleL.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // dOkB
            // 
            this.dOkB.Location = new System.Drawing.Point(139, 70);
            this.dOkB.Name = "dOkB";
            this.dOkB.Size = new System.Drawing.Size(81, 28);
            this.dOkB.TabIndex = 0;
            this.dOkB.UseVisualStyleBackColor = true;
            this.dOkB.Click += new System.EventHandler(this.dOkB_Click);
            // 
            // XrgAboutForm
            // 
            this.ClientSize = new System.Drawing.Size(360, 110);
            this.Controls.Add(this.dTitleL);
            this.Controls.Add(this.dOkB);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "XrgAboutForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
