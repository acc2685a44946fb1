using System;
using System.Windows.Forms;

namespace XRGUI
{
    /// <summary>
    /// The start: XRGUI.exe [PE|EE|XRobust], PE when no edition is given.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] aArgs)
        {
            EXR_ApplicationFlow lAppType = EXR_ApplicationFlow.EXRG_PE;
            if (aArgs.Length > 0 && aArgs[0] == "EE")
                lAppType = EXR_ApplicationFlow.EXRG_EE;
            if (aArgs.Length > 0 && aArgs[0] == "XRobust")
                lAppType = EXR_ApplicationFlow.EXRG_XRobust;

            // The edition's licence is checked at the outset; nothing opens without it.
            bool lLicensed = (lAppType == EXR_ApplicationFlow.EXRG_XRobust) ?
                LicenseManager.CheckVirtualHalt() : LicenseManager.CheckLicense(new string[] { "m3dplugin" });
            if (!lLicensed)
                return;

            Application.Run(new XRGMainForm(lAppType));
        }
    }
}
