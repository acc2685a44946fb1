/*
 * Wraps an XRHPanel scene API object as a scene control, passing view, visibility, zoom, focus and
 * highlight requests on to it, with many calls first checking that the object exists. Status text
 * comes back from the API through a callback and goes to the window that owns the tab two levels
 * up. CreatePDF reads the project folder from the native adapter, writes the current model as an
 * HSF file into a Results subfolder, and asks the adapter to convert that file to PDF. It passes
 * the paths to the adapter in unmanaged buffers. Diagnostic text from view changes, transparency
 * and disposal goes to the message area's log.
 */
using System;
using System.IO;
using System.Windows.Forms;
using XRHPanel;
using System.Runtime.InteropServices;

namespace XRGUI
{
	#region Hoops Scene
	public class XRHoopsSceneGUI : XRGBaseScene
	{
		#region declaration sections
		const string Frame			 = "frame ";
		const string Of				 = " of ";
		const string Completed		 = " completed";

		/// <summary>
		/// Created in the constructor; it holds the scene and is the target of the forwarding calls
		/// below.
		/// </summary>
		XRHPanel.XRHoopsSceneAPI mHoopsSceneAPI = null;

		#endregion

		public XRHoopsSceneGUI(String name)
			 : base()
		{
			// The PutToStatus delegate lets the API report status back through this control.
			// ClearAll must come after this line because it calls into mHoopsSceneAPI.
			mHoopsSceneAPI = new XRHPanel.XRHoopsSceneAPI(name, this, new XRHoopsSceneAPI.OnPutToStatus(PutToStatus));
			ClearAll();
		}

		#region wrapper-function section
		public void PutToStatus(String msg, String mode, String coords, String refdesName)
		{
			// Status goes to the tab's father's father; if the tab or either owner is not attached
			// yet, the message is dropped.
			if (mTab != null && mTab.Father != null && mTab.Father.Father != null)
			{
				mTab.Father.Father.PutToStatus(msg, mode, coords, refdesName);
			}
		}
		#endregion

		#region import function section
		[DllImport("XRobustAdapter.dll")]
		public static extern int	XRM_GetNumOfJigOldConstrains();

		[DllImport("XRobustAdapter.dll")]
		public static extern int	XRM_GetNumOfJigNewConstrains();

		[DllImport("XRobustAdapter.dll")]
		public static extern int	XRM_GetNumOfHoleConstrains();

		[DllImport("XRobustAdapter.dll")]
		public static extern void	XRM_GetProjectFullPath(IntPtr ProjectName);

		[DllImport("XRobustAdapter.dll")]
		public static extern void	XRM_GeneratePdfFromFile(IntPtr HSFName, IntPtr PDFName);
		#endregion

		#region scene functions section
		public void	ClearAll()
		{
			// Icon states are reset only when a tab is attached, and the cast expects that tab to
			// be an XRHoopsBaseTab.
			if (Tab != null) ((XRHoopsBaseTab)Tab).SetIconStates();
			mHoopsSceneAPI.ClearAll();
		}

		public void DisposeAll()
		{
			// The two log lines around the API disposal show in the log whether it got through.
			mTab.Father.Father.DMsgArea.Log("Hoops main dispose function is active");
			try
			{
				mHoopsSceneAPI.DisposeAll();
			}
			catch (Exception e)
			{
			}
			finally
			{
				mTab.Father.Father.DMsgArea.Log("Hoops main dispose function is completed OK");
				// Sits in finally, so the control is disposed even when the API disposal throws.
				base.Dispose();
			}
		}

