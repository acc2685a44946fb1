using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace XRGUI.XRGForms
{
    internal class SaveAsUtil
    {
        /// <summary>
        /// This is the fixed character count of the inline buffer the native side reads and writes.
        /// Longer strings are cut to fit when marshaled.
        /// </summary>
        public const int XRDB_PathLen = 512; // 2 times windows 260 chars + extra

        /// <summary>
        /// struct defined to unmarshal with the native C++
        /// </summary>
        public struct EXD_UnicodeString
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = XRDB_PathLen)]
            public string mData;
        }

        #region PInvoke
        /// <summary>
        /// Invokes XRM_SaveAsProject in adapter
        /// </summary>
        [DllImport("XRobustAdapter.dll")]
        private static extern EXR_Retval XRM_SaveAsProject(IntPtr Path, IntPtr New_name, bool after_simulation);

        /// <summary>
        /// get the current state
        /// </summary>
        [DllImport("XRobustAdapter.dll")]
        private static extern EXRP_State XRM_GetState();

        /// <summary>
        /// get the current working area
        /// </summary>
        [DllImport("XDConfig.dll")]
        private static extern void XRG_GetXRWorkArea(IntPtr aWorkArea);
        #endregion

        /// <summary>
        /// returns the current working area
        /// </summary>
        public static string GetWorkArea()
        {
            EXD_UnicodeString data = new EXD_UnicodeString();
            // The buffer is sized from the struct, so the native side must not write more than
            // XRDB_PathLen characters.
            IntPtr outputPtr = Marshal.AllocHGlobal(Marshal.SizeOf(data));
            XRG_GetXRWorkArea(outputPtr);
            data = (EXD_UnicodeString)Marshal.PtrToStructure(outputPtr, typeof(EXD_UnicodeString));
            string s = data.mData;
            // The string is copied out by PtrToStructure above, so the buffer can be freed before
            // returning.
            Marshal.FreeHGlobal(outputPtr);
            return s;
        }

        /// <summary>
        /// Returns true only after the native call has succeeded. It returns false for invalid
        /// input, after showing the reason, when the confirmation is cancelled, or when the
        /// native call fails. withoutSim both drops FEA folders from the estimate and goes to the
        /// native call.
        /// </summary>
        public static bool SaveAs(string aPath, string aNewName, string aCurrProjPath, bool withoutSim)
        {
            // An empty string means every check passed.
            string s = CheckInput(aPath, aNewName);
            if (s.Length > 0)
            {
                // error occurred, display options
                MessageBox.Show(s, "Error", MessageBoxButtons.OK);
                return false;
            }

            DirectoryInfo d = new DirectoryInfo(aCurrProjPath);
            long size = DirSize(d, withoutSim);
            // The estimate is 400 seconds per GiB. 3 GiB gives 1200 s, which is 20 min. 2.9 min
            // truncates to 2, and 0.1 GiB (40 s) gives 0, which takes the branch below.
            double sizeG = size / (1024.0 * 1024 * 1024);
            double seconds = sizeG * 400; // 400 sec tat is about 7 min
            double minutes = seconds / 60;
            int roundMin = (int) minutes;

            string m = "approximatlly " + roundMin.ToString() + " minute/sOk to continue ?";
            
            if (roundMin < 1)
            {
                m = "less than a minute";
            }

            DialogResult resultMessageBox = System.Windows.Forms.MessageBox.Show("This operation will take " + m
                , "Save as verification", MessageBoxButtons.OKCancel);

            if (resultMessageBox == DialogResult.OK) // invoke save as operation
            {
                EXD_UnicodeString data = new EXD_UnicodeString();
                data.mData = aPath;
                IntPtr outputPtr = Marshal.AllocHGlobal(Marshal.SizeOf(data));
                Marshal.StructureToPtr(data, outputPtr, true);
                EXD_UnicodeString data1 = new EXD_UnicodeString();
                data1.mData = aNewName;
                IntPtr outputPtr1 = Marshal.AllocHGlobal(Marshal.SizeOf(data1));
                Marshal.StructureToPtr(data1, outputPtr1, true);

                // The call runs on the UI thread, so the dialog is unresponsive until it returns.
                // Both buffers must stay allocated until then.
                bool saved = XRM_SaveAsProject(outputPtr, outputPtr1, withoutSim) == EXR_Retval.EXR_Ok;
                MessageBox.Show(saved ? "Operation Completed!" : "Operation Failed!");
                Marshal.FreeHGlobal(outputPtr); // free memory
                Marshal.FreeHGlobal(outputPtr1);
                return saved; // true means no error occurred
            }
            return false;
        }

        /// <summary>
        /// simple input check on the given filename and path
        /// </summary>
        private static string CheckInput(string aPath, string aNewName)
        { 
            // check name
            if (aNewName.Length == 0)
                return "Please add a valid new name to project!";
           
            //check name 
            if (!VerifyName(aNewName))
                return "Please recheck the name";

            //check path 
            if (!Directory.Exists(aPath))
                return "Please verify location directory, path is not valid!";
           
            // The existence check covers both a folder and a file with the target name, so the
            // copy never lands on an existing entry.
            string fullPath = aPath;
            fullPath += "\\";
            fullPath += aNewName;
           
            if (Directory.Exists(fullPath) || File.Exists(fullPath))
                return "The given name already exists in the given location, please select a new one";

            return "";
        }

        /// <summary>
        /// project name should only consists from letters digits and "_"
        /// this is due some limitation in Catia parameter file
        /// </summary>
        private static bool VerifyName(string aName)
        {
            // char.IsLetter and char.IsDigit accept any Unicode letter or decimal digit, not only
            // ASCII. A failure shows this box, and CheckInput then shows a second one.
            bool Ok = true;
            char[] chars = aName.ToCharArray();
            foreach (char c in chars)
            {
                if (!char.IsDigit(c) && !char.IsLetter(c) && c != '_')
                {
                    Ok = false;
                    break;
                }
            }

            if (!Ok)
            {
                System.Windows.Forms.MessageBox.Show("Use only digits , letters and underscore in project name",
                                        "Wrong Name", System.Windows.Forms.MessageBoxButtons.OK,
                                        System.Windows.Forms.MessageBoxIcon.Hand);
                return Ok;
            }
            return Ok;
        }

        /// <summary>
        /// returns directory size with all the files
        /// </summary>
        private static long DirSize(DirectoryInfo d, bool skipFEA)
        {
            // The recursion skips subfolders named exactly "FEA", case-sensitive and at any depth.
            // An unreadable folder makes GetFiles or GetDirectories throw out of SaveAs.
            long size = 0;
            // Add file sizes.
            FileInfo[] fis = d.GetFiles();
            foreach (FileInfo fi in fis)
            {
                size += fi.Length;
            }
            // Add subdirectory sizes.
            DirectoryInfo[] dis = d.GetDirectories();
            foreach (DirectoryInfo di in dis)
            {
                // skip FEA folder, which is optional
                if (di.Name == "FEA" && skipFEA)
                    continue;

                size += DirSize(di, skipFEA);
            }
            return size;
        }
    }
}
