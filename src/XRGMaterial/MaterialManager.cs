/*
 * Builds, on first use, one shared set of material tables for packages, conductive layers and
 * dielectrics, and hands them to the native adapter. The first read of Instance runs the
 * constructor, which asks the native side to prepare its material files, gets the material
 * directory from XDConfig.dll, and parses PCBMaterial.dat there into three arrays of
 * EXD_MaterialStruct plus matching name arrays. If the file is absent, or anything in that chain
 * throws, a built-in set of defaults is created instead. Both the file path and the defaults end
 * by passing the three arrays and their lengths to XRM_SetMaterialArr, and the getters expose the
 * same arrays to the GUI.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.IO;
using System.Windows.Forms;

namespace XRGUI.XRGMaterial
{
    public class MaterialManager
    {
        /// <summary>
        /// No CharSet is given, so the buffer marshals as XR_PathLen ANSI characters;
        /// setMaterialFilePath lets the native side write into it and reads it back.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct EXD_UnicodeString
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = XR_PathLen)]
            public string mData;
        }
        // Some Constants
        public const int XR_NameLen = 100;
        public const int XR_PathLen = 512;
        /// <summary>
        /// Appended directly to the directory text from the native side, with no separator added.
        /// </summary>
        public const string XD_PCBMaterialFile = "PCBMaterial.dat";
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = XR_PathLen)]
        public string mMaterialDir;
        public string PCBMaterialFileName;
        
        /// <summary>
        /// Section headers in the file, matched after all tabs are removed from the line; END
        /// closes a section.
        /// </summary>
        public const string PACKAGE_TAG = "Package";
        public const string CONDUCTIVE_TAG = "Conductive";
        public const string DIELECTRIC_TAG = "Dielectric";
        public const string END = "end";
        /// <summary>
        /// Each material line must split on tabs into exactly this many fields: name, index,
        /// density, Young's modulus and yield, in that order.
        /// </summary>
        public const int NUM_OF_ARGS = 5;
        public const int ARR_INT_SIZE = 11;
        public const double MASS_COEFFIENT = 0.0000001;
        public const double MASS_DENS_COEFFIENT = 0.000000000102;
        /// <summary>
        /// Set once by the Instance getter and kept for the life of the process.
        /// </summary>
        private static MaterialManager instance;
        
        // Fields
        private EXD_MaterialStruct[] conductiveMatArr;
        /// <summary>
        /// Each names array holds, at position i, the materialName from the same position in its
        /// struct array, so the two stay the same length.
        /// </summary>
        private EXD_MaterialStruct[] dielectricMatArr;
        private EXD_MaterialStruct[] packageMatArr;
        private string[] conductiveMatNames;
        private string[] dielectricMatNames;
        private string[] packageMatNames;

        /// <summary>
        /// Writes the material directory into the caller's buffer.
        /// </summary>
        [DllImport("XDConfig.dll")]
        static extern void XRG_GetXRMaterialDB(IntPtr aMatDB);

        /// <summary>
        /// Takes the three arrays with their counts in the same order; both callers pass each
        /// array's Length.
        /// </summary>
        [DllImport("XRobustAdapter.dll")]
        public static extern void XRM_SetMaterialArr([In, MarshalAs(UnmanagedType.LPArray)] EXD_MaterialStruct[] conductiveMatArr,
            [In, MarshalAs(UnmanagedType.LPArray)] EXD_MaterialStruct[] dielectricMatArr,
            [In, MarshalAs(UnmanagedType.LPArray)] EXD_MaterialStruct[] packageMatArr,
            Int32 cond_len, Int32 dielec_len, Int32 package_len);

        [DllImport("XRobustAdapter.dll")]
        public static extern void XRM_InitMaterialFiles();
        
        //////// C Tor ////////        
        private MaterialManager()
        {
            // A throw from the native calls or from parsing, including a missing DLL or a
            // malformed line, lands in the catch, which shows a warning and builds the defaults;
            // the button pressed is not read.
            try
            {                
                XRM_InitMaterialFiles();
                readMaterialAttributes();
            }
            catch
            {
                string info = "Failed to read PCBMaterial.dat, create default Materials properties";
                MessageBox.Show(info, "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                this.CreateDefaultMaterialStructs();
            }
        }

        public static MaterialManager Instance
        {
            get
            {
                // The first read pays for the native calls and file parsing; later reads return
                // the same object.
                if (instance == null)
                {
                    instance = new MaterialManager();
                }
                return instance;
            }
        }

        private void readMaterialAttributes()
        {
            // Order matters: the file name is only known after setMaterialFilePath has run.
            setMaterialFilePath();
            readMaterialFile(PCBMaterialFileName);           
        }

        private void setMaterialFilePath()
        {
            EXD_UnicodeString matDir = new EXD_UnicodeString();
            // The buffer is sized from the struct and filled by the native side before
            // PtrToStructure copies the text out; it is freed once mMaterialDir holds the string.
            IntPtr ptrMatDir = Marshal.AllocHGlobal(Marshal.SizeOf(matDir));
            XRG_GetXRMaterialDB(ptrMatDir);
            matDir = (EXD_UnicodeString)Marshal.PtrToStructure(ptrMatDir, typeof(EXD_UnicodeString));
            mMaterialDir = matDir.mData;
            // With a directory text of "dir\" this gives "dir\PCBMaterial.dat".
            PCBMaterialFileName = mMaterialDir + XD_PCBMaterialFile;
            Marshal.FreeHGlobal(ptrMatDir);
        }

        private EXD_MaterialStruct[] readMaterialStructList(StreamReader s)
        {
            List<EXD_MaterialStruct> materialList = new List<EXD_MaterialStruct>();            
            string inputLine = null;
            // Reads from the stream's current position, right after the section header, up to a
            // line that is END once tabs and spaces are trimmed, or to end of file; the END line
            // is consumed and not returned.
            while ((inputLine = s.ReadLine()) != null && inputLine.Trim(new char[] { '\t', ' ' }) != END) //not end of list
            {
                // Only fully empty lines are skipped; a line of only tabs splits into more than
                // one field and throws.
                if (!inputLine.Equals(""))
                {
                    // For example "Name\t4\t1.85E-10\t2000\t14" gives index 4, density 1.85E-10,
                    // youngs 2000 and yield 14, so the fourth field is Young's modulus and the
                    // fifth the yield.
                    string[] proparr = inputLine.Split('\t');
                    if (proparr.Length != NUM_OF_ARGS)
                    {
                        throw new Exception("The PCBMaterial.dat has invalid content");
                    }
                    string name = proparr[0];
                    // Numbers are read with the invariant culture, as the file writes them, and
                    // malformed text throws, which the constructor catches.
                    int index = Int32.Parse(proparr[1]);
                    double density = Double.Parse(proparr[2], CultureInfo.InvariantCulture);
                    double youngs = Double.Parse(proparr[3], CultureInfo.InvariantCulture);
                    double yield = Double.Parse(proparr[4], CultureInfo.InvariantCulture);

                    EXD_MaterialStruct matObj = new EXD_MaterialStruct();
                    matObj.index = index;
                    matObj.massDensity = density;
                    matObj.yieldFactor = yield;
                    matObj.youngs = youngs;
                    matObj.materialName = name;

                    materialList.Add(matObj);
                }
            }
            // A section with no material lines gives an empty array, not null.
            return materialList.ToArray();
        }

        private string[] readMaterialNames(EXD_MaterialStruct[] materialStructList)
        {
            // Copies names in order; a null array throws here.
            string[] matNameArr = new string[materialStructList.Length];
            for (int i = 0; i < matNameArr.Length; i++)
            {
                matNameArr[i] = materialStructList[i].materialName;
            }
            return matNameArr;
        }

        private void readMaterialFile(string fileName)
        {
            if (File.Exists(fileName))
            {
                string matStr = null;
                // One reader is shared with readMaterialStructList, which moves it past each
                // section's END line before this loop resumes.
                StreamReader s = File.OpenText(fileName);
                while ((matStr = s.ReadLine()) != null)
                {
                    // Tabs are removed anywhere in the line, so an indented header still matches;
                    // spaces are not removed, and lines that match no tag are ignored.
                    matStr = matStr.Replace("\t", "");
                    switch (matStr)
                    {
                        // A repeated tag replaces the arrays read for the earlier section.
                        case PACKAGE_TAG:
                            packageMatArr = readMaterialStructList(s);
                            packageMatNames = readMaterialNames(packageMatArr);
                            break;
                        case CONDUCTIVE_TAG:
                            conductiveMatArr = readMaterialStructList(s);
                            conductiveMatNames = readMaterialNames(conductiveMatArr);
                            break;
                        case DIELECTRIC_TAG:
                            dielectricMatArr = readMaterialStructList(s);
                            dielectricMatNames = readMaterialNames(dielectricMatArr);
                            break;
                    }
                }                
                s.Close();
                // All three sections must be in the file: a missing one leaves its array null,
                // reading its Length throws, and the constructor falls back to the defaults.
                XRM_SetMaterialArr(conductiveMatArr, dielectricMatArr, packageMatArr, conductiveMatArr.Length, dielectricMatArr.Length, packageMatArr.Length);
            }            
            else
            {
                // A missing file goes straight to the defaults without the warning box the
                // constructor shows.
                this.CreateDefaultMaterialStructs();                
            }

            
        }

        private void CreateDefaultMaterialStructs()
        {
            // Array elements start zeroed and each field is then set by hand; the index values run
            // 0 to 14 across the three tables without repeats.
            packageMatArr = new EXD_MaterialStruct[3];
            packageMatArr[0].index = 0;
            // Densities are parsed from text with the invariant culture, so the decimal point
            // reads the same on any system locale.
            packageMatArr[0].massDensity = Double.Parse("1.85E-10", CultureInfo.InvariantCulture);
            packageMatArr[0].youngs = 2000;
            packageMatArr[0].yieldFactor = 14;
            packageMatArr[0].materialName = "Plastic";
            packageMatArr[1].index = 1;
            packageMatArr[1].massDensity = Double.Parse("8.92E-10", CultureInfo.InvariantCulture);
            packageMatArr[1].yieldFactor = 7;
            packageMatArr[1].youngs = 12000;
            packageMatArr[1].materialName = "Metal";
            packageMatArr[2].index = 2;
            packageMatArr[2].massDensity = Double.Parse("8.92E-10", CultureInfo.InvariantCulture);
            packageMatArr[2].yieldFactor = 7;
            packageMatArr[2].youngs = 12000;
            packageMatArr[2].materialName = "Ceramic";

            conductiveMatArr = new EXD_MaterialStruct[1];
            conductiveMatArr[0].index = 3;
            conductiveMatArr[0].massDensity = Double.Parse("8.92E-10", CultureInfo.InvariantCulture);
            conductiveMatArr[0].yieldFactor = 7;
            conductiveMatArr[0].youngs = 12000;
            conductiveMatArr[0].materialName = "Copper";

            // Sized by ARR_INT_SIZE (11), one slot for each default dielectric, 0 to 10.
            dielectricMatArr = new EXD_MaterialStruct[ARR_INT_SIZE];
            dielectricMatArr[0].index = 4;
            dielectricMatArr[0].massDensity = Double.Parse("1.85E-10", CultureInfo.InvariantCulture);
            dielectricMatArr[0].yieldFactor = 14;
            dielectricMatArr[0].youngs = 2000;
            dielectricMatArr[0].materialName = "FR-4";
            dielectricMatArr[1].index = 5;
            dielectricMatArr[1].massDensity = Double.Parse("1.39E-10", CultureInfo.InvariantCulture);
            dielectricMatArr[1].yieldFactor = 11;
            dielectricMatArr[1].youngs = 3675;
            dielectricMatArr[1].materialName = "FR-4(25% fiber)";
            dielectricMatArr[2].index = 6;
            dielectricMatArr[2].massDensity = Double.Parse("1.40E-10", CultureInfo.InvariantCulture);
            dielectricMatArr[2].yieldFactor = 12;
            dielectricMatArr[2].youngs = 320;
            dielectricMatArr[2].materialName = "Polyimide";
            dielectricMatArr[3].index = 7;
            dielectricMatArr[3].massDensity = Double.Parse("1.90E-10", CultureInfo.InvariantCulture);
            dielectricMatArr[3].yieldFactor = 10;
            dielectricMatArr[3].youngs = 1549;
            dielectricMatArr[3].materialName = "RO4350B";
            dielectricMatArr[4].index = 8;
            dielectricMatArr[4].massDensity = Double.Parse("1.83E-10", CultureInfo.InvariantCulture);
            dielectricMatArr[4].yieldFactor = 10;
            dielectricMatArr[4].youngs = 1993;
            dielectricMatArr[4].materialName = "RO4003C";
            dielectricMatArr[5].index = 9;
            dielectricMatArr[5].massDensity = Double.Parse("2.14E-10", CultureInfo.InvariantCulture);
            dielectricMatArr[5].yieldFactor = 10;
            dielectricMatArr[5].youngs = 85;
            dielectricMatArr[5].materialName = "RT6002";
            dielectricMatArr[6].index = 10;
            dielectricMatArr[6].massDensity = Double.Parse("2.14E-10", CultureInfo.InvariantCulture);
            dielectricMatArr[6].yieldFactor = 10;
            dielectricMatArr[6].youngs = 91;
            dielectricMatArr[6].materialName = "RO3003";
            dielectricMatArr[7].index = 11;
            dielectricMatArr[7].massDensity = Double.Parse("2.60E-10", CultureInfo.InvariantCulture);
            dielectricMatArr[7].yieldFactor = 10;
            dielectricMatArr[7].youngs = 210;
            dielectricMatArr[7].materialName = "RO3006";
            dielectricMatArr[8].index = 12;
            dielectricMatArr[8].massDensity = Double.Parse("2.80E-10", CultureInfo.InvariantCulture);
            dielectricMatArr[8].yieldFactor = 10;
            dielectricMatArr[8].youngs = 153;
            dielectricMatArr[8].materialName = "RO3010";
            dielectricMatArr[9].index = 13;
            dielectricMatArr[9].massDensity = Double.Parse("2.00E-10", CultureInfo.InvariantCulture);
            dielectricMatArr[9].yieldFactor = 10;
            dielectricMatArr[9].youngs = 170;
            dielectricMatArr[9].materialName = "CLTE-XT";
            dielectricMatArr[10].index = 14;
            dielectricMatArr[10].massDensity = Double.Parse("1.73E-10", CultureInfo.InvariantCulture);
            dielectricMatArr[10].yieldFactor = 10;
            dielectricMatArr[10].youngs = 306;
            dielectricMatArr[10].materialName = "MULTICLAD_HF";

            // Names are rebuilt from the new arrays so they match them position by position.
            packageMatNames = this.readMaterialNames(packageMatArr);
            conductiveMatNames = this.readMaterialNames(conductiveMatArr);
            dielectricMatNames = this.readMaterialNames(dielectricMatArr);
           
            // at this point call dll to set param - material arrays.
            XRM_SetMaterialArr(conductiveMatArr, dielectricMatArr, packageMatArr, conductiveMatArr.Length, dielectricMatArr.Length, packageMatArr.Length);
        }

        /// <summary>
        /// The getters return the stored arrays themselves, so a caller's change to an element is
        /// seen by every later caller.
        /// </summary>
        public EXD_MaterialStruct[] PackageMatArr
        {
            get { return packageMatArr; }
        }

        public EXD_MaterialStruct[] ConductiveMatArr
        {
            get { return conductiveMatArr; }
        }

        public EXD_MaterialStruct[] DielectricMatArr
        {
            get { return dielectricMatArr; }
        }

        public string[] PackageMatNames
        {
            get { return packageMatNames; }
        }

        public string[] ConductiveMatNames
        {
            get { return conductiveMatNames; }
        }

        public string[] DielectricMatNames
        {
            get { return dielectricMatNames; }
        }
    }
}
