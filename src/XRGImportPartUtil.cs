using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.IO;
using XRGUI.XRGMaterial;

namespace XRGUI
{
    /// <summary>
    /// Imports a user component model through the adapter, then writes its package material. It
    /// cleans up the part's files when either stage fails.
    /// </summary>
    class XRGImportPartUtil
    {
        public const int XRDB_PathLen = 512;
        private const string REPORT_OK = "Import part finished successfully!";
        private const string REPORT_PART_EXIST = "This part already exist, Do you want to override it?";
        private const string REPORT_BAD_INPUT_PATH = "Bad path to input File";
        private const string REPORT_FAILED_CONVERT = "Import part failed to convert, check your input file!";
        private const string REPORT_FAIL_NTBR = "Import part finished successfully, but fail to create NTBR Part!";
        private const string REPORT_FAIL_WRITE_MAT = "Failed to write this package to Material.dat";
        private const string REPORT_FAIL = "Import part failed!";

        /// <summary>
        /// Read from the adapter once, in the constructor, and exposed through DefaultMass.
        /// </summary>
        private int mDefMass;
        // Create delegate function which will be called innerly update gui params.
        public delegate void XRDB_FillParameters(IntPtr param, int index);

        /// <summary>
        /// Maps each import result to the message shown to the user. It is filled once in the
        /// constructor.
        /// </summary>
        private Dictionary<EXRDB_Import_RetVal, string> reports;

        // When you use the Marshal class, you will encounter a problem with strings. 
        // Strings can be passed in two ways, packed or unpacked, depending on how you define 
        // the class that will define the struct. For unpacked strings, it is more laborious to use. 
        // For example, if the Struct contains a fixed-size character array, then you must declare the 
        // size of the array in the attribute (255). To make sure that only the required number of bytes is 
        // taken from memory, use the description of the fields by means of StructLayout(LayoutKind.Sequential, 
        // CharSet = CharSet.Unicode), i.e. by the sequence of fields without offsets.

        //EXRDB_Import_RetVal XRDB_ImportPart(EXD_ImportPartData* importDataStruct, bool overridePart);
        [DllImport("XRobustAdapter.dll")]
        static extern EXRDB_Import_RetVal XRDB_ImportPart(IntPtr importDataStruct, bool overridePart);

        /// <summary>
        /// Both arguments point to EXD_UnicodeString buffers: the full path and the file name of
        /// the simplified model.
        /// </summary>
        [DllImport("XRobustAdapter.dll")]
        static extern EXRDB_Import_RetVal XRDB_ImportNTBR(IntPtr Target, IntPtr NTBR_Name);

        //XRInt32 XRDBGetDefaultMass();
        [DllImport("XRobustAdapter.dll")]
        static extern Int32 XRDB_GetDefaultMass();

