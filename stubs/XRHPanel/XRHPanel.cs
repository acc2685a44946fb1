// STAND-IN: plain replacement for the 3D scene panel assembly XRHPanel (a renderer), which is
// not part of this program. It renders nothing: the scene API keeps the values it is given, and
// XRInfoScene shows the name of the HSF file it was asked to read. Only the members the program
// calls are here.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace XRHPanel
{
    public enum EXRH_ViewOption { EXRH_View_Perspective, EXRH_View_Top, EXRH_View_Bottom, EXRH_View_Side };

    public enum EXRH_EdgeOption { EXRH_Edge_Off, EXRH_Edge_On };

    public enum EXRH_FeatureOption { EXRH_Feature_Off, EXRH_Feature_On };

    /// <summary>
    /// Both value sets the program uses: EXRH_Jig_* for the scene, EXRH_JO_* for the menus.
    /// </summary>
    public enum EXRH_JigOption
    {
        EXRH_Jig_Off, EXRH_Jig_Simple, EXRH_Jig_Complex,
        EXRH_JO_Off = EXRH_Jig_Off, EXRH_JO_Simple = EXRH_Jig_Simple, EXRH_JO_Complex = EXRH_Jig_Complex
    };

    public class Features
    {
        public EXRH_ViewOption mView = EXRH_ViewOption.EXRH_View_Perspective;
        public EXRH_FeatureOption mBoardTransp = EXRH_FeatureOption.EXRH_Feature_Off;
        public EXRH_FeatureOption mShadowing = EXRH_FeatureOption.EXRH_Feature_Off;
        public EXRH_FeatureOption mShowCSys = EXRH_FeatureOption.EXRH_Feature_Off;
        public EXRH_FeatureOption mShowUnknown = EXRH_FeatureOption.EXRH_Feature_On;
        public EXRH_JigOption mShowJig = EXRH_JigOption.EXRH_Jig_Off;
    }

    /// <summary>
    /// The panel shared by the main window.
    /// </summary>
    public class XRPanelMain
    {
        public void Init()
        {
        }
    }

    /// <summary>
    /// The scene of a model tab: keeps the view features, draws nothing.
    /// </summary>
    public class XRHoopsSceneAPI
    {
        public delegate void OnPutToStatus(String msg, String mode, String coords, String refdesName);

        private Control mOwner;
        private OnPutToStatus mPutToStatus;
        private string mHsfName = "";
        private Features mFeatures = new Features();

        public XRHoopsSceneAPI(string aName, Control aOwner, OnPutToStatus aPutToStatus)
        {
            mOwner = aOwner;
            mPutToStatus = aPutToStatus;
        }

        public Features GetFeatures
        {
            get { return mFeatures; }
            set { mFeatures = value; }
        }

        public void ClearAll() { mHsfName = ""; }
        public void DisposeAll() { }
        public void UpdateView() { mOwner.Invalidate(); }
        public void ShowScene() { mOwner.Show(); }
        public void SetHsfName(string aName) { mHsfName = aName; }
        public void WriteStreamHsf(string aFileName) { File.WriteAllText(aFileName, mHsfName); }
        public void StopFocusing() { }
        public void StartFocusing() { }
        public void ReadEnclosure(string aFileName) { }
        public void SetAccelFailureLegend() { }
        public string ChangeView(EXRH_ViewOption aOption, bool aUpdateView) { mFeatures.mView = aOption; return ""; }
        public bool ShowAllSections() { return false; }
        public void CreateRectangle(bool aUpdateView) { }
        public void SetCSysVisibility(EXRH_FeatureOption aOption, bool aUpdateView) { mFeatures.mShowCSys = aOption; }
        public void CreateAxisCone() { }
        public void SetUnknownVisibility(EXRH_FeatureOption aOption, bool aUpdateView) { mFeatures.mShowUnknown = aOption; }
        public string SetTransparancy(EXRH_FeatureOption aOption, bool aUpdateView) { mFeatures.mBoardTransp = aOption; return ""; }
        public void SetEnclosureTransparancy(EXRH_FeatureOption aOption) { }
        public void SetEnclosureVisibility(EXRH_FeatureOption aOption) { }
        public void SetHardPointName(String aName) { }
        public void SetframeName(String aFrame) { }
        public void SetShadowing(EXRH_FeatureOption aOption, bool aUpdateView) { mFeatures.mShadowing = aOption; }
        public void StartZooming() { }
        public void StopZooming() { }
        public void RestoreZoom() { }
        public void Highlight(String aName, bool aIsRefdes) { if (mPutToStatus != null) mPutToStatus(aName, "", "", aIsRefdes ? aName : ""); }
        public void ClearJigs() { }
        public void AllowSaveHsf() { }
    }

    /// <summary>
    /// The 3D view of the Details window: shows the name of the HSF file it was given.
    /// </summary>
    public class XRInfoScene : Label
    {
        public bool isSpining;

        public XRInfoScene()
        {
            TextAlign = ContentAlignment.MiddleCenter;
            BackColor = Color.White;
        }

        public static void SkipModel1()
        {
        }

        public void ShowScene()
        {
            Show();
        }

        public void ReadHSF(string aFileName)
        {
            Text = Path.GetFileName(aFileName);
        }

        /// <summary>
        /// Constant rotation on or off.
        /// </summary>
        public void SwitchViewMode()
        {
            isSpining = !isSpining;
        }

        public void DisposeAll()
        {
            Dispose();
        }
    }
}
