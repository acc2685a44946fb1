/*
 * Builds the left-hand tab strip of the main window, where an outer tab control holds a "3D
 * Library" page that nests a left-aligned tab control with three pages: part numbers, series and
 * package types. User tab switches go to the owning window as state-machine triggers, while Show
 * selects pages from code and rebuilds the chosen page's scene. Three fields record the current
 * outer and inner page, and mIsFromCode stops code-driven selections from re-entering the
 * handlers. Pending mapping edits on the part-numbers tab are saved through the native adapter
 * when the user changes tabs or the model state changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;
using XRHPanel;

namespace XRGUI
{
    public class XRGTabs : TabControl
    {
        #region Consts and Declarations
        /// <summary>
        /// Sequential Unicode layout with a ByValTStr field gives a fixed inline buffer of
        /// XRDB_PathLen UTF-16 characters; the marshaller truncates longer strings to fit, so at
        /// most 511 characters plus the terminator survive.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct EXD_UnicodeString
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = XRDB_PathLen)]
            public String mData;
        };

        /// <summary>
        /// Buffer length in characters, not bytes; with Unicode marshalling the 512 characters take
        /// 1024 bytes.
        /// </summary>
        public const int XRDB_PathLen = 512;
        #endregion

        #region DllImport Declaration
        /// <summary>
        /// Writes the accumulated part-number mapping edits; each caller clears
        /// mFactoryTab.MappingSelectedWasChanged afterwards so that an unchanged mapping is not
        /// written again.
        /// </summary>
        [DllImport("XRobustAdapter.dll")]
        public static extern void XRDB_SaveMapChanges();

        [DllImport("XRobustAdapter.dll")]
        public static extern void XRDB_InitNodeIDs(Boolean aAll);

        /// <summary>
        /// Both viewing-feature calls take raw pointers, so the caller allocates and frees the
        /// unmanaged memory behind them.
        /// </summary>
        [DllImport("XRobustAdapter.dll")]
        public static extern void XRM_GetViewingFeatures(IntPtr aFeatures, IntPtr aTabName);

        [DllImport("XRobustAdapter.dll")]
        public static extern void XRM_SetViewingFeatures(IntPtr aFeatures, IntPtr aTabName);
        #endregion

        #region Private Members
        private TabPage mModelT;
        private TabPage mACGT;

        /// <summary>
        /// Nested control inside mACGT; its three pages are the only ones whose selection changes
        /// run mACGTabControl_SelectedIndexChanged.
        /// </summary>
        private TabControl mACGTabControl = null;
        private TabPage mFactoryT;
        private TabPage mLibraryT;
        private TabPage mPackageT;

        private XRGFactoryTab mFactoryTab = null;
        private XRGLibraryTab mLibTab = null;
        private XRGPackageTab mPackageTab = null;
        private XRGUIMain mFather = null;
        protected XRG_Messages mMessage;

        /// <summary>
        /// Outer page last chosen through Show; StartZooming reads it, and the CurrentTab property
        /// exposes it.
        /// </summary>
        private EXRTab CurrentHighTab;
        /// <summary>
        /// Inner library page last chosen through Show; user clicks on the nested tabs do not
        /// change it, and Show(EXRTab_ACG) uses it to decide which scene to rebuild.
        /// </summary>
        private EXRTab CurrentACGTab;
        /// <summary>
        /// Only Show's default case assigns this field after construction, setting it to
        /// EXRTab_None.
        /// </summary>
        private EXRTab CurrentModelTab;
        /// <summary>
        /// True only while Show runs, so selection events raised by its SelectTab calls return at
        /// once instead of firing transitions.
        /// </summary>
        private Boolean mIsFromCode = false;

        public Boolean IsModelExists = false;        
        #endregion

        #region Constructor and InitComponent
        public XRGTabs(XRGUIMain aFather)
        {
            // InitializeComponent runs first, so the values set below replace its values; for
            // example, ItemSize ends as 100x20 rather than 120x20, and Padding ends as (20,5)
            // rather than (0,0).
            InitializeComponent();
            mFather = aFather;
            // The message source is taken once from the owner and passed to each child tab; a
            // later SetFather call does not change it.
            mMessage = mFather.GetMessage;

            Padding = new System.Drawing.Point(20, 5);
            SizeMode = TabSizeMode.Fixed;
            ItemSize = new System.Drawing.Size(100, 20);

            //==============================================================
            mModelT = new TabPage();
            mModelT.BorderStyle = BorderStyle.None;
            mModelT.Location = new System.Drawing.Point(0, 0);
            mModelT.Text = "Model";
            mModelT.Padding = new Padding(0);
            mModelT.Size = new System.Drawing.Size(192, 226);
            mModelT.TabIndex = 0;
            //===============================================================
            mACGT = new TabPage();
            mACGT.Location = new System.Drawing.Point(4, 24);
            mACGT.BorderStyle = BorderStyle.None;
            mACGT.Text = "3D Library";
            mACGT.Padding = new Padding(0);
            mACGT.Size = new System.Drawing.Size(192, 226);
            mACGT.TabIndex = 1;
            //================================================================
            TabPages.Add(mACGT);
            //================================================================
            AddACGTabControl();

            this.PerformLayout();

            // The handler is attached after the pages exist, so selection changes made during
            // construction do not fire transitions.
            base.SelectedIndexChanged += new EventHandler(Tabs_SelectedIndexChanged);
            // Start state matches the page shown on open: the library page with its part-numbers
            // page selected.
            CurrentHighTab = EXRTab.EXRTab_ACG;
            CurrentACGTab = EXRTab.EXRTab_Factory;
            CurrentModelTab = EXRTab.EXRTab_None;
        }
        //============================================================
        public void SetFather(XRGUIMain aFather)
        {
            // Replaces only the owner reference; the message source and the child tabs set up in
            // the constructor stay as they were.
            mFather = aFather;
        }

        private void AddACGTabControl()
        {
            mACGTabControl = new TabControl();
            // Layout is suspended while the three pages are built and resumed at the end without
            // an immediate relayout.
            mACGTabControl.SuspendLayout();

            //================================================================
            mFactoryT = new TabPage();
            mFactoryT.Location = new System.Drawing.Point(34, 4);
            mFactoryT.Name = "mFactory";
            mFactoryT.Padding = new Padding(0);
            mFactoryT.Margin = new Padding(0);
            mFactoryT.Size = new System.Drawing.Size(192, 226);
            mFactoryT.TabIndex = 0;
            mFactoryT.Text = "Part Numbers";
            mFactoryTab = new XRGFactoryTab(mMessage);
            mFactoryTab.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            mFactoryTab.Dock = DockStyle.Fill;
            mFactoryTab.Location = new System.Drawing.Point(0, 0);
            mFactoryTab.Name = "mFactoryTab";
            mFactoryTab.Size = new System.Drawing.Size(657, 179);
            mFactoryTab.TabIndex = 0;
            mFactoryT.Controls.Add(mFactoryTab);
            // InitTab runs after the tab is placed on its page, giving the child a back-reference
            // to this control.
            mFactoryTab.InitTab(this);

            //================================================================
            mLibraryT = new TabPage();
            mLibraryT.Location = new System.Drawing.Point(34, 4);
            mLibraryT.Name = "mLibrary";
            mLibraryT.Margin = new Padding(0);
            mLibraryT.Size = new System.Drawing.Size(192, 226);
            mLibraryT.Padding = new Padding(0);
            mLibraryT.Text = "Series";
            mLibraryT.TabIndex = 1;
            mLibTab = new XRGLibraryTab(mMessage);
            mLibTab.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            mLibTab.Dock = DockStyle.Fill;
            mLibTab.Location = new System.Drawing.Point(0, 0);
            mLibTab.Name = "mLibTab";
            mLibTab.Size = new System.Drawing.Size(657, 179);
            mLibTab.TabIndex = 0;
            mLibraryT.Controls.Add(mLibTab);
            mLibTab.InitTab(this);

            //================================================================
            mPackageT = new TabPage();
            mPackageT.Location = new System.Drawing.Point(34, 4);
            mPackageT.Name = "mPackage";
            mPackageT.Margin = new Padding(0);
            mPackageT.Padding = new Padding(0);
            mPackageT.Size = new System.Drawing.Size(192, 226);
            mPackageT.TabIndex = 2;
            mPackageT.Text = "Package Types";
            mPackageTab = new XRGPackageTab(mMessage);
            mPackageTab.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            mPackageTab.Dock = DockStyle.Fill;
            mPackageTab.Location = new System.Drawing.Point(0, 0);
            mPackageTab.Name = "mPackageTab";
            mPackageTab.Size = new System.Drawing.Size(657, 179);
            mPackageTab.TabIndex = 2;
            mPackageT.Controls.Add(mPackageTab);
            mPackageTab.InitTab(this);

            //================================================================
            mACGTabControl.Alignment = TabAlignment.Left;
            mACGTabControl.Dock = DockStyle.Fill;
            mACGTabControl.Location = new System.Drawing.Point(0, 0);
            mACGTabControl.Name = "mACGTabControl";
            mACGTabControl.Padding = new System.Drawing.Point(0, 0);
            mACGTabControl.Margin = new Padding(0);
            mACGTabControl.ItemSize = new System.Drawing.Size(110, 24);
            // Copies the outer page's font name and size but forces the regular style.
            mACGTabControl.Font = new System.Drawing.Font(mACGT.Font.Name, mACGT.Font.Size, FontStyle.Regular);
            mACGTabControl.Appearance = TabAppearance.Normal;
            mACGTabControl.Size = new System.Drawing.Size(392, 257);
            mACGTabControl.TabIndex = 1;
            mACGTabControl.SizeMode = TabSizeMode.Fixed;
            mACGTabControl.Controls.Add(this.mFactoryT);
            mACGTabControl.Controls.Add(this.mLibraryT);
            mACGTabControl.Controls.Add(this.mPackageT);
            mACGT.Controls.Add(this.mACGTabControl);
            // The inner handler is attached only after all three pages are added, so building the
            // control does not fire it.
            mACGTabControl.SelectedIndexChanged += new EventHandler(mACGTabControl_SelectedIndexChanged);
            mACGTabControl.ResumeLayout(false);
        }
        #endregion

        #region Event, Button Handling
        //============================================================
        private void Tabs_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selections made from code skip the transition and the save; Show calls SelectTab
            // directly and updates the tracking fields itself.
            if (mIsFromCode) return;
            StopZooming();

            if (this.SelectedTab == mModelT)
                mFather.DoTransition(EXRG_Trigger.EXRG_t1ModelTab);

            if (this.SelectedTab == mACGT)
                mFather.DoTransition(EXRG_Trigger.EXRG_t1ACGTab);

            // Changing the outer tab flushes pending mapping edits, and it does this after the
            // transition has been requested.
            if (mFactoryTab.MappingSelectedWasChanged)
            {
                XRGTabs.XRDB_SaveMapChanges();
                // This uses the message enum, while the inner handler and SetModelState write a
                // literal string.
                Father.DMsgArea.PutMessage(XRGUI_MsgType.Debug, XRG_Messages.EXRM_Message.EXRM_MappingSaved);
                mFactoryTab.MappingSelectedWasChanged = false;
            }
        }

        //============================================================
        private void mModelTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mIsFromCode) return;
            StopZooming();
        }

        //============================================================
        private void mACGTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mIsFromCode) return;

            StopZooming();

            // Each inner page's first control must be an XRBaseTab whose Scene is an XRJpgScene,
            // or the casts throw. For example, with 3 tree entries, CancelSelection runs for
            // indices 0, 1 and 2 on the newly selected page's scene.
            for (int aPartIndex = 0; aPartIndex < ((XRBaseTab)mACGTabControl.SelectedTab.Controls[0]).TreeList.Count; ++aPartIndex)
            {
                ((XRJpgScene)((XRBaseTab)mACGTabControl.SelectedTab.Controls[0]).Scene).CancelSelection(aPartIndex);
            }

            if (mACGTabControl.SelectedTab == mFactoryT)
            {
                mFather.DoTransition(EXRG_Trigger.EXRG_tA2FactoryPartsTab);
            }

            // Mapping edits are saved only when moving to the series page; moving to the package
            // page keeps them pending.
            if (mACGTabControl.SelectedTab == mLibraryT)
            {
                mFather.DoTransition(EXRG_Trigger.EXRG_tA2LibraryTab);

                if(mFactoryTab.MappingSelectedWasChanged)
                {
                    XRGTabs.XRDB_SaveMapChanges();
                    Father.DMsgArea.PutMessage(XRGUI_MsgType.Debug, "Debug : Mapping Changes were saved");
                    mFactoryTab.MappingSelectedWasChanged = false;
                }
            }
        }
        #endregion
        #region Zoom, Jigs and Tab Selection
        /// <summary>
        /// When the library page is current, zooming is stopped and the method returns; otherwise
        /// zooming is stopped only when the model sub-page is PCBA.
        /// </summary>
        public void StartZooming()
        {
            if (CurrentHighTab == EXRTab.EXRTab_ACG)
            {
                Father.DMenuIcon.StopZooming();
                return;
            }

            if (CurrentModelTab == EXRTab.EXRTab_PCBA)
            {
                Father.DMenuIcon.StopZooming();
            }
        }

        public void StopZooming()
        {
            Father.DMenuIcon.StopZooming();
        }

        public void JigState(XRHPanel.EXRH_JigOption state)
        {
        }

        /// <summary>
        /// Selects the requested page without triggering transitions and updates the tracking
        /// fields; the library pages clear and rebuild their scene each time they are shown.
        /// </summary>
        public void Show(EXRTab aTab)
        {
            mIsFromCode = true;
            
            switch (aTab)
            {
                case EXRTab.EXRTab_ACG:
                    this.SelectTab(mACGT);
                    CurrentHighTab = EXRTab.EXRTab_ACG;

                    // Showing the outer library page rebuilds the scene of the inner page last
                    // recorded by Show, not of the page the user may have clicked since.
                    switch (CurrentACGTab)
                    {
                        case EXRTab.EXRTab_Factory:
                            mFactoryTab.ClearScene();
                            mFactoryTab.AddScene();
                            break;
                        case EXRTab.EXRTab_Library:
                            mLibTab.ClearScene();
                            mLibTab.AddScene();
                            break;
                        case EXRTab.EXRTab_Packages:
                            mPackageTab.ClearScene();
                            mPackageTab.AddScene();
                            break;
                        default:
                            break;
                    }
                    break;

                case EXRTab.EXRTab_Model:
                    // The Model page is selected only once it is one of the pages.
                    if (!TabPages.Contains(mModelT))
                        break;
                    this.SelectTab(mModelT);

                    CurrentHighTab = EXRTab.EXRTab_Model;
                    break;

                // Each inner-page case selects the outer library page first, so the nested
                // selection is visible, then records both levels before rebuilding the scene.
                case EXRTab.EXRTab_Factory:
                    this.SelectTab(mACGT);
                    CurrentHighTab = EXRTab.EXRTab_ACG;
                    mACGTabControl.SelectTab(mFactoryT);
                    CurrentACGTab = EXRTab.EXRTab_Factory;
                    mFactoryTab.ClearScene();
                    mFactoryTab.AddScene();

                    break;
                case EXRTab.EXRTab_Library:
                    this.SelectTab(mACGT);
                    CurrentHighTab = EXRTab.EXRTab_ACG;
                    mACGTabControl.SelectTab(mLibraryT);
                    CurrentACGTab = EXRTab.EXRTab_Library;

                    mLibTab.ClearScene();
                    mLibTab.AddScene();
                    break;

                case EXRTab.EXRTab_Packages:
                    this.SelectTab(mACGT);
                    CurrentHighTab = EXRTab.EXRTab_ACG;

                    mACGTabControl.SelectTab(mPackageT);
                    CurrentACGTab = EXRTab.EXRTab_Packages;
                    mPackageTab.ClearScene();
                    mPackageTab.AddScene();
                    break;
                
                default:
                    // Any other value resets all three tracking fields to EXRTab_None and leaves
                    // the selected pages unchanged.
                    CurrentModelTab = CurrentACGTab = CurrentHighTab = EXRTab.EXRTab_None;
                    break;
            }

            this.Refresh();

            // Cleared only after Refresh, so any selection event raised during the repaint is
            // still ignored.
            mIsFromCode = false;
        }

        /// <summary>
        /// The state argument is not read; a state change only flushes pending mapping edits, in
        /// the same way as the tab handlers do.
        /// </summary>
        public void SetModelState(EXRP_State aState)
        {
            if (mFactoryTab.MappingSelectedWasChanged)
            {
                XRGTabs.XRDB_SaveMapChanges();
                Father.DMsgArea.PutMessage(XRGUI_MsgType.Debug, "Debug : Mapping Changes were saved");
                mFactoryTab.MappingSelectedWasChanged = false;
            }
        }
        #endregion

        #region Tree Manipulation

        /// <summary>
        /// The tree is built before the page is shown, and the page is added only when it is
        /// absent, so repeated calls never add it twice; Show then selects it and rebuilds its
        /// scene.
        /// </summary>
        public void CreatePackages()
        {
            mPackageTab.CreatePackageTree();

            if (!mACGTabControl.TabPages.Contains(mPackageT))
                mACGTabControl.TabPages.Add(mPackageT);

            Show(EXRTab.EXRTab_Packages);
        }

        /// <summary>
        /// Removes the page from the nested control only; the package tab and its tree remain in
        /// mPackageTab, so CreatePackages can add the page back.
        /// </summary>
        public void RemovePackages()
        {
            mACGTabControl.TabPages.Remove(mPackageT);
        }
       

        public void CreateFactoryTree()
        {
            mFactoryTab.CreateMappingTree();
        }

        public void ClearFactoryTree()
        {
            mFactoryTab.ClearTree();
        }
        public void CreateElectricLibTree()
        {
            mLibTab.CreateElectricLibTree();
        }

        #endregion

        #region Members Properties Implementation
        /// <summary>
        /// StopZooming and the handlers reach the window's menu and message area through this
        /// property, so it must be non-null before any tab event fires.
        /// </summary>
        public XRGUIMain Father
        {
            get { return mFather; } 
            set { mFather = value; }
        }
        public XRGLibraryTab LibTab
        {
            get { return mLibTab; }
            set { mLibTab = value; }
        }
        public XRGPackageTab PackageTab
        {
            get { return mPackageTab; }
            set { mPackageTab = value; }
        }
        public XRGFactoryTab FactoryTab
        {
            get { return mFactoryTab; }
            set { mFactoryTab = value; }
        }
        /// <summary>
        /// Reports the inner page last chosen through Show, which can differ from the page
        /// currently selected by the user.
        /// </summary>
        public EXRTab CurrACGTab
        {
            get { return CurrentACGTab; }
        }
        public EXRTab CurrModelTab
        {
            get { return CurrentModelTab; }
        }
        public EXRTab CurrentTab
        {
            get { return CurrentHighTab; }
        }
        #endregion

        /// <summary>
        /// The values set here are defaults that the constructor replaces right after this call.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.ItemSize = new System.Drawing.Size(120, 20);
            this.Margin = new Padding(0);
            this.Padding = new System.Drawing.Point(0, 0);
            this.SizeMode = TabSizeMode.Fixed;
            // XRGTabs

            this.ResumeLayout(false);
        }
    }
}