        /// <summary>
        /// Fields are laid out in declaration order with strings inline as 512 wide chars. Order
        /// and sizes must match the native definition, or the native side reads shifted data.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct TXRG_Param
        {
            public double Value;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = XRDB_PathLen)]
            public string Name;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = XRDB_PathLen)]
            public string Unit;
        }

        /// <summary>
        /// Layout handed to XRDB_ImportPart: a double mass followed by three inline 512-char
        /// strings. Reordering fields changes the offsets the native code reads.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct EXD_ImportPartData
        {
            public double mMass;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = XRDB_PathLen)]
            public string mModelName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = XRDB_PathLen)]
            public string mModelPath;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = XRDB_PathLen)]
            public string mSimplifyModelPath;
        }
        
        //bool XRM_WritePackageMaterial(const XRDB_Package_Material* material);
        [DllImport("XRobustAdapter.dll")]
        static extern bool XRM_WritePackageMaterial(IntPtr packageMaterial);

        /// <summary>
        /// Takes a pointer to an EXD_UnicodeString that holds the package name.
        /// </summary>
        [DllImport("XRobustAdapter.dll")]
        static extern void XRDB_CleanImportPartProc(IntPtr packageName);

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct EXD_UnicodeString
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = XRDB_PathLen)]
            public string mData;
        }
       
        /// <summary>
        /// Construction calls into XRobustAdapter.dll, so that library must load for this class to
        /// work. Dictionary.Add throws if a result code is added twice.
        /// </summary>
        public XRGImportPartUtil()
        {
            mDefMass = XRDB_GetDefaultMass();
            reports = new Dictionary<EXRDB_Import_RetVal, string>();
            reports.Add(EXRDB_Import_RetVal.EXRDBI_OK, REPORT_OK);
            reports.Add(EXRDB_Import_RetVal.EXRDBI_InputFileNotExist, REPORT_BAD_INPUT_PATH);
            reports.Add(EXRDB_Import_RetVal.EXRDBI_Part_Exist, REPORT_PART_EXIST);
            reports.Add(EXRDB_Import_RetVal.EXRDBI_Fail_Convert, REPORT_FAILED_CONVERT);
            reports.Add(EXRDB_Import_RetVal.EXRDBI_Fail_NTBR, REPORT_FAIL_NTBR);
            reports.Add(EXRDB_Import_RetVal.EXRDBI_Fail_Write_Material, REPORT_FAIL_WRITE_MAT);
            reports.Add(EXRDB_Import_RetVal.EXRDBI_Fail, REPORT_FAIL);
        }

        /// <summary>
        /// Runs in two stages: the native model import, then the package material write. aMassVal
        /// goes into the import data, while aDensity goes into the material record.
        /// </summary>
        public EXRDB_Import_RetVal ImportUserPart(string aImportFullPath,
                                                  string aImportNTBRFullPath,                                              
                                                  string aModelName,
                                                  double aDensity,
                                                  double aMassVal,
                                                  EXD_MaterialStruct aMaterial,
                                                  EXRDB_ITHS ITHS,
                                                  bool overridePart)
        {
            // first, call extern fuction for import part; 
            EXD_ImportPartData importData = new EXD_ImportPartData();
            // Create structure to transefer data among managed and unmanaged code.
            importData.mModelPath = aImportFullPath;
            importData.mModelName = aModelName;
            importData.mSimplifyModelPath = aImportNTBRFullPath;
            importData.mMass = aMassVal;
            IntPtr ptrImporData = Marshal.AllocHGlobal(Marshal.SizeOf(importData));
            Marshal.StructureToPtr(importData, ptrImporData, true);

            EXRDB_Import_RetVal retVal = XRDB_ImportPart(ptrImporData, overridePart);
            Marshal.FreeHGlobal(ptrImporData);
            // Any non-OK result, EXRDBI_Part_Exist included, removes the part's directories before
            // the code is returned.
            if (retVal != EXRDB_Import_RetVal.EXRDBI_OK)
            {
                CleanDirectories(aModelName);
                return retVal;
            }

            // next, call extern fuction for write import material; 
            XRGMaterial.EXD_PackageMaterial aPackMaterial = new XRGMaterial.EXD_PackageMaterial();
            // matID is always 1 here. matIndex carries the index of the chosen entry from the
            // material tables.
            aPackMaterial.matID = 1;
            aPackMaterial.matIndex = aMaterial.index;
            aPackMaterial.massDensity = aDensity;
            // The ITHS enum is passed as its underlying 32-bit value.
            aPackMaterial.ITHS = (Int32)ITHS;
            // The material entry is keyed by the same model name given to XRDB_ImportPart, which
            // ties it to the part just imported.
            aPackMaterial.packageName = aModelName;
            // allocate unmanaged memory for the C# structure, storing a pointer to it in ptrAttrib
            IntPtr ptrAttrib = Marshal.AllocHGlobal(Marshal.SizeOf(aPackMaterial));
            // copy the managed structure into the allocated unmanaged memory.
            Marshal.StructureToPtr(aPackMaterial, ptrAttrib, true);

            bool retResult = XRM_WritePackageMaterial(ptrAttrib);
            Marshal.FreeHGlobal(ptrAttrib);
            if (!retResult)
            {
                CleanDirectories(aModelName);
                // The adapter's false result is mapped to EXRDBI_Fail_Write_Material so callers
                // can find REPORT_FAIL_WRITE_MAT in Report.
                return EXRDB_Import_RetVal.EXRDBI_Fail_Write_Material;
            }

            return EXRDB_Import_RetVal.EXRDBI_OK;
        }

        /// <summary>
        /// Asks the adapter to remove whatever it created for the named part. The name is marshaled
        /// into a 512-char buffer.
        /// </summary>
        public void CleanDirectories(string aModelName)
        {
            EXD_UnicodeString modelName = new EXD_UnicodeString();
            modelName.mData = aModelName;
            IntPtr ptrModelName = Marshal.AllocHGlobal(Marshal.SizeOf(modelName));
            Marshal.StructureToPtr(modelName, ptrModelName, true);

            XRDB_CleanImportPartProc(ptrModelName);
            Marshal.FreeHGlobal(ptrModelName);
        }

        /// <summary>
        /// Imports the simplified model on its own. The adapter's result is returned unchanged.
        /// </summary>
        public EXRDB_Import_RetVal ImportUserNTBR(string aNTBR_FullPath, string aNTBR_FileName)
        {
            EXD_UnicodeString pModelFullPath = new EXD_UnicodeString();
            pModelFullPath.mData = aNTBR_FullPath;
            IntPtr ptrModelFullPath = Marshal.AllocHGlobal(Marshal.SizeOf(pModelFullPath));
            Marshal.StructureToPtr(pModelFullPath, ptrModelFullPath, true);

            EXD_UnicodeString pModelName = new EXD_UnicodeString();
            pModelName.mData = aNTBR_FileName;
            IntPtr ptrModelName = Marshal.AllocHGlobal(Marshal.SizeOf(pModelName));
            Marshal.StructureToPtr(pModelName, ptrModelName, true);

            EXRDB_Import_RetVal retVal = XRDB_ImportNTBR(ptrModelFullPath, ptrModelName);            
            Marshal.FreeHGlobal(ptrModelFullPath);
            Marshal.FreeHGlobal(ptrModelName);
            return retVal;
        }

        public int DefaultMass
        {
            get { return mDefMass; }
        }

        /// <summary>
        /// Returns the dictionary itself rather than a copy, so callers share it.
        /// </summary>
        public Dictionary<EXRDB_Import_RetVal, string> Report
        {
            get { return reports; }
        }
    }
}
