/*
 * Shows the customer-part mapping held by the native XRobustAdapter database as a tree, in three
 * views: the full mapping, customer parts with no mapping, and partial mappings. Children are
 * loaded lazily. FactoryTree_BeforeExpand walks the native first-son/next-son cursor for the node
 * and adds what it returns. FactoryTree_BeforeCollapse calls XRDB_RemoveNode for each loaded
 * descendant and leaves a "Dummy" placeholder, so a collapse followed by an expand reads fresh
 * data. Switching views saves dTView into one of three snapshot TreeViews and copies the target
 * snapshot back, with mCurrentState choosing both the snapshot and the native tree to query. After
 * each change Build hit-tests the visible rows and hands them, plus the rows below the view, to
 * the scene for drawing.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;

namespace XRGUI
{
    /// <summary>
    /// handles This factory tab
    /// </summary>
    public class XRGFactoryTab : XRBaseTab
    {
        #region .dll function Declaration region

        /// <summary>
        /// Takes a pointer to a marshaled EXD_UnicodeString naming the file to update;
        /// ChangeSelection passes an empty string after each selection change.
        /// </summary>
        [DllImport("XRobustAdapter.dll")]
        public static extern void XRDB_UpdateMapping(IntPtr filename);

        /// <summary>
        /// Both arguments point to marshaled EXD_UnicodeString buffers: the customer part name
        /// first, then the name of the manufacturer part to select for it.
        /// </summary>
        [DllImport("XRobustAdapter.dll")]
        public static extern void XRDB_SelectLibPartForFactory(IntPtr aFPartID, IntPtr aLibPartID);

        /// <summary>
        /// The first buffer carries the customer part name in; the native side fills the second and
        /// third, which callers read back with PtrToStructure. Build and BuildRest store the third
        /// value as the drawn node's VendorName, while DisplayDetails overwrites that buffer with
        /// XRDB_GetFactPath right after.
        /// </summary>
        [DllImport("XRobustAdapter.dll")]
        public static extern void XRDB_GetSelectedData(IntPtr aFactPartName, IntPtr aSelectedLibPart, IntPtr aJpgPath);

        [DllImport("XRobustAdapter.dll")]
        //used to get the full path of a factory part
        public static extern void XRDB_GetFactPath(IntPtr aFactPartName, IntPtr aElectricPath);
        #endregion
        
        /// <summary>
        /// Pointer returned by the latest native tree query (root, first son or next son). It and
        /// mNodeData are scratch shared by every loader in this class, so each call overwrites what
        /// another left, and nothing should rely on their values between calls.
        /// </summary>
        IntPtr                  mPNodeData;
        /// <summary>
        /// Managed copy of the record at mPNodeData, made with Marshal.PtrToStructure and passed by
        /// ref to AddNode.
        /// </summary>
        EXD_DB_GuiNode          mNodeData;
        /// <summary>
        /// One-shot flag: while true, the next BeforeExpand of a main-view node with ID 0 loads
        /// nothing and clears it. The constructor sets it, and CreateMappingTree clears it before
        /// expanding its root.
        /// </summary>
        bool                    mMappingFirstTime;
        /// <summary>
        /// Same one-shot skip for the partial view; CreatePartialMappingTree sets it just before
        /// expanding its root, so the explicit loop there, not BeforeExpand, loads the first level.
        /// </summary>
        bool                    mPartialMappingFirstTime;
        /// <summary>True if tree of No mapping was created</summary>
        bool                    mNoMapTreeCreated;
        /// <summary>True if tree of partial mapping was created</summary>
        bool                    mPartialMapTreeCreated;
        /// <summary>
        /// True while CopyTreeView adds cloned nodes, so BeforeExpand ignores expansions raised by
        /// copying instead of querying the native tree.
        /// </summary>
        bool                    gFromCopy;
 
        #region Controls Handling

        /// <summary>
        /// Toolbar buttons: the first three switch views, the others act on the selected row of the
        /// view shown.
        /// </summary>
        protected ToolStripButton     mDispTree;
        protected ToolStripButton     mNoMap;
        protected ToolStripButton     mPartial;
        protected ToolStripButton     mExpand;
        protected ToolStripButton     mSelect;
        protected ToolStripButton     mDetails;

        /// <summary> copy of last tree's displayed (of the mapping )
        /// </summary>
        protected TreeView            mLastShownTree;
        /// <summary>
        /// Snapshots of the unmapped and partial views, kept while another view is shown;
        /// SaveTreeViews writes into them and DisplayNoMap and DisplayPartial copy them back.
        /// </summary>
        protected TreeView            mLastShownNoMap;
        protected TreeView            mLastShownPartial;
       
        /// <summary>
        /// Handles legend
        /// </summary>
        protected ToolStripButton     mLgndFactPart;
        protected ToolStripButton     mLgndLibPart;
        protected ToolStripButton     mLgndMissingFactPart;
        protected ToolStripButton     mLgndObsoliteLibPart;
        protected ToolStripButton     mLgndObsoliteSelectedLibPart;
        protected ToolStripButton     mLgndPartialFactPart;
        protected ToolStripButton     mLgndSelectedLibPart;
        protected ToolStripButton     mLgndSelectedUnknownLibPart;
        protected ToolStripButton     mLgndSelectedUserPart;
        protected ToolStripButton     mLgndUnknownFactPart;
        protected ToolStripButton     mLgndUnknownLibPart;
        protected ToolStripButton     mLgndUserLibPart;
        protected ToolStripButton     mLgndUserObsolitePart;
        protected ToolStripButton     mLgndUserObsoliteSelectedPart;
        /// <summary>
        /// Set true after ChangeSelection sends a new choice to the native side, and exposed
        /// through MappingSelectedWasChanged; in this class only the constructor and that setter
        /// set it back.
        /// </summary>
        bool mSelectedChanged;

        #endregion
        #region Constructor

        public XRGFactoryTab(XRG_Messages aMessage)  : base (aMessage) 
        {
            mPNodeData  = new IntPtr();
            mNodeData   = new EXD_DB_GuiNode();

            // Both one-shot root-expand skips start armed.
            mMappingFirstTime       = true;
            mPartialMappingFirstTime= true;

            mName.Text              = "Costumer Parts";     
            
            // Buttons go into dIcons and the legend into dLegend; their images are looked up by
            // name in the base image lists Images and dTreeIcons, so an icon appears only if its
            // keyed entry is already there.
            CreateButtons();
            CreateLegend();

            mSelectedChanged = false;

            // The scene draws the rows Build collects; Build casts it to XRJpgScene, and Tab links
            // it back to this tab.
            mScene     = new XRGFactoryScene();
            mScene.Tab = this;//base mScene.Tab
        }

        #endregion
        #region Initialization

        public void InitTab(XRGTabs aFather)
        {               
            // Start in the main view; mCurrentState picks which snapshot SaveTreeViews writes and
            // which native tree the loaders query.
            mCurrentState   = EXRTab_State.EXRSMI_sTreeView;
            Father          = aFather;

            //init treeview for the Factory
            mLastShownTree = new TreeView();
            // The snapshots are bare TreeViews with no handlers attached by this class, so cloned
            // nodes can be added to them without any native loading.
            mLastShownTree.Nodes.Clear();

            mLastShownNoMap = new TreeView();
            mLastShownNoMap.Nodes.Clear();

            mLastShownPartial = new TreeView();
            mLastShownPartial.Nodes.Clear();

            // A null sender gets past DisplayTree's guard, so this attaches the expand and
            // collapse handlers and shows the still empty main tree; CreateMappingTree fills it
            // later.
            DisplayTree(null,null);
        }

        /// <summary>
        /// Build legend tool strip
        /// </summary>
        private void CreateLegend()
        {
            #region Add Parts Legend
           
            // Legend items only show an icon, with Text as their tooltip; none has a click
            // handler. Magenta pixels in each image are drawn transparent.
            mLgndFactPart                       = new ToolStripButton();
            mLgndFactPart.DisplayStyle          = ToolStripItemDisplayStyle.Image;
            mLgndFactPart.Image                 = dTreeIcons.Images["FactoryPart.bmp"];
            mLgndFactPart.ImageTransparentColor = System.Drawing.Color.Magenta;
            mLgndFactPart.Name                  = "Costumer Part";
            mLgndFactPart.Size                  = new System.Drawing.Size(23, 22);
            mLgndFactPart.Text                  = TabMessages.LegendGet(XRG_TabStrings.EXRM_Legend.EXRM_LgndFactName);
            dLegend.Items.Add(mLgndFactPart);

            mLgndPartialFactPart                       = new ToolStripButton();
            mLgndPartialFactPart.DisplayStyle          = ToolStripItemDisplayStyle.Image;
            mLgndPartialFactPart.Image                 = dTreeIcons.Images["PartialFactoryPart.bmp"];
            mLgndPartialFactPart.ImageTransparentColor = System.Drawing.Color.Magenta;
            mLgndPartialFactPart.Name                  = "PartialFactoryPart";
            mLgndPartialFactPart.Size                  = new System.Drawing.Size(23, 22);
            mLgndPartialFactPart.Text                  = TabMessages.LegendGet(XRG_TabStrings.EXRM_Legend.EXRM_LgndPartial);
            dLegend.Items.Add(mLgndPartialFactPart);
            
            mLgndMissingFactPart                       = new ToolStripButton();
            mLgndMissingFactPart.DisplayStyle          = ToolStripItemDisplayStyle.Image;
            mLgndMissingFactPart.Image                 = dTreeIcons.Images["MissingFactoryPart.bmp"];
            mLgndMissingFactPart.ImageTransparentColor = System.Drawing.Color.Magenta;
            mLgndMissingFactPart.Name                  = "MissingFactoryPart";
            mLgndMissingFactPart.Size                  = new System.Drawing.Size(23, 22);
            mLgndMissingFactPart.Text                  = TabMessages.LegendGet(XRG_TabStrings.EXRM_Legend.EXRM_LgndNoVend);
            dLegend.Items.Add(mLgndMissingFactPart);

            // Separates the customer-part entries above from the manufacturer-part entries below.
            ToolStripSeparator sepNewType = new ToolStripSeparator();
            sepNewType.Size = new System.Drawing.Size(6, 25);
            dLegend.Items.Add(sepNewType);
            #endregion

            #region Vendor Parts Legend

            mLgndLibPart                       = new ToolStripButton();
            mLgndLibPart.DisplayStyle          = ToolStripItemDisplayStyle.Image;
            mLgndLibPart.Image                 = dTreeIcons.Images["LibPart.bmp"];
            mLgndLibPart.ImageTransparentColor = System.Drawing.Color.Magenta;
            mLgndLibPart.Name                  = "Manufacturer Part";
            mLgndLibPart.Size                  = new System.Drawing.Size(23, 22);
            mLgndLibPart.Text                  = TabMessages.LegendGet(XRG_TabStrings.EXRM_Legend.EXRM_LgndLibName);
            dLegend.Items.Add(mLgndLibPart);

            mLgndSelectedLibPart                       = new ToolStripButton();
            mLgndSelectedLibPart.DisplayStyle          = ToolStripItemDisplayStyle.Image;
            mLgndSelectedLibPart.Image                 = dTreeIcons.Images["SelectedLibPart.bmp"];
            mLgndSelectedLibPart.ImageTransparentColor = System.Drawing.Color.Magenta;
            mLgndSelectedLibPart.Name                  = "SelectedLibPart";
            mLgndSelectedLibPart.Size                  = new System.Drawing.Size(23, 22);
            mLgndSelectedLibPart.Text                  = TabMessages.LegendGet(XRG_TabStrings.EXRM_Legend.EXRM_LgndSelectedLib);
            dLegend.Items.Add(mLgndSelectedLibPart);

            mLgndUnknownLibPart                        = new ToolStripButton();
            mLgndUnknownLibPart.DisplayStyle           = ToolStripItemDisplayStyle.Image;
            mLgndUnknownLibPart.Image                  = dTreeIcons.Images["UnknownLibPart.bmp"];
            mLgndUnknownLibPart.ImageTransparentColor  = System.Drawing.Color.Magenta;
            mLgndUnknownLibPart.Name                   = "UnknownLibPart";
            mLgndUnknownLibPart.Size                   = new System.Drawing.Size(23, 22);
            mLgndUnknownLibPart.Text                   = TabMessages.LegendGet(XRG_TabStrings.EXRM_Legend.EXRM_LgndUnknownLib);
            dLegend.Items.Add(mLgndUnknownLibPart);

            mLgndSelectedUnknownLibPart                       = new ToolStripButton();
            mLgndSelectedUnknownLibPart.DisplayStyle          = ToolStripItemDisplayStyle.Image;
            mLgndSelectedUnknownLibPart.Image                 = dTreeIcons.Images["SelectedUnknownLibPart.bmp"];
            mLgndSelectedUnknownLibPart.ImageTransparentColor = System.Drawing.Color.Magenta;
            mLgndSelectedUnknownLibPart.Name                  = "SelectedUnknownLibPart";
            mLgndSelectedUnknownLibPart.Size                  = new System.Drawing.Size(23, 22);
            mLgndSelectedUnknownLibPart.Text                  = TabMessages.LegendGet(XRG_TabStrings.EXRM_Legend.EXRM_LgndSelMisLib);
            dLegend.Items.Add(mLgndSelectedUnknownLibPart);

            mLgndUserLibPart                       = new ToolStripButton();
            mLgndUserLibPart.DisplayStyle          = ToolStripItemDisplayStyle.Image;
            mLgndUserLibPart.Image                 = dTreeIcons.Images["UserLibPart.bmp"];
            mLgndUserLibPart.ImageTransparentColor = System.Drawing.Color.Magenta;
            mLgndUserLibPart.Name                  = "UserLibPart";
            mLgndUserLibPart.Size                  = new System.Drawing.Size(23, 22);
            mLgndUserLibPart.Text                  = TabMessages.LegendGet(XRG_TabStrings.EXRM_Legend.EXRM_LgndUserLib);
            dLegend.Items.Add(mLgndUserLibPart);

            mLgndSelectedUserPart                       = new ToolStripButton();
            mLgndSelectedUserPart.DisplayStyle          = ToolStripItemDisplayStyle.Image;
            mLgndSelectedUserPart.Image                 = dTreeIcons.Images["SelectedUserLibPart.bmp"];
            mLgndSelectedUserPart.ImageTransparentColor = System.Drawing.Color.Magenta;
            mLgndSelectedUserPart.Name                  = "SelectedUserLibPart";
            mLgndSelectedUserPart.Size                  = new System.Drawing.Size(23, 22);
            mLgndSelectedUserPart.Text                  = TabMessages.LegendGet(XRG_TabStrings.EXRM_Legend.EXRM_LgndSelUserLib);
            dLegend.Items.Add(mLgndSelectedUserPart);
            
            #endregion
        }

        /// <summary>
        /// Buttons build toolstrip
        /// </summary>
        private void CreateButtons()
        {
            //tree view button
            mDispTree                     = new ToolStripButton();
            mDispTree.DisplayStyle        = ToolStripItemDisplayStyle.Image;
            mDispTree.Image               = Images.Images["TreeView.bmp"];
            mDispTree.ImageTransparentColor = System.Drawing.Color.Magenta;
            mDispTree.Name                = "DispTree";
            mDispTree.Size                = new System.Drawing.Size(23, 22);
            mDispTree.Text                = TabMessages.ToolTipGet(XRG_TabStrings.EXRM_ToolTip.EXRM_DispTree);
            // CheckOnClick flips the check before the handler runs; a handler that does switch
            // views then calls ClearChecked and checks its own button.
            mDispTree.CheckOnClick        = true;
            mDispTree.Click               += new EventHandler(DisplayTree);

            //no mapp icon
            mNoMap                     = new ToolStripButton();
            mNoMap.DisplayStyle        = ToolStripItemDisplayStyle.Image;
            mNoMap.Image               = Images.Images["NoMapping.png"];
            mNoMap.ImageTransparentColor = System.Drawing.Color.Magenta;
            mNoMap.Name                = "NoMap";
            mNoMap.Size                = new System.Drawing.Size(23, 22);
            mNoMap.Text                = TabMessages.ToolTipGet(XRG_TabStrings.EXRM_ToolTip.EXRM_DispNoMap);
            mNoMap.CheckOnClick        = true;
            mNoMap.Click              += new EventHandler(DisplayNoMap);

            //partial mapping
            mPartial                     = new ToolStripButton();
            mPartial.DisplayStyle        = ToolStripItemDisplayStyle.Image;
            mPartial.Image               = Images.Images["Partial.bmp"];
            mPartial.ImageTransparentColor = System.Drawing.Color.Magenta;
            mPartial.Name                = "Partial";
            mPartial.Size                = new System.Drawing.Size(23, 22);
            mPartial.Text                = TabMessages.ToolTipGet(XRG_TabStrings.EXRM_ToolTip.EXRM_Partial);
            mPartial.CheckOnClick        = true;
            mPartial.Click              += new EventHandler(DisplayPartial);
            
            //seperator
            ToolStripSeparator sepNewType = new ToolStripSeparator();
            sepNewType.Size = new System.Drawing.Size(6, 25);

            //expand
            mExpand                     = new ToolStripButton();
            mExpand.DisplayStyle        = ToolStripItemDisplayStyle.Image;
            mExpand.Image               = Images.Images["Expand.bmp"];
            mExpand.ImageTransparentColor = System.Drawing.Color.Magenta;
            mExpand.Name                = "Expand";
            mExpand.Size                = new System.Drawing.Size(23, 22);
            mExpand.Text                = TabMessages.ToolTipGet(XRG_TabStrings.EXRM_ToolTip.EXRM_Expand);
            mExpand.Click              += new EventHandler(ExpandSubTree);
            
            //seperator
            ToolStripSeparator sepNewType2 = new ToolStripSeparator();
            sepNewType2.Size = new System.Drawing.Size(6, 25);

            //press to start selection change
            mSelect                     = new ToolStripButton();
            mSelect.DisplayStyle        = ToolStripItemDisplayStyle.Image;
            mSelect.Image               = Images.Images["ChangeSelect.bmp"];
            mSelect.ImageTransparentColor = System.Drawing.Color.Magenta;
            mSelect.Name                = "Select";
            mSelect.Size                = new System.Drawing.Size(23, 22);
            mSelect.Text                = TabMessages.ToolTipGet(XRG_TabStrings.EXRM_ToolTip.EXRM_ChangeSelection);
            mSelect.Click              += new EventHandler(ChangeSelection);

            //selected part details
            mDetails                      = new ToolStripButton();
            mDetails.DisplayStyle         = ToolStripItemDisplayStyle.Image;
            mDetails.Image                = Images.Images["Details.png"];
            mDetails.ImageTransparentColor = System.Drawing.Color.Magenta;
            mDetails.Name                 = "Details";
            mDetails.Size                 = new System.Drawing.Size(23, 22);
            mDetails.Text                 = TabMessages.ToolTipGet(XRG_TabStrings.EXRM_ToolTip.EXRM_Details);
            mDetails.Click               += new EventHandler(DisplayDetails);
            
            //building tool strip
            dIcons.Items.Add(mDispTree);
            dIcons.Items.Add(mNoMap);
            dIcons.Items.Add(mPartial);
            dIcons.Items.Add(sepNewType);            
            dIcons.Items.Add(mExpand);
            dIcons.Items.Add(sepNewType2);
            dIcons.Items.Add(mSelect);
            dIcons.Items.Add(mDetails);

            this.Refresh();
        }

        /// <summary>
        /// clear all and make all unchecked
        /// </summary>
        public void ClearTree()
        {
            // Saves the view being left into its snapshot and detaches the loaders before the
            // state changes, so a no-mapping or partial view is kept while the main tree and its
            // snapshot are emptied below.
            SaveTreeViews();

            mCurrentState = EXRTab_State.EXRSMI_sTreeView;

            // The check marks are set by hand here, because ClearTree does not go through
            // DisplayTree.
            mDispTree.Checked   = true;
            mPartial.Checked    = false;
            mNoMap.Checked      = false;

            mLastShownTree.Nodes.Clear();
            dTView.Nodes.Clear();
            ClearScene();
        }


        /// <summary>
        /// Create tree of the mapping from db
        /// </summary>
        public void CreateMappingTree()
        {
            // Reset to the main view before reloading, so the new tree lands in dTView. The other
            // views are read again too when next shown.
            ClearTree();
            mNoMapTreeCreated = mPartialMapTreeCreated = false;

            // Root record of the mapping tree, copied from native memory into mNodeData and added
            // as the top node of dTView.
            mPNodeData              = XRDB_GetRoot(EXRDB_TreeView.EXRDB_TV_Mapping);
            mNodeData               = (EXD_DB_GuiNode)Marshal.PtrToStructure(mPNodeData, typeof(EXD_DB_GuiNode));
            XRGTreeNode lNode       = AddNode(ref mNodeData, dTView.Nodes, false);
            // ClearTree has detached the loaders, so the root expand just below loads nothing and
            // leaves no expand to skip.
            mMappingFirstTime       = false;
            lNode.Expand();

            mPNodeData              = IntPtr.Zero;
            // The first-son call starts the native cursor for this parent ID; each XRDB_GetNextSon
            // call with the same ID returns the next sibling, and IntPtr.Zero marks the end. Every
            // call here passes IntPtr.Zero as the third argument.
            mPNodeData              = XRDB_GetFirstSon(EXRDB_TreeView.EXRDB_TV_Mapping, lNode.ID, IntPtr.Zero);

            if (mPNodeData == IntPtr.Zero)
            {
                // With no sons the method stops here, so Build and DisplayTree are not run and
                // dTView keeps only the root.
                Father.Father.DMsgArea.PutMessage(XRGUI_MsgType.Report, "No Mapping");
                return;
            }

            mNodeData = (EXD_DB_GuiNode)Marshal.PtrToStructure(mPNodeData, typeof(EXD_DB_GuiNode));

            AddNode(ref mNodeData, lNode.Nodes, false);
           
            mPNodeData              = XRDB_GetNextSon(EXRDB_TreeView.EXRDB_TV_Mapping, lNode.ID, IntPtr.Zero);

            while (mPNodeData != IntPtr.Zero)
            {
                mNodeData           = (EXD_DB_GuiNode)Marshal.PtrToStructure(mPNodeData, typeof(EXD_DB_GuiNode));

                AddNode(ref mNodeData, lNode.Nodes, false);

                mPNodeData          = XRDB_GetNextSon(EXRDB_TreeView.EXRDB_TV_Mapping, lNode.ID, IntPtr.Zero);
            }

            this.Refresh();
            // Build draws the new first level. DisplayTree(null, null) then passes its guard,
            // saves dTView into mLastShownTree (the state is already the main view), copies that
            // snapshot back and attaches the loaders, so later expands query the native mapping
            // tree.
            Build(true,dTView);
            DisplayTree(null, null);

        }

        /// <summary>
        /// Create tree of No mapping from db
        /// </summary>
        public void CreateNoMappingTree()
        {
            // Same root-then-sons load as CreateMappingTree, against the no-mapping tree and with
            // no message when it is empty. Both callers run it in the no-mapping state, where
            // SaveTreeViews has detached the loaders, so the root's Expand adds nothing itself and
            // the view holds just this one level.
            mPNodeData              = XRDB_GetRoot(EXRDB_TreeView.EXRDB_TV_MappingNoMap);
            mNodeData               = (EXD_DB_GuiNode)Marshal.PtrToStructure(mPNodeData, typeof(EXD_DB_GuiNode));
            XRGTreeNode lNode       = AddNode(ref mNodeData, dTView.Nodes, false);
            lNode.Expand();

            mPNodeData              = XRDB_GetFirstSon(EXRDB_TreeView.EXRDB_TV_MappingNoMap, lNode.ID, IntPtr.Zero);

            if (mPNodeData == IntPtr.Zero)
            {
                // An empty no-mapping tree leaves just the root, with no Refresh.
                return;
            }

            mNodeData = (EXD_DB_GuiNode)Marshal.PtrToStructure(mPNodeData, typeof(EXD_DB_GuiNode));

            AddNode(ref mNodeData, lNode.Nodes, false);

            mPNodeData              = XRDB_GetNextSon(EXRDB_TreeView.EXRDB_TV_MappingNoMap, lNode.ID, IntPtr.Zero);

            while (mPNodeData != IntPtr.Zero)
            {
                mNodeData = (EXD_DB_GuiNode)Marshal.PtrToStructure(mPNodeData, typeof(EXD_DB_GuiNode));

                AddNode(ref mNodeData, lNode.Nodes, false);

                mPNodeData = XRDB_GetNextSon(EXRDB_TreeView.EXRDB_TV_MappingNoMap, lNode.ID, IntPtr.Zero);
            }

            this.Refresh();  
        }

        /// <summary>
        /// Create Partial Mapping Tree
        /// </summary>
        public void CreatePartialMappingTree()
        {
            // Same load again against the partial tree, into dTView.
            mPNodeData              = XRDB_GetRoot(EXRDB_TreeView.EXRDB_TV_MappingPartial);
            mNodeData               = (EXD_DB_GuiNode)Marshal.PtrToStructure(mPNodeData, typeof(EXD_DB_GuiNode));
            XRGTreeNode lNode       = AddNode(ref mNodeData, dTView.Nodes, false);
            // Arms the one-shot skip just before the root expands. DisplayPartial has attached the
            // loaders by then, so if the root's ID is 0, BeforeExpand returns without loading and
            // the loop below adds the first level exactly once.
            mPartialMappingFirstTime= true;
            lNode.Expand();

            mPNodeData              = XRDB_GetFirstSon(EXRDB_TreeView.EXRDB_TV_MappingPartial, lNode.ID, IntPtr.Zero);

            if (mPNodeData == IntPtr.Zero)
            {
                return;
            }

            mNodeData = (EXD_DB_GuiNode)Marshal.PtrToStructure(mPNodeData, typeof(EXD_DB_GuiNode));

            AddNode(ref mNodeData, lNode.Nodes, false);

            mPNodeData = XRDB_GetNextSon(EXRDB_TreeView.EXRDB_TV_MappingPartial, lNode.ID, IntPtr.Zero);

            while (mPNodeData != IntPtr.Zero)
            {
                mNodeData = (EXD_DB_GuiNode)Marshal.PtrToStructure(mPNodeData, typeof(EXD_DB_GuiNode));

                AddNode(ref mNodeData, lNode.Nodes, false);

                mPNodeData = XRDB_GetNextSon(EXRDB_TreeView.EXRDB_TV_MappingPartial, lNode.ID, IntPtr.Zero);
            }

            this.Refresh();
        }

        /// <summary>
        /// Copy tree to the target tree
        /// </summary>
        /// <param name="aSource"></param>
        /// <param name="aTarget"></param>
        private void CopyTreeView(TreeView aSource, TreeView aTarget)
        {
            // Set before anything is added, so BeforeExpand ignores any expansion raised while the
            // copy runs.
            gFromCopy = true;
            if (aSource == aTarget)
            {
                return;
            }

            // The target is emptied first, so the copy replaces its content instead of merging;
            // each root is cloned, added, and then given its children by SubNodesCopy.
            aTarget.Nodes.Clear();
            foreach (XRGTreeNode root in aSource.Nodes)
            {
                XRGTreeNode rootClone = (XRGTreeNode)root.Clone();
                aTarget.Nodes.Add(rootClone);
                SubNodesCopy(root, rootClone);
            }

            gFromCopy = false;
        }

        /// <summary>
        /// Use to copy all sons recursively
        /// </summary>
        /// <param name="aSource"></param>
        /// <param name="aTarget"></param>
        private void SubNodesCopy(TreeNode aSource, TreeNode aTarget)
        {
            XRGTreeNode lTo;

            foreach (TreeNode lSource in aSource.Nodes)
            {
                // Placeholders are not copied. After each real child is added, a "Dummy" entry in
                // the target is dropped, so a node with copied children carries no placeholder,
                // while one whose only source child is "Dummy" keeps whatever its clone holds.
                if (lSource.Name != "Dummy")
                {
                    lTo = (XRGTreeNode)lSource.Clone();
                    aTarget.Nodes.Add(lTo);
                    SubNodesCopy(lSource, lTo);

                    if (aTarget.Nodes.IndexOfKey("Dummy") != -1)
                    {
                        aTarget.Nodes.RemoveAt(aTarget.Nodes.IndexOfKey("Dummy"));
                    }
                }
            }
        }

        /// <summary>
        /// Check for valid  nodes
        /// </summary>
        /// <param name="aType"></param>
        /// <returns></returns>
        private bool IsValidForSelect(int aType)
        {                                  
            // Accepts the manufacturer-part classes ChangeSelection may pick: plain, missing,
            // user, obsolete and user obsolete. Any other type value returns false.
            switch (aType)
            {
                case XRDB_CLS_MapLibPart:
                case XRDB_CLS_MapMissingLibPart:
                case XRDB_CLS_MapUserLibPart:
                case XRDB_CLS_MapObsoliteLibPart:
                case XRDB_CLS_MapUserObsLibPart:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Remove the children from the recursiveley 
        /// </summary>
        /// <param name="aNode"></param>
        public void RemoveMappingNode(XRGTreeNode aNode)
        {
            // Node ID 0 is left alone together with everything under it, so collapsing never sends
            // ID 0 to XRDB_RemoveNode.
            if (aNode.ID == 0)
            {
                return;
            }

            // Children go first, depth first, so each node is removed from the native tree only
            // after its loaded descendants. "Dummy" placeholders are plain tree nodes and are
            // skipped by name.
            foreach (TreeNode lSon in aNode.Nodes)
            {
                if (lSon.Name != "Dummy")
                {
                    RemoveMappingNode((XRGTreeNode)lSon);
                }
            }

            // The main view removes from the mapping tree; every other state, no-mapping included,
            // uses the partial tree.
            if (mCurrentState == EXRTab_State.EXRSMI_sTreeView)
            {
                XRDB_RemoveNode(EXRDB_TreeView.EXRDB_TV_Mapping, aNode.ID);
            }
            else
            {
                XRDB_RemoveNode(EXRDB_TreeView.EXRDB_TV_MappingPartial, aNode.ID);
            }
        }

        /// <summary>
        /// save Treeview in State TreeView and NoMap and PartialMap
        /// </summary>
        public void SaveTreeViews()
        {
            // DisplayTree and DisplayPartial attach these handlers again after calling this, so
            // detaching here keeps repeated view switches from stacking duplicate subscriptions
            // and leaves the no-mapping view without them.
            dTView.BeforeExpand     -= new TreeViewCancelEventHandler(FactoryTree_BeforeExpand);
            dTView.BeforeCollapse   -= new TreeViewCancelEventHandler(FactoryTree_BeforeCollapse);

            switch (mCurrentState)
            {
                case EXRTab_State.EXRSMI_sTreeView:
                    CopyTreeView(dTView, mLastShownTree);
                    break;

                case EXRTab_State.EXRSMI_sNoMapping:
                    CopyTreeView(dTView, mLastShownNoMap);
                    break;

                case EXRTab_State.EXRSMI_sPartialMap:
                    CopyTreeView(dTView, mLastShownPartial);
                    break;
                default:
                    break;
            }

            // dTView is left empty; the caller fills it from a snapshot or from the native
            // database.
            dTView.Nodes.Clear();
        }
      
        #endregion

        #region tree update functions
        /// <summary>
        /// using this funtion refreshes the node in the mapping tree(from the DB to the GUI)
        /// </summary>
        /// <param name="ElectricalPath"></param>
        /// <param name="FPartName"></param>
        public void UpdateNode(string ElectricalPath,string FPartName)
        {
            //removing the factory part from the unmapped tree
            if (mNoMapTreeCreated && mLastShownNoMap.Nodes.Count > 0)
            {
                // Only the direct children of the saved snapshot's root are searched, by Name; the
                // first match is removed and the loop stops at once, so the foreach does not go on
                // over a changed collection.
                foreach (XRGTreeNode lSons in mLastShownNoMap.Nodes[0].Nodes)
                {
                    if (lSons.Name == FPartName)
                    {
                        lSons.Remove();
                        break;
                    }
                }
            }

            //seperating on "/" and "\" to get an array of the electric path
            char[] lDelimiters = {'/','\\'};
            string[] lPathTokens;
            // Example: "Top/Board\U1" splits into "Top", "Board" and "U1". A leading or doubled
            // separator yields an empty token, which ends the walk unless a child has an empty
            // Name.
            lPathTokens = ElectricalPath.Split(lDelimiters);

            //going throw the nodes using the electrical path
            XRGTreeNode lTempNodeToGoTrough = (XRGTreeNode)dTView.Nodes[0];

            int i = lPathTokens.Length;
            bool InnerBreak = false;

            // The walk starts at the root of the view now shown, and each token must name a child
            // of the node reached so far. A level still holding a "Dummy" placeholder has no
            // loaded children to search, and a token with no matching child ends the method; in
            // both cases nothing is refreshed.
            for (int j = 0; j < i  ; j++ ) // through the electric path
            {
                if (lTempNodeToGoTrough.Nodes.ContainsKey("Dummy"))
                {
                    return;//no point in going through the rest
                }

                foreach (XRGTreeNode sonNodeInThePath in lTempNodeToGoTrough.Nodes) // going through the path(of the node) in the tree
                {
                    InnerBreak = false;
                    if (sonNodeInThePath.Name == lPathTokens[j])
                    {
                        InnerBreak = true;
                        lTempNodeToGoTrough = sonNodeInThePath;
                        break;
                    }
                }
                if (!InnerBreak)
                {
                    return;
                }
            }

            //refresh the tree
            bool haveSeen=false;
            // When the reached node has more than one child, a child named FPartName, if present,
            // becomes the node to refresh directly; otherwise the reached node is refreshed and
            // FPartName is searched among its reloaded children below.
            if(lTempNodeToGoTrough.Nodes.Count >1)
            {
                foreach(XRGTreeNode lNode in lTempNodeToGoTrough.Nodes)
                {
                    if(lNode.Name == FPartName)
                    {
                       haveSeen=true; lTempNodeToGoTrough=lNode;break;
                     }
                }
            }
            // The After handlers are detached around the refresh so the collapse and expand below
            // do not run them; they are attached again at the end of the method.
            dTView.AfterCollapse    -= new TreeViewEventHandler(Tree_AfterCollapse);
            dTView.AfterExpand      -= new TreeViewEventHandler(Tree_AfterExpand);

            //expanding and unexpanding the node to refresh the tree
            this.dTView.SelectedNode = null;
            // Collapsing runs FactoryTree_BeforeCollapse, which removes the loaded descendants
            // from the native tree and leaves a placeholder; expanding runs
            // FactoryTree_BeforeExpand, which reads the children again. This reloads only while
            // those loaders are attached, as in the main and partial views.
            lTempNodeToGoTrough.Collapse();
            lTempNodeToGoTrough.Expand();
             // If the part was not matched before, look for it among the freshly loaded children
             // and refresh it the same way, so its own manufacturer parts are read again too.
             if (!haveSeen)
             {
                 foreach (XRGTreeNode lnode in lTempNodeToGoTrough.Nodes)
                 {
                     if (lnode.Name == FPartName)
                     {
                         lnode.Collapse();
                         lnode.Expand();
                         lTempNodeToGoTrough = lnode;
                         break;
                     }
                 }
             }
            // Redraw the scene and select the refreshed node; if FPartName was never matched, the
            // node reached by the path stays selected.
            Build(true, dTView);
            dTView.SelectedNode = lTempNodeToGoTrough;
            dTView.Select();

            dTView.AfterCollapse    += new TreeViewEventHandler(Tree_AfterCollapse);
            dTView.AfterExpand      += new TreeViewEventHandler(Tree_AfterExpand);
        }

        /// <summary>
        /// this function " cuts" the node from unmapped tree
        /// </summary>
        /// <param name="FPartName"></param>
        public void AddFPartNode(string FPartName)
        {
            // Nothing is done until the no-mapping view has been built once; until then it is read
            // in full from the native database when first shown.
            if (mNoMapTreeCreated)
            {
                if (mCurrentState == EXRTab_State.EXRSMI_sNoMapping)
                {
                    // When the no-mapping view is showing, it is rebuilt from the native database
                    // and the added part, matched by Name among the root's children, is selected.
                    dTView.Nodes.Clear();
                    CreateNoMappingTree();

                    foreach (XRGTreeNode lNode in dTView.Nodes[0].Nodes)
                    {
                        if (lNode.Name == FPartName)
                        {
                            dTView.Nodes[0].Collapse();
                            dTView.Nodes[0].Expand();
                            dTView.SelectedNode = lNode;
                            dTView.Select();
                            break;
                        }
                    }
                }
                else
                {
                    // Otherwise a local node is added to the saved snapshot without asking the
                    // native side: ID -1, no sons and the unmapped customer-part class. The
                    // snapshot must already hold its root.
                    EXD_DB_GuiNode newData = new EXD_DB_GuiNode();

                    newData.mID             = -1;
                    newData.mName           = FPartName;
                    newData.mNumOfSons      = 0;
                    newData.mType           = XRDB_CLS_FactoryNoMap;

                    AddNode(ref newData, mLastShownNoMap.Nodes[0].Nodes, false);
                }
            }
        }
        #endregion
        #region Event Handling

        /// <summary>
        /// display mapping tree
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void DisplayTree(Object sender, EventArgs e)
        {
            // Once an unmapped or partial tree has been created, pressing the main tree button
            // while already in tree view does nothing. Calls from code (no sender), as from
            // InitTab and CreateMappingTree, always go on, so the handlers get attached.
            if (mCurrentState == EXRTab_State.EXRSMI_sTreeView && sender != null)
            {
                // Tree-view clicks while in the main view reach here; with neither other view
                // built yet the main view is rebuilt from its snapshot.
                if (mNoMapTreeCreated || mPartialMapTreeCreated)
                {
                    return;//There is no use in returning to the main tree
                }
            }

            // Saving first puts the view being left into its snapshot; called from code in the
            // main view, it writes dTView into mLastShownTree, which the copy below reads straight
            // back.
            SaveTreeViews();
            dTView.BeforeExpand     += new TreeViewCancelEventHandler(FactoryTree_BeforeExpand);
            dTView.BeforeCollapse   += new TreeViewCancelEventHandler(FactoryTree_BeforeCollapse);

            mCurrentState           = EXRTab_State.EXRSMI_sTreeView;
            // Here the main view only ever shows what mLastShownTree holds; CreateMappingTree is
            // what loads it from the native database.
            CopyTreeView(mLastShownTree, dTView);

            ClearChecked();
            mDispTree.Checked       = true;
            // Selection change and details are enabled in the main and partial views and disabled
            // in the no-mapping view.
            mSelect.Enabled         = mDetails.Enabled = true;

            Build(true, dTView);
        }

        /// <summary>
        /// display no mapping tree
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void DisplayNoMap(Object sender, EventArgs e)
        {
            // A click on the button of the view already shown does nothing.
            if (mCurrentState == EXRTab_State.EXRSMI_sNoMapping)
            {
                return;
            }

            // The loaders stay detached in this view, so expanding or collapsing a row neither
            // queries nor removes native nodes.
            SaveTreeViews();
            mCurrentState           = EXRTab_State.EXRSMI_sNoMapping;

            // The first visit reads the list from the native database; later visits reuse the
            // snapshot until CreateMappingTree clears mNoMapTreeCreated.
            if (!mNoMapTreeCreated)
            {
                mNoMapTreeCreated   = true;
                CreateNoMappingTree();
            }
            else
            {
                CopyTreeView(mLastShownNoMap, dTView);
            }

            ClearChecked();
            mNoMap.Checked          = true;
            mSelect.Enabled         = mDetails.Enabled = false;

            Build(true, dTView);
        }


        /// <summary>
        /// display the "partial mapping" which are all of the customer parts that don't have an electrical path
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void DisplayPartial(Object sender, EventArgs e)
        {
            if (mCurrentState == EXRTab_State.EXRSMI_sPartialMap)
            {
                return;
            }

            SaveTreeViews();
            // Loaders are attached before the tree is created, which CreatePartialMappingTree
            // relies on for its one-shot root skip.
            dTView.BeforeExpand     += new TreeViewCancelEventHandler(FactoryTree_BeforeExpand);
            dTView.BeforeCollapse   += new TreeViewCancelEventHandler(FactoryTree_BeforeCollapse);
            mCurrentState           = EXRTab_State.EXRSMI_sPartialMap;

            // As with the no-mapping view, the first visit reads the native partial tree and later
            // visits reuse the snapshot.
            if (!mPartialMapTreeCreated)
            {
                mPartialMapTreeCreated = true;
                CreatePartialMappingTree();
            }
            else
            {
                CopyTreeView(mLastShownPartial, dTView);
            }

            ClearChecked();
            mPartial.Checked        = true;
            mSelect.Enabled         = mDetails.Enabled = true;

            Build(true, dTView);
        }


        /// <summary>
        /// Change the selected valid tree node
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ChangeSelection(Object sender, EventArgs e)
        {
            // A selected row is needed: it is the manufacturer part to choose, and its parent is
            // the customer part it is chosen for.
            if (dTView.SelectedNode == null)
            {
                return;
            }

            // Preform this only if no operation was preformed (import new pcb for example)
            if (Father.Father.BlockExit)
            {
                MessageBox.Show("Can't change selection during operation",
                                "Selection Change Error",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                return;
            }

            // Selection changes run only in the main and partial views; the no-mapping view also
            // has this button disabled.
            if (mCurrentState != EXRTab_State.EXRSMI_sTreeView && mCurrentState != EXRTab_State.EXRSMI_sPartialMap)
            {
                return;
            }

            int parentType  = ((XRGTreeNode)dTView.SelectedNode).Type;

            // Only the unselected manufacturer parts accepted by IsValidForSelect can be chosen.
            // Selecting any other node does nothing.
            if (!IsValidForSelect(parentType))
            {
                return;
            }

            // The parent of the chosen manufacturer part is the customer part whose selection
            // changes.
            XRGTreeNode parent  = (XRGTreeNode)dTView.SelectedNode.Parent;
            string pName        = ((XRGTreeNode)dTView.SelectedNode).Name;
            // The row's position is kept so the same row can be reselected after the parent
            // reloads; this takes the reload to return the children in the same order.
            int index           = parent.Nodes.IndexOf(dTView.SelectedNode);

// Marshal String
            string pParentName      = parent.Name;
            EXD_UnicodeString   io1 = new EXD_UnicodeString();
            io1.mData               = pParentName;
            EXD_UnicodeString   io2 = new EXD_UnicodeString();
            io2.mData               = pName;

            // Each name is copied into its own unmanaged block sized for the struct; both blocks
            // are freed at the end of the method, after every native call that uses them.
            IntPtr ptr1             = Marshal.AllocHGlobal(Marshal.SizeOf(io1));
            IntPtr ptr2             = Marshal.AllocHGlobal(Marshal.SizeOf(io2));
            Marshal.StructureToPtr(io1, ptr1, true);
            Marshal.StructureToPtr(io2, ptr2, true);

            XRDB_SelectLibPartForFactory(ptr1, ptr2);

// reload tree
            parent.Collapse();
            parent.Expand();
            // Example: if the chosen part was the third child, index is 2 and the third reloaded
            // child is selected.
            dTView.SelectedNode = parent.Nodes[index];

// Update Mapping File for the selected part and update tree
            EXD_UnicodeString   io3 = new EXD_UnicodeString();
            IntPtr ptr3             = Marshal.AllocHGlobal(Marshal.SizeOf(io3));
            // An empty name is passed to XRDB_UpdateMapping; this block is freed right after the
            // call.
            io3.mData               = "";
            Marshal.StructureToPtr(io3, ptr3, true);
            XRDB_UpdateMapping(ptr3);
            Marshal.FreeHGlobal(ptr3);

            // Recorded for MappingSelectedWasChanged, which lets other code read and reset it.
            mSelectedChanged = true;
            
            // The report joins two messages with the customer part name and the chosen
            // manufacturer part name.
            string msg = mMessage.MsgGet(XRG_Messages.EXRM_Message.EXRM_FPart) + pParentName +
                         mMessage.MsgGet(XRG_Messages.EXRM_Message.EXRM_FPSelection) + pName;

            Father.Father.DMsgArea.PutMessage(XRGUI_MsgType.Report, msg);

            Marshal.FreeHGlobal(ptr1);
            Marshal.FreeHGlobal(ptr2);
        }

        /// <summary>
        /// display details about the factory part or library part
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void DisplayDetails(Object sender, EventArgs e)
        {
            if (dTView.SelectedNode == null)
            {
                return;
            }

            // The details depend on the row's class, read from its Type.
            XRGTreeNode clickedNode = (XRGTreeNode)dTView.SelectedNode;

            int selectedNodeType    = clickedNode.Type;

            // Check if detailing method is supported before actually doing it
            if (selectedNodeType == XRDB_CLS_GenNode)
            {
                Father.Father.DMsgArea.PutMessage(XRGUI_MsgType.Report, mMessage.MsgGet(XRG_Messages.EXRM_Message.EXRM_DetailsNotSup));
                return;
            }

            //displaying details of the factory part or library part
            System.Text.StringBuilder details = new System.Text.StringBuilder(mMessage.MsgGet(XRG_Messages.EXRM_Message.EXRM_DetailsOf) + 
                                 clickedNode.Name + " \n");
            // The header is underlined with as many '=' as its full length, trailing space and
            // newline included: a 12-character header gets 12 '='.
            int lLineLen = details.ToString().Length;
            while (lLineLen-- > 0)
            {
                details.Append("=");
            }
            details.Append("\n");

            //if the node is a manufacturer or a unmapped/partiallmapped custumer part
            if (selectedNodeType == XRDB_CLS_MapFPart ||
                selectedNodeType == XRDB_CLS_FactoryNoMap ||
                selectedNodeType == XRDB_CLS_FactoryPartialMap)
            {
            // For a customer part the details come from two lookups that share ptr1 (its name):
            // XRDB_GetSelectedData gives the selected manufacturer part, then XRDB_GetFactPath
            // writes the electrical path into ptr3, replacing the value the first call left there.
            EXD_UnicodeString   io1 = new EXD_UnicodeString();
            io1.mData               = clickedNode.Name;
                  
            EXD_UnicodeString   io2 = new EXD_UnicodeString();
            EXD_UnicodeString   io3 = new EXD_UnicodeString();

            IntPtr ptr1             = Marshal.AllocHGlobal(Marshal.SizeOf(io2));
            IntPtr ptr2             = Marshal.AllocHGlobal(Marshal.SizeOf(io2));
            IntPtr ptr3             = Marshal.AllocHGlobal(Marshal.SizeOf(io3));

            Marshal.StructureToPtr(io1, ptr1, true);
            
            XRDB_GetSelectedData(ptr1, ptr2, ptr3);
            
            io2 = (EXD_UnicodeString)Marshal.PtrToStructure(ptr2, typeof(EXD_UnicodeString));
            io3 = (EXD_UnicodeString)Marshal.PtrToStructure(ptr3, typeof(EXD_UnicodeString));

            details.Append("Selected Manufacturer Part Is :" + io2.mData + "\n");

            XRDB_GetFactPath(ptr1,ptr3);
            io3 = (EXD_UnicodeString)Marshal.PtrToStructure(ptr3, typeof(EXD_UnicodeString));
            details.Append("The electrical path is :" + io3.mData + "\n");
            // No image is set for a customer part; only the text is shown.
            Father.Father.InfoForm.SetHsfAndJpg(null);
            Father.Father.InfoForm.ShowText(details, clickedNode.Name, selectedNodeType);

            Marshal.FreeHGlobal(ptr1);
            Marshal.FreeHGlobal(ptr2);
            Marshal.FreeHGlobal(ptr3);
            return;
            } 

            //Get Details about the factory part
            EXD_GUIDetails      io4 = new EXD_GUIDetails();
            // Every other row is a manufacturer part: its details text and image path are read by
            // node ID from the mapping tree in the main view, or from the partial tree otherwise.
            IntPtr              ptr4= Marshal.AllocHGlobal(Marshal.SizeOf(io4));

            if (mCurrentState == EXRTab_State.EXRSMI_sTreeView)
            {
                XRDB_GetDetails(EXRDB_TreeView.EXRDB_TV_Mapping, clickedNode.ID, ptr4);
            }
            else
            {
                XRDB_GetDetails(EXRDB_TreeView.EXRDB_TV_MappingPartial, clickedNode.ID, ptr4);
            }

            io4             = (EXD_GUIDetails)Marshal.PtrToStructure(ptr4, typeof(EXD_GUIDetails));

            EXD_UnicodeString io5= new EXD_UnicodeString();
            IntPtr              ptr5= Marshal.AllocHGlobal(Marshal.SizeOf(io5));

            if (mCurrentState == EXRTab_State.EXRSMI_sTreeView)
            {
                XRDB_GetJpg(EXRDB_TreeView.EXRDB_TV_Mapping, clickedNode.ID, ptr5);
            }
            else
            {
                XRDB_GetJpg(EXRDB_TreeView.EXRDB_TV_MappingPartial, clickedNode.ID, ptr5);                
            }

            io5             = (EXD_UnicodeString)Marshal.PtrToStructure(ptr5, typeof(EXD_UnicodeString));

            details.Append(io4.mData);
            // The image path is passed without its extension: "parts/abc.jpg" becomes "parts/abc".
            // An empty path passes null.
            Father.Father.InfoForm.SetHsfAndJpg(io5.mData.Length > 0 ? io5.mData.Substring(0, io5.mData.LastIndexOf(".")) : null);
            Father.Father.InfoForm.ShowText(details, clickedNode.Name, selectedNodeType);

            // Get Dimensions
            GetDimensionsDetails(clickedNode);

            // The details and image blocks are freed only after their text has been read.
            Marshal.FreeHGlobal(ptr4);
            Marshal.FreeHGlobal(ptr5);
        }
        
        /// <summary>
        /// notify the importance of changes
        /// </summary>
        private void ChangingSelection()
        {
            // Shows an OK/Cancel warning when the add-mapping form already names a customer part
            // and its search button is disabled.
            if (mFather.Father.Acg.fAddMapping.FactorytextBox.Text!="" && !mFather.Father.Acg.fAddMapping.SearchB.Enabled)
            {
                MessageBox.Show(mFather.Father.Acg.fAddMapping, "You going to change selection of the Customer Part", "", MessageBoxButtons.OKCancel);
            }
        }

        /// <summary>
        /// display the selected node in the factory custom in the page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void dTView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The base handling runs first; everything after it only feeds the add-mapping form,
            // and only while that form exists.
            base.dTView_AfterSelect(sender, e);
                 
            if (mFather.Father.Acg.AddMappingExists)
            {
                //set the goal custom part info
                XRGTreeNode nodeData =   (XRGTreeNode)e.Node;
                int type = nodeData.Type;
                    
                if (mCurrentState==EXRTab_State.EXRSMI_sTreeView)
                {
                    // In the main view only customer parts and partial customer parts are taken
                    // into the form.
                    if (type == XRDB_CLS_MapFPart || type == XRDB_CLS_FactoryPartialMap)
                    {
                        // When both form fields are filled and search is disabled, the user
                        // confirms before the customer part is replaced; Cancel returns and leaves
                        // the form untouched.
                        if (mFather.Father.Acg.fAddMapping.NewLibTexBox.Text!=""  && mFather.Father.Acg.fAddMapping.FactorytextBox.Text!="" && !mFather.Father.Acg.fAddMapping.SearchB.Enabled && mFather.Father.Acg.AddMappingExists)
                        {
                            DialogResult dialogRes =MessageBox.Show(mFather.Father.Acg.fAddMapping, "You going to change selection of the Customer Part", "", MessageBoxButtons.OKCancel);
                            if (dialogRes == DialogResult.Cancel)
                            {
                                return;
                            }
                        }
                        mFather.Father.Acg.fAddMapping.FactorytextBox.Text = nodeData.Name;
                        // Clearing the tree selection means a later click on the same part raises
                        // AfterSelect again.
                        dTView.SelectedNode = null;
                        mFather.Father.Acg.fAddMapping.MessageL.Text="";
                        if (mFather.Father.Acg.fAddMapping.NewLibTexBox.Text != "")
                        {
                            // Search is enabled again only if a manufacturer part name is already
                            // typed; OK and add-user are disabled whenever the customer part
                            // changes here.
                            mFather.Father.Acg.fAddMapping.SearchB.Enabled=true; 
                        }
                        mFather.Father.Acg.fAddMapping.OkB.Enabled =false;
                        mFather.Father.Acg.fAddMapping.AddUserB.Enabled=false;
                       
                        //write the list of the parents
                        mPNodeData              = XRDB_GetFirstSon(EXRDB_TreeView.EXRDB_TV_Mapping, nodeData.ID, IntPtr.Zero);
                        // A customer part with no manufacturer parts lists none.
                        if (mPNodeData == IntPtr.Zero)
                        {
                            mFather.Father.Acg.fAddMapping.LibraryListBox.Clear();
                            return;
                        }
                        // The customer part's sons in the native mapping tree are listed one per
                        // line: the first replaces the box text, the rest are appended.
                        mNodeData               = (EXD_DB_GuiNode)Marshal.PtrToStructure(mPNodeData, typeof(EXD_DB_GuiNode));

                        mFather.Father.Acg.fAddMapping.LibraryListBox.Text      = mNodeData.mName + "\n";
                        
                        try
                        {
                            // A native failure ends the list after a message box; the names listed
                            // so far stay.
                            mPNodeData              = XRDB_GetNextSon(EXRDB_TreeView.EXRDB_TV_Mapping, nodeData.ID, IntPtr.Zero);
                        }
                        catch { mPNodeData = IntPtr.Zero; MessageBox.Show("XRDB_GetNextSon - failure"); }
                        
                        // Each pass reads the current record before moving the cursor on, then
                        // appends the record it read, so order is kept and the last son is
                        // appended after the cursor returns IntPtr.Zero.
                        while (mPNodeData != IntPtr.Zero)
                        {
                            mNodeData           = (EXD_DB_GuiNode)Marshal.PtrToStructure(mPNodeData, typeof(EXD_DB_GuiNode));
                           
                            try
                            {
                                mPNodeData      = XRDB_GetNextSon(EXRDB_TreeView.EXRDB_TV_Mapping, nodeData.ID, IntPtr.Zero);
                            }
                            catch { mPNodeData = IntPtr.Zero; MessageBox.Show("XRDB_GetNextSon - failure"); }

                            mFather.Father.Acg.fAddMapping.LibraryListBox.AppendText(mNodeData.mName + "\n");                            
                        }

                    }
              
                }
                // In the no-mapping view the list box is cleared for any row, and an unmapped
                // customer part's name goes into the form; the confirmation and button reset run
                // only when both fields were filled and search disabled, and Cancel returns before
                // the name is set.
                if (mCurrentState == EXRTab_State.EXRSMI_sNoMapping )
                {
                    mFather.Father.Acg.fAddMapping.LibraryListBox.Clear();
                    if(type == XRDB_CLS_FactoryNoMap)
                    {
                     if (mFather.Father.Acg.fAddMapping.NewLibTexBox.Text!=""  && mFather.Father.Acg.fAddMapping.FactorytextBox.Text!="" && !mFather.Father.Acg.fAddMapping.SearchB.Enabled && mFather.Father.Acg.AddMappingExists)
                        {
                            DialogResult dialogRes =MessageBox.Show(mFather.Father.Acg.fAddMapping, "You going to change selection of the Customer Part", "", MessageBoxButtons.OKCancel);
                            if (dialogRes == DialogResult.Cancel)
                            {
                                return;
                            }        
                            mFather.Father.Acg.fAddMapping.MessageL.Text="";
                            if (mFather.Father.Acg.fAddMapping.NewLibTexBox.Text != "")
                            {
                                mFather.Father.Acg.fAddMapping.SearchB.Enabled=true; 
                            }
                            mFather.Father.Acg.fAddMapping.OkB.Enabled =false;
                            mFather.Father.Acg.fAddMapping.AddUserB.Enabled=false;
                        }mFather.Father.Acg.fAddMapping.FactorytextBox.Text = nodeData.Name; 
                    }
                }
                // The partial view follows the same steps for partial customer parts.
                if (mCurrentState == EXRTab_State.EXRSMI_sPartialMap )
                {
                    mFather.Father.Acg.fAddMapping.LibraryListBox.Clear();
                    if (type == XRDB_CLS_FactoryPartialMap)
                    {
                        if (mFather.Father.Acg.fAddMapping.NewLibTexBox.Text != "" && mFather.Father.Acg.fAddMapping.FactorytextBox.Text != "" && !mFather.Father.Acg.fAddMapping.SearchB.Enabled && mFather.Father.Acg.AddMappingExists)
                        {
                            DialogResult dialogRes = MessageBox.Show(mFather.Father.Acg.fAddMapping, "You going to change selection of the Customer Part", "", MessageBoxButtons.OKCancel);
                            if (dialogRes == DialogResult.Cancel)
                            {
                                return;
                            }
                            mFather.Father.Acg.fAddMapping.MessageL.Text = "";
                            if (mFather.Father.Acg.fAddMapping.NewLibTexBox.Text != "")
                            {
                                mFather.Father.Acg.fAddMapping.SearchB.Enabled = true;
                            }
                            mFather.Father.Acg.fAddMapping.OkB.Enabled = false;
                            mFather.Father.Acg.fAddMapping.AddUserB.Enabled = false;
                        }
                        mFather.Father.Acg.fAddMapping.FactorytextBox.Text = nodeData.Name; 
                    }
                }
            }
        }

        /// <summary>
        /// change the dummy element in the custom so it has the "plus"
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FactoryTree_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            // ToExpand is false only while the children are being replaced here.
            ToExpand = false;
            XRGTreeNode lEventNode = (XRGTreeNode)e.Node;
            
            // Each loaded child's subtree is removed from the native tree for the current view
            // before the children are dropped, so the next expand reads them afresh from the
            // database.
            foreach (XRGTreeNode lSubNode in lEventNode.Nodes)
            {
                RemoveMappingNode(lSubNode);
            }

            lEventNode.Nodes.Clear();
            // The placeholder has the key "Dummy" and empty text, and it keeps the expand sign
            // visible. Build skips it because its text is empty, while SubNodesCopy,
            // RemoveMappingNode and UpdateNode recognise it by that name.
            lEventNode.Nodes.Add("Dummy", "");
            ToExpand = true;
        }

        /// <summary>
        /// work with the partial mapping tree
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FactoryTree_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            XRGTreeNode lEventNode = (XRGTreeNode)e.Node;

            // Expansions raised while CopyTreeView runs are ignored, so copying a view does not
            // read from the native database.
            if (gFromCopy)
            {
                return;
            }
            
            if (mCurrentState == EXRTab_State.EXRSMI_sTreeView)
            {
                // Example: with mMappingFirstTime true, expanding the root (ID 0) only clears the
                // flag; the next expand of the root loads its sons.
                if (lEventNode.ID == 0 && mMappingFirstTime)
                {
                    mMappingFirstTime = false;
                    return;
                }

                mPNodeData = XRDB_GetFirstSon(EXRDB_TreeView.EXRDB_TV_Mapping, lEventNode.ID, IntPtr.Zero);
                // A node with no sons in the native mapping tree gets nothing added.
                if (mPNodeData == IntPtr.Zero)
                {
                    return;
                }
                mNodeData = (EXD_DB_GuiNode)Marshal.PtrToStructure(mPNodeData, typeof(EXD_DB_GuiNode));

                AddNode(ref mNodeData, lEventNode.Nodes, false);

                // A native failure of the next-son call stops the load with a report; the sons
                // already added stay.
                try
                {
                    mPNodeData = XRDB_GetNextSon(EXRDB_TreeView.EXRDB_TV_Mapping, lEventNode.ID, IntPtr.Zero);
                }
                catch
                {
                    mPNodeData = IntPtr.Zero;
                    mFather.Father.DMsgArea.PutMessage(XRGUI_MsgType.Report, "XRDB_GetNextSon - failure");
                }
                
                while (mPNodeData != IntPtr.Zero)
                {
                    mNodeData       = (EXD_DB_GuiNode)Marshal.PtrToStructure(mPNodeData, typeof(EXD_DB_GuiNode));

                    AddNode(ref mNodeData, lEventNode.Nodes, false);

					try
					{
                    	mPNodeData  = XRDB_GetNextSon(EXRDB_TreeView.EXRDB_TV_Mapping, lEventNode.ID, IntPtr.Zero);
					}
					catch
					{
					    mPNodeData = IntPtr.Zero;
					    mFather.Father.DMsgArea.PutMessage(XRGUI_MsgType.Report, "XRDB_GetNextSon - failure");
					}
                }
            }
            else
            {
                // Every state other than the main view reads from the partial tree; the no-mapping
                // view does not get here, since DisplayNoMap leaves the loaders detached.
                if (lEventNode.ID == 0 && mPartialMappingFirstTime)
                {
                    mPartialMappingFirstTime = false;
                    return;
                }

                mPNodeData = XRDB_GetFirstSon(EXRDB_TreeView.EXRDB_TV_MappingPartial, lEventNode.ID, IntPtr.Zero);
                // In the partial tree, as in the mapping tree above, a node with no sons gets no
                // children.
                if (mPNodeData == IntPtr.Zero)
                {
                    return;
                }

                mNodeData       = (EXD_DB_GuiNode)Marshal.PtrToStructure(mPNodeData, typeof(EXD_DB_GuiNode));

                AddNode(ref mNodeData, lEventNode.Nodes, false);

                try
                {
                   mPNodeData       = XRDB_GetNextSon(EXRDB_TreeView.EXRDB_TV_MappingPartial, lEventNode.ID, IntPtr.Zero);
                }
                catch
                {
                    mPNodeData = IntPtr.Zero;
                    mFather.Father.DMsgArea.PutMessage(XRGUI_MsgType.Report, "XRDB_GetNextSon - failure");
                }
                
                // Same read-then-advance loop as the mapping branch above, against the partial
                // tree.
                while (mPNodeData != IntPtr.Zero)
                {
                    mNodeData   = (EXD_DB_GuiNode)Marshal.PtrToStructure(mPNodeData, typeof(EXD_DB_GuiNode));

                    AddNode(ref mNodeData, lEventNode.Nodes, false);

					try
					{
                    	mPNodeData  = XRDB_GetNextSon(EXRDB_TreeView.EXRDB_TV_MappingPartial, lEventNode.ID, IntPtr.Zero);
					}
					catch
					{
					    mPNodeData = IntPtr.Zero;
					    mFather.Father.DMsgArea.PutMessage(XRGUI_MsgType.Report, "XRDB_GetNextSon - failure");
					}
                }
            }

            this.Refresh();
        }


        #endregion

        #region Properties

        /// <summary>
        /// Reports whether ChangeSelection has changed a selection since the flag was last cleared;
        /// the setter lets callers clear it.
        /// </summary>
        public bool MappingSelectedWasChanged
        {
            get
            {
                return mSelectedChanged;
            }

            set
            {
                mSelectedChanged = value;
            }
        }
        #endregion

        #region Implement Base Fuctions

        /// <summary>
        /// Build the underling Three To Display in the scene
        /// </summary>
        /// <param name="toShow"></param>
        /// <param name="aTView"></param>
        protected override void Build(bool toShow, TreeView aTView)
        {
            // With toShow false nothing happens, not even clearing the lists.
            if (toShow)
            {
                TreeList.Clear();
                RestTreeList.Clear();

                // A null view leaves both lists empty and the scene as it was.
                if (aTView == null)
                {
                    return;
                }

                TreeNode lRowNode   = null;
                TreeNode lLastRow   = null;
                System.Drawing.Point lHitPoint = new System.Drawing.Point();

                int line            = 0;

            // One set of unmanaged blocks is reused for every row: ptr1 carries the customer part
            // name in, and ptr2 and ptr3 receive the selected part name and the value stored as
            // VendorName.
            EXD_UnicodeString   io1 = new EXD_UnicodeString();
            EXD_UnicodeString   io2 = new EXD_UnicodeString();
            EXD_UnicodeString   io3 = new EXD_UnicodeString();

            IntPtr ptr1             = Marshal.AllocHGlobal(Marshal.SizeOf(io2));
            IntPtr ptr2             = Marshal.AllocHGlobal(Marshal.SizeOf(io2));
            IntPtr ptr3             = Marshal.AllocHGlobal(Marshal.SizeOf(io3));
            
            Marshal.StructureToPtr(io1, ptr1, true);

            // The visible rows are found by hit-testing at x = 0, moving down one row height at a
            // time, until a point has no node or the control height is passed. lLastRow ends as
            // the last row found.
            while (line < aTView.Size.Height)
            {
                lHitPoint.X             = 0;
                lHitPoint.Y             = line;
                lRowNode                = aTView.GetNodeAt(lHitPoint);
                if (lRowNode == null)
                {
                    break;
                }
                lLastRow                = lRowNode;

                // Rows with empty text, such as the "Dummy" placeholder, add nothing to the scene
                // but still advance the scan.
                if (lRowNode.Text != "")
                {
                    // A collapsed customer part is shown by its selected library part, as a new
                    // manufacturer part node with ID -2. An expanded one is skipped, because its
                    // children are rows of their own.
                    if ((((XRGTreeNode)lRowNode).Type == XRDB_CLS_MapFPart ||
                         ((XRGTreeNode)lRowNode).Type == XRDB_CLS_FactoryPartialMap) &&
                        !((XRGTreeNode)lRowNode).IsExpanded)
                    {
                        io1.mData               = ((XRGTreeNode)lRowNode).Name;
                        Marshal.StructureToPtr(io1, ptr1, true);

                        bool lGotData           = true;
                        // A native failure for one row only drops that row's drawn manufacturer
                        // part.
                        try
                        {
                           XRDB_GetSelectedData(ptr1, ptr2, ptr3);
                        }
                        catch { lGotData = false; }

                        if (lGotData)
                        {
                            io2                     = (EXD_UnicodeString)Marshal.PtrToStructure(ptr2, typeof(EXD_UnicodeString));
                            io3                     = (EXD_UnicodeString)Marshal.PtrToStructure(ptr3, typeof(EXD_UnicodeString));

                            XRGTreeNode tempNode    = new XRGTreeNode(io2.mData, XRDB_CLS_MapLibPart, -2, 0);
                            tempNode.VendorName     = io3.mData;
                            Insert(tempNode, TreeList);
                        }
                    }

                    // Customer parts, grouping nodes and partial customer parts are never drawn
                    // themselves.
                    if (((XRGTreeNode)lRowNode).Type != XRDB_CLS_MapFPart &&
                        ((XRGTreeNode)lRowNode).Type != XRDB_CLS_GenNode &&
                        ((XRGTreeNode)lRowNode).Type != XRDB_CLS_FactoryPartialMap)
                    {
                        // Manufacturer parts and other drawable rows are added as themselves, in
                        // scan order.
                        Insert((XRGTreeNode)lRowNode, TreeList);
                    }
                }

                    // Each step advances by that row's own height: with 16-pixel rows, y goes 0,
                    // 16, 32 and so on until GetNodeAt finds nothing or y reaches the control
                    // height.
                    line                += lRowNode.Bounds.Height;

                }

                // The scene is rebuilt from nothing: cleared, given the visible rows, then the
                // rows below them, and added back.
                ClearScene();

                // A drawing failure is reported at debug level and the build goes on.
                try
                {
                    ((XRJpgScene)mScene).Display(TreeList, null);
                }
                catch
                {
                    mFather.Father.DMsgArea.PutMessage(XRGUI_MsgType.Debug, "Display - failure");
                }

                // Rows below the view are gathered only when something visible was drawn, starting
                // from lLastRow; DisplayRest receives TreeList.Count as its first argument.
                if (TreeList.Last != null)
                {
                    try
                    {
                        BuildRest((XRGTreeNode)lLastRow);
                    }
                    catch
                    {
                        mFather.Father.DMsgArea.PutMessage(XRGUI_MsgType.Debug, "BuildRest");
                    }

                    if (RestTreeList.Count > 0)
                    {
                        ((XRJpgScene)mScene).DisplayRest(TreeList.Count, RestTreeList);
                    }
                }

                AddScene();
                Marshal.FreeHGlobal(ptr1);
                Marshal.FreeHGlobal(ptr2);
                Marshal.FreeHGlobal(ptr3);
            }
        }

        /// <summary>
        /// Build the rest To Display in the scene
        /// </summary>
        /// <param name="aNode"></param>
        protected override void BuildRest(XRGTreeNode aNode)
        {
            // ResetIter starts the base iteration from aNode. The first GetNode result is only
            // tested for null; nodes are taken from the second call on.
            ResetIter(aNode);
            XRGTreeNode currNode = GetNode();

            if (currNode == null)
            {
                return;
            }

            EXD_UnicodeString   io1 = new EXD_UnicodeString();
            EXD_UnicodeString   io2 = new EXD_UnicodeString();
            EXD_UnicodeString   io3 = new EXD_UnicodeString();

            // The same reusable native buffers as in Build; they are freed when GetNode returns
            // null.
            IntPtr ptr1             = Marshal.AllocHGlobal(Marshal.SizeOf(io2));
            IntPtr ptr2             = Marshal.AllocHGlobal(Marshal.SizeOf(io2));
            IntPtr ptr3             = Marshal.AllocHGlobal(Marshal.SizeOf(io3));
            
            Marshal.StructureToPtr(io1, ptr1, true);


            while (currNode != null)
            {
                currNode = GetNode();

                if (currNode == null)
                {
                    Marshal.FreeHGlobal(ptr1);
                    Marshal.FreeHGlobal(ptr2);
                    Marshal.FreeHGlobal(ptr3);
                    return;
                }

            if (currNode.Type == XRDB_CLS_MapFPart ||
                currNode.Type == XRDB_CLS_FactoryPartialMap)
            {
                // Customer parts that are on screen or expanded are skipped: visible ones were
                // handled by Build, and expanded ones are shown through their own children.
                if (currNode.IsVisible  || currNode.IsExpanded)
                {
                    continue;
                }

            // A collapsed customer part below the view adds its selected manufacturer part, built
            // with ID -2 as in Build, to RestTreeList.
            io1.mData               = currNode.Name;
            Marshal.StructureToPtr(io1, ptr1, true);
                   
            // A native failure skips that node and moves on to the next one.
            try 
            {
            XRDB_GetSelectedData(ptr1, ptr2, ptr3);
            }
            catch    { continue; }
                   
            io2             = (EXD_UnicodeString)Marshal.PtrToStructure(ptr2, typeof(EXD_UnicodeString));
            io3             = (EXD_UnicodeString)Marshal.PtrToStructure(ptr3, typeof(EXD_UnicodeString));

            XRGTreeNode tempNode = new XRGTreeNode(io2.mData, XRDB_CLS_MapLibPart, -2, 0);
            tempNode.VendorName     = io3.mData;
            Insert(tempNode, RestTreeList);
            }

            // Drawable nodes are added as themselves; customer parts, grouping nodes and partial
            // customer parts never are, so a part already added above is not added twice.
            if (currNode.Type != XRDB_CLS_MapFPart
                && currNode.Type != XRDB_CLS_GenNode
                && currNode.Type != XRDB_CLS_FactoryPartialMap)
            {
                    Insert(currNode, RestTreeList);
                    
            }

            }

             Marshal.FreeHGlobal(ptr1);
             Marshal.FreeHGlobal(ptr2);
             Marshal.FreeHGlobal(ptr3);
        }
        #endregion
    }
}
