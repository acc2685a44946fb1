/*
 * Shows two trees in one shared TreeView (dTView): a package tree read from a native database
 * through XRDB_GetRoot, XRDB_GetFirstSon and XRDB_GetNextSon, and a geometric tree built from the
 * folders under M3DLRoot\PartDB\Packages. Only one tree sits in dTView at a time. Switching views
 * first saves the shown tree into its backing TreeView, then changes mCurrentState, then copies
 * the other backing tree back in. The expand and collapse handlers load children when a node opens
 * and swap them for a "Dummy" node when it closes. A static hashtable, rebuilt with the package
 * tree, maps package names to folders so the static lookups can build .etd and .jpg paths. Build
 * hands the visible leaves to a jpg scene.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;

namespace XRGUI
{
    /// <summary>
    /// The tab keeps per-view state in mCurrentState, and every handler branches on it. That state
    /// must name the tree currently in dTView, or trees are saved into the wrong backing view.
    /// </summary>
    public class XRGPackageTab : XRBaseTab
    {

        // Node class values.
        private const int ClassGeometric = 204;
        /// <summary>
        /// Type value for geometric leaves, one per folder holding a .jpg. Only these are accepted
        /// by SelectPart and shown by Build.
        /// </summary>
        private const int ClassGeometricLeaf = 206;
        /// <summary>
        /// Type value for package leaves coming from the database. Build and dTView_AfterSelect
        /// treat them like geometric leaves.
        /// </summary>
        private const int ClassPackageLeaf = 209;

        // Data members.
        private IntPtr mPNodeData = new IntPtr();
        /// <summary>
        /// Managed copy of the structure at mPNodeData, passed by ref to AddNode.
        /// </summary>
        private XRBaseTab.EXD_DB_GuiNode mNodeData = new XRBaseTab.EXD_DB_GuiNode();
        /// <summary>
        /// Set just before the package root is expanded in CreatePackageTree, so
        /// PackageTree_BeforeExpand skips one root expand with ID 0 while the build loads the
        /// root's sons itself.
        /// </summary>
        private bool mPackagesFirstTime = true;
        /// <summary>
        /// Guard against rebuilding the package tree. Only UpdateUserPackage clears it.
        /// </summary>
        private bool mPackagesTreeCreated = false;
        /// <summary>
        /// Geometric counterpart of mPackagesFirstTime. A root expand with ID 0 seen while this is
        /// false rebuilds the whole geometric tree from disk.
        /// </summary>
        private bool mGeometricFirstTime = false;
        /// <summary>
        /// Guard against rebuilding the geometric tree. Cleared by UpdateUserPackage and by the
        /// geometric root re-expand.
        /// </summary>
        private bool mGeometricTreeCreated = false;
        /// <summary>
        /// Packages folder shared by all static lookups. It stays empty until createPackageTable
        /// has run, and the geometric expand also combines paths with it.
        /// </summary>
        private static string packageLibPath = "";
        /// <summary>
        /// Cut length used to turn a full folder path into a path relative to packageLibPath; the
        /// extra 1 skips the separator.
        /// </summary>
        private static int packageLibPathLength = 0;
        /// <summary>
        /// True while CopyTreeView runs, so expand and collapse events raised by cloning nodes
        /// neither query the database nor reload folders.
        /// </summary>
        private bool gPackageFromCopy = false ;
        /// <summary>
        /// Maps an upper-cased package folder name to that folder's path relative to
        /// packageLibPath.
        /// </summary>
        private static Hashtable mPackageHashTable = new Hashtable();

        // Buttons on this tab.
        protected ToolStripButton mDispTree;
        protected ToolStripButton mExpand;
        protected ToolStripButton mLgndPackNode;
        protected ToolStripButton mLgndPackLeaf;
        /// <summary>
        /// Off-screen copy of the package tree as last shown. DisplayTree restores dTView from it.
        /// </summary>
        protected TreeView mLastShownPackagesTree;
        protected ToolStripButton mGeomTree;
        /// <summary>
        /// Off-screen copy of the geometric tree as last shown. DisplayGeometricTree restores
        /// dTView from it.
        /// </summary>
        protected TreeView mLastShownGeometricTree;
        protected ToolStripButton mLgndGeometricNode;
        protected ToolStripButton mLgndGeometricLeaf;

        /// <summary>
        /// Build later casts mScene to XRJpgScene, so the scene set here must accept that cast.
        /// </summary>
        public XRGPackageTab(XRG_Messages aMessage):base(aMessage)
		{                                                                                              
            mName.Text = "Package Types tab";            
            CreateButtons();
            CreateLegend();
            mScene = new XRGPackageScene();
            mScene.Tab = this;
        }

        /// <summary>
        /// The two backing TreeViews are created here, before any save or display copies into them.
        /// The expand and collapse handlers are attached only after the first display call.
        /// </summary>
        public void InitTab(XRGTabs aFather)
        {
            mCurrentState = EXRTab_State.EXRSMI_sTreeView;
            Father = aFather;
            mLastShownPackagesTree = new TreeView();
            mLastShownPackagesTree.Nodes.Clear();
            mLastShownGeometricTree = new TreeView();
            mLastShownGeometricTree.Nodes.Clear();
            DisplayTree(null, null);
            dTView.BeforeExpand += new TreeViewCancelEventHandler(this.PackageTree_BeforeExpand);
            dTView.BeforeCollapse += new TreeViewCancelEventHandler(this.PackageTree_BeforeCollapse);
        }


        /// <summary>
		/// Creates the LegendItems for the legend toolstrip.
		/// </summary>
		private void CreateLegend()
		{
            // Only the package leaf gets a legend entry; its image comes from the dTreeIcons list.
            mLgndPackLeaf = new ToolStripButton();
            mLgndPackLeaf.DisplayStyle = ToolStripItemDisplayStyle.Image;
			mLgndPackLeaf.Image = dTreeIcons.Images["PkgLeaf.bmp"];  
			mLgndPackLeaf.ImageTransparentColor = Color.Magenta;
			mLgndPackLeaf.Name = "Package Leaf";
			mLgndPackLeaf.Size = new System.Drawing.Size(23, 22);
            mLgndPackLeaf.Text = TabMessages.LegendGet(XRG_TabStrings.EXRM_Legend.EXRM_LgndPkgType);
            dLegend.Items.Add(mLgndPackLeaf);
		}

        /// <summary>
        /// Both view buttons use CheckOnClick, and the display methods clear and set the checked
        /// state themselves. The Expand button calls ExpandSubTree.
        /// </summary>
        private void CreateButtons()
		{
            // The tree view button.
            mDispTree = new ToolStripButton();
            mDispTree.DisplayStyle = ToolStripItemDisplayStyle.Image;
            mDispTree.Image = Images.Images["TreeView.bmp"];
            mDispTree.ImageTransparentColor = Color.Magenta;
            mDispTree.Name = "DispTree";
            mDispTree.Size = new System.Drawing.Size(23, 22);
            mDispTree.Text = TabMessages.ToolTipGet(XRG_TabStrings.EXRM_ToolTip.EXRM_DispPackages);
            mDispTree.CheckOnClick = true;
            mDispTree.Click += new EventHandler(DisplayTree);

            // The geometric tree view button.
            mGeomTree = new ToolStripButton();
            mGeomTree.DisplayStyle = ToolStripItemDisplayStyle.Image;
            mGeomTree.Image = Images.Images["GeometricTree.bmp"];   
            mGeomTree.ImageTransparentColor = Color.Magenta;
            mGeomTree.Name = "GeomTree";
            mGeomTree.Size = new System.Drawing.Size(23, 22);            
            mGeomTree.Text = TabMessages.ToolTipGet(XRG_TabStrings.EXRM_ToolTip.EXRM_DispGeometric);
            mGeomTree.CheckOnClick = true;
            mGeomTree.Click += new EventHandler(DisplayGeometricTree);

            // A Separator.
            ToolStripSeparator tb = new ToolStripSeparator();
            tb.Size = new System.Drawing.Size(6, 25);

            // Expand All button.
            mExpand = new ToolStripButton();
            mExpand.DisplayStyle = ToolStripItemDisplayStyle.Image;
            mExpand.Image = Images.Images["Expand.bmp"];
            mExpand.ImageTransparentColor = Color.Magenta;
            mExpand.Name = "Expand";
            mExpand.Size = new System.Drawing.Size(23, 22);
            mExpand.Text = TabMessages.ToolTipGet(XRG_TabStrings.EXRM_ToolTip.EXRM_Expand);
            mExpand.Click += new EventHandler(ExpandSubTree);

            // A separator.
            ToolStripSeparator tb2 = new ToolStripSeparator();
            tb2.Size = new System.Drawing.Size(6, 25);

            // Adding them to the main icons holder on the side of the tabs.
            dIcons.Items.Add(mDispTree);
            dIcons.Items.Add(mGeomTree);
            dIcons.Items.Add(tb);
            dIcons.Items.Add(mExpand);
            dIcons.Items.Add(tb2);

            this.Refresh();
		}

        /// <summary>
        /// Creates the root and first level of the package tree.
        /// </summary>
        public void CreatePackageTree()
        {
            // A second call does nothing; UpdateUserPackage clears the flag to force a rebuild.
            if (mPackagesTreeCreated)
            { return; }

            // Clearing the Tree.
            dTView.Nodes.Clear();
            
            // Getting full list of packages.
            mPNodeData = XRBaseTab.XRDB_GetRoot( EXRDB_TreeView.EXRDB_TV_Pkg );
            // PtrToStructure copies the native node into mNodeData before AddNode reads it.
            mNodeData = (EXD_DB_GuiNode)Marshal.PtrToStructure(mPNodeData, typeof(EXD_DB_GuiNode));
            XRGTreeNode tNode = AddNode(ref mNodeData, dTView.Nodes, false);

            // Adding The Root to the tree.
            this.Father.Father.DMsgArea.PutMessage(
				XRGUI_MsgType.Debug,
				"Debug :" +
				this.mNodeData.mName +
				" added to tree, type " +
				this.mNodeData.mType);

            // Set immediately before Expand, so that in the package state BeforeExpand returns
            // without fetching sons when the root's ID is 0; the code below fetches them instead.
            mPackagesFirstTime = true ;
            tNode.Expand();

            // adding the first string;
            mPNodeData = XRBaseTab.XRDB_GetFirstSon(
					EXRDB_TreeView.EXRDB_TV_Pkg,
					tNode.ID,
					IntPtr.Zero );
            mNodeData = (EXD_DB_GuiNode)Marshal.PtrToStructure(
					mPNodeData,
					typeof(EXD_DB_GuiNode));
            AddNode(ref mNodeData, tNode.Nodes, false);

            mPNodeData = XRBaseTab.XRDB_GetNextSon(
                    EXRDB_TreeView.EXRDB_TV_Pkg,
                    tNode.ID,
                    IntPtr.Zero );
            while ( mPNodeData != IntPtr.Zero )
            {
                mNodeData = (EXD_DB_GuiNode)Marshal.PtrToStructure(
                    mPNodeData,
                    typeof(EXD_DB_GuiNode));
                AddNode(ref mNodeData, tNode.Nodes, false);
                mPNodeData = XRBaseTab.XRDB_GetNextSon(
                    EXRDB_TreeView.EXRDB_TV_Pkg,
                    tNode.ID,
                    IntPtr.Zero );
            }
            // The tree is marked created before it is copied into its backing view, and the
            // package name table is rebuilt from disk after that copy.
            this.Refresh();
            mPackagesTreeCreated = true;
            CopyTreeView(dTView, mLastShownPackagesTree);
            createPackageTable() ;
        }

        /// <summary>
        /// Creates the geometric trees.
        /// </summary>
        public void CreateGeometricTree()
        {
            // Set before building, because the build's own root Expand would otherwise take the
            // rebuild branch of PackageTree_BeforeExpand.
            mGeometricFirstTime = true;
            CreateGeometricalTree();

            this.Refresh();
            mGeometricTreeCreated = true;
        }

        /// <summary>
        /// Creates the geometric tree from the package folders on disk.
        /// </summary>
        private void CreateGeometricalTree()
        {
            if (mGeometricTreeCreated)
            { return; }

            // Clearing the tree.
            dTView.Nodes.Clear();

            // Adding The Geometric node.
            string lwUserFile = Environment.GetEnvironmentVariable("M3DLRoot", EnvironmentVariableTarget.Process);
            if (lwUserFile == null)
            {
                lwUserFile = Environment.GetEnvironmentVariable("M3DLRoot", EnvironmentVariableTarget.Machine);
            }
            if (lwUserFile == null)
            {
                lwUserFile = Environment.GetEnvironmentVariable("M3DLRoot", EnvironmentVariableTarget.User);
            }

            if (lwUserFile == null)
            { return; }

            lwUserFile = System.IO.Path.Combine(lwUserFile, "PartDB");
            lwUserFile = System.IO.Path.Combine(lwUserFile, "Packages");
            DirectoryInfo lwDir = new DirectoryInfo(lwUserFile);
            // GetDirectories is not wrapped in a try, so a missing Packages folder throws out of
            // this method.
            DirectoryInfo[] lwTarget = lwDir.GetDirectories();

            if (lwTarget.Length > 0)
            {
                // Adding The Root.
                EXD_DB_GuiNode lwNode = new EXD_DB_GuiNode();
                lwNode.mID = 0;
                lwNode.mName = "Geometric";
                lwNode.mNumOfSons = lwTarget.Length;
                lwNode.mType = ClassGeometric;
                // The root gets ID 0, the geometric class, and a son count equal to the number of
                // top-level folders.
                XRGTreeNode tNode = AddNode(ref lwNode, dTView.Nodes, false);
                tNode.Expand();
                // adding the first string;
                XRGTreeNode rootNode = new XRGTreeNode(lwTarget[0].Name, ClassGeometric, -1, 0);
                // RemoveAt(0) expects the root to already hold one child after AddNode and Expand.
                // That child is replaced by the first top-level folder, and the loop below appends
                // the rest.
                tNode.Nodes.RemoveAt(0);
                tNode.Nodes.Add(rootNode);
                
                int j = lwTarget.Length;
                for (int i = 1; i < j; i++)
                {
                    XRGTreeNode rootNode2 = new XRGTreeNode(lwTarget[i].Name, ClassGeometric, -1, 0);
                    tNode.Nodes.Add(rootNode2);
                }

                // Node i matches folder i, because the nodes were added in the same order as
                // lwTarget. Each top-level folder is filled with its whole folder subtree at once.
                for (int i = 0; i < j; i++)
                {
                    string Dirpath = Path.Combine(lwUserFile, lwTarget[i].Name);
                    AddDirectorySons(tNode.Nodes[i], Dirpath);
                }
            }
            // The fresh tree is saved into the geometric backing view so a later switch can
            // restore it.
            CopyTreeView(dTView, mLastShownGeometricTree);
            mGeometricTreeCreated = true;
            this.Refresh();
            
        }

        /// <summary>
        /// Adds every subfolder of directoryPath except "SAT" as a folder node, recursing into it.
        /// A leaf is appended after a subfolder's own children when it holds a .jpg. An exception
        /// inside the loop silently ends this level; the GetDirectories call before the try is not
        /// covered.
        /// </summary>
        private void AddDirectorySons(TreeNode son, string directoryPath)
        {
            DirectoryInfo dir = new DirectoryInfo(directoryPath);
            DirectoryInfo[] directories = dir.GetDirectories();
            try
            {
                foreach (DirectoryInfo item in directories)
                {
                    if (item.Name.Equals("SAT"))
                        continue;
                    XRGTreeNode rootNode = new XRGTreeNode(item.Name, ClassGeometric, -1, 0);
                    son.Nodes.Add(rootNode);
                    string path = Path.Combine(directoryPath, item.Name);
                    AddDirectorySons(rootNode, path);
                    string[] strs = Directory.GetFiles(item.FullName, "*.jpg");
                    if (strs.Length > 0)
                    {
                        string jpgfilestring = GetGeometricLeafName(item);
                        XRGTreeNode gnode = new XRGTreeNode(jpgfilestring, ClassGeometricLeaf, -1, 0);
                        rootNode.Nodes.Add(gnode);
                    }
                }
            }
            catch
            { 
            }
            
        }


        /// <summary>
        /// Used when a geometric node is expanded. It differs from AddDirectorySons in that a leaf
        /// for the folder itself is added first, followed by its subfolders (except "SAT") as nodes
        /// filled recursively.
        /// </summary>
        private void AddSubTreeSons(TreeNode son, string directoryPath)
        {
            DirectoryInfo dir = new DirectoryInfo(directoryPath);
            DirectoryInfo[] directories = dir.GetDirectories();
            string[] strs = Directory.GetFiles(directoryPath, "*.jpg");
            if (strs.Length > 0)
            {
                string jpgfilestring = GetGeometricLeafName(dir);
                XRGTreeNode gnode = new XRGTreeNode(jpgfilestring, ClassGeometricLeaf, -1, 0);
                son.Nodes.Add(gnode);
            }
            try
            {
                foreach (DirectoryInfo item in directories)
                {
                    if (item.Name.Equals("SAT"))
                        continue;
                    XRGTreeNode rootNode = new XRGTreeNode(item.Name, ClassGeometric, -1, 0);
                    son.Nodes.Add(rootNode);
                    string path = Path.Combine(directoryPath, item.Name);
                    AddSubTreeSons(rootNode, path);
                }
            }
            catch
            { 
            }
        }

        /// <summary>
        /// Looks for a .jpg named exactly like the folder, ignoring case, and returns that name
        /// without the extension. For folder "SO8" holding "so8.jpg" it returns "so8". With no
        /// match, it returns the file name, extension kept, of the last .jpg examined; with no .jpg
        /// it returns an empty string.
        /// </summary>
        private string GetGeometricLeafName(DirectoryInfo item)
        {
            string LeafName = string.Empty;
            string strSeparator = Path.DirectorySeparatorChar.ToString();
            string jpgFileExtension = ".jpg";
            string jpgFiletobesearched = item.Name + jpgFileExtension;
            string[] jpgStrs = Directory.GetFiles(item.FullName, "*.jpg");
            if (jpgStrs.Length > 0)
            {
                for (int k = 0; k < jpgStrs.Length; k++)
                {
                    int indexsep = jpgStrs[k].LastIndexOf(strSeparator);
                    if (indexsep != -1)
                        LeafName = jpgStrs[k].Substring(indexsep + strSeparator.Length);

                    if (string.Equals(LeafName, jpgFiletobesearched, StringComparison.OrdinalIgnoreCase))
                    {
                        int extIndex = LeafName.IndexOf(jpgFileExtension, StringComparison.OrdinalIgnoreCase);
                        if (extIndex != -1)
                            LeafName = LeafName.Substring(0, extIndex);
                        return LeafName;
                    }
                }
            }

            return LeafName;
        }

        /// <summary>
        /// Resolves the Packages folder the same way the geometric build does. It also sets
        /// packageLibPath and its length, which every later lookup depends on.
        /// </summary>
        private void createPackageTable()
        {
            string lwUserFile = Environment.GetEnvironmentVariable("M3DLRoot", EnvironmentVariableTarget.Process);
            if (lwUserFile == null)
            {
                lwUserFile = Environment.GetEnvironmentVariable("M3DLRoot", EnvironmentVariableTarget.Machine);
            }
            if (lwUserFile == null)
            {
                lwUserFile = Environment.GetEnvironmentVariable("M3DLRoot", EnvironmentVariableTarget.User);
            }

            if (lwUserFile == null)
            { return; }

            lwUserFile = System.IO.Path.Combine(lwUserFile, "PartDB");

            packageLibPath = System.IO.Path.Combine(lwUserFile, "Packages");
            packageLibPathLength = packageLibPath.Length;
            
            DirectoryInfo lwDir = new DirectoryInfo(packageLibPath);
            // Filled again from the folders as they now stand.
            mPackageHashTable.Clear();
            createPackageTable(lwDir) ;
        }

        /// <summary>
        /// A folder becomes a table entry when it has no subfolders, or when its first and only
        /// subfolder is "SAT"; otherwise every subfolder is searched. Under Packages, a folder
        /// "SMD\SO8" holding only "SAT" gives key "SO8" and value "SMD\SO8". On a duplicate name
        /// the first folder found is kept: the SAT branch prints a warning, while the no-subfolder
        /// branch skips it silently.
        /// </summary>
        private void createPackageTable(DirectoryInfo dirInfo)
        {
            IEnumerable<DirectoryInfo> directories = dirInfo.GetDirectories();
            IEnumerator<DirectoryInfo> directoryEnum = directories.GetEnumerator();
            if (directoryEnum.MoveNext() == false)
            {
                // there were no directories inside, so add this directory info to the hashtable
                if (mPackageHashTable.ContainsKey(dirInfo.Name.ToUpper()) == false)
                {
                    mPackageHashTable.Add(dirInfo.Name.ToUpper(), 
                                          dirInfo.FullName.Substring(packageLibPathLength+1)) ;
                }
            }
            else
            {
                // check for the SAT folder
                if (directoryEnum.Current.Name.Equals("SAT") && directoryEnum.MoveNext() == false)
                {
                    if (mPackageHashTable.ContainsKey(dirInfo.Name.ToUpper()) == false)
                    {
                        mPackageHashTable.Add(dirInfo.Name.ToUpper(),
                                              dirInfo.FullName.Substring(packageLibPathLength+1));
                    }
                    else
                    {
                        Console.WriteLine("Warning: part " + dirInfo.Name + " mapped to " + mPackageHashTable[dirInfo.Name.ToUpper()]);
                        Console.WriteLine("         Tried to map to " + dirInfo.FullName);
                    }
                }
                else
                {
                    // Reset rewinds past the subfolder already read, so the loop visits every
                    // subfolder, the first one included.
                    directoryEnum.Reset();
                    bool moreDirectories = directoryEnum.MoveNext();
                    while (moreDirectories)
                    {
                        DirectoryInfo subDir = directoryEnum.Current;
                        createPackageTable(subDir);
                        moreDirectories = directoryEnum.MoveNext();
                    }
                }
            }
        }

        public void UpdateUserPackage()
        {
            // Both created flags are cleared so that each tree is rebuilt from its source. Each
            // tree is built under its own state, so the expand handler takes the build's root
            // expand as that tree's own; the package tree is built last, and the view shown before
            // is then displayed again.
            EXRTab_State lwShown = mCurrentState;
            mGeometricTreeCreated = false;
            mCurrentState = EXRTab_State.EXRSMI_sGeometricView;
            CreateGeometricTree();
            mPackagesTreeCreated = false;
            mCurrentState = EXRTab_State.EXRSMI_sTreeView;
            CreatePackageTree();
            if (lwShown == EXRTab_State.EXRSMI_sTreeView)
                DisplayTree(null, null);
            else 
                DisplayGeometricTree(null, null);
        }


        /// <summary>
        /// The lookup ignores case because keys are stored upper-cased. An unknown name, or a table
        /// not yet built, gives an empty string.
        /// </summary>
        public static string FindPackageLocation(string pkgName)
        {
            string loc = string.Empty;
            string key = pkgName.ToUpper();
            if (mPackageHashTable.Contains(key))
            {
                loc = mPackageHashTable[key].ToString() ;
            }
            return loc ;
        }

        /// <summary>
        /// The .etd name keeps the caller's casing. For "so8" mapped to "SMD\SO8" it gives
        /// packageLibPath\SMD\SO8\so8.etd; an unknown name gives an empty string.
        /// </summary>
        static string FindPackageEtdFile(string pkgName)
        {
            string etdFile = string.Empty;
            string loc = FindPackageLocation(pkgName);
            if (loc != string.Empty)
            {
                string fullPath = System.IO.Path.Combine(packageLibPath, loc);
                etdFile = System.IO.Path.Combine(fullPath, pkgName + ".etd");
            }
            return etdFile;
        }

        /// <summary>
        /// Builds the dimension image path from the upper-cased name plus "_D.jpg", for example
        /// SO8_D.jpg, inside the package's folder.
        /// </summary>
        static string FindPackageImageDimFile(string pkgName)
        {
            string imageFile = string.Empty;
            string loc = FindPackageLocation(pkgName);
            if (loc != string.Empty)
            {
                string fullPath = System.IO.Path.Combine(packageLibPath, loc);
                string key = pkgName.ToUpper();
                imageFile = System.IO.Path.Combine(fullPath, key + "_D.jpg");
            }
            return imageFile;
        }

        /// <summary>
        /// Builds the main image path from the upper-cased name plus ".jpg" inside the package's
        /// folder. Build passes this method to the jpg scene.
        /// </summary>
        static string FindPackageImageFile(string pkgName)
        {
            string imageFile = string.Empty;
            string loc = FindPackageLocation(pkgName);
            if (loc != string.Empty)
            {
                string fullPath = System.IO.Path.Combine(packageLibPath, loc);
                string key = pkgName.ToUpper();
                imageFile = System.IO.Path.Combine(fullPath, key + ".jpg");
            }
            return imageFile;
        }

        /// <summary>
        /// Exposes the private image lookup as a delegate for use outside this class.
        /// </summary>
        public static Func<string, string> FindPackageImage
        {
            get { return FindPackageImageFile; }
        }

        public static Func<string, string> FindPackageImageDim
        {
            get { return FindPackageImageDimFile; }
        }
        /// <summary>
        /// Removes a node from the database.
        /// </summary>
        /// <param name="aNode"></param>
        public void RemovePackageNode(XRGTreeNode aNode)
        {
            if (aNode.ID == 0)
            { return; }
            foreach (System.Windows.Forms.TreeNode lwNode in aNode.Nodes)
            {
                if (lwNode.Name != "Dummy")
                {
                    RemovePackageNode((XRGTreeNode)lwNode);
                }
            }
            XRBaseTab.XRDB_RemoveNode(EXRDB_TreeView.EXRDB_TV_Pkg,
                                    aNode.ID);
                      
        }

        /// <summary>
        /// Walks the non-helper nodes of a geometric subtree.
        /// </summary>
        /// <param name="aNode"></param>
        public void RemoveGeometricNode(XRGTreeNode aNode)
        {
            if (aNode.ID == 0)
            { return; }
            if ( aNode.Type == XRDB_CLS_Helper)
            { return; }
            foreach (System.Windows.Forms.TreeNode lwNode in aNode.Nodes)
            {
                if (lwNode.Name != "Dummy")
                {
                    RemoveGeometricNode((XRGTreeNode)lwNode);
                }
            }
        }

        /// <summary>
        /// Recursive Copying of the tree.
        /// </summary>
        /// <param name="aSource"></param>
        /// <param name="aTarget"></param>
        private void SubNodesCopy(System.Windows.Forms.TreeNode aSource,
                                  System.Windows.Forms.TreeNode aTarget)
        {
            XRGTreeNode lwTarget;
            foreach (System.Windows.Forms.TreeNode lwNode in aSource.Nodes)
            {
                if (lwNode.Name == "Dummy")
                { continue; }
                lwTarget = (XRGTreeNode)lwNode.Clone();
                aTarget.Nodes.Add(lwTarget);
                if (lwTarget.IsExpanded)
                { lwTarget.Parent.Expand(); }
                SubNodesCopy(lwNode, lwTarget);
                if (aTarget.Nodes.IndexOfKey("Dummy") != -1)
                    aTarget.Nodes.RemoveAt(aTarget.Nodes.IndexOfKey("Dummy"));
            }
        }

        /// <summary>
        /// Copies a tree from the source to the target.
        /// </summary>
        /// <param name="aSource"></param>
        /// <param name="aTarget"></param>
        private void CopyTreeView(System.Windows.Forms.TreeView aSource,
                                  System.Windows.Forms.TreeView aTarget)
        {
            gPackageFromCopy = true;
            if (aSource == aTarget)
            { return; }
            aTarget.Nodes.Clear();
            XRGTreeNode lwNode;
            foreach (XRGTreeNode Node in aSource.Nodes)
            {
                lwNode = (XRGTreeNode)Node.Clone();
                aTarget.Nodes.Add(lwNode);
                SubNodesCopy(Node, lwNode);
            }
            gPackageFromCopy = false;
        }


        /// <summary>
        /// Saves the state of the trees.
        /// </summary>
        public void SaveTreeViews()
        {
            switch (this.mCurrentState)
            { 
              case EXRTab_State.EXRSMI_sTreeView :
                    CopyTreeView(dTView, mLastShownPackagesTree );
                    break;
              case EXRTab_State.EXRSMI_sGeometricView :
                    CopyTreeView(dTView,mLastShownGeometricTree);
                    break;
            }            
            dTView.Nodes.Clear();            
        }

        /// <summary>
        /// Nothing happens if the package tree is already shown. Otherwise the current tree is
        /// saved under the old state and the state is switched. If the tree is not built yet,
        /// CreatePackageTree builds it and fills the backing copy. The backing copy is then loaded
        /// into dTView and the scene is rebuilt from the visible nodes.
        /// </summary>
        protected void DisplayTree(Object sender, EventArgs e)
        {
            if (this.mCurrentState == EXRTab_State.EXRSMI_sTreeView)
            {
                return;
            }
            SaveTreeViews();
            this.mCurrentState = EXRTab_State.EXRSMI_sTreeView;
            if (mPackagesTreeCreated == false)
            { CreatePackageTree() ; }
            CopyTreeView(mLastShownPackagesTree, dTView);
            this.Build(true, dTView);
            if (Father.Father != null)
            {
                Father.Father.DMsgArea.PutMessage(
                        XRGUI_MsgType.Report,
                        "Displaying Package Tree");
            }
            this.ClearChecked();
            this.mDispTree.Checked = true;
        }

		/// <summary>
		/// Displays the Geometric Tree.
		/// </summary>
		protected void DisplayGeometricTree(Object sender, EventArgs e)
        {
            if (this.mCurrentState == EXRTab_State.EXRSMI_sGeometricView)
            {
                return;
            }
            SaveTreeViews();
            this.mCurrentState = EXRTab_State.EXRSMI_sGeometricView;
            if (mGeometricTreeCreated == false)
            { CreateGeometricTree(); }
            CopyTreeView(mLastShownGeometricTree, dTView);
            if (Father.Father != null)
            {
                Father.Father.DMsgArea.PutMessage(
                        XRGUI_MsgType.Report,
                        "Displaying Geometric Tree");
            }
            this.ClearChecked();
            this.mGeomTree.Checked = true;
            this.Build(true, dTView);
            this.Refresh() ;
        }

		
		/// <summary>
		/// Selects a Part for CAD emulation.
		/// </summary>
        protected void SelectPart(Object sender, EventArgs e)
        {
            XRGTreeNode lwNode = (XRGTreeNode)dTView.SelectedNode;
            if (lwNode == null)
                return;
            if (lwNode.Type != ClassGeometricLeaf)
            {
                this.Father.Father.DMsgArea.PutMessage(
                    XRGUI_MsgType.Instruct,
                    "This isn't a valid part , reselect");
                return;
            }
            this.Father.Father.DMsgArea.PutMessage(
                    XRGUI_MsgType.Report,
                    "Part Selected :" +
                    dTView.SelectedNode.Text);
        }

        /// <summary>
        /// Runs only while the add-user form exists. Selecting a leaf of either tree copies the
        /// node's Name (not its Text) and ID into that form. The first time, the name box is
        /// enabled and OK disabled; in the EE flow the parameters button is enabled and OK disabled
        /// as well.
        /// </summary>
        protected override void dTView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            base.dTView_AfterSelect(sender, e);
            if (mFather.Father.Acg.AddUserExists == false)
                return;
            XRGTreeNode lwNode = (XRGTreeNode)e.Node;
            if ((lwNode.Type == ClassGeometricLeaf) ||
                (lwNode.Type == ClassPackageLeaf))
            {
                string pkgName = lwNode.Name;
                mFather.Father.Acg.fAddUser.SelPacktextBox.Text = pkgName;
                mFather.Father.Acg.fAddUser.PackageNumber = pkgName;
                mFather.Father.Acg.fAddUser.mNodeID = lwNode.ID;
                if (mFather.Father.Acg.fAddUser.UPNametextBox.Enabled == false)
                {
                    mFather.Father.Acg.fAddUser.UPNametextBox.Enabled = true;
                    mFather.Father.Acg.fAddUser.OkB.Enabled = false;
                }

                if (mFather.Father.AppType == EXR_ApplicationFlow.EXRG_EE)
                {
                    mFather.Father.Acg.fAddUser.ParametersB.Enabled = true;
                    mFather.Father.Acg.fAddUser.OkB.Enabled = false;
                }
            }

        }

		/// <summary>
		/// ToExpand is false while the collapse is processed and set back to true once it finishes.
		/// Helper nodes only collapse their sons and keep them. Any other node has its sons
		/// released (in the package state through RemovePackageNode) and replaced by a single
		/// "Dummy" child, so the node keeps its expand mark and the next expand reloads it.
		/// </summary>
		private void PackageTree_BeforeCollapse(object sender,
                                                TreeViewCancelEventArgs e)
		{                                                                     
			// In case of a root we're going to collapse its sons.
			ToExpand = false;
			XRGTreeNode lwNode = (XRGTreeNode)e.Node;

            if (gPackageFromCopy)
            { return; }

            if (lwNode.Type == XRDB_CLS_Helper)
			{
				foreach (XRGTreeNode lwSon in lwNode.Nodes)		
					lwSon.Collapse();
				ToExpand = true;
				return;
			}

            foreach (XRGTreeNode lwSon in lwNode.Nodes)
            {
                if (this.mCurrentState == EXRTab_State.EXRSMI_sTreeView)
                    RemovePackageNode(lwSon);
                else if (this.mCurrentState == EXRTab_State.EXRSMI_sGeometricView)
                    RemoveGeometricNode(lwSon);
            }
		
			lwNode.Nodes.Clear();
			lwNode.Nodes.Add("Dummy","");
			ToExpand = true ;
		}

		/// <summary>
		/// Loads a node's sons just before it opens. In the package state they come from the
		/// database, skipping the first root expand. In the geometric state a root expand after the
		/// first rebuilds the whole tree from disk, while any other node is cleared and refilled
		/// from its folder.
		/// </summary>
		private void PackageTree_BeforeExpand(object sender,
											 TreeViewCancelEventArgs e)
		{                                                                                              
			XRGTreeNode lwNode = (XRGTreeNode)e.Node;

            if (gPackageFromCopy)
            { return; }

            if (lwNode.Type == XRDB_CLS_Helper)
			{
				return;
			}
            
            if (this.mCurrentState == EXRTab_State.EXRSMI_sTreeView)
            {
                if ((lwNode.ID == 0) && mPackagesFirstTime)
                {
                    mPackagesFirstTime = false;
                    return;
                }
                else
                {	
                    // Same GetFirstSon and GetNextSon walk as in CreatePackageTree, keyed by the
                    // expanding node's ID.
                    mPNodeData = XRBaseTab.XRDB_GetFirstSon(
                        EXRDB_TreeView.EXRDB_TV_Pkg,
                        lwNode.ID,
                        IntPtr.Zero 
                        ) ;
                    mNodeData = (EXD_DB_GuiNode)Marshal.PtrToStructure(mPNodeData, 
                        typeof(EXD_DB_GuiNode)) ;
                    AddNode(ref mNodeData, lwNode.Nodes, false) ;

                    mPNodeData = XRBaseTab.XRDB_GetNextSon(
                        EXRDB_TreeView.EXRDB_TV_Pkg,
                        lwNode.ID,
                        IntPtr.Zero );
                    while (mPNodeData != IntPtr.Zero)
                    {
                        mNodeData = (EXD_DB_GuiNode)Marshal.PtrToStructure(
                            mPNodeData,
                            typeof(EXD_DB_GuiNode));
                        AddNode(ref mNodeData, lwNode.Nodes, false);

                        mPNodeData = XRBaseTab.XRDB_GetNextSon(
                            EXRDB_TreeView.EXRDB_TV_Pkg,
                            lwNode.ID,
                            IntPtr.Zero );
                    }
                }                    
            }
            else if (this.mCurrentState == EXRTab_State.EXRSMI_sGeometricView)
            {
                if ((lwNode.ID == 0) && mGeometricFirstTime)
                {
                    mGeometricFirstTime = false;
                    return;
                }

                // Expanding the geometric root again discards the shown tree and rebuilds it from
                // disk. The flags are reset first so the rebuild is not skipped and its own root
                // expand passes through.
                if (lwNode.ID == 0)
                {
                    foreach (XRGTreeNode lwSon in dTView.Nodes)
                        RemoveGeometricNode(lwSon);
                    mGeometricFirstTime = true;
                    mGeometricTreeCreated = false;
                    dTView.Nodes.Clear();
                    CreateGeometricTree() ;
                    this.Refresh();
                    
                    return ;
                }
                lwNode.Nodes.Clear();

                // FullPath starts with the root's text, so everything after the first separator is
                // the folder path below Packages. "Geometric\SMD\SO8" becomes "SMD\SO8" under
                // packageLibPath. This depends on packageLibPath having been set by an earlier
                // package table build.
                string strSeparator = "\\";
                int index = lwNode.FullPath.IndexOf(strSeparator);
                string remainingPath = lwNode.FullPath.Substring(index + strSeparator.Length);
                string fullPath = Path.Combine(packageLibPath, remainingPath);
                AddSubTreeSons(lwNode, fullPath);

                this.Refresh();
            }

        }

		/// <summary>
		/// Index of nodes displayed in the corresponding Legend 
		/// ToolStrip.
		/// </summary>
		/// <param name="toShow"></param>
		/// <param name="aTView"></param>
		protected override void Build(bool toShow, TreeView aTView)
		{
			if (toShow)
			{

				TreeList.Clear();
				RestTreeList.Clear();

				if (aTView == null)
					return;

				XRGTreeNode old = null;
				XRGTreeNode current = null;
				Point lwPoint =new Point();
				for (int i =0; i < aTView.Size.Height; i += current.Bounds.Height)
				{
					lwPoint.X = 0;
					lwPoint.Y = i;
					current = (XRGTreeNode) aTView.GetNodeAt(lwPoint);
					if (current == null)						
						break;
					old = current;

					if (current.Type == ClassPackageLeaf)
                        Insert(current, TreeList);
					else if (current.Type == ClassGeometricLeaf)
                        Insert(current, TreeList);
					else
						continue ;
				}
                this.ClearScene();
                XRJpgScene jpgScene = (XRJpgScene)(this.mScene);
                jpgScene.Display(TreeList, FindPackageImageFile);
				if (TreeList.Last != null)
				{
					BuildRest(old);					
					if (RestTreeList.Count > 0)
                        jpgScene.DisplayRest(TreeList.Count, RestTreeList);
				}
				this.AddScene();
			}
		}

		/// <summary>
		/// The first node returned after ResetIter is read and dropped before the loop, so only the
		/// nodes after it are tested; each leaf found goes into RestTreeList.
		/// </summary>
		protected override void BuildRest(XRGTreeNode aNode)
		{
			ResetIter(aNode);
			XRGTreeNode current = GetNode();
			while (current != null)
			{
				current = GetNode();
				if (current == null)
					break;

				if (current.Type == ClassPackageLeaf)
                    Insert(current, RestTreeList);
				else if (current.Type == ClassGeometricLeaf)
                    Insert(current, RestTreeList);
			}
		}


  } // XRGPackageTab

    /// <summary>
    /// Stand for a wrapper to the XRGTreeNode.
    /// Holds a reference to the tree node.
    /// </summary>
    public class NodeItem
    {
        private XRGTreeNode mNode;
        private string mName;
        private string mFileName;
        public NodeItem(XRGTreeNode aNode)
        {
            mNode = aNode;
            mFileName = "";
        }
        public XRGTreeNode GetNode()
        {
            return this.mNode;
        }
        public string Name
        {
            get
            {
                return this.mName;
            }
            set
            {
                mName = value;
            }
        }
        public string FileName
        {
            get
            {
                return this.mFileName;
            }
            set
            {
                mFileName = value;
            }
        }        
    }

	/// <summary>
	/// Carries a ScrollInfoStruct with a scroll event; it holds the struct's default value until
	/// SINFO is set.
	/// </summary>
	public class ScrollEventArgs : EventArgs
	{
		private ScrollInfoStruct _si;

		public ScrollEventArgs()
		{
		}
		public ScrollInfoStruct SINFO
		{
			get{return _si;}
			set{_si = value;}
		}     
	}
} // XRGUI
