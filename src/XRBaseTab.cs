/*
 * Base tab control that shows a tree of database nodes in a scrolling tree view and keeps it in
 * step with a scene panel. Node data arrives in P/Invoke structures, and AddNode places each node,
 * grouping non-vendor library leaves under one helper node per vendor. Expanding, collapsing and
 * scrolling the tree call the virtual Build, which subclasses override to refresh the linked list
 * of NodeItem entries and the scene; the list itself is kept with Insert, InsertAfter, Remove and
 * Clear. ResetIter and GetNode walk the rows that are shown, in order, while the owning tabs
 * object reached through Father.Father receives state transitions, scene panels and detail
 * requests.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace XRGUI
{
    public partial class XRBaseTab : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Cleared by ExpandSubTree while it opens a subtree, so Tree_AfterExpand skips its
        /// rebuild; it is also the show flag passed to Build by the expand and collapse handlers.
        /// </summary>
        public bool ToExpand = true;

        /// <summary>
        /// Scroll position at the last rebuild done in treeView_Scroll; starts at 0.
        /// </summary>
        private int mScrollPos = 0;

        /// <summary>
        /// Character count of the fixed name and path buffers in the marshaled structures below.
        /// </summary>
        public const int XRDB_PathLen = 512;
        public const int XRDB_IDLen = 100;
        public const int XDP_Entries = 10;

        /// <summary>
        /// Character count of the inline buffer in EXD_GUIDetails.
        /// </summary>
        public const int XRDB_HugeStringLen = 25600;

        /* Node types */
        public const int XRDB_CLS_BaseNode = 200;
        /// <summary>
        /// These codes are compared with XRGTreeNode.Type; Tree_AfterExpand treats GenNode,
        /// PkgNode, Helper and MapFPart as grouping types that need no rebuild.
        /// </summary>
        public const int XRDB_CLS_Node = 201;
        public const int XRDB_CLS_BaseLeaf = 202;
        /// <summary>
        /// AddNode files each non-vendor node of this type under a helper node named after its
        /// vendor.
        /// </summary>
        public const int XRDB_CLS_LibLeaf = 203;
        public const int XRDB_CLS_GenNode = 204;
        public const int XRDB_CLS_PkgNode = 205;
        public const int XRDB_CLS_PkgLeaf = 206;
        public const int XRDB_CLS_LibNode = 207;
        public const int XRDB_CLS_GenLeaf = 208;
        public const int XRDB_CLS_GeometricLeaf = 209;

        public const int XRDB_CLS_MapBasePart = 210; // File mapping nodes 
        public const int XRDB_CLS_MapFPart = 211;
        public const int XRDB_CLS_MapLibPart = 212;
        public const int XRDB_CLS_MapLibList = 213;
        public const int XRDB_CLS_MapSelectedLibPart = 214;
        public const int XRDB_CLS_MapMissingLibPart = 215;
        public const int XRDB_CLS_MapSelMissLibPart = 216;
        public const int XRDB_CLS_MapUserLibPart = 217;
        public const int XRDB_CLS_MapSelUserLibPart = 218;
        public const int XRDB_CLS_MapObsoliteLibPart = 219;
        public const int XRDB_CLS_MapSelObsLibPart = 220;
        public const int XRDB_CLS_MapUserObsLibPart = 221;
        public const int XRDB_CLS_MapSelUserObsLibPart = 222;

        public const int XRDB_CLS_FactoryRefDes = 230;
        public const int XRDB_CLS_Failed1RefDes = 231;
        public const int XRDB_CLS_Failed2RefDes = 232;
        public const int XRDB_CLS_Failed3RefDes = 233;
        public const int XRDB_CLS_Failed4RefDes = 234;

        /// <summary>
        /// AddNode gives such helpers the ID -1 and the vendor name as their name.
        /// </summary>
        public const int XRDB_CLS_Helper = 300; //special node that has no real father in the XRDB

        public const int XRDB_CLS_FactoryNoMap = 1001;     // status for component in factory 
        /// <summary>
        /// Tree_MouseDoubleClick reacts only to NoMap nodes in the no-mapping state and to
        /// UnknownMap nodes in the unknown state; PartialMap has no case there.
        /// </summary>
        public const int XRDB_CLS_FactoryPartialMap = 1002;
        public const int XRDB_CLS_FactoryUnknownMap = 1003;


        /// <summary>
        /// Cursor of GetNode; set by ResetIter and left null once the walk passes the last shown
        /// row.
        /// </summary>
        protected XRGTreeNode mIter;
        /// <summary>
        /// Owning tabs object; its Father supplies transitions, the ACG forms, the message area,
        /// TabPanel and InfoForm, so those calls need both levels set.
        /// </summary>
        protected XRGTabs mFather = null;
        public XRG_Messages mMessage = null;
        /// <summary>
        /// Used by SearchTreeNode, InsertAfter, Remove and Clear; its Count is passed to the scene
        /// on selection and bounds the CancelSelection loop when scrolling.
        /// </summary>
        private LinkedList<NodeItem> mTreeList = null; // HOLD WHOLE TREE ITEMS
        /// <summary>
        /// Filled only through Insert when a caller passes it; exposed as RestTreeList.
        /// </summary>
        private LinkedList<NodeItem> mRestTreeList = null;
        /// <summary>
        /// Static, so one instance is shared by every tab.
        /// </summary>
        protected static XRG_TabStrings TabMessages = new XRG_TabStrings();

        /// <summary>
        /// Built in the message constructor from the XRJpgScene type, so lookups use that type's
        /// resources, not this control's.
        /// </summary>
        protected System.ComponentModel.ComponentResourceManager resources;
        /// <summary>
        /// Cast to XRJpgScene by the selection, scroll and ClearJpgScene code, so it must be of
        /// that type before those run.
        /// </summary>
        public XRGBaseScene mScene = null;
        /// <summary>
        /// Chooses what a double-click on a node does.
        /// </summary>
        public EXRTab_State mCurrentState;


        /// <summary>
        /// Sequential layout with one inline string buffer of XRDB_HugeStringLen characters;
        /// Marshal.SizeOf of it gives the size of unmanaged memory to hand to a native call.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct EXD_GUIDetails
        {

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = XRDB_HugeStringLen)]
            public string mData;

        }

        /// <summary>
        /// Same shape with XRDB_PathLen characters; AddNode uses it to receive a vendor name.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct EXD_UnicodeString
        {

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = XRDB_PathLen)]
            public string mData;

        }


        /// <summary>
        /// IntPtr parameters take caller-allocated unmanaged memory; AddNode shows the pattern with
        /// XRDB_GetLeafVendorName: AllocHGlobal of Marshal.SizeOf of the struct, the call,
        /// PtrToStructure, then FreeHGlobal.
        /// </summary>
        [DllImport("XRobustAdapter.dll")]
        public static extern void XRDB_GetDetails(EXRDB_TreeView aTree, Int32 aID, IntPtr Data);
        [DllImport("XRobustAdapter.dll")]
        public static extern void XRDB_GetLeafVendorName(Int32 aID, IntPtr aVendorName);

        [DllImport("XRobustAdapter.dll")]
        public static extern void XRDB_RemoveNode(EXRDB_TreeView aTree, Int32 aID);

        [DllImport("XRobustAdapter.dll")]
        public static extern IntPtr XRDB_GetFirstSon(EXRDB_TreeView aTree, Int32 aID, IntPtr VendorName);

        [DllImport("XRobustAdapter.dll")]
        public static extern IntPtr XRDB_GetNextSon(EXRDB_TreeView aTree, Int32 aID, IntPtr VendorName);

        [DllImport("XRobustAdapter.dll")]
        public static extern IntPtr XRDB_GetRoot(EXRDB_TreeView aTree);

        [DllImport("XRobustAdapter.dll")]
        public static extern void XRDB_GetJpg(EXRDB_TreeView aTree, Int32 aID, IntPtr aJpgPath);

        /// <summary>
        /// The XRM_ functions mirror the XRDB_ set, with the same tree and ID arguments but no
        /// vendor-name buffer on the son queries.
        /// </summary>
        [DllImport("XRobustAdapter.dll")]
        public static extern void XRM_RemoveNode(EXRDB_TreeView aTree, Int32 aID);

        [DllImport("XRobustAdapter.dll")]
        public static extern IntPtr XRM_GetFirstSon(EXRDB_TreeView aTree, Int32 aID);

        [DllImport("XRobustAdapter.dll")]
        public static extern IntPtr XRM_GetNextSon(EXRDB_TreeView aTree, Int32 aID);

        [DllImport("XRobustAdapter.dll")]
        public static extern IntPtr XRM_GetRoot(EXRDB_TreeView aTree);

        [DllImport("XRobustAdapter.dll")]
        public static extern void XRM_GetDetails(EXRDB_TreeView aTree, Int32 aID, IntPtr Data);

        [DllImport("XRobustAdapter.dll")]
        public static extern void XRM_GetJpg(EXRDB_TreeView aTree, Int32 aID, IntPtr aJpgPath);

        /// <summary>
        /// Field order and sizes must match the native node layout: a name buffer of XRDB_PathLen
        /// characters, then type, ID and son count as 32-bit integers. AddNode passes these four
        /// values to XRGTreeNode.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct EXD_DB_GuiNode
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = XRDB_PathLen)]
            public string mName;
            public Int32 mType;
            public Int32 mID; //for the database
            public Int32 mNumOfSons;
        }


        /// <summary>
        /// Returns the tab font size as a double; the constructor casts it to float.
        /// </summary>
        [DllImport("XDConfig.dll")]
        private static extern double XRG_GetTabFont();

        /// <summary>
        /// Does only the designer setup: dTView, the lists and resources stay null, so the tree and
        /// list methods need the other constructor.
        /// </summary>
        public XRBaseTab()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the XRBaseTab class.
        /// </summary>
        /// <param name="aMessage">XRG message database.</param>
        public XRBaseTab(XRG_Messages aMessage)
        {
            // InitializeComponent must run first, because InitTreeView uses dTreeIcons as the
            // tree's ImageList.
            InitializeComponent();
            InitTreeView();

            mMessage = aMessage;
            dTView.Sort();

            resources = new System.ComponentModel.ComponentResourceManager(typeof(XRJpgScene));


            mTreeList = new LinkedList<NodeItem>();
            mRestTreeList = new LinkedList<NodeItem>();

            dIcons.Text = "toolStrip1";
            mName.Text = "Base";


            // The font family is kept; only the size comes from the native config.
            float font_size = (float)XRG_GetTabFont();
            dTView.Font = new Font(dTView.Font.FontFamily, font_size);



        }
        /// <summary>
        /// Customize the tree/explorer control
        /// </summary>
        private void InitTreeView()
        {
            this.dTView = new XRGUI.MyScrollTree();
            this.dTView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top
                        | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dTView.BackColor = System.Drawing.SystemColors.Window;
            this.dTView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dTView.ForeColor = System.Drawing.SystemColors.ControlText;
            // "empty.bmp" is a key in dTreeIcons, used as the default image for nodes without
            // their own key.
            this.dTView.ImageKey = "empty.bmp";
            this.dTView.ImageList = this.dTreeIcons;
            this.dTView.Location = new System.Drawing.Point(0, 25);
            this.dTView.Margin = new System.Windows.Forms.Padding(0);
            this.dTView.Name = "dTView";
            this.dTView.SelectedImageKey = "empty.bmp";
            this.dTView.Size = new System.Drawing.Size(357, 340);
            this.dTView.TabIndex = 2;
            // Each of these handlers may call Build, so these events drive the rebuilds.
            this.dTView.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.Tree_AfterCollapse);
            this.dTView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.dTView_AfterSelect);
            this.dTView.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.Tree_AfterExpand);
            this.dTView.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.Tree_MouseDoubleClick);
            // treeView_Scroll detaches and reattaches this same handler while it runs.
            this.dTView.Scroll += new ScrollEventHandler(this.treeView_Scroll);
            this.Controls.Add(this.dTView);
            this.Controls.Add(this.dIcons);
        }

        // Clears all checked check boxes.
        public void ClearChecked()
        {
            // Only checked ToolStripButtons change; labels and separators in dIcons are skipped.
            foreach (ToolStripItem tool in dIcons.Items)
            {
                if (tool is ToolStripButton && ((ToolStripButton)tool).Checked)
                {
                    ((ToolStripButton)tool).Checked = false;
                }
            }
        }

        /********** Build the tree. *********/
        /// <summary>
        /// Add node to tree.
        /// </summary>
        /// <param name="NodeData">Node data.</param>
        /// <param name="collection">Collection of nodes to add to ans from.</param>
        /// <param name="isVendor">True if node is from vendor tree.</param>
        /// <returns></returns>
        public XRGTreeNode AddNode(ref XRBaseTab.EXD_DB_GuiNode NodeData, TreeNodeCollection collection, bool isVendor)

        {
            // IndexOfKey returns -1 when no child has the key; only the first child keyed "Dummy"
            // is removed per call.
            if ((collection.IndexOfKey("Dummy") != -1))
            {
                collection.RemoveAt(collection.IndexOfKey("Dummy"));
            }

            XRGTreeNode node;

            // Vendor nodes go straight into the given collection, with no helper grouping.
            if ((isVendor))
            {
                // Add all nodes to root
                node = new XRGTreeNode(@NodeData.mName, NodeData.mType, NodeData.mID, NodeData.mNumOfSons);
                collection.Add(node);
                // VendorName is read from the new node; only library leaves with vendor "User" get
                // the user icon for both normal and selected state.
                if (node.Type == XRDB_CLS_LibLeaf && node.VendorName == "User")
                {
                    node.SelectedImageKey = node.ImageKey = "User.bmp";
                }
                return node;
            }

            // Iter until helper node found or not.
            if (NodeData.mType == XRDB_CLS_LibLeaf)
            {
                EXD_UnicodeString vendorName = new EXD_UnicodeString();
                // Unmanaged buffer sized from the struct; it is freed on both the existing-helper
                // and new-helper paths.
                IntPtr ptrVendorName = Marshal.AllocHGlobal(Marshal.SizeOf(vendorName));

                XRDB_GetLeafVendorName(NodeData.mID, ptrVendorName);
                vendorName = (EXD_UnicodeString)Marshal.PtrToStructure(ptrVendorName, typeof(EXD_UnicodeString));
                string NameForHelper = vendorName.mData;
                // Built before the search but used only when no existing helper matches; ID -1 and
                // son count 1.
                XRGTreeNode helper = new XRGTreeNode(NameForHelper, XRDB_CLS_Helper, -1, 1);
                // Removes the child at index 0 of the new helper, so only the leaves added below
                // end up under it.
                helper.Nodes.RemoveAt(0);
                // Matches the collection's nodes by Name against the vendor name; every node there
                // must be an XRGTreeNode or the loop cast throws. Example: leaves of vendors A, B,
                // A give two helpers, A holding two leaves.
                foreach (XRGTreeNode tmpNode in collection)
                {
                    if (tmpNode.Name == NameForHelper)
                    {
                        node = new XRGTreeNode(NodeData.mName, NodeData.mType, NodeData.mID, NodeData.mNumOfSons);
                        tmpNode.Nodes.Add(node);
                        if (NameForHelper == "User")
                        {
                            node.SelectedImageKey = node.ImageKey = "User.bmp";
                        }
                        Marshal.FreeHGlobal(ptrVendorName);
                        return node;
                    }
                }

                // if helper doesnt exists.
                collection.Add(helper);
                node = new XRGTreeNode(NodeData.mName, NodeData.mType, NodeData.mID, NodeData.mNumOfSons);
                helper.Expand();
                helper.Nodes.Add(node);

                // Leaves of the "User" helper get the user icon, here as above.
                if (NameForHelper == "User")
                {
                    node.SelectedImageKey = node.ImageKey = "User.bmp";
                }
                Marshal.FreeHGlobal(ptrVendorName);
            }
            else
            {
                // Any type other than LibLeaf is added directly to the collection, never under a
                // helper.
                node = new XRGTreeNode(NodeData.mName, NodeData.mType, NodeData.mID, NodeData.mNumOfSons);
                collection.Add(node);
            }
            return node;

        }

        /// <summary>
        /// Does nothing when no node is selected.
        /// </summary>
        protected void ExpandSubTree(object sender, System.EventArgs e)
        {
            if (dTView.SelectedNode == null)
                return;
            // ToExpand is cleared so that each Expand call in the recursion skips the rebuild in
            // Tree_AfterExpand. The tree is then rebuilt once after the whole subtree is open.
            ToExpand = false;
            ExpandSubTree(dTView.SelectedNode);
            ToExpand = true;
            Build(ToExpand, dTView);
        }
        /// <summary>
        /// Depth-first: a node with children is expanded, then every child is visited, so the whole
        /// subtree opens; childless nodes skip Expand.
        /// </summary>
        protected void ExpandSubTree(TreeNode aNode)
        {
            if (aNode.Nodes.Count > 0)
                aNode.Expand();

            foreach (TreeNode tNode in aNode.Nodes)
            {
                ExpandSubTree(tNode);
            }

        }
        /// <summary>
        /// Passes TreeList.Count and the node to the scene; e.Node is cast to XRGTreeNode, so the
        /// tree must hold only that type. The expand and collapse handlers also call this after a
        /// rebuild.
        /// </summary>
        protected virtual void dTView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            ((XRJpgScene)mScene).IsSelected(TreeList.Count, ((XRGTreeNode)e.Node));
        }

        /// <summary>
        /// Selects the node in the scene as AfterSelect does, then may trigger transitions on
        /// Father.Father.
        /// </summary>
        protected virtual void Tree_MouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            XRGTreeNode fNode = (XRGTreeNode)e.Node;
            if (fNode == null)
                return;
            // Any exception from the scene call is dropped so the state switch below still runs.
            try
            {
                ((XRJpgScene)mScene).IsSelected(TreeList.Count, fNode);
            }
            catch
            {
            }

            switch (mCurrentState)
            {
                // Example: in the unknown state, double-clicking a node of type 1003 switches to
                // the ACG tab, opens the add-factory-part step and, if that form exists, copies
                // the node name into its factory box; other node types do nothing.
                case EXRTab_State.EXRSMI_sUnknown:
                    if (fNode.Type == XRDB_CLS_FactoryUnknownMap)
                    {
                        mFather.Father.DoTransition(EXRG_Trigger.EXRG_t1ACGTab);
                        mFather.Father.DoTransition(EXRG_Trigger.EXRG_tAxAddFactoryPart);
                        if (mFather.Father.Acg.AddFactoryExists)
                            mFather.Father.Acg.fAddFactory.FactorytextBox.Text = fNode.Name;
                    }
                    break;
                // Same steps for type 1001 in the no-mapping state, opening the add-mapping form
                // instead.
                case EXRTab_State.EXRSMI_sNoMapping:
                    if (fNode.Type == XRDB_CLS_FactoryNoMap)
                    {
                        mFather.Father.DoTransition(EXRG_Trigger.EXRG_t1ACGTab);
                        mFather.Father.DoTransition(EXRG_Trigger.EXRG_tAxAddMapping);
                        if (mFather.Father.Acg.AddMappingExists)
                            mFather.Father.Acg.fAddMapping.FactorytextBox.Text = fNode.Name;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// sender must be a ToolStripButton; the report text is the legend message followed by the
        /// button's tooltip.
        /// </summary>
        protected void LegendClick(object sender, System.EventArgs e)
        {
            Father.Father.DMsgArea.PutMessage(XRGUI_MsgType.Report, mMessage.MsgGet(XRG_Messages.EXRM_Message.EXRM_LegendDisp) + ((ToolStripButton)sender).ToolTipText);
            this.Refresh();
        }

        /// <summary>
        /// Finds tNode in mTreeList by linear search, then puts aNode's item right after it; a null
        /// argument does nothing.
        /// </summary>
        protected void InsertAfter(XRGTreeNode tNode, XRGTreeNode aNode)
        {
            if (tNode == null || aNode == null)
            {
                return;
            }
            LinkedListNode<NodeItem> found = SearchTreeNode(tNode);
            mTreeList.AddAfter(found, new NodeItem(aNode));
            
        }
        /// <summary>
        /// Appends to whichever list is passed, such as TreeList or RestTreeList; a null node is
        /// ignored.
        /// </summary>
        protected void Insert(XRGTreeNode aNode,LinkedList<NodeItem> aList)
        {
            if (aNode == null)
            {
                return;
            }
            aList.AddLast(new NodeItem(aNode));
        }

        /// <summary>
        /// Compares by reference, not by name; returns the first matching list node, or null when
        /// absent or when the list is empty.
        /// </summary>
        private LinkedListNode<NodeItem> SearchTreeNode(XRGTreeNode aNode)
        {
            LinkedListNode<NodeItem> iter = mTreeList.First;
            while (iter != null && iter.Value.GetNode() != aNode)
            {
                iter = iter.Next;
            }
            return iter;
        }

        /// <summary>
        /// Only the first entry holding aNode is removed; an absent node is a no-op.
        /// </summary>
        protected void Remove(XRGTreeNode aNode)
        {
            if (aNode == null)
            {
                return;
            }

            LinkedListNode<NodeItem> found = SearchTreeNode(aNode);
         
            if (found == null)
            {
                return;
            }
            else
            {
                mTreeList.Remove(found);
            }
        }

        /// <summary>
        /// Null when the parameterless constructor was used; otherwise the list is emptied in
        /// place, so references obtained from TreeList stay valid.
        /// </summary>
        protected void Clear()
        {
            if (mTreeList == null)
            {
                return;
            }
            mTreeList.Clear();
        }
        #region Tab Fundamentals
        /// <summary>
        /// Updates the trees.
        /// </summary>
        /// <param name="toShow">Whether to show the result.</param>
        /// <param name="aTView">Tree view.</param>
        protected virtual void Build(bool toShow, TreeView aTView) { }
        /// <summary>
        /// Both are empty here, so expand, collapse and scroll refresh nothing unless a subclass
        /// overrides Build.
        /// </summary>
        protected virtual void BuildRest(XRGTreeNode aNode) { }

        /// <summary>
        /// Add the active scene to the TabPanel.
        /// </summary>
        public virtual void AddScene()
        {
            // Nothing is added unless both Father levels are set; mScene must then be non-null.
            if (Father != null && Father.Father != null)
            {
                // Add the active scene to the TabPanel
                Father.Father.TabPanel.Controls.Add(mScene);
                mScene.Dock = DockStyle.Fill;
                mScene.ShowScene();
            }
        }

        /// <summary>
        /// Clears the whole TabPanel.
        /// </summary>
        public virtual void ClearScene()
                {
                    // Removes every control from the shared TabPanel, not only this tab's scene;
                    // Controls.Clear does not dispose them.
                    if (Father != null && Father.Father != null)
                    {
                        // Clear the TabPanel
                        Father.Father.TabPanel.Controls.Clear();
                    }
                }

        /// <summary>
        /// Clears the Jpg of the active scene.
        /// </summary>
        public virtual void ClearJpgScene()
        {
            ((XRJpgScene)mScene).ClearScene();
        }
        #endregion

        /// <summary>
        /// Makes all tabs changed after the transition after each expansion(not collapse).
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Tree_AfterExpand(object sender, TreeViewEventArgs e)
        {
            // While ExpandSubTree runs the flag is false and this handler returns at once.
            if (!ToExpand) return;
            bool rebuild = false;


            // Children are checked only up to the first one with empty text, and only while the
            // expanded node is in view (the new rows are laid out only after this event). Any
            // child outside these grouping types (gen, pkg, helper, file part) forces a rebuild.
            foreach (XRGTreeNode xrnode in e.Node.Nodes
                .Cast<TreeNode>()
                .TakeWhile(node => node.Text != "")
                .Where(node => e.Node.IsVisible)
                .Select(node => (XRGTreeNode)node)
                .Where(xrnode => !(xrnode.Type == XRBaseTab.XRDB_CLS_GenNode ||
                        xrnode.Type == XRBaseTab.XRDB_CLS_PkgNode ||
                        xrnode.Type == XRBaseTab.XRDB_CLS_Helper ||
                        xrnode.Type == XRBaseTab.XRDB_CLS_MapFPart)))
            {
                // Example: visible children PkgNode and LibLeaf set this through the LibLeaf,
                // while children of types GenNode and Helper only leave it false.
                rebuild = true;
            }
            if (!rebuild)
            {
                return;  //if all visible sons are with NODE type nothing should be done
            }

            // ToExpand is true here, so the rebuilt tree is shown; the select handler then sends
            // the expanded node to the scene.
            Build(ToExpand, dTView);
            dTView_AfterSelect(sender, e);
        }

        public void Tree_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            // Every collapse rebuilds, with no child check; the show flag is the current ToExpand.
            Build(ToExpand, dTView);
            dTView_AfterSelect(sender, e);

        }

        /// <summary>
        /// Use the message receiver.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeView_Scroll(object sender, ScrollEventArgs e)
        {
            // Detached while it works so the rebuild, which may scroll the tree, does not run this
            // handler again; it is reattached before returning.
            this.dTView.Scroll -= new ScrollEventHandler(this.treeView_Scroll);
            // A rebuild happens only when the position has moved by more than 1 since the last
            // rebuild. For example, with mScrollPos = 10, nPos 11 does nothing, while nPos 12
            // rebuilds and sets mScrollPos to 12.
            if (Math.Abs(e.SINFO.nPos - mScrollPos) > 1)
            {
                // Before the rebuild every scene selection from 0 to TreeList.Count - 1 is
                // cancelled and the tree selection is dropped.
                for (int tmpIndex = 0; tmpIndex < TreeList.Count; tmpIndex++)
                {
                    ((XRJpgScene)mScene).CancelSelection(tmpIndex);
                }
                dTView.SelectedNode = null;
                Build(true, dTView);
                mScrollPos = e.SINFO.nPos;
            }
            // After a rebuild mScrollPos equals nPos, so this branch also runs then and reattaches
            // the handler.
            if (Math.Abs(e.SINFO.nPos - mScrollPos) <= 1)
            {
                this.dTView.Scroll += new ScrollEventHandler(this.treeView_Scroll);
                return;
            }
        this.dTView.Scroll += new ScrollEventHandler(this.treeView_Scroll);
        }
        #region Helper Functions
        /// <summary>
        /// The setter replaces the list; SearchTreeNode, InsertAfter, Remove and Clear then work on
        /// the new one.
        /// </summary>
        public LinkedList<NodeItem> TreeList
        {
            get { return mTreeList; }
            set { mTreeList = value; }
        }

        public LinkedList<NodeItem> RestTreeList
        {
            get { return mRestTreeList; }
            set { mRestTreeList = value; }
        }

        /// <summary>
        /// Exposes dTView as a plain TreeView.
        /// </summary>
        public TreeView TreeView
        {
            get { return dTView; }
        }

        /// <summary>
        /// Must be set, with its own Father, before the double-click, legend, scene and details
        /// methods are used.
        /// </summary>
        public XRGTabs Father
        {
            get { return mFather; }
            set { mFather = value; }
        }

        public XRGBaseScene Scene
        {
            get { return mScene; }
            set { mScene = value; }
        }

        public EXRTab_State CurrentState
        {
            get { return mCurrentState; }
            set { mCurrentState = value; }
        }


        /// <summary>
        /// Resets the iterator.
        /// </summary>
        /// <param name="aNode"></param>
        public void ResetIter(XRGTreeNode aNode)
        {
            // Starting row for GetNode; null makes GetNode return null at once.
            mIter = aNode;
        }

        /// <summary>
        /// Gets a node with the relevent information.
        /// </summary>
        /// <param name="aNode"></param>
        public void GetDimensionsDetails(XRGTreeNode aNode)
        {
            // Forwarded to the InfoForm of Father.Father, so mFather must be set.
            mFather.Father.InfoForm.GetDimensionsDetails(aNode);
        }

        /// <summary>
        /// Clears the Details and Dimension tab.
        /// </summary>
        public void ClearDimensionsDetails()
        {
            mFather.Father.InfoForm.ClearDimensionsDetails();
        }

        /// <summary>
        /// Iterates the information tree.
        /// </summary>
        /// <returns></returns>
        public XRGTreeNode GetNode()
        {
            // Returns the current row and moves mIter to the next shown row: the first child if
            // expanded, else the next sibling, else the next sibling of the nearest ancestor that
            // has one. The walk continues past aNode's own subtree into later rows.
            if (mIter == null)
            {
                return null;
            }
            XRGTreeNode toReturn = mIter;
            if (mIter.Nodes.Count > 0 && mIter.IsExpanded)
            {
                mIter = (XRGTreeNode)mIter.Nodes[0];
            }
            else if (mIter.NextNode != null)
            {
                mIter = (XRGTreeNode)mIter.NextNode;
            }
            else if (mIter.Parent != null)
            {
                // Example: A expanded with children B (collapsed) and C; after ResetIter(A), calls
                // give A, B, C, then null, since at C no ancestor has a next sibling.
                XRGTreeNode next = (XRGTreeNode)mIter.Parent.NextNode;
                // Climbs one ancestor per pass until one has a next sibling.
                while (next == null)
                {
                    mIter = (XRGTreeNode)mIter.Parent;
                    if (mIter == null)
                    {
                        // No ancestor with a next sibling remains; mIter is now null, so the next
                        // call returns null.
                        return toReturn;
                    }
                    next = (XRGTreeNode)mIter.NextNode;
                }
                mIter = next;
            }
            else
            {
                // The last top-level row is returned too; the next call returns null.
                mIter = null;
            }
            return toReturn;
        }
        #endregion

    }
}
