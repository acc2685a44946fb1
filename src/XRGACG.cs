/*
 * Drives the three part-library dialogs (factory part, mapping and user part) for the main GUI and
 * connects them to native library code. The constructor asks the native config for the material
 * database path and keeps the directory above its \Material\ folder as PartDBDir. AddFactory,
 * AddMapping and AddUserPart each build a dialog and set a matching Exists flag, and the
 * icon-triggered ones also dim the parent's menus. The component-triggered variants copy values
 * from the dialog opened in the step before, so a factory dialog must exist before a mapping, and
 * a mapping before a user part. Mapping fills its list by walking a node's children through the
 * native first/next-son calls, and user parts must first pass native license checks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace XRGUI
{
    public class XRGACG
    {

        // methods - imported from dlls
        [DllImport("XRobustAdapter.dll")]
        public static extern IntPtr XRDB_GetFirstSon(EXRDB_TreeView aTree, int aID, IntPtr VendorName);

        /// <summary>
        /// Called repeatedly with the same arguments after XRDB_GetFirstSon; AddMapping relies on
        /// each call yielding the following child and on IntPtr.Zero ending the sequence.
        /// </summary>
        [DllImport("XRobustAdapter.dll")]
        public static extern IntPtr XRDB_GetNextSon(EXRDB_TreeView aTree, int aID, IntPtr VendorName);

        /// <summary>
        /// Native license checkout; CheckACGLicense returns this value, and AddUserPart treats a
        /// negative one as no license.
        /// </summary>
        [DllImport("XRobustAdapter.dll")]
        public static extern int XRM_CheckOutACGLicense();

        /// <summary>
        /// Fills ACGValidLic; AddUserPart treats any value of zero or below as no license.
        /// </summary>
        [DllImport("XRobustAdapter.dll")]
        public static extern void XRM_CheckACGLicExistence(ref int ACGValidLic);

        /// <summary>
        /// Writes an EXD_UnicodeString into the caller's unmanaged buffer; the constructor
        /// allocates and frees that buffer around the call.
        /// </summary>
        [DllImport("XDConfig.dll")]
        private static extern void XRG_GetXRMaterialDB(
            IntPtr aMatDB);

        // structures
        public struct EXD_DB_GuiNode
        {
            /// <summary>
            /// Field order and the fixed 512-character inline name must match the native node
            /// record, because PtrToStructure reads it by layout from the pointers the son calls
            /// return.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=512)]
            public string mName;
            public Int32 mType;
            public Int32 mID;
            public Int32 mNumOfSons;
        };

        public struct EXD_UnicodeString
        {
            /// <summary>
            /// Fixed inline buffer, so Marshal.SizeOf gives the constructor a fixed allocation size
            /// for the native call.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst =512)]
            public string mData;
        };

        /// <summary>
        /// fromIcon fills the mapping dialog from the factory tree selection; fromComponent reuses
        /// values from the dialog opened just before.
        /// </summary>
        public enum EXRG_FromOptions {EXRG_fromIcon, EXRG_fromComponent};

        //Object variables
        private bool mSearchPartExists;
        /// <summary>
        /// Set to true by the matching Add method; this class never resets them, only the public
        /// properties can.
        /// </summary>
        private bool mAddFactoryExists;
        private bool mAddMappingExists;
        private bool mAddUserExists;
        private String mPartDBDir;

        //Object variables
        private XRGUIMain mFather;
        /// <summary>
        /// Most recent dialogs; each Add call replaces the reference, and the component paths read
        /// the earlier dialog through these fields.
        /// </summary>
        private XRGAddFactory mAddFactory;
        private XRGAddMapping mAddMapping;
        private XRGAddUserPart mAddUser;

        // class constructor
        public XRGACG( XRGUIMain aFather )
        {
            mFather = aFather;
            mAddFactory = null;
            mAddMapping = null;
            mAddUser = null;

            // the DB location is old format => we need to cut it to directory
            EXD_UnicodeString matDBstr = new EXD_UnicodeString();
            // Unmanaged buffer sized to the marshaled struct, filled by the native call and copied
            // back into matDBstr before it is freed.
            IntPtr matDBPtrstr;
            matDBPtrstr = Marshal.AllocHGlobal(Marshal.SizeOf(matDBstr));
            XRG_GetXRMaterialDB(matDBPtrstr);
            matDBstr = (EXD_UnicodeString)Marshal.PtrToStructure(matDBPtrstr, typeof(EXD_UnicodeString));
            // Keeps everything before the last \Material\, e.g. D:\Lib\Material\mat.db gives
            // D:\Lib. A path without that folder makes LastIndexOf return -1 and Substring throw
            // ArgumentOutOfRangeException.
            mPartDBDir = matDBstr.mData.Substring(0, matDBstr.mData.LastIndexOf("\\Material\\"));
            Marshal.FreeHGlobal(matDBPtrstr);
        }

        public void DeactivateMenus()
        {
            // Dims the parent's menu icons with EXRSM_Dimmed15 when a dialog opens; DoUndimmed
            // passes EXRSM_Dimmed16 through the same call.
            mFather.DMenuIcon.DeactivateMenus(XRGMenuIcon.EXRSM_Dimmed.EXRSM_Dimmed15);
        }

        /// <summary>
        /// Sets Enabled on every descendant of parent, breadth first and without recursion; parent
        /// itself keeps its state. Each queue item is a child collection, and a control without
        /// children only adds an empty collection that the Count check skips.
        /// </summary>
        public void EnableAllControls(Control parent, bool enabled)
        {
            Queue queue = new Queue();
            queue.Enqueue(parent.Controls);
            while (queue.Count > 0)
            {
                Control.ControlCollection temp = (Control.ControlCollection)queue.Dequeue();
                if (temp != null && temp.Count != 0)
                {
                    foreach (Control control in temp)
                    {
                        control.Enabled = enabled;
                        // Queues this control's children so deeper levels are visited after the
                        // current level.
                        queue.Enqueue(control.Controls);
                    }
                }
            }
        }

        public void DoUndimmed()
        {
            mFather.DMenuIcon.DeactivateMenus(XRGMenuIcon.EXRSM_Dimmed.EXRSM_Dimmed16);
        }

        /// <summary>
        /// Interactive mode builds the dialog from this object; otherwise only CustomerPartNumber
        /// is passed, so it must be set beforehand.
        /// </summary>
        public void AddFactory()
        {
            if (InteractiveMode == true)
            {
                mAddFactory = new XRGAddFactory(this);
            }
            else
            {
                mAddFactory = new XRGAddFactory(CustomerPartNumber);
            }

            DeactivateMenus();
            AddFactoryExists = true;
        }

        /// <summary>
        /// Builds the mapping from the two part-number properties and, unlike the overload below,
        /// leaves the menus as they are.
        /// </summary>
        public void AddMapping()
        {
            mAddMapping = new XRGAddMapping(CustomerPartNumber,ManufacturerPartNumber);
            AddMappingExists = true;
        }

        public void AddMapping(EXRG_FromOptions option)
        {
            mAddMapping = new XRGAddMapping(this);
            DeactivateMenus();

            AddMappingExists = true;
            // Copies the customer part number from the factory dialog, so AddFactory must have run
            // first; with mAddFactory null this line throws NullReferenceException.
            if (option == EXRG_FromOptions.EXRG_fromComponent) // as a result of problem in a component, and not after an library action (from icon)
            {
                mAddMapping.FactorytextBox.Text = mAddFactory.CustomerPartNumber.ToString();
                return;
            }


            // With nothing selected in the factory tree, neither field is filled here.
            if (mFather.DTabs.FactoryTab.TreeView.SelectedNode != null)
            {
                // The cast assumes every selected node is an XRGTreeNode; any other node type
                // throws InvalidCastException.
                Int32 nodeType = ((XRGTreeNode)mFather.DTabs.FactoryTab.TreeView.SelectedNode).Type;

                // In mapping state, the text box gets the selected customer part number and the
                // list gets the names of its children in the mapping tree.
                if (mFather.DTabs.FactoryTab.mCurrentState == EXRTab_State.EXRSMI_sTreeView)
                {
                    if ((nodeType == XRBaseTab.XRDB_CLS_MapFPart) ||
                        (nodeType == XRBaseTab.XRDB_CLS_FactoryPartialMap))
                    {
                        IntPtr pSon = new IntPtr();
                        EXD_DB_GuiNode son = new EXD_DB_GuiNode();
                        XRGTreeNode customerPart = (XRGTreeNode)mFather.DTabs.FactoryTab.TreeView.SelectedNode;
                        // fAddMapping returns the dialog just stored in mAddMapping.
                        fAddMapping.FactorytextBox.Text = mFather.DTabs.FactoryTab.TreeView.SelectedNode.Text;
                        // A node with no mapping child leaves the list empty. IntPtr.Zero from
                        // XRDB_GetNextSon ends the list.
                        pSon = XRDB_GetFirstSon(EXRDB_TreeView.EXRDB_TV_Mapping, customerPart.ID, IntPtr.Zero);
                        if (pSon == IntPtr.Zero)
                            return;
                        // The first child replaces the list text and later children are appended,
                        // one name per line: children A then B give A, newline, B, newline.
                        son = (EXD_DB_GuiNode)System.Runtime.InteropServices.Marshal.PtrToStructure(pSon, typeof(EXD_DB_GuiNode));
                        fAddMapping.LibraryListBox.Text = son.mName + "\n";
                        pSon = XRDB_GetNextSon(EXRDB_TreeView.EXRDB_TV_Mapping, customerPart.ID, IntPtr.Zero);
                        while (pSon != IntPtr.Zero)
                        {
                            son = (EXD_DB_GuiNode)System.Runtime.InteropServices.Marshal.PtrToStructure(pSon, typeof(EXD_DB_GuiNode));
                            // The next pointer is fetched before appending the current name, so
                            // the loop test already knows whether another child follows.
                            pSon = XRDB_GetNextSon(EXRDB_TreeView.EXRDB_TV_Mapping, customerPart.ID, IntPtr.Zero);
                            fAddMapping.LibraryListBox.AppendText(son.mName + "\n");
                        }
                    }
                }
                // In the no-mapping state the list is emptied, and the box is filled from the
                // node's Name, not its Text, only for unmapped factory nodes.
                if (mFather.DTabs.FactoryTab.mCurrentState == EXRTab_State.EXRSMI_sNoMapping)
                {
                    fAddMapping.LibraryListBox.Clear();
                    if (nodeType == XRBaseTab.XRDB_CLS_FactoryNoMap)
                    {
                        fAddMapping.FactorytextBox.Text = ((XRGTreeNode)mFather.DTabs.FactoryTab.TreeView.SelectedNode).Name;
                    }
                }
            }
        }

        int CheckACGLicense()
        {
            // The PADS flow skips the native checkout and reports 0, which AddUserPart accepts.
            if (mFather.PadsFlow == true)
            {
                return 0;

            }
            else
            {
                return XRM_CheckOutACGLicense(); 
            }
        }

        public void AddUserPart(EXRG_FromOptions option)
        {
            int ACGValid = 0;
            // Outside the PADS flow two native checks run in order, existence first and then
            // checkout through CheckACGLicense; either failure throws before any dialog is
            // created, so menus and flags stay unchanged.
            if (mFather.PadsFlow == false)
            {
                XRM_CheckACGLicExistence(ref ACGValid);
                if (ACGValid <= 0)
                {
                    System.Exception noLicenseException = new System.Exception("m3dmodelgen license not found");
                    throw noLicenseException;
                }

            }
            if (CheckACGLicense() < 0)
            {
                System.Exception noLicenseException = new System.Exception("m3dmodelgen license not found");
                throw noLicenseException;
            }
                   

            mAddUser = new XRGAddUserPart(this);

            DeactivateMenus();
            AddUserExists = true;

            // Takes the part name and library part number from the mapping dialog, so AddMapping
            // must have run first; the name box and search button are disabled and the vendor box
            // and checkbox hidden so those values stay as given.
            if (option == EXRG_FromOptions.EXRG_fromComponent)   // as a result of problem in a component, and not after an catalog action (from icon)
            {
                mAddUser.UPNametextBox.Enabled = false;
                mAddUser.VendorNameBox.Visible = false;
                mAddUser.checkBox1.Visible = false;
                mAddUser.UPNametextBox.Text = mAddMapping.NewLibTexBox.Text;
                mAddUser.SearchB.Enabled = false;
                mAddUser.LibraryPartNumber = mAddMapping.LibraryPartNumber;
            }
        }

        /// <summary>
        /// Fills combobox with the first token of each line of fileName\Mapping\XDVendorCodes.dat;
        /// returns false without touching the combobox if the file can't be opened.
        /// </summary>
        public bool ReadVendorCodesFile(String fileName, ComboBox combobox)
        {
            System.IO.StreamReader CodesFile = null; //open the file to read
            //if it doesnt exist  return false;
            try
            {
                CodesFile = System.IO.File.OpenText(fileName + "\\Mapping\\XDVendorCodes.dat");
            }
            catch
            {
                return false;
            }
            if (CodesFile == null)
            {
                return false;
            }

            //get vendor codes
            String record = null;
            String[] split;
            Int32 j = 0;
            combobox.Items.Clear();
            while ((record = CodesFile.ReadLine()) != null)
            {
                // Splitting on space and tab yields empty strings for leading or repeated
                // separators, so the inner loop takes the first non-empty token: "  AB12 Acme"
                // adds AB12. Blank lines add nothing, and a repeated code is added again.
                split = record.Split(" \t".ToCharArray());
                j = 0;
                while (j < split.Length)
                {
                    if (split[j] != "")
                    {
                        combobox.Items.Add(split[j]);
                        break;
                    }
                    ++j;
                }
            }
            CodesFile.Close();
            return true;
        }


        public XRGAddFactory fAddFactory
        {
            get
            {
                return mAddFactory;
            }

            set
            {
                mAddFactory = value;
            }
        }

        public XRGAddMapping fAddMapping
        {
            get
            {
                return mAddMapping;
            }
            set
            {
                mAddMapping = value;
            }
        }

        public XRGAddUserPart fAddUser
        {
            get
            {
                return mAddUser;
            }

            set
            {
                mAddUser = value;
            }

        }

        public XRGUIMain Father
        {
            get
            {
                return mFather;
            }
        }
        public bool AddFactoryExists
        {
            get
            {
                return mAddFactoryExists;
            }
            set
            {
                mAddFactoryExists = value;
            }
        }

        public bool AddMappingExists
        {
            get
            {
                return mAddMappingExists;
            }
            set
            {
                mAddMappingExists = value;
            }
        }

        public bool AddUserExists
        {
            get
            {
                return mAddUserExists;
            }
            set
            {
                mAddUserExists = value;
            }
        }

        public bool SearchPartExists
        {
            get
            {
                return mSearchPartExists;
            }
            set
            {
                mSearchPartExists = value;
            }
        }

        /// <summary>
        /// Set by the constructor from the material DB path.
        /// </summary>
        public String PartDBDir
        {
            get
            {
                return mPartDBDir;
            }
            set
            {
                mPartDBDir = value;
            }
        }

        /// <summary>
        /// Inputs for the non-interactive AddFactory and AddMapping; set them before those calls.
        /// </summary>
        public String ManufacturerPartNumber { get; set; }
        public String CustomerPartNumber { get; set; }

        public Boolean ToAddCustomerPart { get; set; }
        /// <summary>
        /// Chooses which XRGAddFactory constructor AddFactory uses.
        /// </summary>
        public Boolean InteractiveMode { get; set; }
    }
}
