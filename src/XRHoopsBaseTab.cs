/*
 * Hosts a 3D scene in the inherited mScene, which every method casts to XRHoopsSceneGUI, and adds
 * a toolstrip of view controls plus a tree panel that selects objects in that scene. Toolbar
 * handlers turn a button's checked state or a combo's text into an option value and pass it to the
 * scene. SetIconStates does the reverse: it copies the scene's current features into the buttons
 * while StopEvents is true, and the guarded handlers do nothing during that time. Selecting a tree
 * node highlights the matching scene object and paints the node. Clicking a node clears both the
 * highlight and the paint.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using XRHPanel;

namespace XRGUI {
  public class XRHoopsBaseTab : XRBaseTab {
    /// <summary>
    /// Called once by the message constructor; when it returns false, the jig selector mShowJigs is
    /// disabled.
    /// </summary>
    [DllImport("XDConfig.dll")]
    private static extern Boolean XRG_GetToPalceJigs();

    /// <summary>
    /// True only while SetIconStates runs; the click handlers, mView_SelectedIndexChanged,
    /// EnclosureVis and EnclosureTransp return without acting while it is set.
    /// </summary>
    private bool StopEvents;
    /// <summary>
    /// The node last painted by After_Select; the message constructor starts it as an empty
    /// detached node, so removePaintFromNodes has a target before any selection.
    /// </summary>
    private TreeNode mSelectedNode;
    private System.ComponentModel.IContainer components;

    [DllImport("XRobustAdapter.dll")]
    public static extern Boolean XRM_IsSelectedArea();

    [DllImport("XRobustAdapter.dll")]
    public static extern void XRM_InitSelectedArea();

    /// <summary>
    /// Builds the controls only; no localized text, icons or tree handler are set, and
    /// mSelectedNode stays null, so removePaintFromNodes returns early.
    /// </summary>
    public XRHoopsBaseTab() {
      InitializeComponent();
    }

    public XRHoopsBaseTab(XRG_Messages aMessage)
      : base(aMessage) {
      InitializeComponent();

      // Puts the inherited dTView at child index 0, ahead of toolStrip1, which InitializeComponent
      // placed there.
      this.Controls.SetChildIndex(this.dTView, 0);

      // The next line overwrites this text, so the label ends up showing the View string.
      this.toolStripLabel1.Text = TabMessages.Tabs_NameGet(XRG_TabStrings.EXRM_TabsMessages.EXRM_Legend);
      this.toolStripLabel1.Text = TabMessages.Tabs_NameGet(XRG_TabStrings.EXRM_TabsMessages.EXRM_View);
      this.mView.Text = TabMessages.Tabs_NameGet(XRG_TabStrings.EXRM_TabsMessages.EXRM_RestoreTo);
      this.mView.ToolTipText = TabMessages.Tabs_NameGet(XRG_TabStrings.EXRM_TabsMessages.EXRM_RestoreView);
      this.mShadowing.Text = TabMessages.Tabs_NameGet(XRG_TabStrings.EXRM_TabsMessages.EXRM_Shading);
      this.mBoardTransp.Text = TabMessages.Tabs_NameGet(XRG_TabStrings.EXRM_TabsMessages.EXRM_BoardTrans);
      this.mBoardTransp.ToolTipText = TabMessages.Tabs_NameGet(XRG_TabStrings.EXRM_TabsMessages.EXRM_BoardTrans);
      this.mShowCsys.Text = TabMessages.Tabs_NameGet(XRG_TabStrings.EXRM_TabsMessages.EXRM_ShowCoordinateSystem);
      this.mShowCsys.ToolTipText = TabMessages.Tabs_NameGet(XRG_TabStrings.EXRM_TabsMessages.EXRM_ShowCoordinateSystem); ;
      this.mShowUnknown.Text = TabMessages.Tabs_NameGet(XRG_TabStrings.EXRM_TabsMessages.EXRM_ShowUnknown);
      this.mShowUnknown.ToolTipText = TabMessages.Tabs_NameGet(XRG_TabStrings.EXRM_TabsMessages.EXRM_ShowUnknown);
      this.mShowJigs_old.Text = TabMessages.Tabs_NameGet(XRG_TabStrings.EXRM_TabsMessages.EXRM_ShowJigs);
      this.mShowJigs_old.ToolTipText = TabMessages.Tabs_NameGet(XRG_TabStrings.EXRM_TabsMessages.EXRM_ShowJigs);
      this.mShowJigs.ToolTipText = TabMessages.Tabs_NameGet(XRG_TabStrings.EXRM_TabsMessages.EXRM_ShowJigs);

      mShowJigs.SelectedIndexChanged += new EventHandler(mShowJigs_SelectedIndexChanged);
      // The handler is virtual, so a subclass override receives tree clicks through this
      // subscription.
      dTView.NodeMouseClick += new TreeNodeMouseClickEventHandler(dTView_NodeMouseClick);

      mSelectedNode = new TreeNode();

      // These lookups use the key names given to HoopsImages in InitializeComponent; a key missing
      // from that list would leave the image empty.
      mShadowing.Image = HoopsImages.Images["Shade.bmp"];
      mBoardTransp.Image = HoopsImages.Images["BoardTransp.bmp"];
      mShowCsys.Image = HoopsImages.Images["Coord.bmp"];
      mShowUnknown.Image = HoopsImages.Images["Unknown.bmp"];
      // These strings must match the ones that SetIconStates and ChangeJigState write into
      // mShowJigs.Text.
      mShowJigs.Items.AddRange(new object[] {"CTS : Simple", "CTS : Complex", "CTS : Off"});

      if (!XRG_GetToPalceJigs()) {
        mShowJigs.Enabled = false;
      }
    }

    /// <summary>
    /// Each forwarding method here throws an InvalidCastException if mScene is not an
    /// XRHoopsSceneGUI.
    /// </summary>
    public void ClearAllHoopsData() {
      ((XRHoopsSceneGUI)mScene).ClearAll();
    }

    public void StopFocusing() {
      ((XRHoopsSceneGUI)mScene).StopFocusing();
    }

    public void StartFocusing() {
      ((XRHoopsSceneGUI)mScene).StartFocusing();
    }

    /// <summary>
    /// Resets only the colors; mSelectedNode keeps pointing at the same node, so repeated calls
    /// just repaint it.
    /// </summary>
    protected void removePaintFromNodes() {
      if (mSelectedNode == null)
        return;

      mSelectedNode.BackColor = SystemColors.Window;
      mSelectedNode.ForeColor = SystemColors.ControlText;
    }

    /// <summary>
    /// Stores the whole feature set first, then applies only its view part, passing true to the
    /// scene.
    /// </summary>
    public void SetViewFeatures(XRHPanel.Features aFeatures) {
      ((XRHoopsSceneGUI)mScene).GetFeatures = aFeatures;
      ((XRHoopsSceneGUI)mScene).ChangeView(aFeatures.mView, true);
    }

    public XRHPanel.Features GetViewFeatures() {
      return ((XRHoopsSceneGUI)mScene).GetFeatures;
    }

    //Virtual Method
    public virtual void dTView_NodeMouseClick(Object sender, TreeNodeMouseClickEventArgs e) {
      ((XRHoopsSceneGUI)mScene).Clear_Highlight();
      // Clearing the scene highlight and then the node colors undoes both parts of what
      // After_Select did.
      removePaintFromNodes();
    }


    /// <summary>
    /// Every tree node must be an XRGTreeNode, or the cast throws. A grouping node
    /// (XRDB_CLS_GenNode) gets no scene highlight and no repaint, and it leaves mSelectedNode
    /// unchanged.
    /// </summary>
    public void After_Select(Object sender, TreeViewEventArgs e) {
      int nodeType = ((XRGTreeNode)e.Node).Type;

      if (nodeType == XRDB_CLS_GenNode)
        return;

      // Reference designators highlight with the flag set. Manufacturer parts from
      // XRDB_CLS_MapSelectedLibPart to XRDB_CLS_MapSelUserObsLibPart highlight by the parent's
      // name, so their parent must also be an XRGTreeNode. All other types highlight by their own
      // name.
      if (nodeType >= XRDB_CLS_FactoryRefDes && nodeType <= XRDB_CLS_Failed4RefDes) {

        ((XRHoopsSceneGUI)mScene).Highlight(((XRGTreeNode)e.Node).Name, true);
      } else if (nodeType >= XRDB_CLS_MapSelectedLibPart && nodeType <= XRDB_CLS_MapSelUserObsLibPart) {

        ((XRHoopsSceneGUI)mScene).Highlight(((XRGTreeNode)e.Node.Parent).Name, false);
      } else {
        ((XRHoopsSceneGUI)mScene).Highlight(((XRGTreeNode)e.Node).Name, false);
      }

      // removePaintFromNodes later restores these two colors to the window defaults.
      e.Node.BackColor = SystemColors.Highlight;
      e.Node.ForeColor = SystemColors.HighlightText;

      // Only non-grouping nodes reach this line, so a grouping-node selection never replaces the
      // remembered node.
      mSelectedNode = e.Node;
    }

    public void SetUpModelIcons() {
      this.mShowJigs.Visible = false;
    }

    /// <summary>
    /// Copies each on/off feature into a button's Checked state; every value other than
    /// EXRH_Feature_On leaves the button unchecked.
    /// </summary>
    public void SetIconStates() {
      XRHPanel.Features feats = ((XRHoopsSceneGUI)mScene).GetFeatures;

      StopEvents = true;

      if (feats.mBoardTransp == XRHPanel.EXRH_FeatureOption.EXRH_Feature_On)
        mBoardTransp.Checked = true;
      else
        mBoardTransp.Checked = false;

      if (feats.mShadowing == XRHPanel.EXRH_FeatureOption.EXRH_Feature_On)
        mShadowing.Checked = true;
      else
        mShadowing.Checked = false;

      if (feats.mShowCSys == XRHPanel.EXRH_FeatureOption.EXRH_Feature_On)
        mShowCsys.Checked = true;
      else
        mShowCsys.Checked = false;

      if (feats.mShowUnknown == XRHPanel.EXRH_FeatureOption.EXRH_Feature_On)
        mShowUnknown.Checked = true;
      else
        mShowUnknown.Checked = false;

      // There is no default case, so any other jig value leaves the combo text as it was.
      switch (feats.mShowJig) {
        case XRHPanel.EXRH_JigOption.EXRH_Jig_Off:
          mShowJigs.Text = "CTS : Off";
          break;
        case XRHPanel.EXRH_JigOption.EXRH_Jig_Simple:
          mShowJigs.Text = "CTS : Simple";
          break;
        case XRHPanel.EXRH_JigOption.EXRH_Jig_Complex:
          mShowJigs.Text = "CTS : Complex";
          break;
      }

      StopEvents = false;
    }

    /// <summary>
    /// CheckOnClick is set, so Checked has already toggled when Click runs; a button that is now
    /// checked sends EXRH_Feature_On to the scene.
    /// </summary>
    public void mShadowing_Click(System.Object sender, System.EventArgs e) {
      if (StopEvents) {
        return;
      }

      EXRH_FeatureOption option = EXRH_FeatureOption.EXRH_Feature_On;

      if (!mShadowing.Checked) {
        option = EXRH_FeatureOption.EXRH_Feature_Off;
      }

      ((XRHoopsSceneGUI)mScene).SetShadowing(option, true);
    }

    /// <summary>
    /// Follows the same pattern as mShadowing_Click, but drives board transparency.
    /// </summary>
    public void mBoardTransp_Click(System.Object sender, System.EventArgs e) {
      if (StopEvents) {
        return;
      }

      EXRH_FeatureOption option = EXRH_FeatureOption.EXRH_Feature_On;

      if (!mBoardTransp.Checked) {
        option = EXRH_FeatureOption.EXRH_Feature_Off;
      }

      ((XRHoopsSceneGUI)mScene).SetTransparancy(option, true);
    }

    /// <summary>
    /// Unlike the two enclosure setters below, this is not blocked by StopEvents.
    /// </summary>
    public void AddEnclouser(string path) {
      ((XRHoopsSceneGUI)mScene).ReadEnclosure(path);
    }

    /// <summary>
    /// Passes the option straight through; unlike the toolbar handlers, no checked state is
    /// involved.
    /// </summary>
    public void EnclosureVis(EXRH_FeatureOption option) {
      if (StopEvents)
        return;

      ((XRHoopsSceneGUI)mScene).SetEnclosureVisibility(option);

    }

    public void EnclosureTransp(EXRH_FeatureOption option) {
      if (StopEvents)
        return;

      ((XRHoopsSceneGUI)mScene).SetEnclosureTransparancy(option);
    }

    /// <summary>
    /// Follows the same toggle-to-option pattern for coordinate-system visibility.
    /// </summary>
    private void mShowCsys_Click(System.Object sender, System.EventArgs e) {
      if (StopEvents) {
        return;
      }

      EXRH_FeatureOption option = EXRH_FeatureOption.EXRH_Feature_On;

      if (!mShowCsys.Checked) {
        option = EXRH_FeatureOption.EXRH_Feature_Off;
      }

      ((XRHoopsSceneGUI)mScene).SetCoordSysVisibility(option, true);
    }

    /// <summary>
    /// Follows the same toggle-to-option pattern for the visibility of unknown parts.
    /// </summary>
    private void mShowUnknown_Click(System.Object sender, System.EventArgs e) {
      if (StopEvents) {
        return;
      }

      EXRH_FeatureOption option = EXRH_FeatureOption.EXRH_Feature_On;

      if (!mShowUnknown.Checked) {
        option = EXRH_FeatureOption.EXRH_Feature_Off;
      }

      ((XRHoopsSceneGUI)mScene).SetUnknownVisibility(option, true);

    }

    private void mShowJigs_SelectedIndexChanged(Object sender, EventArgs e) {
    }

    public void ChangeEdgeState(EXRH_EdgeOption state) {
    }

    /// <summary>
    /// Complex and Simple map to their labels; every other value, including Off, shows "CTS : Off".
    /// Then the selection handler is called with null arguments.
    /// </summary>
    public void ChangeJigState(EXRH_JigOption state) {
      switch (state) {
        case EXRH_JigOption.EXRH_Jig_Complex:
          mShowJigs.Text = "CTS : Complex";
          break;
        case EXRH_JigOption.EXRH_Jig_Simple:
          mShowJigs.Text = "CTS : Simple";
          break;
        default:
          mShowJigs.Text = "CTS : Off";
          break;
      }

      mShowJigs_SelectedIndexChanged(null, null);
    }

    /// <summary>
    /// Maps the combo text to a view; for example, "Top" gives EXRH_View_Top. Any text that matches
    /// none of the four items is replaced with an error message, and the method returns without
    /// changing the scene.
    /// </summary>
    private void mView_SelectedIndexChanged(object sender, EventArgs e) {
      if (StopEvents) {
        return;
      }

      EXRH_ViewOption option;

      switch (mView.Text) {
        case "Perspective":
          option = EXRH_ViewOption.EXRH_View_Perspective;
          break;
        case "Top":
          option = EXRH_ViewOption.EXRH_View_Top;
          break;
        case "Bottom":
          option = EXRH_ViewOption.EXRH_View_Bottom;
          break;
        case "Side":
          option = EXRH_ViewOption.EXRH_View_Side;
          break;
        default:
          mView.Text = "Wrong Option Was Selected";
          return;

      }

      ((XRHoopsSceneGUI)mScene).ChangeView(option, true);
    }

    /// <summary>
    /// Disposes the designer container, which owns HoopsImages, before the base class cleans up.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }


    /// <summary>
    /// Images and dTreeIcons are inherited image lists; their key names, like HoopsImages', must
    /// match the strings used to look images up.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XRHoopsBaseTab));
      this.HoopsImages = new System.Windows.Forms.ImageList(this.components);
      this.toolStrip1 = new System.Windows.Forms.ToolStrip();
      this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
      this.mView = new System.Windows.Forms.ToolStripComboBox();
      this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
      this.mShadowing = new System.Windows.Forms.ToolStripButton();
      this.mBoardTransp = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.mShowCsys = new System.Windows.Forms.ToolStripButton();
      this.mShowUnknown = new System.Windows.Forms.ToolStripButton();
      this.mShowJigs_old = new System.Windows.Forms.ToolStripButton();
      this.mShowJigs = new System.Windows.Forms.ToolStripComboBox();
      this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
      this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
      this.toolStrip1.SuspendLayout();
      this.SuspendLayout();
      // 
      // Images
      // 
      this.Images.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("Images.ImageStream")));
      this.Images.Images.SetKeyName(0, "Zoom.png");
      this.Images.Images.SetKeyName(1, "AddFactoryPart.png");
      this.Images.Images.SetKeyName(2, "AddUserPart.png");
      this.Images.Images.SetKeyName(3, "Animation.png");
      this.Images.Images.SetKeyName(4, "ChangeSelect.bmp");
      this.Images.Images.SetKeyName(5, "Colored.png");
      this.Images.Images.SetKeyName(6, "Details.png");
      this.Images.Images.SetKeyName(7, "Failed.bmp");
      this.Images.Images.SetKeyName(8, "FullScreen.png");
      this.Images.Images.SetKeyName(9, "ListView.bmp");
      this.Images.Images.SetKeyName(10, "MakeModel.ico");
      this.Images.Images.SetKeyName(11, "Move.png");
      this.Images.Images.SetKeyName(12, "NewProject.png");
      this.Images.Images.SetKeyName(13, "NoMapping.png");
      this.Images.Images.SetKeyName(14, "OpenProject.png");
      this.Images.Images.SetKeyName(15, "Pan.png");
      this.Images.Images.SetKeyName(16, "Partial.bmp");
      this.Images.Images.SetKeyName(17, "PartNumbers.bmp");
      this.Images.Images.SetKeyName(18, "ReadFile.png");
      this.Images.Images.SetKeyName(19, "Rotate.png");
      this.Images.Images.SetKeyName(20, "SaveProject.png");
      this.Images.Images.SetKeyName(21, "Select.bmp");
      this.Images.Images.SetKeyName(22, "Select_old.bmp");
      this.Images.Images.SetKeyName(23, "TreeView.bmp");
      this.Images.Images.SetKeyName(24, "Try.bmp");
      this.Images.Images.SetKeyName(25, "Unknown.bmp");
      this.Images.Images.SetKeyName(26, "UserTree.bmp");
      this.Images.Images.SetKeyName(27, "VendorTree.bmp");
      this.Images.Images.SetKeyName(28, "Expand.bmp");
      this.Images.Images.SetKeyName(29, "StressMap.png");
      this.Images.Images.SetKeyName(30, "Simulate.png");
      // 
      // dTreeIcons
      // 
      this.dTreeIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("dTreeIcons.ImageStream")));
      this.dTreeIcons.Images.SetKeyName(0, "empty.bmp");
      this.dTreeIcons.Images.SetKeyName(1, "FactoryPart.bmp");
      this.dTreeIcons.Images.SetKeyName(2, "LibPart.bmp");
      this.dTreeIcons.Images.SetKeyName(3, "MissingFactoryPart.bmp");
      this.dTreeIcons.Images.SetKeyName(4, "PartialFactoryPart.bmp");
      this.dTreeIcons.Images.SetKeyName(5, "PkgLeaf.bmp");
      this.dTreeIcons.Images.SetKeyName(6, "PkgNode.bmp");
      this.dTreeIcons.Images.SetKeyName(7, "Refdes1.bmp");
      this.dTreeIcons.Images.SetKeyName(8, "Refdes2.bmp");
      this.dTreeIcons.Images.SetKeyName(9, "Refdes3.bmp");
      this.dTreeIcons.Images.SetKeyName(10, "Refdes4.bmp");
      this.dTreeIcons.Images.SetKeyName(11, "Refdes.bmp");
      this.dTreeIcons.Images.SetKeyName(12, "SelectedLibPart.bmp");
      this.dTreeIcons.Images.SetKeyName(13, "SelectedUnknownLibPart.bmp");
      this.dTreeIcons.Images.SetKeyName(14, "Series.bmp");
      this.dTreeIcons.Images.SetKeyName(15, "UnknownFactoryPart.bmp");
      this.dTreeIcons.Images.SetKeyName(16, "UnknownLibPart.bmp");
      this.dTreeIcons.Images.SetKeyName(17, "Vendor.bmp");
      this.dTreeIcons.Images.SetKeyName(18, "SelectedUserLibPart.bmp");
      this.dTreeIcons.Images.SetKeyName(19, "User.bmp");
      this.dTreeIcons.Images.SetKeyName(20, "UserLibPart.bmp");
      // 
      // HoopsImages
      // 
      this.HoopsImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("HoopsImages.ImageStream")));
      this.HoopsImages.TransparentColor = System.Drawing.Color.White;
      this.HoopsImages.Images.SetKeyName(0, "Coord.bmp");
      this.HoopsImages.Images.SetKeyName(1, "Shade.bmp");
      this.HoopsImages.Images.SetKeyName(2, "ShowJigs.bmp");
      this.HoopsImages.Images.SetKeyName(3, "Zoom.bmp");
      this.HoopsImages.Images.SetKeyName(4, "BoardTransp.bmp");
      this.HoopsImages.Images.SetKeyName(5, "Unknown.bmp");
      // 
      // toolStrip1
      // 
      this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.mView,
            this.toolStripSeparator3,
            this.mShadowing,
            this.mBoardTransp,
            this.toolStripSeparator1,
            this.mShowCsys,
            this.mShowUnknown,
            this.mShowJigs_old,
            this.mShowJigs,
            this.toolStripSeparator2,
            this.toolStripLabel2});
      this.toolStrip1.Location = new System.Drawing.Point(0, 25);
      this.toolStrip1.Name = "toolStrip1";
      this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
      this.toolStrip1.Size = new System.Drawing.Size(476, 28);
      this.toolStrip1.TabIndex = 4;
      this.toolStrip1.Text = "toolStrip1";
      // 
      // toolStripLabel1
      // 
      this.toolStripLabel1.BackColor = System.Drawing.SystemColors.Window;
      this.toolStripLabel1.ForeColor = System.Drawing.SystemColors.WindowText;
      this.toolStripLabel1.Name = "toolStripLabel1";
      this.toolStripLabel1.Size = new System.Drawing.Size(0, 25);
      // 
      // mView
      // 
      this.mView.Items.AddRange(new object[] {
            "Perspective",
            "Top",
            "Bottom",
            "Side"});
      this.mView.Name = "mView";
      this.mView.Size = new System.Drawing.Size(119, 28);
      this.mView.SelectedIndexChanged += new System.EventHandler(this.mView_SelectedIndexChanged);
      // 
      // toolStripSeparator3
      // 
      this.toolStripSeparator3.Name = "toolStripSeparator3";
      this.toolStripSeparator3.Size = new System.Drawing.Size(6, 28);
      // 
      // mShadowing
      // 
      this.mShadowing.CheckOnClick = true;
      this.mShadowing.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.mShadowing.Image = ((System.Drawing.Image)(resources.GetObject("mShadowing.Image")));
      this.mShadowing.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.mShadowing.Name = "mShadowing";
      this.mShadowing.Size = new System.Drawing.Size(23, 25);
      this.mShadowing.Click += new System.EventHandler(this.mShadowing_Click);
      // 
      // mBoardTransp
      // 
      this.mBoardTransp.CheckOnClick = true;
      this.mBoardTransp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.mBoardTransp.Image = ((System.Drawing.Image)(resources.GetObject("mBoardTransp.Image")));
      this.mBoardTransp.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.mBoardTransp.Name = "mBoardTransp";
      this.mBoardTransp.Size = new System.Drawing.Size(23, 25);
      this.mBoardTransp.Click += new System.EventHandler(this.mBoardTransp_Click);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new System.Drawing.Size(6, 28);
      // 
      // mShowCsys
      // 
      this.mShowCsys.CheckOnClick = true;
      this.mShowCsys.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.mShowCsys.Image = ((System.Drawing.Image)(resources.GetObject("mShowCsys.Image")));
      this.mShowCsys.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.mShowCsys.Name = "mShowCsys";
      this.mShowCsys.Size = new System.Drawing.Size(23, 25);
      this.mShowCsys.Click += new System.EventHandler(this.mShowCsys_Click);
      // 
      // mShowUnknown
      // 
      this.mShowUnknown.CheckOnClick = true;
      this.mShowUnknown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.mShowUnknown.Image = ((System.Drawing.Image)(resources.GetObject("mShowUnknown.Image")));
      this.mShowUnknown.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.mShowUnknown.Name = "mShowUnknown";
      this.mShowUnknown.Size = new System.Drawing.Size(23, 25);
      this.mShowUnknown.Click += new System.EventHandler(this.mShowUnknown_Click);
      // 
      // mShowJigs_old
      // 
      this.mShowJigs_old.CheckOnClick = true;
      this.mShowJigs_old.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.mShowJigs_old.Image = ((System.Drawing.Image)(resources.GetObject("mShowJigs_old.Image")));
      this.mShowJigs_old.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.mShowJigs_old.Name = "mShowJigs_old";
      this.mShowJigs_old.Size = new System.Drawing.Size(23, 25);
      this.mShowJigs_old.Visible = false;
      // 
      // mShowJigs
      // 
      this.mShowJigs.Name = "mShowJigs";
      this.mShowJigs.Size = new System.Drawing.Size(99, 28);
      this.mShowJigs.Text = "CTS : None";
      // 
      // toolStripSeparator2
      // 
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      this.toolStripSeparator2.Size = new System.Drawing.Size(6, 28);
      // 
      // toolStripLabel2
      // 
      this.toolStripLabel2.AutoSize = false;
      this.toolStripLabel2.BackColor = System.Drawing.SystemColors.Window;
      this.toolStripLabel2.Name = "toolStripLabel2";
      this.toolStripLabel2.Size = new System.Drawing.Size(200, 22);
      this.toolStripLabel2.Text = " ";
      // 
      // XRHoopsBaseTab
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.toolStrip1);
      this.Name = "XRHoopsBaseTab";
      this.Controls.SetChildIndex(this.toolStrip1, 0);
      this.toolStrip1.ResumeLayout(false);
      this.toolStrip1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }


    /// <summary>
    /// Created in InitializeComponent with the designer container, so it is disposed along with it.
    /// </summary>
    private ImageList HoopsImages;
    private ToolStrip toolStrip1;
    private ToolStripLabel toolStripLabel1;
    private ToolStripComboBox mView;
    private ToolStripButton mShadowing;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripSeparator toolStripSeparator2;
    private ToolStripSeparator toolStripSeparator3;
    private ToolStripButton mBoardTransp;
    private ToolStripButton mShowCsys;
    private ToolStripButton mShowUnknown;
    private ToolStripButton mShowJigs_old;
    private ToolStripLabel toolStripLabel2;
    /// <summary>
    /// Starts with the text "CTS : None", which is not one of its items, until SetIconStates or
    /// ChangeJigState replaces it.
    /// </summary>
    private ToolStripComboBox mShowJigs;

  }
}
