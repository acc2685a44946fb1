/*
 * Hosts the main user control: a tab pane on the left and, on the right, a scene area above a
 * message area, with a side panel for adding parts that starts collapsed. The constructor builds
 * the shared native panel, the layout, the helper forms and the XRGACG helper, starts the native
 * logger and makes XRSM_Main the active state machine. User actions arrive as triggers through
 * DoTransition, which passes a trigger up or down the chain of state machines until one handles it
 * and restores the previous machine on failure. CloseGUI calls the native license check-in, stops
 * the logger and sends the exit trigger.
 */
using XRHPanel;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace XRGUI
{
    /// <summary>
    /// Class name: XRGUIMain
    /// Class description: Implements the main GUI 
    /// Inheritance: UserControl
    /// </summary>
    public class XRGUIMain : UserControl
    {
        /// <summary>
        /// methods - import from dlls
        /// </summary>
        /// XDLogger
        [DllImport("XDLogger.dll")] 
        private static extern void XDL_Init();
        /// <summary>
        /// Logger lifecycle: XDL_Init runs in the constructor and XDL_Destroy in CloseGUI.
        /// </summary>
        [DllImport("XDLogger.dll")] 
        private static extern void XDL_Destroy();
        [DllImport("XDLogger.dll")]
        private static extern void XDL_Log(IntPtr message);
        [DllImport("XDLogger.dll")]
        private static extern void XDL_SetLevel(EXD_Log_Level aLevel);

        /// XRM
        [DllImport("XRobustAdapter.dll")]
        private static extern EXRP_State XRM_GetState();

        [DllImport("XRobustAdapter.dll")]
        private static extern void XRM_CheckInACGLicense();

        /// <summary>
        /// Writes a height into the ref argument; the constructor keeps the default splitter
        /// position when it stays 0.
        /// </summary>
        [DllImport("XDConfig.dll")]
        private static extern void XRG_GetMessageWindowSize(ref int height);
        /// <summary>
        /// Member variables
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Nesting: dSplitTabScene holds DTabs on the left and dSplitSceneMsg on the right;
        /// dSplitSceneMsg holds dSplitSceneAddPart above DMsgArea; dSplitSceneAddPart holds the
        /// scene and the collapsed side panel.
        /// </summary>
        private System.Windows.Forms.SplitContainer dSplitTabScene;
        private System.Windows.Forms.SplitContainer dSplitSceneMsg;
        private System.Windows.Forms.SplitContainer dSplitSceneAddPart;
        public SaveFileDialog saveFileDialog;
        private TabPage tabPage1;
        private TabPage tabPage2;
        public ImageList dIconsContainer;

        /// <summary>
        /// Static, so all XRGUIMain instances share one panel and each new instance replaces it.
        /// </summary>
        public static XRPanelMain MhPanel;

        /// <summary>
        /// Events and delegates - Declare the delegate (if using non-generic pattern).
        /// </summary>
        public delegate void OnPutToStatusEvent(string message, string mode, string coords, string refdesName);
        /// <summary>
        /// Declare the event.
        /// </summary>
        public OnPutToStatusEvent mPutToStatus;

        /// <summary>
        /// Object variables
        /// </summary>
        public XRGMsgArea DMsgArea;
        public XRGMenuIcon DMenuIcon;
        public XRGTabs DTabs;

        /// <summary>
        /// Member variables
        /// </summary>
        private readonly XRG_Messages _mMessage;
        /// <summary>
        /// Current state machine; DoTransition moves it along the father/son chain and puts it back
        /// when a trigger fails.
        /// </summary>
        private XRG_StateMachine _mActiveSm;
        public string mNameProject;     // "name" of the project - without any file extension
        public LicenseManager mLic = null;
        public String mFilePath = null;

        /// <summary>
        /// Object variables
        /// </summary>
        private readonly XRG_InfoForm _mInfoForm;
        public XRGImportMappingForm mImportMapForm;
        bool mInputReadOK;

        public XRGUIMain(EXR_ApplicationFlow aAppType)
        {
            MhPanel = new XRPanelMain(); 
            MhPanel.Init();
            AppType = aAppType;
            _mMessage = new XRG_Messages(this);
            // InitializeComponent must run first: InitializeOtherComponents adds DTabs and
            // DMsgArea into the split panels it creates, and the calls below use DMsgArea.
            InitializeComponent();
            InitializeOtherComponents();
            DMsgArea.HideProgressBar();
            DMsgArea.SetFather(this);
            DTabs.SetFather(this);
            BlockExit = false;
            IsExitFromGUI = false;
            _mInfoForm = new XRG_InfoForm(this);
            _mInfoForm.Hide();
            ImportMapForm = new XRGImportMappingForm(this);
            ImportLibrary = new XRGForms.ImportPartForm(this);
            ImportMapForm.Hide();
            // XRGACG's constructor reads the material DB path from the native config as part of
            // this call.
            Acg = new XRGACG(this);
            XDL_Init();
            _mActiveSm = new XRSM_Main(this, null);
            Import = false;

            // Set wellcome message
            DMsgArea.PutMessage(XRGUI_MsgType.Report,
                                XRG_Messages.EXRM_Message.EXRM_Wellcome,
                                XRGUI_MsgFont.Default);
            // Collapses the add-part panel so the scene takes the whole width.
            TabPanel1.Panel2Collapsed = true;
            TabPanel1.BackColor = Color.Gray;
            int height = 0;
            // A returned height of 0 keeps the designer distance of 641 pixels; any other value
            // moves the scene/message splitter.
            XRG_GetMessageWindowSize(ref height);
            if (height != 0)
            {
                dSplitSceneMsg.SplitterDistance = height;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// InitializeComponent is actually the main initialization of members.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(XRGUIMain));
            dSplitTabScene = new SplitContainer();
            dSplitSceneMsg = new SplitContainer();
            dSplitSceneAddPart = new SplitContainer();
            saveFileDialog = new SaveFileDialog();
            tabPage1 = new TabPage();
            tabPage2 = new TabPage();

            // Containers only view properties
            dSplitTabScene.Panel2.SuspendLayout();
            dSplitTabScene.SuspendLayout();
            dSplitSceneMsg.Panel1.SuspendLayout();
            dSplitSceneMsg.SuspendLayout();
            dSplitSceneAddPart.SuspendLayout();
            SuspendLayout();

            // 
            // dSplitTabScene
            // 
            dSplitTabScene.Dock = System.Windows.Forms.DockStyle.Fill;
            dSplitTabScene.Location = new System.Drawing.Point(0, 0);
            dSplitTabScene.Margin = new System.Windows.Forms.Padding(0);
            dSplitTabScene.Name = "dSplitTabScene";
            // 
            // dSplitTabScene.Panel1
            // 
            dSplitTabScene.Panel1.BackColor = System.Drawing.SystemColors.Control;
            // 
            // dSplitTabScene.Panel2
            // 
            dSplitTabScene.Panel2.Controls.Add(this.dSplitSceneMsg);
            dSplitTabScene.Size = new System.Drawing.Size(991, 695);
            dSplitTabScene.SplitterDistance = 169;
            dSplitTabScene.SplitterWidth = 1;
            dSplitTabScene.TabIndex = 2;
            // 
            // dSplitSceneMsg
            // 
            dSplitSceneMsg.Dock = System.Windows.Forms.DockStyle.Fill;
            dSplitSceneMsg.Location = new System.Drawing.Point(0, 0);
            dSplitSceneMsg.Margin = new System.Windows.Forms.Padding(0);
            dSplitSceneMsg.Name = "dSplitSceneMsg";
            dSplitSceneMsg.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // dSplitSceneMsg.Panel1
            // 
            dSplitSceneMsg.Panel1.Controls.Add(this.dSplitSceneAddPart);
            dSplitSceneMsg.Panel1MinSize = 0;
            dSplitSceneMsg.Size = new System.Drawing.Size(821, 695);
            dSplitSceneMsg.SplitterDistance = 641;
            dSplitSceneMsg.SplitterWidth = 1;
            dSplitSceneMsg.TabIndex = 0;
            // 
            // dSplitSceneAddPart
            // 
            dSplitSceneAddPart.Dock = System.Windows.Forms.DockStyle.Fill;
            dSplitSceneAddPart.Location = new System.Drawing.Point(0, 0);
            dSplitSceneAddPart.Name = "dSplitSceneAddPart";
            // 
            // dSplitSceneAddPart.Panel1
            // 
            dSplitSceneAddPart.Panel1.BackColor = Color.Gray;
            // 
            // dSplitSceneAddPart.Panel2
            // 
            dSplitSceneAddPart.Panel2.BackColor = Color.FromArgb(255, 255, 192);
            dSplitSceneAddPart.Panel2Collapsed = true;
            dSplitSceneAddPart.Size = new System.Drawing.Size(821, 641);
            dSplitSceneAddPart.SplitterDistance = 553;
            dSplitSceneAddPart.SplitterWidth = 2;
            dSplitSceneAddPart.TabIndex = 0;
            // 
            // tabPage1
            // 
            tabPage1.Location = new System.Drawing.Point(4, 24);
            tabPage1.Margin = new System.Windows.Forms.Padding(0);
            tabPage1.Name = "tabPage1";
            tabPage1.Size = new System.Drawing.Size(322, 617);
            tabPage1.TabIndex = 0;
            tabPage1.Text = "Model";
            tabPage1.UseVisualStyleBackColor = true;
            tabPage1.Visible = false;
            // 
            // tabPage2
            // 
            tabPage2.Location = new System.Drawing.Point(4, 24);
            tabPage2.Margin = new System.Windows.Forms.Padding(0);
            tabPage2.Name = "tabPage2";
            tabPage2.Size = new System.Drawing.Size(322, 617);
            tabPage2.TabIndex = 1;
            tabPage2.Text = "3D Model Generator";
            tabPage2.UseVisualStyleBackColor = true;
            tabPage2.Visible = false;
            //
            // dIconsContainer
            //
            dIconsContainer = new ImageList(this.components);
            dIconsContainer.ImageStream = ((ImageListStreamer)(resources.GetObject("dIconsContainer.ImageStream")));
            dIconsContainer.TransparentColor = System.Drawing.Color.Transparent;
            dIconsContainer.Images.SetKeyName(0, "AddFactoryPart.png");
            dIconsContainer.Images.SetKeyName(1, "AddUserPart.png");
            dIconsContainer.Images.SetKeyName(2, "Animation.png");
            dIconsContainer.Images.SetKeyName(3, "ChangeSelect.bmp");
            dIconsContainer.Images.SetKeyName(4, "Colored.png");
            dIconsContainer.Images.SetKeyName(5, "Details.png");
            dIconsContainer.Images.SetKeyName(6, "Expand.bmp");
            dIconsContainer.Images.SetKeyName(7, "Failed.bmp");
            dIconsContainer.Images.SetKeyName(8, "FullScreen.png");
            dIconsContainer.Images.SetKeyName(9, "ListView.bmp");
            dIconsContainer.Images.SetKeyName(10, "MakeModel.bmp");
            dIconsContainer.Images.SetKeyName(11, "Move.png");
            dIconsContainer.Images.SetKeyName(12, "NewProject.png");
            dIconsContainer.Images.SetKeyName(13, "NoMapping.png");
            dIconsContainer.Images.SetKeyName(14, "OpenProject.png");
            dIconsContainer.Images.SetKeyName(15, "Pan.png");
            dIconsContainer.Images.SetKeyName(16, "Partial.bmp");
            dIconsContainer.Images.SetKeyName(17, "PartNumbers.bmp");
            dIconsContainer.Images.SetKeyName(18, "ReadIDF.png");
            dIconsContainer.Images.SetKeyName(19, "Rotate.png");
            dIconsContainer.Images.SetKeyName(20, "SaveProject.png");
            dIconsContainer.Images.SetKeyName(21, "Select.bmp");
            dIconsContainer.Images.SetKeyName(22, "Select_old.bmp");
            dIconsContainer.Images.SetKeyName(23, "TreeView.bmp");
            dIconsContainer.Images.SetKeyName(24, "Try.bmp");
            dIconsContainer.Images.SetKeyName(25, "Unknown.bmp");
            dIconsContainer.Images.SetKeyName(26, "UserTree.bmp");
            dIconsContainer.Images.SetKeyName(27, "VendorTree.bmp");
            dIconsContainer.Images.SetKeyName(28, "Zoom.png");
            dIconsContainer.Images.SetKeyName(29, "StressMap.png");
            dIconsContainer.Images.SetKeyName(30, "Simulate.png");

            //
            // XRGUIMain
            //
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            BackColor = System.Drawing.Color.Gainsboro;
            Controls.Add(this.dSplitTabScene);
            Name = "XRGUIMain";
            Size = new System.Drawing.Size(991, 695);

            // Containers view properties
            dSplitTabScene.Panel2.ResumeLayout(false);
            dSplitTabScene.ResumeLayout(false);
            dSplitSceneMsg.Panel1.ResumeLayout(false);
            dSplitSceneMsg.ResumeLayout(false);
            dSplitSceneAddPart.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// Method name: InitializeOtherComponents
        /// Method description: Init other components which has not been initialized yet
        /// Input params: 
        /// Output params:
        /// </summary>
        private void InitializeOtherComponents()
        {
            // Created here rather than in InitializeComponent, then placed into the panels built
            // there.
            DTabs = new XRGTabs(this);
            DMsgArea = new XRGMsgArea(this);
            DMenuIcon = new XRGMenuIcon(this);

            //
            // dTabs
            //
            DTabs.Dock = System.Windows.Forms.DockStyle.Fill;
            // The constructor calls DTabs.SetFather(this) after this method returns.
            DTabs.Father = null;
            DTabs.ItemSize = new System.Drawing.Size(100, 20);
            DTabs.Location = new System.Drawing.Point(0, 0);
            DTabs.Margin = new System.Windows.Forms.Padding(0);
            DTabs.Name = "dTabs";
            DTabs.Padding = new System.Drawing.Point(20, 5);
            DTabs.SelectedIndex = 0;
            DTabs.Size = new System.Drawing.Size(330, 645);
            DTabs.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            DTabs.TabIndex = 0;
            //
            // dMsgs
            //
            DMsgArea.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            DMsgArea.BackColor = Color.FromKnownColor(KnownColor.Control);
            DMsgArea.Dock = System.Windows.Forms.DockStyle.Fill;
            DMsgArea.Location = new System.Drawing.Point(0, 0);
            DMsgArea.Name = "DMsgArea";
            DMsgArea.Size = new System.Drawing.Size(660, 179);
            DMsgArea.TabIndex = 0;
            //
            // dMenu
            //
            DMenuIcon.Dock = System.Windows.Forms.DockStyle.Top;
            DMenuIcon.Location = new System.Drawing.Point(0, 0);
            DMenuIcon.Name = "DMenuIcon";
            DMenuIcon.Size = new System.Drawing.Size(991, 50);
            DMenuIcon.TabIndex = 1;

            //
            // Add control to containers
            //
            dSplitTabScene.Panel1.Controls.Add(DTabs);

            dSplitSceneMsg.Panel2.Controls.Add(DMsgArea);

            Controls.Add(DMenuIcon);
        }

        /// <summary>
        /// Method name: DoTransition
        /// Method description: Do transition
        /// Input params: 
        ///     XRG_Trigger trigger
        /// Output params: 
        /// </summary>
        public EXRG_RetVal DoTransition(EXRG_Trigger aThisTrigger)
        {
            if(_mActiveSm == null) return EXRG_RetVal.EXRG_Failed;

            // Remove all message in status line
            PutToStatus("", "", "", "");

            // Saved so a trigger that fails or finds no handler leaves the active machine
            // unchanged.
            XRG_StateMachine lOldActiveSm = _mActiveSm;

            EXRSM_RetVal sm_ret = _mActiveSm.DoTransition(aThisTrigger);
            // ToFather and ToSon mean the current machine passes the trigger on: the active
            // machine moves one step and the same trigger is tried again. E.g. the main machine
            // returns ToSon, its son returns EXRSM_Ok: the son stays active and the result is
            // EXRG_Ok.
            while(sm_ret == EXRSM_RetVal.EXRSM_ToFather || sm_ret == EXRSM_RetVal.EXRSM_ToSon)
            {
                if(sm_ret == EXRSM_RetVal.EXRSM_ToFather)
                {
                    _mActiveSm = _mActiveSm.GetFather();
                }
                if(sm_ret == EXRSM_RetVal.EXRSM_ToSon)
                {
                    _mActiveSm = _mActiveSm.GetSon();
                }

                // Stepping past the end of the chain restores the saved machine and fails.
                if(_mActiveSm == null)
                {
                    _mActiveSm = lOldActiveSm;
                    return EXRG_RetVal.EXRG_Failed;
                }

                sm_ret = _mActiveSm.DoTransition(aThisTrigger);
            }

            if(sm_ret == EXRSM_RetVal.EXRSM_NotFound)
            {
                _mActiveSm = lOldActiveSm;
                return EXRG_RetVal.EXRG_NotFound;
            }
            if(sm_ret == EXRSM_RetVal.EXRSM_Failure)
            {
                _mActiveSm = lOldActiveSm;
                return EXRG_RetVal.EXRG_Failed;
            }
            // CloseGUI itself sends EXRG_t1Exit back through DoTransition before this returns
            // EXRG_End.
            if(sm_ret == EXRSM_RetVal.EXRSM_TheEnd)
            {
                CloseGUI(null, null);
                return EXRG_RetVal.EXRG_End;
            }

            return EXRG_RetVal.EXRG_Ok;
        }

        /// <summary>
        /// Signature fits a FormClosing handler, but DoTransition calls it directly with null
        /// arguments; neither argument is read.
        /// </summary>
        public void CloseGUI(object sender, FormClosingEventArgs e)
        {
            // The license check-in and the project file lookup run before the logger is destroyed,
            // and the exit trigger is sent last.
            XRM_CheckInACGLicense();
            deleteHSFProcessedBeforeClosing();

            XDL_Destroy();

            DoTransition(EXRG_Trigger.EXRG_t1Exit);
        }

        /// <summary>
        /// Method Name: GetProjectState
        /// Method description: Get the current state that the project is
        /// Input params: 
        /// Output params: The project's state
        /// </summary>
        public EXRP_State GetProjectState()
        {
            // Reads the state from the native adapter on each call; nothing is cached here.
            return XRM_GetState();
        }

        /// <summary>
        /// "name" of the project - without any file extension
        /// </summary>
        public string NameProject { get; set; }
        public Form Father { get; set; }

        public bool IsExitFromGUI { get; set; }

        /// <summary>
        /// Method name: deleteHSFProcessedBeforeClosing
        /// Method description: Looks up the processed "hsf" file of the project
        /// </summary>
        public void deleteHSFProcessedBeforeClosing()
        {
            if (NameProject != null &&
                NameProject.Length > 0)
            {
                // Builds the path from the last path segment, e.g. C:\P\Board gives
                // C:\P\Board\ASM\Board_processed.hsf. With no backslash, LastIndexOf gives -1 and
                // the whole name is used.
                System.Text.StringBuilder sCompName = new System.Text.StringBuilder(NameProject.Substring(NameProject.LastIndexOf('\\') + 1));
                System.Text.StringBuilder sHSFName = new System.Text.StringBuilder(NameProject + "\\ASM\\" + sCompName.ToString() + "_processed.hsf");
                System.IO.File.Exists(sHSFName.ToString());
            }
        }
        public bool BlockExit { get; set; }

        public XRGACG Acg { get; set; }
        public EXRG_InputType InputType { get; set; }

        public bool Import { get; set; }

        public XRG_InfoForm InfoForm
        {
            get
            {
                return _mInfoForm;
            }
        }
        /// <summary>
        /// TabScene, TabPanel and TabPanel1 expose the scene split container: its first panel's
        /// controls, that panel, and the whole container.
        /// </summary>
        public Control.ControlCollection TabScene
        {
            get
            {
                return dSplitSceneAddPart.Panel1.Controls;
            }
        }
        public SplitterPanel TabPanel
        {
            get
            {
                return dSplitSceneAddPart.Panel1;
            }
        }

        public SplitContainer TabPanel1
        {
            get
            {
                return dSplitSceneAddPart;
            }
        }
        public EXR_ApplicationFlow AppType { get; set; }

        /// <summary>
        /// Messages
        /// </summary>
        public XRG_Messages GetMessage
        {
            get
            {
                return _mMessage;
            }
        }
        /// <summary>
        /// Taken from whichever machine is active, so it changes as DoTransition moves along the
        /// chain.
        /// </summary>
        public String AppTitle
        {
            get
            {
                return _mActiveSm.AppTitle;
            }
        }

        public XRGForms.ImportPartForm ImportLibrary
        {
            get;
            set;
        }

        public XRGImportMappingForm ImportMapForm
        {
            get;
            set;
        }

        /// <summary>
        /// When true, XRGACG skips its native license checks.
        /// </summary>
        public bool PadsFlow { get; set; }

        public Boolean InputReadOK
        {
            get { return this.mInputReadOK; }
            set { this.mInputReadOK = value; }
        }
        /// <summary>
        /// The delegate is optional; with no subscriber the status text is dropped. DoTransition
        /// passes four empty strings to clear the status line before each trigger.
        /// </summary>
        internal void PutToStatus(string msg, string mode, string coords, string refdesName) 
        {
            if (mPutToStatus != null)
            {
                mPutToStatus(msg, mode,coords, refdesName);
            }
        }
     }
}