		public void UpdateView()
		{
			mHoopsSceneAPI.UpdateView();
		}
		public void CreatePDF()
		{
			EXD_UnicodeString projectPath = new EXD_UnicodeString();
			
			IntPtr					ptrProjectPath = Marshal.AllocHGlobal(Marshal.SizeOf(projectPath));
			// The adapter writes the project folder path into the buffer, which is copied into a
			// managed struct and then freed.
			XRM_GetProjectFullPath(ptrProjectPath);
			projectPath = (EXD_UnicodeString)Marshal.PtrToStructure(ptrProjectPath, typeof(EXD_UnicodeString));
			Marshal.FreeHGlobal(ptrProjectPath);

			//create a folder called "Results"
			string				  ResultsFolder = projectPath.mData + @"\" + "Results";
			// For a project path P, the output goes to P\Results, and that folder is created only
			// if it is missing.
			bool					isExists = System.IO.Directory.Exists(ResultsFolder);
			if (!isExists)
			{
				System.IO.Directory.CreateDirectory(ResultsFolder);
			}

			//create an hsf file in Results folder
			string HSFName = ResultsFolder;
			HSFName += @"\" + "model.hsf";
			// The HSF file has to be written before the conversion call below reads it.
			// WriteStreamHsf skips the write when the API object is null.
			WriteStreamHsf(HSFName);

			//convert HSFName from string to unicode string
			EXD_UnicodeString HSFNameU = new EXD_UnicodeString();
			HSFNameU.mData    = HSFName;
			IntPtr ptrHSFName = Marshal.AllocHGlobal(Marshal.SizeOf(HSFNameU));
			Marshal.StructureToPtr(HSFNameU, ptrHSFName, true);

			//create a PDF document
			EXD_UnicodeString PDFNameU = new EXD_UnicodeString();
			PDFNameU.mData						  = ResultsFolder + @"\" + "model.pdf";
			IntPtr ptrPDFName							= Marshal.AllocHGlobal(Marshal.SizeOf(PDFNameU));
			Marshal.StructureToPtr(PDFNameU, ptrPDFName, true);
			// Both path buffers stay allocated until the adapter has read them, and they are freed
			// only afterwards. The PDF is written next to the HSF file in Results.
			XRM_GeneratePdfFromFile(ptrHSFName, ptrPDFName);
			Marshal.FreeHGlobal(ptrPDFName);
			Marshal.FreeHGlobal(ptrHSFName);
		}

		public void createJPGfromscene(string JPGPath)
		{
		}

		// not implemented
		public void ShowFrame(int frameNumber)
		{			
		}

		public override void ShowScene()
		{
			if (mHoopsSceneAPI != null) mHoopsSceneAPI.ShowScene();
		}

		public void SetHsfName(string filename)
		{
			if (mHoopsSceneAPI != null) mHoopsSceneAPI.SetHsfName(filename);
		}

		public void ReadHsf()
		// not implemtented
		{

		}

		public void StopFocusing()
		{
			mHoopsSceneAPI.StopFocusing();
		}

		public void StartFocusing()
		{
			mHoopsSceneAPI.StartFocusing();
		}

		public void ReadEnclosure(string filename)
		{
			mHoopsSceneAPI.ReadEnclosure(filename);
		}

		public void SetAccelFailureLegend()
		{
			mHoopsSceneAPI.SetAccelFailureLegend();
		}

		public void ChangeView(EXRH_ViewOption option, bool updateView)
		{			
			if (mHoopsSceneAPI == null) return;

			string msg;
			// The API returns text to log; a null or empty result logs nothing.
			msg = mHoopsSceneAPI.ChangeView(option, updateView);
			if (!String.IsNullOrEmpty(msg))
			{
				Tab.Father.Father.DMsgArea.Log(msg);
			}
		}

		public void setAllSectionViewOff()
		{
		}

		public void setSingleSectionOff(string SectionKey)
		{
		}

		public Boolean ShowAllSections()
		{
			bool isSelectedMeshSection = false;
			// With no tab owner the API is not asked and false is returned.
			if (Tab.Father != null)
			{
				isSelectedMeshSection = mHoopsSceneAPI.ShowAllSections();
			}
			return isSelectedMeshSection;
		}

		public void CreateRectangle(EXRH_EdgeOption option, Boolean updateView)
		{		
			// The edge option is not passed on; only updateView reaches the API.
			if (mHoopsSceneAPI != null) mHoopsSceneAPI.CreateRectangle(updateView);		
		}

		public void WriteStreamHsf(string fileName)
		{
			if (mHoopsSceneAPI != null) mHoopsSceneAPI.WriteStreamHsf(fileName);
		}

		public void SelectedAreaReadSecondTime(EXRH_EdgeOption option, string hardPointName, int currentSectionIndex)
		{
		}

