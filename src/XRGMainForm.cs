using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace XRGUI
{
    /// <summary>
    /// The main window: hosts XRGUIMain and sends it the first trigger, which depends on whether a
    /// customer mapping exists.
    /// </summary>
    public class XRGMainForm : Form
    {
        [DllImport("XRobustAdapter.dll")]
        private static extern int XRM_IsMappingExist();

        public XRGMainForm(EXR_ApplicationFlow aAppType)
        {
            GUI = new XRGUIMain(aAppType);
            GUI.Dock = DockStyle.Fill;
            GUI.Father = this;
            ClientSize = GUI.Size;
            Controls.Add(GUI);
            Text = GUI.AppTitle;
            // XRSM_Main.f1Exit ends with Application.Exit, which closes this window once more; that
            // close belongs to the exit already under way (Mono does not ignore it as Windows does).
            FormClosing += delegate(object aSender, FormClosingEventArgs e)
            {
                if (e.CloseReason != CloseReason.ApplicationExitCall)
                    GUI.CloseGUI(aSender, e);
            };
            // The trees are built once the window has its handles.
            Load += delegate
            {
                GUI.DoTransition((XRM_IsMappingExist() == 1) ? EXRG_Trigger.EXRG_t1MappingExists : EXRG_Trigger.EXRG_t1MappingEmpty);
            };
        }

        public XRGUIMain GUI { get; private set; }
    }
}
