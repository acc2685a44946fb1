/*
 * Asks the native adapter for the state of named licenses and turns each answer into message boxes
 * and a true/false result. Each check packs the license name into a fixed 512-character Unicode
 * buffer in unmanaged memory and passes its pointer to XRM_GetLicenseStatus, which writes back an
 * id, a status code and the days to expiry. CheckVirtualHalt and CheckLicense can close the
 * application through Application.Exit when a required license is bad or invalid.
 * checkLicenseState only copies the answer into an EXD_LicenseStruct, which checkValidACGLicense
 * then judges.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace XRGUI
{
    public class LicenseManager
    {
        /// <summary>
        /// Managed holder for one native answer; it has no layout attribute and is filled field by
        /// field in checkLicenseState rather than marshalled as a whole.
        /// </summary>
        public struct EXD_LicenseStruct
        {
            public int id;
            public int status;
            public int expdays;
            public string AtomiName;
        }

        /// <summary>
        /// Marshals as one inline buffer of XRDB_PathLen UTF-16 characters, so a name longer than
        /// the buffer is cut to fit.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct EXD_UnicodeString
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = XRDB_PathLen)]
            public string mData;
        }
        /// <summary>
        /// Codes returned through the status parameter; any other value, Valid included, shows no
        /// message and leaves the result unchanged in the two check methods.
        /// </summary>
        public enum EXR_LicebseStatus
        {
            EXR_Invalid = -1,
            EXR_Bad = 0,
            EXR_Valid = 1,
            EXR_Soon2bExpired = 2
        }
        public const int XRDB_PathLen = 512;
        
        /// <summary>
        /// Reads the name from the buffer behind the pointer and writes id, status and days left
        /// into the three ref integers.
        /// </summary>
        [DllImport("XRobustAdapter.dll")]
        static extern void XRM_GetLicenseStatus(IntPtr name, ref int id, ref int status, ref int expdays);
        
        // check XRobust status, at the outset of 
        public static bool CheckVirtualHalt()
        {
            // at first, we should set this param as true. 
            bool retVal = true;

            // recieved params from native C++ code
            int id = 0;
            int status = 0;
            int expDays = 0;
            EXD_UnicodeString xrVirtualHalt = new EXD_UnicodeString();
            xrVirtualHalt.mData = "xrvirtualhalt";
            IntPtr ptrName = Marshal.AllocHGlobal(Marshal.SizeOf(xrVirtualHalt));
            Marshal.StructureToPtr(xrVirtualHalt, ptrName, true);
            XRM_GetLicenseStatus(ptrName, ref id, ref status, ref expDays);

            // Soon-to-expire only warns; e.g. expDays 12 gives "Expiration date of the license
            // xrvirtualhalt will be in 12 days".
            if (status == (int)EXR_LicebseStatus.EXR_Soon2bExpired)
            {
                StringBuilder message = new StringBuilder("Expiration date of the license %s will be in %d days");
                message = message.Replace("%s", xrVirtualHalt.mData);
                message = message.Replace("%d", expDays.ToString());
                MessageBox.Show(message.ToString(), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // License may be expired soon, but XRobust is still available to open.
                retVal = true;
            }

            // Bad (0) and Invalid (-1) both count as missing; the name compared below is the one
            // set above, so this branch exits the application and returns false.
            if (status == (int)EXR_LicebseStatus.EXR_Bad || status == (int)EXR_LicebseStatus.EXR_Invalid)
            {
                string message = string.Format("Application License {0} is Missing", xrVirtualHalt.mData);
                MessageBox.Show(message, "Fatal Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                if (xrVirtualHalt.mData == "xrvirtualhalt")
                {
                    Application.Exit();
                    retVal = false;
                }                
            }

            return retVal;
        }

        // check m3d license status, at the outset of 
        public static bool CheckLicense(string[] atomicsArgs)
        {
            // at first, we should set this param as true. 
            bool retVal = true;

            // recieved params from native C++ code
            int id = 0;
            int status = 0;
            int expDays = 0;            

            // check each of the given licenses
            for (int i = 0; i < atomicsArgs.Length; i++)
            {
                // Each name gets its own buffer, while the three result integers are shared across
                // passes and overwritten by each native call.
                EXD_UnicodeString atomiName = new EXD_UnicodeString();
                atomiName.mData = atomicsArgs[i];
                IntPtr ptrName = Marshal.AllocHGlobal(Marshal.SizeOf(atomiName));
                Marshal.StructureToPtr(atomiName, ptrName, true);
                XRM_GetLicenseStatus(ptrName, ref id, ref status, ref expDays);

                if (status == (int)EXR_LicebseStatus.EXR_Soon2bExpired)
                {
                    StringBuilder message = new StringBuilder("Expiration date of the license %s will be in %d days");
                    message = message.Replace("%s", atomiName.mData);
                    message = message.Replace("%d", expDays.ToString());
                    retVal = true;
                    MessageBox.Show(message.ToString(), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                if (status == (int)EXR_LicebseStatus.EXR_Bad || status == (int)EXR_LicebseStatus.EXR_Invalid)
                {
                    string message = string.Format("Application License {0} is Missing", atomiName.mData);
                    MessageBox.Show(message, "Fatal Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                    // A missing license only shows the error box, except "m3dplugin", whose
                    // failure exits the application and makes the result false; an empty array
                    // skips the loop and returns true.
                    if (atomiName.mData == "m3dplugin")
                    {
                        Application.Exit();
                        retVal = false;
                    }
                }                
            }
            return retVal;
        }        

        public static bool checkValidSimLicense()
        {
            return true;
        }

        public static bool checkValidACGLicense()
        {
            EXD_LicenseStruct Licstatus = new EXD_LicenseStruct();
            checkLicenseState("m3dmodelgen", ref Licstatus);
            // Fails only when status or expdays is below zero: status 1 with 30 days passes,
            // status -1 fails, and so does any status with expdays -1.
            if ((Licstatus.status < 0 || Licstatus.expdays < 0))
            {
                return false;
            }
            return true;
        }

        public static void checkLicenseState(string Atomic, ref EXD_LicenseStruct LicStatus)
        {
            // Results start at -1, which equals EXR_Invalid for the status, before the native call
            // writes them.
            int Id = -1;
            int status = -1;
            int expdays = -1;
            EXD_UnicodeString atomiName = new EXD_UnicodeString();
            atomiName.mData = Atomic;
            IntPtr ptrName = Marshal.AllocHGlobal(Marshal.SizeOf(atomiName));
            Marshal.StructureToPtr(atomiName, ptrName, true);
            XRM_GetLicenseStatus(ptrName, ref Id, ref status, ref expdays);
            
            // The caller's struct is filled through ref, and AtomiName is the name as given.
            LicStatus.id = Id;
            LicStatus.status = status;
            LicStatus.expdays = expdays;
            LicStatus.AtomiName = atomiName.mData;
        }
    }
}
