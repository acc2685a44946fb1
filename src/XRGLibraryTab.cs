/*
 * Shows a parts library as three trees (electric, vendor and user) in the one shared TreeView
 * dTView, each filled through native calls that return a root and then walk a node's sons with
 * GetFirstSon/GetNextSon until IntPtr.Zero. Each view has an off-screen TreeView cache
 * (mLastShown*): switching views saves dTView into the cache of mCurrentState and copies the
 * chosen cache back in. Deeper levels load on demand: a collapsed node keeps a "Dummy" placeholder
 * child, LibTree_BeforeExpand fetches its sons from the native side, and LibTree_BeforeCollapse
 * hands the loaded descendants to XRDB_RemoveNode and puts a placeholder back. gFromCopy makes
 * both handlers do nothing while trees are copied or rebuilt. InitTab must run after the
 * constructor; it builds all three trees before it attaches the handlers. Build turns the library
 * leaves visible in dTView, plus the leaves after them, into the picture scene.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using XRHPanel;

namespace XRGUI
{
    /// <summary>
    /// Library tab: owns the three view caches, the toolbar and legend buttons, and the native
    /// loading of nodes into dTView.
    /// </summary>
    public class XRGLibraryTab : XRBaseTab
    {
        /// <summary>
        /// Pointer returned by the most recent native node call; every loader overwrites it and
        /// reads it right away, so it holds no state between calls.
        /// </summary>
        private IntPtr mPNodeData;
        /// <summary>
        /// Managed copy of the node at mPNodeData; it is passed by ref to AddNode.
        /// </summary>
        private EXD_DB_GuiNode mNodeData;
        /// <summary>
        /// When true, the next BeforeExpand of the electric root (ID 0) is swallowed once, so
        /// expanding a root that was just built does not load its sons a second time.
        /// </summary>
        private bool mElectricFirstTime;
        /// <summary>
        /// Same one-shot guard for the vendor root; it is set again each time the vendor tree is
        /// rebuilt.
        /// </summary>
        private bool mVendorFirstTime;
        /// <summary>
        /// Set once CreateVendorLibTree has filled the vendor cache; it is cleared only when the
        /// vendor root is expanded, which rebuilds the tree.
        /// </summary>
        private bool mVendorTreeCreated;
        /// <summary>
        /// Set once the user cache holds a tree; CreateUserTree does not check it and rebuilds on
        /// every call.
        /// </summary>
        private bool mUserTreeCreated;
        private bool mElectricTreeCreated; //true means library tree was created already
        /// <summary>
        /// While true, LibTree_BeforeExpand and LibTree_BeforeCollapse return at once; CopyTreeView
        /// raises it at its start and lowers it at its end.
        /// </summary>
        private bool gFromCopy;
        // Buttons
        protected ToolStripButton mDispElectricTree;
        /// <summary>
        /// The three view buttons are CheckOnClick; each Display* method clears all checks and then
        /// checks its own button.
        /// </summary>
        protected ToolStripButton mDispVendorTree;
        protected ToolStripButton mDispUserTree;
        protected ToolStripButton mExpand;
        protected ToolStripButton mDetails;
        protected ToolStripButton mPartNumbers;

        /// <summary>
        /// Off-screen caches holding the last state of each view; they are never shown, only copied
        /// into and out of dTView.
        /// </summary>
        protected TreeView mLastShownElectricTree;
        protected TreeView mLastShownVendorTree;
        protected TreeView mLastShownUserTree;

        // Legend Options
        protected ToolStripButton mLgndVendor;
        /// <summary>
        /// Legend entries use the same icon keys as the tree nodes, so "User.bmp" here matches the
        /// icon UpdateIcons gives user leaves.
        /// </summary>
        protected ToolStripButton mLgndLibLeaf;
        protected ToolStripButton mLgndUser;

        /// <summary>
        /// The caller allocates an EXD_UnicodeString-sized buffer; the native side writes the first
        /// vendor name into it.
        /// </summary>
        [DllImport("SeldaNiaAdapter.dll", EntryPoint = "XRDB_GetFirstVendorName")]
        public extern static void XRDB_GetFirstVendorName(int aID, IntPtr VendorName);

        /// <summary>
        /// Writes the next vendor name into the same buffer; an empty or null name ends the
        /// enumeration in CreateVendorLibTree.
        /// </summary>
        [DllImport("SeldaNiaAdapter.dll", EntryPoint = "XRDB_GetNextVendorName")]
        public extern static void XRDB_GetNextVendorName(int aID, IntPtr VendorName);

        /// <summary>
        /// Given the buffer that holds a vendor name, returns that vendor's son count, which
        /// becomes the fourth argument of the vendor group's XRGTreeNode.
        /// </summary>
        [DllImport("SeldaNiaAdapter.dll", EntryPoint = "XRDB_GetVendorNumOfSons")]
        public extern static int XRDB_GetVendorNumOfSons(int aID, IntPtr VendorName);

        
        /// <summary>
        /// No tree is built here; InitTab must be called before the tab is used. The scene gets a
        /// back reference to this tab so it can reach the tab's members.
        /// </summary>
        public XRGLibraryTab(XRG_Messages aMessage)
            : base(aMessage)
        {            
            mPNodeData = new IntPtr();
            mNodeData = new EXD_DB_GuiNode();
            mElectricFirstTime = true;
            mVendorFirstTime = true;
            mName.Text = "Library Tab";
            CreateButtons();
            CreateLegend();
            mScene = new XRGLibScene();
            mScene.Tab = this;
        }

        /// <summary>
        /// Builds the three trees once, shows the electric one and only then attaches the lazy
        /// loaders, so the Expand calls made while building do not trigger loading.
        /// </summary>
        public void InitTab(XRGTabs aFather)
        {
            // No view is shown yet, so DisplayElectricTree below shows the electric one.
            mCurrentState = EXRTab_State.EXRSMI_sUnknown;
            // Father is set before any tree is built; DisplayPartNumbers and DisplayDetails reach
            // the message area and the info form through it.
            Father = aFather;

            // Fresh caches each time InitTab runs; the Create* methods below copy into them.
            mLastShownElectricTree = new TreeView();
            mLastShownElectricTree.Nodes.Clear();

            mLastShownVendorTree = new TreeView();
            mLastShownVendorTree.Nodes.Clear();

            mLastShownUserTree = new TreeView();
            mLastShownUserTree.Nodes.Clear();

            // Each Create* method clears dTView, builds its tree there and copies it into its
            // cache, so the electric tree, built last, is what dTView holds before
            // DisplayElectricTree.
            if (!mVendorTreeCreated)
            {
                CreateVendorLibTree();
            }
            if (!mUserTreeCreated)
            {
                CreateUserTree();
            }
            if (!mElectricTreeCreated)
            {
                CreateElectricLibTree();
            }
            // mCurrentState is unknown, so SaveTreeViews saves nothing and only clears dTView
            // before the electric cache is copied in.
            DisplayElectricTree(null, null);
            // The trees were built before the loaders below were attached: no expand to skip.
            mElectricFirstTime = mVendorFirstTime = false;
            // From here on, expanding or collapsing a node in dTView calls the native side.
            dTView.BeforeExpand += LibTree_BeforeExpand;
            dTView.BeforeCollapse += LibTree_BeforeCollapse;
        }

        /// <summary>
        /// Adds three image-only legend entries to dLegend, each with a localized tooltip from
        /// TabMessages.
        /// </summary>
        private void CreateLegend()
        {
            // First Button for Manufacturer
            mLgndVendor = new ToolStripButton();
            mLgndVendor.DisplayStyle = ToolStripItemDisplayStyle.Image;
            mLgndVendor.Image = dTreeIcons.Images["Vendor.bmp"];
            mLgndVendor.ImageTransparentColor = Color.Magenta;
            mLgndVendor.Name = "Manufacturer";
            mLgndVendor.Size = new System.Drawing.Size(23, 22);
            mLgndVendor.Text = TabMessages.LegendGet(XRG_TabStrings.EXRM_Legend.EXRM_LgndVendor);
            dLegend.Items.Add(mLgndVendor);
            //second button for Series
            mLgndLibLeaf = new ToolStripButton();
            mLgndLibLeaf.DisplayStyle = ToolStripItemDisplayStyle.Image;
            mLgndLibLeaf.Image = dTreeIcons.Images["Series.bmp"];
            mLgndLibLeaf.ImageTransparentColor = Color.Magenta;
            mLgndLibLeaf.Name = "Series";
            mLgndLibLeaf.Size = new System.Drawing.Size(23, 22);
            mLgndLibLeaf.Text = TabMessages.LegendGet(XRG_TabStrings.EXRM_Legend.EXRM_LgndSeries);
            dLegend.Items.Add(mLgndLibLeaf);
            //third button for User A series
            mLgndUser = new ToolStripButton();
            mLgndUser.DisplayStyle = ToolStripItemDisplayStyle.Image;
            mLgndUser.Image = dTreeIcons.Images["User.bmp"];
            mLgndUser.ImageTransparentColor = Color.Magenta;
            mLgndUser.Name = "User";
            mLgndUser.Size = new System.Drawing.Size(23, 22);
            mLgndUser.Text = TabMessages.LegendGet(XRG_TabStrings.EXRM_Legend.EXRM_LgndUserSeries);
            dLegend.Items.Add(mLgndUser);
        }

        /// <summary>
        /// Creates the toolbar buttons, wires each Click to its handler and adds them to dIcons in
        /// display order: three view buttons, separator, expand, separator, details and part
        /// numbers.
        /// </summary>
        private void CreateButtons()
        {
            mDispElectricTree = new ToolStripButton();
            mDispElectricTree.DisplayStyle = ToolStripItemDisplayStyle.Image;
            mDispElectricTree.Image = Images.Images["TreeView.bmp"];
            mDispElectricTree.ImageTransparentColor = Color.Magenta;
            mDispElectricTree.Name = "DispElectricTree";
            mDispElectricTree.Size = new System.Drawing.Size(23, 22);
            mDispElectricTree.Text = TabMessages.ToolTipGet(XRG_TabStrings.EXRM_ToolTip.EXRM_DispElectric);
            mDispElectricTree.CheckOnClick = true;
            // Clicking calls DisplayElectricTree, which returns at once if that view is already
            // shown.
            mDispElectricTree.Click += new System.EventHandler(DisplayElectricTree);

            mDispVendorTree = new ToolStripButton();
            mDispVendorTree.DisplayStyle = ToolStripItemDisplayStyle.Image;
            mDispVendorTree.Image = Images.Images["VendorTree.bmp"];
            mDispVendorTree.ImageTransparentColor = Color.Magenta;
            mDispVendorTree.Name = "DispVendorTree";
            mDispVendorTree.Size = new System.Drawing.Size(23, 22);
            mDispVendorTree.Text = TabMessages.ToolTipGet(XRG_TabStrings.EXRM_ToolTip.EXRM_DispVendor);
            mDispVendorTree.CheckOnClick = true;
            mDispVendorTree.Click += new System.EventHandler(DisplayVendorTree);

            mDispUserTree = new ToolStripButton();
            mDispUserTree.DisplayStyle = ToolStripItemDisplayStyle.Image;
            mDispUserTree.Image = Images.Images["UserTree.bmp"];
            mDispUserTree.ImageTransparentColor = Color.Magenta;
            mDispUserTree.Name = "DispUserTree";
            mDispUserTree.Size = new System.Drawing.Size(23, 22);
            mDispUserTree.Text = TabMessages.ToolTipGet(XRG_TabStrings.EXRM_ToolTip.EXRM_DispUser);
            mDispUserTree.CheckOnClick = true;
            mDispUserTree.Click += new System.EventHandler(DisplayUserTree);

            ToolStripSeparator Sep1 = new ToolStripSeparator();
            Sep1.Size = new System.Drawing.Size(6, 25);

            mExpand = new ToolStripButton();
            mExpand.DisplayStyle = ToolStripItemDisplayStyle.Image;
            mExpand.Image = Images.Images["Expand.bmp"];
            mExpand.ImageTransparentColor = Color.Magenta;
            mExpand.Name = "Expand";
            mExpand.Size = new System.Drawing.Size(23, 22);
            mExpand.Text = TabMessages.ToolTipGet(XRG_TabStrings.EXRM_ToolTip.EXRM_Expand);
            // ExpandSubTree is inherited; it acts on the tree as shown.
            mExpand.Click += new System.EventHandler(ExpandSubTree);

            ToolStripSeparator Sep2 = new ToolStripSeparator();
            Sep2.Size = new System.Drawing.Size(6, 25);

            mDetails = new ToolStripButton();
            mDetails.DisplayStyle = ToolStripItemDisplayStyle.Image;
            mDetails.Image = Images.Images["Details.png"];
            mDetails.ImageTransparentColor = Color.Magenta;
            mDetails.Name = "Details";
            mDetails.Size = new System.Drawing.Size(23, 22);
            mDetails.Text = TabMessages.ToolTipGet(XRG_TabStrings.EXRM_ToolTip.EXRM_Details);
            mDetails.Click += new System.EventHandler(DisplayDetails);

            mPartNumbers = new ToolStripButton();
            mPartNumbers.DisplayStyle = ToolStripItemDisplayStyle.Image;
            mPartNumbers.Image = Images.Images["PartNumbers.bmp"];
            mPartNumbers.ImageTransparentColor = Color.Magenta;
            mPartNumbers.Name = "PartNumbers";
            mPartNumbers.Size = new System.Drawing.Size(23, 22);
            mPartNumbers.Text = TabMessages.ToolTipGet(XRG_TabStrings.EXRM_ToolTip.EXRM_PartNmubers);
            mPartNumbers.Click += new System.EventHandler(DisplayPartNumbers);

            dIcons.Items.Add(mDispElectricTree);
            dIcons.Items.Add(mDispVendorTree);
            dIcons.Items.Add(mDispUserTree);
            dIcons.Items.Add(Sep1);
            dIcons.Items.Add(mExpand);
            dIcons.Items.Add(Sep2);
            dIcons.Items.Add(mDetails);
            dIcons.Items.Add(mPartNumbers);
            Refresh();
        }

        /// <summary>
        /// Builds the electric tree two levels deep (the root and its direct sons); deeper levels
        /// are loaded when a node is expanded.
        /// </summary>
        public void CreateElectricLibTree()
        {
            // A second call does nothing, so the electric cache is built once per created flag.
            if (mElectricTreeCreated)
            {
                return;
            }
            dTView.Nodes.Clear();
            // The root comes from the native side and is marshalled into mNodeData before AddNode
            // turns it into an XRGTreeNode.
            mPNodeData = XRDB_GetRoot(EXRDB_TreeView.EXRDB_TV_LibElectric);
            mNodeData = (EXD_DB_GuiNode)Marshal.PtrToStructure(mPNodeData, typeof(EXD_DB_GuiNode));
            XRGTreeNode root = AddNode(ref mNodeData, dTView.Nodes, false);
            // Armed before root.Expand, so that if the handlers are attached, the BeforeExpand it
            // raises returns without loading.
            mElectricFirstTime = true;
            root.Expand();
            // The first son is read before the guarded loop; later sons come from GetNextSon,
            // which ends with IntPtr.Zero.
            mPNodeData = XRDB_GetFirstSon(EXRDB_TreeView.EXRDB_TV_LibElectric, root.ID, IntPtr.Zero);
            mNodeData = (EXD_DB_GuiNode)Marshal.PtrToStructure(mPNodeData, typeof(EXD_DB_GuiNode));
            AddNode(ref mNodeData, root.Nodes, false);
            // Only the GetNextSon calls are guarded; if one throws, the walk of the sons ends.
            try
            {
                mPNodeData = XRDB_GetNextSon(EXRDB_TreeView.EXRDB_TV_LibElectric, root.ID, IntPtr.Zero);
            }
            catch
            {
                // A thrown call is treated as the end of the sons; the nodes added so far stay in
                // the tree.
                mPNodeData = IntPtr.Zero;
                MessageBox.Show("XRDB_GetNextSon - failure");
            }
            while (mPNodeData != IntPtr.Zero)
            {
                mNodeData = (EXD_DB_GuiNode)Marshal.PtrToStructure(mPNodeData, typeof(EXD_DB_GuiNode));
                AddNode(ref mNodeData, root.Nodes, false);
                try
                {
                    mPNodeData = XRDB_GetNextSon(EXRDB_TreeView.EXRDB_TV_LibElectric, root.ID, IntPtr.Zero);
                }
                catch
                {
                    mPNodeData = IntPtr.Zero;
                    MessageBox.Show("XRDB_GetNextSon - failure");
                }
            }
            // Snapshots the finished tree into the electric cache; dTView keeps it as well until
            // another tree is built.
            CopyTreeView(dTView, mLastShownElectricTree);
            mElectricTreeCreated = true;
            Refresh();
        }

        /// <summary>
        /// Builds the vendor tree: the library root, one helper node per vendor name, and under
        /// each vendor its sons from the vendor view.
        /// </summary>
        public void CreateVendorLibTree()
        {
            if (mVendorTreeCreated)
            {
                return;
            }
            dTView.Nodes.Clear();
            mPNodeData = XRDB_GetRoot(EXRDB_TreeView.EXRDB_TV_LibVendor);
            mNodeData = (EXD_DB_GuiNode)Marshal.PtrToStructure(mPNodeData, typeof(EXD_DB_GuiNode));
            XRGTreeNode root = AddNode(ref mNodeData, dTView.Nodes, true);
            // Lets the BeforeExpand raised by root.Expand return without loading; when this method
            // is called from that handler, the nested expand is swallowed here.
            mVendorFirstTime = true;
            root.Expand();            
            EXD_UnicodeString TempName = new EXD_UnicodeString();            
            // One unmanaged buffer is reused for every vendor-name call and freed only after the
            // tree is finished.
            IntPtr PVendorName = Marshal.AllocHGlobal(Marshal.SizeOf(TempName));
            XRDB_GetFirstVendorName(root.ID, PVendorName);
            TempName = (EXD_UnicodeString)Marshal.PtrToStructure(PVendorName, typeof(EXD_UnicodeString));
            string vendorName = TempName.mData;
            // The buffer still holds the name just read, so the native side counts that vendor's
            // sons.
            int numOfSons = XRDB_GetVendorNumOfSons(root.ID, PVendorName);
            // Vendor groups are helper nodes with ID -1, which BeforeExpand leaves alone and
            // RemoveLibNode never passes to the native side.
            XRGTreeNode xrgRoot = new XRGTreeNode(vendorName, XRDB_CLS_Helper, -1, numOfSons);
            // Drops the first child the root holds after AddNode before the vendor groups are
            // added, so the root ends up with vendor groups only.
            root.Nodes.RemoveAt(0);
            root.Nodes.Add(xrgRoot);
            XRDB_GetNextVendorName(root.ID, PVendorName);
            TempName = (EXD_UnicodeString)Marshal.PtrToStructure(PVendorName, typeof(EXD_UnicodeString));
            vendorName = TempName.mData;            
            // Vendor names are read until the native side returns a null or empty name; with no
            // vendors past the first, only the first group exists.
            while (vendorName != null && vendorName != "")
            {                
                numOfSons = XRDB_GetVendorNumOfSons(root.ID, PVendorName);
                xrgRoot = new XRGTreeNode(vendorName, XRDB_CLS_Helper, -1, numOfSons);
                root.Nodes.Add(xrgRoot);
                XRDB_GetNextVendorName(root.ID, PVendorName);
                TempName = (EXD_UnicodeString)Marshal.PtrToStructure(PVendorName, typeof(EXD_UnicodeString));
                vendorName = TempName.mData;
            }

            // For each vendor group, its Name is marshalled into a buffer that the native calls
            // take as the vendor filter.
            foreach (XRGTreeNode tn in root.Nodes)
            {
                EXD_UnicodeString uName = new EXD_UnicodeString();
                IntPtr PNodeName = Marshal.AllocHGlobal(Marshal.SizeOf(uName));
                uName.mData = tn.Name;
                Marshal.StructureToPtr(uName, PNodeName, true);
                mPNodeData = XRDB_GetFirstSon(EXRDB_TreeView.EXRDB_TV_LibVendor, root.ID, PNodeName);
                // A vendor with no sons keeps an empty group; its buffer is freed before moving
                // on.
                if (mPNodeData == IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(PNodeName);
                    continue;
                }
                mNodeData = (EXD_DB_GuiNode)Marshal.PtrToStructure(mPNodeData, typeof(EXD_DB_GuiNode));
                AddNode(ref mNodeData, tn.Nodes, true);
                mPNodeData = XRDB_GetNextSon(EXRDB_TreeView.EXRDB_TV_LibVendor, root.ID, PNodeName);
                    while (mPNodeData != IntPtr.Zero)
                    {
                        mNodeData = (EXD_DB_GuiNode)Marshal.PtrToStructure(mPNodeData, typeof(EXD_DB_GuiNode));
                        AddNode(ref mNodeData, tn.Nodes, true);
                        mPNodeData = XRDB_GetNextSon(EXRDB_TreeView.EXRDB_TV_LibVendor, root.ID, PNodeName);
                    }
                Marshal.FreeHGlobal(PNodeName);
            }

            // The vendor cache is written before the created flag is set; the vendor-name buffer
            // is freed last.
            CopyTreeView(dTView, mLastShownVendorTree);
            mVendorTreeCreated = true;
            Marshal.FreeHGlobal(PVendorName);
            Refresh();
        }

        /// <summary>
        /// Rebuilds the user tree on every call: a local "User Parts" helper root whose sons are
        /// the vendor view's nodes filed under the vendor name "User", with parent ID 0.
        /// </summary>
        public void CreateUserTree()
        {
            dTView.Nodes.Clear();
            XRGTreeNode root = new XRGTreeNode("User Parts", XRDB_CLS_Helper, -1, 1);
            dTView.Nodes.Add(root);
            // Keeps the handlers from acting on root.Expand below; the CopyTreeView call at either
            // exit lowers the flag again.
            gFromCopy = true;
            EXD_UnicodeString TempName = new EXD_UnicodeString();
            IntPtr PNodeName = Marshal.AllocHGlobal(Marshal.SizeOf(TempName));
            TempName.mData = "User";
            Marshal.StructureToPtr(TempName, PNodeName, true);
            mPNodeData = XRDB_GetFirstSon(EXRDB_TreeView.EXRDB_TV_LibVendor, 0, PNodeName);
            // With no user parts, the bare root is still cached and the tree counts as created.
            if (mPNodeData == IntPtr.Zero)
            {
                CopyTreeView(dTView, mLastShownUserTree);
                mUserTreeCreated = true;
                Marshal.FreeHGlobal(PNodeName);
                Refresh();
                return;
            }
            // Expanded before the sons are added, so the cache copy below records it as expanded.
            root.Expand();
            mNodeData = (EXD_DB_GuiNode)Marshal.PtrToStructure(mPNodeData, typeof(EXD_DB_GuiNode));
            AddNode(ref mNodeData, root.Nodes, true);
            mPNodeData = XRDB_GetNextSon(EXRDB_TreeView.EXRDB_TV_LibVendor, 0, PNodeName);
            while (mPNodeData != IntPtr.Zero)
            {
                mNodeData = (EXD_DB_GuiNode)Marshal.PtrToStructure(mPNodeData, typeof(EXD_DB_GuiNode));
                AddNode(ref mNodeData, root.Nodes, true);
                mPNodeData = XRDB_GetNextSon(EXRDB_TreeView.EXRDB_TV_LibVendor, 0, PNodeName);
            }
            CopyTreeView(dTView, mLastShownUserTree);
            mUserTreeCreated = true;
            Marshal.FreeHGlobal(PNodeName);
            Refresh();
        }

        /// <summary>
        /// Copies the user tree's loaded nodes into the "User" vendor group of the vendor cache,
        /// gives them user icons and writes the result back to the vendor cache; dTView holds the
        /// vendor tree afterwards.
        /// </summary>
        protected void UpdateUserInVendorTree()
        {
            // The user cache must already hold a tree, as CreateUserTree leaves it; its only
            // top-level node is "User Parts".
            XRGTreeNode UserPartsNode = (XRGTreeNode)mLastShownUserTree.Nodes[0];
            XRGTreeNode VendorUserNodePlace = null;
            CopyTreeView(mLastShownVendorTree, dTView);
            // Keeps the expand and collapse handlers from loading or dropping nodes while nodes
            // are cloned and expanded here; set after the copy, which clears it at its end.
            gFromCopy = true;
            XRGTreeNode s1 = (XRGTreeNode)dTView.Nodes[0];

            // The code below needs a child named "User" under the vendor root; it becomes the
            // place the user nodes are copied into.
            foreach (XRGTreeNode child in s1.Nodes)
            {
                if (child.Name == "User")
                {
                    VendorUserNodePlace = child;
                    break;
                }
            }
            // If the user root holds only a placeholder or nothing, there is nothing loaded to
            // merge; the vendor cache is not rewritten.
            if (UserPartsNode.Nodes.IndexOfKey("Dummy") != -1 || UserPartsNode.Nodes.Count == 0)
            {
                gFromCopy = false;
                return;
            }
            // The body does not use node; each pass clears the group and copies all of the user
            // root's children, so after the loop the group holds one copy of them.
            foreach (XRGTreeNode node in UserPartsNode.Nodes)
            {
                XRGTreeNode tNode = node;
                VendorUserNodePlace.Nodes.Clear();
                SubNodesCopy(UserPartsNode, VendorUserNodePlace);
                VendorUserNodePlace.Expand();
            }
            // Once real nodes are present, a leftover placeholder would show as an empty row, so
            // it is removed.
            if (VendorUserNodePlace.Nodes.IndexOfKey("Dummy") != -1)
            {
                VendorUserNodePlace.Nodes.RemoveAt(VendorUserNodePlace.Nodes.IndexOfKey("Dummy"));
            }
            gFromCopy = false; 
            UpdateIcons(VendorUserNodePlace);
            // The merged tree becomes the new vendor cache, so the next DisplayVendorTree shows
            // the user parts.
            CopyTreeView(dTView, mLastShownVendorTree);
        }

        /// <summary>
        /// Walks the subtree and gives every library leaf the user icon; placeholder nodes and
        /// their children are skipped.
        /// </summary>
        protected void UpdateIcons(TreeNode node)
        {
            if (node.Name == "Dummy")
            {
                return;
            }
            // Placeholder nodes are plain TreeNodes, so the Name check above has to come before
            // this cast.
            if ((node as XRGTreeNode).Type == XRDB_CLS_LibLeaf)
            {
                node.SelectedImageKey = node.ImageKey = "User.bmp";
            }
            foreach (TreeNode child in node.Nodes)
            {
                UpdateIcons(child);
            }
        }

        /// <summary>
        /// Replaces aTarget's nodes with clones of aSource's nodes, level by level, through
        /// SubNodesCopy.
        /// </summary>
        private void CopyTreeView(TreeView aSource, TreeView aTarget)
        {
            // Raised before anything else so the handlers ignore Clear, Add and Expand on either
            // tree during the copy.
            gFromCopy = true;

            if (aSource == aTarget)
            {
                return;
            }
            // The target is cleared first, so nodes from a previous copy never mix with the new
            // ones.
            aTarget.Nodes.Clear();
            foreach (XRGTreeNode node in aSource.Nodes)
            {
                XRGTreeNode tempnode = (XRGTreeNode)node.Clone();
                aTarget.Nodes.Add(tempnode);
                SubNodesCopy(node, tempnode);
            }
            gFromCopy = false;
        }

        /// <summary>
        /// Recursively clones aSource's children into aTarget, skipping placeholders, and keeps
        /// expanded branches expanded in the copy.
        /// </summary>
        private void SubNodesCopy(TreeNode aSource, TreeNode aTarget)
        {
            foreach (TreeNode node in aSource.Nodes)
            {
                if (node.Name == "Dummy")
                {
                    continue;
                }
                XRGTreeNode tNode = (XRGTreeNode)node.Clone();
                aTarget.Nodes.Add(tNode);
                // A clone marked expanded expands its new parent, so a path that was open in the
                // source is open in the target too.
                if (tNode.IsExpanded)
                {
                    tNode.Parent.Expand();
                }
                SubNodesCopy(node, tNode);
                // A real child is now present under aTarget, so any placeholder there is dropped
                // to avoid an empty row next to loaded nodes.
                if (aTarget.Nodes.IndexOfKey("Dummy") != -1)
                {
                    aTarget.Nodes.RemoveAt(aTarget.Nodes.IndexOfKey("Dummy"));
                }
            }
        }

        /// <summary>
        /// Passes a loaded subtree to XRDB_RemoveNode depth first, children before their parent;
        /// placeholders are skipped.
        /// </summary>
        public void RemoveLibNode(XRGTreeNode aNode)
        {
            // The root (ID 0) and helper nodes are not passed on, and neither are their children,
            // since the method returns before its loop.
            if (aNode.ID == 0)
            {
                return;
            }
            if (aNode.Type == XRDB_CLS_Helper)
            {
                return;
            }
            foreach (TreeNode child in aNode.Nodes)
            {
                if (child.Name != "Dummy")
                {
                    RemoveLibNode((XRGTreeNode)child);
                }
            }
            // The vendor view is used in every state except the electric one, because user nodes
            // are also loaded from the vendor view.
            EXRDB_TreeView aView = EXRDB_TreeView.EXRDB_TV_LibVendor;
            if (mCurrentState == EXRTab_State.EXRSMI_sTreeView)
            {
                aView = EXRDB_TreeView.EXRDB_TV_LibElectric;
            }
            XRDB_RemoveNode(aView, aNode.ID);
        }

        /// <summary>
        /// Saves dTView into the cache of the view being shown, then clears dTView; in the unknown
        /// state it only clears.
        /// </summary>
        public void SaveTreeViews()
        {
            switch (mCurrentState)
            {
                case EXRTab_State.EXRSMI_sTreeView:
                    CopyTreeView(dTView, mLastShownElectricTree);
                    break;
                case EXRTab_State.EXRSMI_sVendorView:
                    CopyTreeView(dTView, mLastShownVendorTree);
                    break;
                case EXRTab_State.EXRSMI_sUserView:
                    CopyTreeView(dTView, mLastShownUserTree);
                    break;
            }
            dTView.Nodes.Clear();
        }

        /// <summary>
        /// Reloads the "User" vendor group from the native side by collapsing and expanding it,
        /// then writes the vendor cache back.
        /// </summary>
        private void UpdateVendorTree()
        {
            // The copy lowers gFromCopy at its end, so the collapse below runs
            // LibTree_BeforeCollapse and the expand reloads through LibTree_BeforeExpand, both
            // using mCurrentState to pick the native view.
            CopyTreeView(mLastShownVendorTree, dTView);
            XRGTreeNode s1 = (XRGTreeNode)dTView.Nodes[0];
            foreach (XRGTreeNode child in s1.Nodes)
            {
                if (child.Name == "User")
                {
                    // If no "User" group exists, s1 stays the vendor root and the whole tree is
                    // reloaded.
                    s1 = child;
                    break;
                }
            }
            // Selection is cleared first so it does not remain on a node the collapse discards.
            dTView.SelectedNode = null;
            s1.Collapse();
            ExpandSubTree(s1);
            CopyTreeView(dTView, mLastShownVendorTree);
        }

        /// <summary>
        /// Follows ElectricalPath from the electric root by node names and reloads the node it
        /// reaches by collapsing and expanding it, then writes the electric cache back.
        /// </summary>
        private void UpdateElectricTree(string ElectricalPath)
        {
            char[] delimiters = new char[2];
            delimiters[0] = '/';
            delimiters[1] = '\\';
            // Both slash kinds separate segments, so "Power/Relays" and "Power\Relays" both give
            // ["Power", "Relays"]; "Power//Relays" gives an empty middle segment, which matches
            // only a child named "".
            string[] strPath = ElectricalPath.Split(delimiters);
            int NumOfnodes = strPath.Length;
            CopyTreeView(mLastShownElectricTree, dTView);
            XRGTreeNode s1 = (XRGTreeNode)dTView.Nodes[0];
            // If the root's sons were never loaded, the path cannot be followed; dTView keeps the
            // copy and the cache is not rewritten.
            if (s1.Nodes.IndexOfKey("Dummy") != -1)
            {
                return;
            }
            bool found = false;
            // Each segment must name a child of the node reached so far; for ["Power", "Relays"]
            // s1 goes root to Power to Relays.
            for (int i = 0; i < NumOfnodes; i++)
            {
                if (s1.Nodes.IndexOfKey("Dummy") != -1)
                {
                    return;
                }
                found = false;
                foreach (XRGTreeNode child in s1.Nodes)
                {
                    if (child.Name == strPath[i])
                    {
                        found = true;
                        s1 = child;
                        break;
                    }
                }
                // Any segment with no matching child leaves the tree unchanged; the copy is
                // written back and nothing is reloaded.
                if (!found)
                {
                    CopyTreeView(dTView, mLastShownElectricTree);
                    return;
                }
            }
            // The target's sons are not loaded, so there is nothing to refresh.
            if (s1.Nodes.IndexOfKey("Dummy") != -1)
            {
                CopyTreeView(dTView, mLastShownElectricTree);
                return;
            }
            // If the target has a "User" child, that child is reloaded instead of the target
            // itself.
            foreach (XRGTreeNode child in s1.Nodes)
            {
                if (child.Name == "User")
                {
                    s1 = child;
                    break;
                }
            }
            dTView.SelectedNode = null;
            // With the handlers attached and gFromCopy lowered, the collapse releases the loaded
            // sons and puts a placeholder back, and the expand fetches them again from the
            // electric view.
            s1.Collapse();
            s1.Expand();
            CopyTreeView(dTView, mLastShownElectricTree);
        }

        /// <summary>
        /// First half of a pair with EndBackUpdate: stops redrawing, saves the shown view, shows
        /// aView's copy under aState and detaches the AfterExpand and AfterCollapse handlers.
        /// </summary>
        private void BeginBackUpdate(TreeView aView, EXRTab_State aState)
        {
            dTView.BeginUpdate();
            SaveTreeViews();
            CopyTreeView(aView, dTView);
            mCurrentState = aState;
            // Removing with a new delegate of the same method detaches the existing subscription,
            // since delegates with the same target and method are equal.
            dTView.AfterExpand -= new TreeViewEventHandler(Tree_AfterExpand);
            dTView.AfterCollapse -= new TreeViewEventHandler(Tree_AfterCollapse);
        }

        /// <summary>
        /// Second half of the pair: writes dTView back into aView, restores aRestoreView and its
        /// state, resumes redrawing and reattaches the handlers; each Begin needs one End, or
        /// drawing stays suspended and the handlers stay off.
        /// </summary>
        private void EndBackUpdate(TreeView aView, EXRTab_State aRestoreState, TreeView aRestoreView)
        {
            mCurrentState = aRestoreState;
            CopyTreeView(dTView, aView);
            CopyTreeView(aRestoreView, dTView);
            dTView.EndUpdate();
            dTView.AfterExpand += new TreeViewEventHandler(Tree_AfterExpand);
            dTView.AfterCollapse += new TreeViewEventHandler(Tree_AfterCollapse);
        }

        /// <summary>
        /// Searches the loaded part of aNode's subtree for a node whose Name equals
        /// LibraryPartNumber and selects and focuses it.
        /// </summary>
        protected void SelectUpdatedNode(TreeNode aNode, string LibraryPartNumber)
        {
            if (aNode.Nodes.Count > 0)
            {
                // Placeholders are plain TreeNodes, so this check must come before the loop that
                // casts each child to XRGTreeNode; an unloaded level is not searched.
                if (aNode.Nodes.ContainsKey("Dummy"))
                {
                    return;
                }
                foreach (XRGTreeNode child in aNode.Nodes)
                {
                    if (child.Name == LibraryPartNumber)
                    {
                        dTView.SelectedNode = child;
                        dTView.Select();
                        break;
                    }
                }
            }
            // The search goes on below every child even after a match, so when several nodes
            // match, the last one reached stays selected.
            foreach (TreeNode child in aNode.Nodes)
            {
                SelectUpdatedNode(child, LibraryPartNumber);
            }
        }

        protected override void dTView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            base.dTView_AfterSelect(sender, e);
            // Only while a mapping form is open, and only for library leaves, is the chosen part's
            // name and ID passed to that form.
            if (mFather.Father.Acg.AddMappingExists)
            {
                XRGTreeNode tNode = (XRGTreeNode)e.Node;
                if (tNode.Type == XRDB_CLS_LibLeaf)
                {
                    string LibraryPartNumber = tNode.Name;
                    mFather.Father.Acg.fAddMapping.NewLibTexBox.Text = LibraryPartNumber;
                    mFather.Father.Acg.fAddMapping.LibraryPartNumber = LibraryPartNumber;
                    mFather.Father.Acg.fAddMapping.mNodeID = tNode.ID;
                }
            }
        }

        public void UpdateNode(string ElectricalPath, string LibraryPartNumber)
        {
            // CreateUserTree clears dTView and rebuilds it without a SaveTreeViews call, so what
            // dTView showed before is not written to its cache.
            CreateUserTree();
            UpdateUserInVendorTree();
            // The state is set without copying into dTView, so dTView keeps what
            // UpdateElectricTree left there; it is set first, so that the node is reloaded from
            // the electric view.
            mCurrentState = EXRTab_State.EXRSMI_sTreeView;
            UpdateElectricTree(ElectricalPath);
        }

        /// <summary>
        /// Switching to the view already shown does nothing; otherwise the view shown is saved to
        /// its cache, the cached tree is copied in and the picture scene is rebuilt from its
        /// visible nodes.
        /// </summary>
        protected void DisplayElectricTree(object sender, EventArgs e)
        {
            if (mCurrentState == EXRTab_State.EXRSMI_sTreeView)
            {
                return;
            }
            SaveTreeViews();
            mCurrentState = EXRTab_State.EXRSMI_sTreeView;
            CopyTreeView(mLastShownElectricTree, dTView);
            Build(true, dTView);
            ClearChecked();
            mDispElectricTree.Checked = true;
        }

        /// <summary>
        /// Same switching steps as DisplayElectricTree, except the button check is updated before
        /// the scene is built.
        /// </summary>
        protected void DisplayVendorTree(object sender, EventArgs e)
        {
            if (mCurrentState == EXRTab_State.EXRSMI_sVendorView)
            {
                return;
            }
            SaveTreeViews();
            mCurrentState = EXRTab_State.EXRSMI_sVendorView;
            CopyTreeView(mLastShownVendorTree, dTView);
            ClearChecked();
            mDispVendorTree.Checked = true;
            Build(true, dTView);
        }

        /// <summary>
        /// Same switching steps as the other views; it also marks the user tree as created.
        /// </summary>
        public void DisplayUserTree(Object sender, EventArgs e)
        {
            if (mCurrentState == EXRTab_State.EXRSMI_sUserView)
            {
                return;
            }
            SaveTreeViews();
            mCurrentState = EXRTab_State.EXRSMI_sUserView;
            CopyTreeView(mLastShownUserTree, dTView);
            ClearChecked();
            mDispUserTree.Checked = true;
            Build(true, dTView);
            mUserTreeCreated = true;
        }

        /// <summary>
        /// Shows the part-number message in an OK-only box; for any result other than OK the same
        /// message goes to the info form with its icons turned off.
        /// </summary>
        protected void DisplayPartNumbers(object sender, EventArgs e)
        {
            DialogResult DialogR;
            DialogR = MessageBox.Show(Father.Father.DMsgArea.Message.MsgGet(XRG_Messages.EXRM_Message.EXRM_PartNumber), "",
                MessageBoxButtons.OK);
            if (DialogR == DialogResult.OK)
            {
                return;
            }
            else
            {
                StringBuilder Mess = new StringBuilder(mMessage.MsgGet(XRG_Messages.EXRM_Message.EXRM_PartNumber));
                Father.Father.InfoForm.ShowText(Mess, "", 0);
                Father.Father.InfoForm.ActivateInfoFormIcons(false);
            }
        }

        /// <summary>
        /// Nothing happens with no selection; grouping and helper nodes only get a "not supported"
        /// report.
        /// </summary>
        protected void DisplayDetails(object sender, EventArgs e)
        {
            if (dTView.SelectedNode == null)
            {
                return;
            }
            // Shows the selected library node's details, picture name and dimensions in the info
            // form.
            StringBuilder detailsStr;
            XRGTreeNode inNode = (XRGTreeNode)dTView.SelectedNode;
            int iType = inNode.Type;
            if (iType == XRDB_CLS_GenNode || iType == XRDB_CLS_Helper)
            {
                Father.Father.DMsgArea.PutMessage(XRGUI_MsgType.Report, mMessage.MsgGet(XRG_Messages.EXRM_Message.EXRM_DetailsNotSup));
                return;
            }
            // The header is underlined with one "=" per character of the whole header string,
            // newline and space included; a header 20 characters long gets 20 "=" characters.
            detailsStr = new StringBuilder(mMessage.MsgGet(XRG_Messages.EXRM_Message.EXRM_DetailsOf) + inNode.Name + " \n");
            int len = detailsStr.ToString().Length;
            while (len-- > 0)
            {
                detailsStr.Append("=");
            }
            detailsStr.Append("\n");
            EXD_GUIDetails Details = new EXD_GUIDetails();            
            // The buffer is allocated here for the native side to fill with the details text; it
            // is freed at the end of the method.
            IntPtr PDetails = Marshal.AllocHGlobal(Marshal.SizeOf(Details));
            // Details, like the picture name below, are taken from the electric view only while
            // the electric tree is shown.
            if (mCurrentState == EXRTab_State.EXRSMI_sTreeView)
            {
                XRDB_GetDetails(EXRDB_TreeView.EXRDB_TV_LibElectric, inNode.ID, PDetails);
            }
            else
            {
                XRDB_GetDetails(EXRDB_TreeView.EXRDB_TV_LibVendor, inNode.ID, PDetails);
            }
            Details = (EXD_GUIDetails)Marshal.PtrToStructure(PDetails, typeof(EXD_GUIDetails));

            EXD_UnicodeString NameJpg = new EXD_UnicodeString();
            IntPtr PNameJpg = Marshal.AllocHGlobal(Marshal.SizeOf(NameJpg));
            if (mCurrentState == EXRTab_State.EXRSMI_sTreeView)
            {
                XRDB_GetJpg(EXRDB_TreeView.EXRDB_TV_LibElectric, inNode.ID, PNameJpg);
            }
            else
            {
                XRDB_GetJpg(EXRDB_TreeView.EXRDB_TV_LibVendor, inNode.ID, PNameJpg);
            }
            NameJpg = (EXD_UnicodeString)Marshal.PtrToStructure(PNameJpg, typeof(EXD_UnicodeString));
            Image JPGimage;
            // An empty picture name falls back to the "default_jpg" resource.
            if (NameJpg.mData.Length > 0)
            {
                JPGimage = Image.FromFile(NameJpg.mData);
            }
            else
            {
                JPGimage = (Image)resources.GetObject("default_jpg");
            }
            if (NameJpg.mData.Length > 0)
            {
                // The info form gets the picture path with its last extension cut off, so
                // "parts/r1.jpg" becomes "parts/r1".
                Father.Father.InfoForm.SetHsfAndJpg(NameJpg.mData.Substring(0, NameJpg.mData.LastIndexOf(".")));
            }
            else
            {
                Father.Father.InfoForm.SetHsfAndJpg(null);
            }
            detailsStr.Append(Details.mData);
            Father.Father.InfoForm.ShowText(detailsStr, inNode.Name, inNode.Type);
            Father.Father.InfoForm.DimmedDimensions(true);
            // GetDimensionsDetails is called after the info form has dimmed its dimensions.
            GetDimensionsDetails(inNode);
            // The image is disposed and both native buffers freed before returning.
            JPGimage.Dispose();
            Marshal.FreeHGlobal(PDetails);
            Marshal.FreeHGlobal(PNameJpg);
        }

        /// <summary>
        /// ToExpand is false until the collapse is handled; gFromCopy skips all of this during tree
        /// copies.
        /// </summary>
        private void LibTree_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            XRGTreeNode tmpNode = (XRGTreeNode)e.Node;
            if (gFromCopy)
            {
                return;
            }
            ToExpand = false;
            // Helper nodes keep their children: only those children are collapsed, so a vendor
            // group stays filled.
            if (tmpNode.Type == XRDB_CLS_Helper)
            {
                foreach (XRGTreeNode t1 in tmpNode.Nodes)
                {
                    t1.Collapse();
                }
                ToExpand = true;
                return;
            }
            // Loaded children are released on the native side, then replaced by one placeholder so
            // the node still shows an expand sign and reloads on the next expand.
            foreach (XRGTreeNode child in tmpNode.Nodes)
            {
                RemoveLibNode(child);
            }
            tmpNode.Nodes.Clear();
            // The placeholder has Name "Dummy" and empty text; the rest of the tab finds it by
            // that key and Build skips rows with empty text.
            tmpNode.Nodes.Add("Dummy", "");
            ToExpand = true;
        }

        /// <summary>
        /// Loads the sons of the node being expanded from the native view that matches
        /// mCurrentState.
        /// </summary>
        private void LibTree_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            XRGTreeNode TNode = (XRGTreeNode)e.Node;
            EXRDB_TreeView aView = EXRDB_TreeView.EXRDB_TV_LibElectric;
            if (gFromCopy)
            {
                return;
            }
            // Helper nodes get their children when the tree is built, so nothing is fetched for
            // them.
            if (TNode.Type == XRDB_CLS_Helper)
            {
                return;
            }            
            if (mCurrentState == EXRTab_State.EXRSMI_sTreeView)
            {
                // The one-shot guard swallows the expand raised while the electric root is built;
                // later expands of the root load normally.
                if (TNode.ID == 0 && mElectricFirstTime)
                {
                    mElectricFirstTime = false;
                    return;
                }
                // Sons are fetched by the node's ID with no name filter; the loop ends when
                // GetNextSon returns IntPtr.Zero.
                mPNodeData = XRDB_GetFirstSon(aView, TNode.ID, IntPtr.Zero);
                mNodeData = (EXD_DB_GuiNode)Marshal.PtrToStructure(mPNodeData, typeof(EXD_DB_GuiNode));
                AddNode(ref mNodeData, TNode.Nodes, false);
                mPNodeData = XRDB_GetNextSon(aView, TNode.ID, IntPtr.Zero);
                while (mPNodeData != IntPtr.Zero)
                {
                    mNodeData = (EXD_DB_GuiNode)Marshal.PtrToStructure(mPNodeData, typeof(EXD_DB_GuiNode));                    
                    AddNode(ref mNodeData, TNode.Nodes, false);
                    mPNodeData = XRDB_GetNextSon(aView, TNode.ID, IntPtr.Zero);
                }
            }
            else
            {
                aView = EXRDB_TreeView.EXRDB_TV_LibVendor;
                if (mCurrentState == EXRTab_State.EXRSMI_sVendorView)
                {

                    // The one-shot guard swallows the expand raised by root.Expand in
                    // CreateVendorLibTree, including the nested one when the rebuild below runs.
                    if (TNode.ID == 0 && mVendorFirstTime)
                    {
                        mVendorFirstTime = false;
                        return;
                    }
                    // Expanding the vendor root later rebuilds the whole vendor tree: loaded nodes
                    // are released, both flags are reset and CreateVendorLibTree runs again.
                    if (TNode.ID == 0)
                    {
                        foreach (XRGTreeNode child in dTView.Nodes)
                        {
                            RemoveLibNode(child);
                        }
                        mVendorFirstTime = true;
                        mVendorTreeCreated = false;
                        dTView.Nodes.Clear();
                        CreateVendorLibTree();
                        return;
                    }
                    else
                    {
                        // A vendor node's sons are filtered by its VendorName, marshalled into a
                        // buffer that is freed after the loop.
                        EXD_UnicodeString PName = new EXD_UnicodeString();
                        IntPtr ptrPName = Marshal.AllocHGlobal(Marshal.SizeOf(PName));
                        PName.mData = TNode.VendorName;
                        Marshal.StructureToPtr(PName, ptrPName, true);
                        mPNodeData = XRDB_GetFirstSon(aView, TNode.ID, ptrPName);
                        mNodeData = (EXD_DB_GuiNode)Marshal.PtrToStructure(mPNodeData, typeof(EXD_DB_GuiNode));
                        AddNode(ref mNodeData, TNode.Nodes, true);
                        mPNodeData = XRDB_GetNextSon(aView, TNode.ID, ptrPName);
                        while (mPNodeData != IntPtr.Zero)
                        {
                            mNodeData = (EXD_DB_GuiNode)Marshal.PtrToStructure(mPNodeData, typeof(EXD_DB_GuiNode));
                            AddNode(ref mNodeData, TNode.Nodes, true);
                            mPNodeData = XRDB_GetNextSon(aView, TNode.ID, ptrPName);
                        }
                        Refresh();
                        Marshal.FreeHGlobal(ptrPName);                        
                    }
                }
                else
                {
                    // User view nodes come from the vendor view filtered by the vendor name
                    // "User", the same filter CreateUserTree uses.
                    if (mCurrentState == EXRTab_State.EXRSMI_sUserView)
                    {
                        EXD_UnicodeString PName = new EXD_UnicodeString();
                        IntPtr ptrPName = Marshal.AllocHGlobal(Marshal.SizeOf(PName));
                        PName.mData = "User";
                        Marshal.StructureToPtr(PName, ptrPName, true);
                        mPNodeData = XRDB_GetFirstSon(aView, TNode.ID, ptrPName);
                        mNodeData = (EXD_DB_GuiNode)Marshal.PtrToStructure(mPNodeData, typeof(EXD_DB_GuiNode));
                        AddNode(ref mNodeData, TNode.Nodes, true);
                        mPNodeData = XRDB_GetNextSon(aView, TNode.ID, ptrPName);
                        while (mPNodeData != IntPtr.Zero)
                        {
                            mNodeData = (EXD_DB_GuiNode)Marshal.PtrToStructure(mPNodeData, typeof(EXD_DB_GuiNode));
                            AddNode(ref mNodeData, TNode.Nodes, true);
                            mPNodeData = XRDB_GetNextSon(aView, TNode.ID, ptrPName);
                        }
                        Refresh();
                        Marshal.FreeHGlobal(ptrPName);                        
                    }
                }
            }
        }

        /// <summary>
        /// Fills TreeList with the library leaves visible in aTView, read top to bottom by pixel
        /// row, shows them in the scene, then adds the following library leaves as the rest list.
        /// </summary>
        protected override void Build(bool toShow, TreeView aTView)
        {
            // With toShow false nothing happens; a null view leaves both lists empty and the scene
            // untouched.
            if (toShow)
            {
                TreeList.Clear();
                RestTreeList.Clear();
                if (aTView == null)
                {
                    return;
                }
                TreeNode currNode = null;
                XRGTreeNode iterNode = null;
                Point iterPoint;
                iterPoint = new Point();                
                // Rows are probed down the left edge, stepping by the height of the node just
                // found; with a 200-pixel view and 18-pixel rows, y runs 0, 18, ... 198, so at
                // most 12 rows are read.
                for (int i = 0; i < aTView.Size.Height; i += currNode.Bounds.Height)
                {
                    iterPoint.X = 0;
                    iterPoint.Y = i;
                    currNode = aTView.GetNodeAt(iterPoint);
                    // GetNodeAt returns null below the last visible row, which ends the scan.
                    if (currNode == null)
                    {
                        break;
                    }
                    // iterNode is set only to a node found, so after the loop it holds the last
                    // visible node reached, where BuildRest starts.
                    iterNode = (XRGTreeNode)currNode;
                    // Placeholder rows have empty text and are not added to the list.
                    if (currNode.Text == "")
                    {
                        continue;
                    }
                    if (iterNode.Type == XRDB_CLS_LibLeaf)
                    {
                        Insert(iterNode, TreeList);
                    }
                }
                // The old scene is cleared before the visible leaves are displayed.
                ClearScene();
                ((XRJpgScene)mScene).Display(TreeList, null);
                // The rest list is built only when at least one visible leaf was found;
                // DisplayRest takes the visible count as its first argument.
                if (TreeList.Last != null)
                {
                    BuildRest(iterNode);
                    if (RestTreeList.Count > 0)
                    {
                        ((XRJpgScene)mScene).DisplayRest(TreeList.Count, RestTreeList);
                    }
                }
                AddScene();
            }
        }

        /// <summary>
        /// Goes on from aNode through the iterator and collects every later library leaf into
        /// RestTreeList.
        /// </summary>
        protected override void BuildRest(XRGTreeNode aNode)
        {
            ResetIter(aNode);
            // aNode itself is the last visible row, already in TreeList.
            GetNode();
            // Each later GetNode call yields the next node until null; only library leaves go into
            // RestTreeList.
            XRGTreeNode tempNode = GetNode();
            while (tempNode != null)
            {
                if (tempNode.Type == XRDB_CLS_LibLeaf)
                {
                    Insert(tempNode, RestTreeList);
                }
                tempNode = GetNode();
            }
        }
    }
}