		public void SetCoordSysVisibility(XRHPanel.EXRH_FeatureOption option, bool updateView)
		{
			if (mHoopsSceneAPI != null) mHoopsSceneAPI.SetCSysVisibility(option, updateView);		
		}

		public void SetCreateAxisCone()
		{
			if (mHoopsSceneAPI != null) mHoopsSceneAPI.CreateAxisCone();		
		}

		public void SetUnknownVisibility(XRHPanel.EXRH_FeatureOption option, bool updateView)
		{
			if (mHoopsSceneAPI != null) mHoopsSceneAPI.SetUnknownVisibility(option, updateView);
		}

		public void SetTransparancy(XRHPanel.EXRH_FeatureOption option, bool updateView)
		{
			String msg;
			msg = mHoopsSceneAPI.SetTransparancy(option, updateView);
			// Any non-empty text the API returns goes to the message area log.
			if (msg.Length > 0) Tab.Father.Father.DMsgArea.Log(msg);
		}

		public void SetEnclosureTransparancy(XRHPanel.EXRH_FeatureOption option)
		{
			if (mHoopsSceneAPI != null) mHoopsSceneAPI.SetEnclosureTransparancy(option);
		}

		public void SetHardPointName(String hardPointName)
		{
			if (mHoopsSceneAPI != null) mHoopsSceneAPI.SetHardPointName(hardPointName);
		}

		public void SetframeName(String frame)
		{
			if (mHoopsSceneAPI != null) mHoopsSceneAPI.SetframeName(frame);
		}

		public void SetEnclosureVisibility(XRHPanel.EXRH_FeatureOption option)
		{
			if (mHoopsSceneAPI != null) mHoopsSceneAPI.SetEnclosureVisibility(option);	
		}

		public void SetShadowing(XRHPanel.EXRH_FeatureOption option, bool updateView)
		{
			if (mHoopsSceneAPI != null) mHoopsSceneAPI.SetShadowing(option, updateView);
		}

		public XRHPanel.Features GetFeatures
		{
			set
			{
				// Reads and writes go straight to the API's features; nothing is stored in this
				// class.
				mHoopsSceneAPI.GetFeatures = value;
			}
			get
			{
				return mHoopsSceneAPI.GetFeatures;
			}
		}

		public void StartZooming()
		{
			mHoopsSceneAPI.StartZooming();
		}

		public void StopZooming()
		{
			mHoopsSceneAPI.StopZooming();
		}

		public void RestoreZoom()
		{
			mHoopsSceneAPI.RestoreZoom();
		}

		public void Highlight(String refdes, bool is_refdes)
		{
			mHoopsSceneAPI.Highlight(refdes, is_refdes);
		}
/// not implemented
		public void Clear_Highlight()
		{
		}

		public void ClearJigs()
		{
			mHoopsSceneAPI.ClearJigs();
		}

		public void AllowSaveHsf()
		{
			mHoopsSceneAPI.AllowSaveHsf();
		}

		public int NumOfBolts()
		{
			// The bolt count is the number of hole constraints reported by the native adapter.
			return XRM_GetNumOfHoleConstrains(); 
		}

		public void HighlightBolt(int bolt_number)
		{
		}

		public void DeleteBolt()
		{			
		}

		public void DisplayTempBolt(double x, double y)
		{
		}

		public void PlaceBolt(double x, double y)
		{
		}

		public void RemoveTempBolt(bool updateview)
		{			
		}

		public void WriteHSF()
		{				
		}

		public void UnHighlightBolt(bool updateview)
		{			
		}

		public void UnHighlightTempBolt(bool updateview)
		{			
		}

		#region collision section
		public void MarkCollision(String comp1, String comp2)
		{
		}

		public void UnMarkCollision()
		{
		}
		#endregion

		#region property section
		/// <summary>
		/// Both accessors use the base field mTab, which PutToStatus and DisposeAll also read
		/// directly.
		/// </summary>
		public override XRBaseTab Tab
		{
			get { return mTab; }
			set { mTab = value; }
		}
		#endregion
	#endregion
	}
	#endregion
}
