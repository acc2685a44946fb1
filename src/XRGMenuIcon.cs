/*
 * Hosts the menu bar and icon strip and turns their commands into triggers on the owning main
 * window through mFather.DoTransition, so most methods here are thin relays into that state
 * machine. Open, new and import first ask the native adapter whether a project is loaded and, if
 * so, fire the close trigger before the open trigger. Project and input paths come from native
 * code: an unmanaged buffer the size of EXD_UnicodeString is allocated, filled by the native
 * getter, copied back with PtrToStructure and freed. DeactivateMenus keeps the menu bar and icon
 * strip in step by always calling a matching pair of methods on both.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;

using System.Collections.Generic;

namespace XRGUI
{
	public partial class XRGMenuIcon : System.Windows.Forms.UserControl
	{
		/// <summary>
		// On and off maps to icons and ToolStripMenu
		/// </summary>
		public enum EXRSM_Dimmed
		{
			/// <summary>
			/// Each value picks one pair of Deactivate calls on dMenu and dIcons in
			/// DeactivateMenus; BeforeSim (7) and Simulation (19) change neither.
			/// </summary>
			EXRSM_Dimmed0			= 0,
			EXRSM_Dimmed1			= 1,
			EXRSM_Dimmed2			= 2,
			EXRSM_Dimmed3			= 3,
			EXRSM_Dimmed4			= 4,
			EXRSM_Dimmed5			= 5,
			EXRSM_Dimmed6			= 6,
			EXRSM_Dimmed_BeforeSim		    = 7,
			EXRSM_Dimmed8			= 8,
			EXRSM_Dimmed9			= 9,
			EXRSM_Dimmed10			= 10,
			EXRSM_Dimmed11			= 11,
			EXRSM_Dimmed12			= 12,
			EXRSM_Dimmed13			= 13,
			EXRSM_Dimmed14			= 14,
			EXRSM_Dimmed15			= 15,
			EXRSM_Dimmed16			= 16,
			EXRSM_Dimmed_AfterSim		    = 17,
			EXRSM_Dimmed_AfterSimNoPostAdvanced	    = 18,	
			EXRSM_Dimmed_Simulation		    = 19,
			EXRSM_Dimmed_UnableSim		    = 20
		}

        /// <summary>
        /// Marshalling target for native string getters: a fixed inline string of XRDB_PathLen
        /// characters, so Marshal.SizeOf of this struct sizes every unmanaged buffer passed to
        /// them.
        /// </summary>
        public struct EXD_UnicodeString
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = XRDB_PathLen)]
            public string mData;
        }

        /// <summary>
        /// Used as the struct's SizeConst; changing it resizes every buffer allocated from
        /// EXD_UnicodeString.
        /// </summary>
        public const int XRDB_PathLen               = 512;
		public bool Flag;
		/// <summary>
		/// Owning main window; every command reaches the application state machine through its
		/// DoTransition.
		/// </summary>
		public XRGUIMain	mFather;
		private XRG_Messages	mMessage;
		public  XrgAboutForm	mAboutForm;
		public bool mSimulationSetupExists;
		
        public bool mRDExists;
		private string mEncloserFileName;

		/// <summary>
		/// Status codes returned by the native entry points below, with 0 meaning success.
		/// </summary>
		private enum EXR_Retval
		{
			EXR_Ok				    = 0,
			EXR_Fail			    = 1,
			EXR_NoConfigFile		= 2,
			EXR_PathNotSet		    = 3,
			EXR_OpenFileFail		= 4,
			EXR_ReadFileFail		= 5,
			EXR_NoProject			= 6,
			EXR_NoVendors			= 7,
			EXR_NoPackages		    = 8,
			EXR_LoggerFail		    = 9
		}

        /// <summary>
        /// The IntPtr parameters of these entry points receive a buffer that is read back as an
        /// EXD_UnicodeString.
        /// </summary>
        [DllImport("XRobustAdapter.dll")]
        private static extern EXR_Retval XRM_MakeExport(int aIndex, IntPtr aFullFileName, bool simplified);

        [DllImport("XRobustAdapter.dll")]
        private static extern EXR_Retval XRM_DoInterference(IntPtr aEnclouserPath, bool calculate_enclosure);

        [DllImport("XRobustAdapter.dll")]
        private static extern void XRM_GetInputFile(IntPtr FullFileName);

        [DllImport ("XRobustAdapter.dll")]
		private static extern EXRP_State XRM_GetState();

        [DllImport("XRobustAdapter.dll")]
        private static extern bool XRM_IsEmptyProject();

        [DllImport ("XRobustAdapter.dll")]
		public static extern void XRM_GenerateJPGFromFile(IntPtr JPGFileName, IntPtr HSFFileName);

        [DllImport("XRobustAdapter.dll")]
        public static extern void XRM_GetProjectPath(IntPtr ProjectName);

        [DllImport("XRobustAdapter.dll")]
        public static extern void XRM_GetProjectFullPath(IntPtr ProjectName);

        [DllImport("XRobustAdapter.dll")]
		public static extern void XRM_GetProjectName(IntPtr ProjectName);

        [DllImport("XRobustAdapter.dll")]
        private static extern bool XRM_SetReportIcon();

        public XRGMenuIcon(XRGUIMain aFather)
        {
            // mFather is set first because mMessage is read from it; InitializeComponent then
            // builds the menu and icon strip with this control as their owner.
            this.mFather = aFather;
            this.mMessage = this.mFather.GetMessage;
            InitializeComponent();
            this.mSimulationSetupExists   = false;
			this.mEncloserFileName  = "";
			this.Flag = false;
        }

        //HELPER FUNCTION TO BEAUTIFY DATABASE FILE NAME
        public string BeautifyName(string from,string directory, string extension)
        {

            // Searches from+directory for the first file named after the last path segment of
            // from, e.g. from "C:\P\Board", directory "\Input", extension "prt" looks in
            // "C:\P\Board\Input" for "Board*.prt*"; returns "" when nothing matches, and a missing
            // directory makes GetFiles throw.
            string f = from;
            string to = "";

            f = f.Substring(f.LastIndexOf("\\") + 1);
            DirectoryInfo d = new DirectoryInfo(from+directory);
            FileInfo[] Files;
            Files = d.GetFiles(f + "*." + extension+"*");

            if (Files.Length > 0)
            {
                to = Files[0].FullName;
            }
            return to;
        }
        //HELPER FUNCTION TO COPY ALL FILES
        public void CopyPrt(string from,string to ,string extension)
        {
            string f = from;
            f = f.Substring(f.LastIndexOf("\\") + 1);
            DirectoryInfo d = new DirectoryInfo(from);
            FileInfo[] Files;
                // The pattern is "*" plus extension, so ".prt" copies every file in from ending in
                // ".prt".
                Files = d.GetFiles("*"+extension);
            foreach (FileInfo File in Files)
            {
                // Same-named files already in the target are overwritten; the target directory
                // must already exist.
                File.CopyTo(to + "\\" + File.Name, true);
            }           
        }


        public void NewProject ()
		{
            // A loaded project is closed first, so the new-project trigger always starts from a
            // closed state.
            if (!XRM_IsEmptyProject())
			{
				mFather.DoTransition(EXRG_Trigger.EXRG_t1CloseProject);
			}

			mFather.DoTransition(EXRG_Trigger.EXRG_t1NewProject);
		}

		public void ImportProject ()
		{
            // The import flag is set before the transitions so the open handling can tell an
            // import from a plain open; it is not cleared here.
            this.mFather.Import = true;

			if (!XRM_IsEmptyProject())
			{
				mFather.DoTransition(EXRG_Trigger.EXRG_t1CloseProject);
			}

			mFather.DoTransition(EXRG_Trigger.EXRG_t1OpenProject);
		}

		public void OpenProject ()
		{
			if (!XRM_IsEmptyProject())
			{
				mFather.DoTransition(EXRG_Trigger.EXRG_t1CloseProject);
			}

			mFather.DoTransition(EXRG_Trigger.EXRG_t1OpenProject);
		}

		public void CloseProject ()
		{
            mFather.DoTransition(EXRG_Trigger.EXRG_t1CloseProject);
		}

		public void Save ()
		{
			mFather.DoTransition(EXRG_Trigger.EXRG_tM2MD_Save);
		}

		public void SaveAs ()
		{
			mFather.DoTransition(EXRG_Trigger.EXRG_t1SaveAs);
		}

        
		public void SaveVirtualPrototype ()
		{
			mFather.DoTransition (EXRG_Trigger.EXRG_t1SaveVirtualPrototype);
		}

		public void ShrinkProject ()
		{
			mFather.DoTransition(EXRG_Trigger.EXRG_t1ShrinkProject);
		}

		public void ScreenCapture ()
		{

			// The bitmap takes the main form's size and the copy uses its screen bounds, so the
			// capture covers exactly that window; Refresh runs first so it is repainted.
			int Width	 = mFather.Father.Width;
			int Height = mFather.Father.Height;
			mFather.Refresh();
				
			Bitmap ScreenMap;
			Rectangle LocationOnScreen = mFather.Father.Bounds;
			
			ScreenMap = new Bitmap (Width, Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			Graphics g = Graphics.FromImage(ScreenMap);
			// The screen is copied before the save dialog opens, so the dialog never appears in
			// the image.
			g.CopyFromScreen(LocationOnScreen.Left, LocationOnScreen.Top,0, 0, LocationOnScreen.Size);
			g.Dispose();
				
			// These settings overwrite the main window's shared save dialog, and later users of it
			// see them.
			mFather.saveFileDialog.InitialDirectory = Environment.GetFolderPath( Environment.SpecialFolder.Desktop);
			mFather.saveFileDialog.Title	= "ScreenCapture";
			mFather.saveFileDialog.FileName = "ScreenCapture";
			mFather.saveFileDialog.Filter = "Jpeg files (*.jpg)|*.jpg";
			
			if (mFather.saveFileDialog.ShowDialog() == DialogResult.OK)
			{		
				string ScreenName = mFather.saveFileDialog.FileName; 
				ScreenMap.Save (ScreenName, System.Drawing.Imaging.ImageFormat.Jpeg);

			}
			// Disposed whether or not the user saved.
			ScreenMap.Dispose();
		}

		public void ViewImportedFile ()
		{
			ViewIDF();
		}

		public void Exit ()
		{
			// When BlockExit is set, or the exit came from the GUI itself, nothing happens here.
			if (mFather.BlockExit)
				return;
			if (!mFather.IsExitFromGUI)
			{
				// A temporary topmost form owns the message box so it shows above other windows;
				// it is disposed afterwards.
				Form lwOwner = new Form { TopMost = true };
				if (MessageBox.Show(lwOwner,"Are you sure you want to exit XRobust?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning)== DialogResult.OK)
				{
					mFather.DoTransition(EXRG_Trigger.EXRG_t1Exit);
				}
				lwOwner.Dispose();
			}
		}

        public void ReadIDF_callback ()
		{
		    mFather.DoTransition (EXRG_Trigger.EXRG_t1ReadInPlace);

			  // InputReadOK is checked after the read-in-place transition; when it is false the
			  // read's files are removed and the ReadIDF trigger never fires.
			  if (!mFather.InputReadOK)
			  {
				CleanReadInput();
				return;
			   }

		  mFather.DoTransition(EXRG_Trigger.EXRG_t1ReadIDF);
		}

		private  void CleanReadInput()
		{
			String sPath = mFather.NameProject;
			
			// Removes the Input folder with its contents, then each top-level file in the project
			// folder whose path lacks ".xdj", e.g. "proj.xdj" stays and "board.dat" goes; other
			// subfolders are untouched.
			String sPathInput = sPath + "\\Input";
			if (Directory.Exists(sPathInput))
            {
				Directory.Delete(sPathInput, true);
			}
        List<string> currentFiles = new List<string>(
            Directory.GetFiles(sPath));
			
			foreach (string currentFileName in currentFiles)
			{
				 if(!currentFileName.Contains(".xdj"))
					  File.Delete(currentFileName);
			}
	
		}
		
		public void ReadIDF ()
		{

		}

		/// <summary>
		/// Same capture as ScreenCapture, but saved straight to screenShotPath without showing the
		/// dialog, although its properties are still set.
		/// </summary>
		private void ScreenCaptureToFile(String saveToPath, string screenShotPath)
		{
			int Width	 = mFather.Father.Width;
			int Height = mFather.Father.Height;
			mFather.Refresh();
			
			Bitmap ScreenMap;
			Rectangle LocationOnScreen = mFather.Father.Bounds;
			
			ScreenMap = new Bitmap (Width, Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			Graphics g = Graphics.FromImage(ScreenMap);
			g.CopyFromScreen(LocationOnScreen.Left, LocationOnScreen.Top,0, 0, LocationOnScreen.Size);
			g.Dispose();
			
			mFather.saveFileDialog.InitialDirectory = saveToPath;	
			mFather.saveFileDialog.Title	= "ScreenCapture";
			mFather.saveFileDialog.FileName = "ScreenCapture";
			mFather.saveFileDialog.Filter = "Jpeg files (*.jpg)|*.jpg";
			ScreenMap.Save (screenShotPath, System.Drawing.Imaging.ImageFormat.Jpeg);
			ScreenMap.Dispose();
		}
		
		private void SetJpg(string path)
		{
			// Always the same name, so each call replaces the previous screenShot.jpg in path.
			string ScreenName = path+ "\\screenShot.jpg";
			ScreenCaptureToFile(path,ScreenName);
		}
		
		private void CreateJPG (XRHoopsSceneGUI scene)
		{		
			EXD_UnicodeString 	x;
			x = new EXD_UnicodeString();
	        IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(x));
            // The native side writes the project's full path into p, which is copied out and freed
            // only after the scene image is written.
            XRM_GetProjectFullPath(p);
            x = (EXD_UnicodeString)Marshal.PtrToStructure(p, typeof(EXD_UnicodeString));
			
			string path = x.mData + @"\Results" ;
			if (!Directory.Exists(path))
			{
			    Directory.CreateDirectory(path);
			}
			
			Random rnd = new Random();
			// Next(1,1000) yields 1 to 999, so names run from Model1.jpg to Model999.jpg and a
			// later call can reuse and overwrite an earlier name.
			int no = rnd.Next(1,1000);
			StringBuilder sb = new StringBuilder(x.mData + @"\Results\Model" + no + ".jpg");
			string fileName_jpgOut = sb.ToString();
			scene.createJPGfromscene(fileName_jpgOut);
	
	        Marshal.FreeHGlobal(p);
		
		}
		
       
		public void ReadRD ()
		{
			string filepath = this.mFather.NameProject + "\\Input\\report.txt";
			bool exist=File.Exists (filepath);
			// Returns quietly when the project has no Input\report.txt.
			if (!exist)
				return;
			string text=File.ReadAllText (this.mFather.NameProject + "\\Input\\report.txt");			
		}

		public void ViewIDF ()
		{
			EXD_UnicodeString 	x;
			x = new EXD_UnicodeString();
			IntPtr p1 = Marshal.AllocHGlobal(Marshal.SizeOf(x));
			XRM_GetInputFile(p1);
		    x =(EXD_UnicodeString)Marshal.PtrToStructure(p1, typeof(EXD_UnicodeString));
			// The buffer is freed at once since the managed string already holds the path.
			Marshal.FreeHGlobal(p1);
			
			string fileName				= x.mData.ToString();
		    // Swaps the file name for board.dat in the same folder, e.g. "C:\P\Input\design.emn"
		    // becomes "C:\P\Input\board.dat", which Process.Start opens through the shell; a path
		    // with no backslash gives Substring(0, -1), which throws.
		    int lastRelevent			= fileName.LastIndexOf("\\");
			fileName					= fileName.Substring(0, lastRelevent);
			fileName = fileName + "\\board.dat";
			Process.Start (fileName);
			
		}
		public void MakeModel ()
		{
			// Both texts come from the message catalog; anything but OK leaves the state
			// unchanged.
			string lMessage = mMessage.MsgGet(XRG_Messages.EXRM_Message.EXRM_MakeModelProcess); 
			string lTitle = mMessage.MsgGet (XRG_Messages.EXRM_Message.EXRM_Warning);
			MessageBoxButtons buttons	= MessageBoxButtons.OKCancel;
			DialogResult result			= MessageBox.Show(lMessage, lTitle, buttons, MessageBoxIcon.Warning);
			if (result != DialogResult.OK)
				return;
			mFather.DoTransition (EXRG_Trigger.EXRG_tM2MakeModel);
		}

		public void SetHaltSimulationType ()
		{
		}

        public void SetAccelerationSimulationType ()
		{
		}

        public void RunSimulation ()
        {
            // Runs through HALTSimulation, so the user still confirms before the simulation
            // trigger fires.
            HALTSimulation();

        }

		public void SetInputReportIconColor ()
		{
		}

        public void GenerateMesh()
        {
        }

        //HELPER FUNCTION FOR DOUBLE SIMULATION WARNING
        private bool IsSimulationExist ()
		{
			// Returns true only when results exist and the user cancels; on OK the results are
			// cleaned and false is returned, and without results false is returned with no prompt.
			EXRP_State lState = XRM_GetState ();
			if (lState == EXRP_State.EXRM_Simulate)
			{
				MessageBoxButtons buttons= MessageBoxButtons.OKCancel;
				string lTitle			 = mMessage.MsgGet (XRG_Messages.EXRM_Message.EXRM_Warning);
			    DialogResult result		 = MessageBox.Show("Existing simulation results will be lost", lTitle, buttons, MessageBoxIcon.Warning);
	        	if (result != DialogResult.OK) 
					return true;
				CleanSimulation();
				return false;
			}
			return false;		
		}
        
        public void SimulationSetup()
        {
        }
        
        
		public  void HALTSimulation()
		{
			string lMessage = mMessage.MsgGet(XRG_Messages.EXRM_Message.EXRM_LongTimeSim); 
			string lTitle = mMessage.MsgGet (XRG_Messages.EXRM_Message.EXRM_Warning);
            MessageBoxButtons buttons = MessageBoxButtons.OKCancel;
            DialogResult result = MessageBox.Show(lMessage, lTitle, buttons, MessageBoxIcon.Warning);
            if (result != DialogResult.OK)
                return;


            // Reached only after the user confirms the long-running simulation warning.
            mFather.DoTransition (EXRG_Trigger.EXRG_tM2DoSimulation);
		}

		public void CleanSimulation()
		{
            mFather.DoTransition (EXRG_Trigger.EXRG_tM2CleanSimulation);
		}
		
		/// <summary>
		/// Reads up to three lines. Tokens are split on spaces and tabs, empty ones are dropped,
		/// and all go into one seven-slot array without resetting the index. So tokens[3] and
		/// tokens[5] depend on how many tokens the earlier lines held, and more than seven tokens in
		/// total throws. result needs at least three slots and is filled only when the first token is
		/// "1:".
		/// </summary>
		private void Read_Intf_Results(System.IO.StreamReader aReader, ref string[] result)
		{
			string str;
			string[] strArray;
			string[] tokens = new string[7];
			int tokenIndex=0;
			str=aReader.ReadLine();
			strArray = str.Split(" \t".ToCharArray());
			for (int index=0; index < strArray.Length;index++)
			{
				if (strArray[index]!="")
				{
					tokens[tokenIndex]=strArray[index];
					tokenIndex++;
				}
			}
			if (tokens[0] == "1:")
			{
				result[0]=Get_RefDesUtil(tokens[1]);
				
				str=aReader.ReadLine();
				strArray = str.Split(" \t".ToCharArray());
				for (int index=0; index < strArray.Length;index++)
					{
						if (strArray[index]!="")
						{
							tokens[tokenIndex]=strArray[index];
							tokenIndex++;
						}
					}
					result[1]=Get_RefDesUtil(tokens[3]);
				
				str=aReader.ReadLine();
				strArray = str.Split(" \t".ToCharArray());
				for (int index=0; index < strArray.Length;index++)
				{
					if (strArray[index]!="")
					{
						tokens[tokenIndex]=strArray[index];
						tokenIndex++;
					}
				}
				result[2]=tokens[5];
			}
		}
		
		private string Get_RefDesUtil(string aName)
		{
			// The last "_" suffix is cut off: "BOARD_U12_3" gives "BOARD_U12" and returns "U12",
			// "A_R1_1" returns "R1". A name without "_" makes Substring throw.
			string ret = aName.Substring(0, aName.LastIndexOf('_'));
			string refdes = ret.Substring(ret.LastIndexOf('_') + 1);
			return refdes;
		}

		public void AddFactoryPart()
		{
			mFather.DoTransition(EXRG_Trigger.EXRG_tAxAddFactoryPart);

		}

		public void AddMapping () 
		{
			mFather.DoTransition(EXRG_Trigger.EXRG_tAxAddMapping);

		}

		public void AddUserPart ()
		{
			// A refused m3dmodelgen licence stops the transition; the user is told why.
			try
			{
				mFather.DoTransition(EXRG_Trigger.EXRG_tAxAddUserPart);
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		public void ImportMapping () 
		{
			mFather.DoTransition(EXRG_Trigger.EXRG_tA3ImportPartMapping);

		}

        public void ImportLibrary()
        {
            mFather.DoTransition(EXRG_Trigger.EXRG_tA3ImportLibrary);

        }					

		public void SearchLibraryPart () {}

		public void SearchFactoryPart () {}

		public void ImportUser () {}

		public void ImportMechanical () {}

		public void DeletePart () {}

		public void Options ()
		{
            // Modal; the form is disposed once it closes.
            XRGUI.XRGForms.XRGOptions Options = new XRGForms.XRGOptions();
            Options.ShowDialog();
            Options.Dispose();
      	}

        public void FullScreen()
        {
            // Maximizes the main form rather than this control.
            mFather.Father.WindowState = FormWindowState.Maximized;
            mFather.Father.Refresh();
        }

        public void Zoom ()
		{
		}

		public void Repaint () 
		{
		}

		public void OriginToggle () 
		{
		}

		public void Rotate () 
		{
		}

		public void Pan () 
		{
		}

        public void Rendering()
        {
       }

		public void RegionZoom ()
		{
			mFather.DTabs.StartZooming();
		}

		public void JigState(XRHPanel.EXRH_JigOption state)
		{
		
			// JigState forwards to the tab view, whereas SetJigState forwards only to the menu
			// bar; neither calls the other.
			mFather.DTabs.JigState (state);
		}

		public void SetJigState(XRHPanel.EXRH_JigOption state)
		{

			dMenu.SetJigState(state);
		}

		public  void StopZooming () 
		{
		}

		public   void XRobustHelp () 
		{
		}

		public void AboutXRobust () 
		{
			// Each call creates and shows a new modeless form, replacing the reference to any
			// earlier one.
			mAboutForm = new XrgAboutForm (mMessage, EXR_ApplicationFlow.EXRG_PE);
			mAboutForm.Show();
		}

		public void XRobustReports () 
		{
			
		}		

		public void XRobustInputReport()
		{
			ReadRD();
		}

		public   void mXRobustCreateJPG_Click ( )
		{
			EXD_UnicodeString 	x;
			x = new EXD_UnicodeString();
			IntPtr p1 = Marshal.AllocHGlobal(Marshal.SizeOf(x));
			XRM_GetProjectFullPath(p1);
			x = (EXD_UnicodeString)Marshal.PtrToStructure(p1, typeof(EXD_UnicodeString));
			Marshal.FreeHGlobal(p1);

			// Only makes sure a Results folder exists under the project's full path.
			string path = x.mData + "\\Results";
			if (!Directory.Exists(path))
			{
				Directory.CreateDirectory(path);
			}
        }

        public bool EnableOpenProject()
        {
            // Always true, so open stays enabled in every state.
            return true;
        }

        public bool EnableCloseProject()
        {
            return true;
        }
		
        //This function decides if on/off/dim in the icons and menus are set
        public   void DeactivateMenus (EXRSM_Dimmed aDimmed)
		{
			// Each case calls dMenu then dIcons with the same suffix; BeforeSim, Simulation and
			// any value outside the enum change nothing.
			switch (aDimmed)
			{
				case EXRSM_Dimmed.EXRSM_Dimmed0:
					dMenu.DeactivateMenusMenu0();
					dIcons.DeactivateMenusIcons0();
					break;
				case EXRSM_Dimmed.EXRSM_Dimmed1:
					dMenu.DeactivateMenusMenu1();
					dIcons.DeactivateMenusIcons1();
					break;
				case EXRSM_Dimmed.EXRSM_Dimmed2:
					dMenu.DeactivateMenusMenu2();
					dIcons.DeactivateMenusIcons2();
					break;
				case EXRSM_Dimmed.EXRSM_Dimmed3:
					dMenu.DeactivateMenusMenu3();
					dIcons.DeactivateMenusIcons3();
					break;
				case EXRSM_Dimmed.EXRSM_Dimmed4:
					dMenu.DeactivateMenusMenu4();
					dIcons.DeactivateMenusIcons4();
					break;				
				case EXRSM_Dimmed.EXRSM_Dimmed5:
					dMenu.DeactivateMenusMenu5();
					dIcons.DeactivateMenusIcons5();
					break;
				case EXRSM_Dimmed.EXRSM_Dimmed6:
					dMenu.DeactivateMenusMenu6();
					dIcons.DeactivateMenusIcons6();
					break;
				case EXRSM_Dimmed.EXRSM_Dimmed8:
					dMenu.DeactivateMenusMenu8();
					dIcons.DeactivateMenusIcons8();
					break;
				case EXRSM_Dimmed.EXRSM_Dimmed9:
					dMenu.DeactivateMenusMenu9();
					dIcons.DeactivateMenusIcons9();
					break;
				case EXRSM_Dimmed.EXRSM_Dimmed10:
					dMenu.DeactivateMenusMenu10();
					dIcons.DeactivateMenusIcons10();
					break;
				case EXRSM_Dimmed.EXRSM_Dimmed11:
					dMenu.DeactivateMenusMenu11();
					dIcons.DeactivateMenusIcons11();
					break;
				case EXRSM_Dimmed.EXRSM_Dimmed12:
					dMenu.DeactivateMenusMenu12();
					dIcons.DeactivateMenusIcons12();
					break;
				case EXRSM_Dimmed.EXRSM_Dimmed13:
					dMenu.DeactivateMenusMenu13();
					dIcons.DeactivateMenusIcons13();
					break;
				case EXRSM_Dimmed.EXRSM_Dimmed14:
					dMenu.DeactivateMenusMenu14();
					dIcons.DeactivateMenusIcons14();
					break;
				case EXRSM_Dimmed.EXRSM_Dimmed15:
					dMenu.DeactivateMenusMenu15();
					dIcons.DeactivateMenusIcons15();
					break;
				case EXRSM_Dimmed.EXRSM_Dimmed16:
					dMenu.DeactivateMenusMenu16();
					dIcons.DeactivateMenusIcons16();
					break;				
				case EXRSM_Dimmed.EXRSM_Dimmed_AfterSim:
					dMenu.DeactivateMenusMenu_AfterSim();
					dIcons.DeactivateMenusIcons_AfterSim();					
					break;
				case EXRSM_Dimmed.EXRSM_Dimmed_AfterSimNoPostAdvanced:
					dMenu.DeactivateMenusMenu_AfterSimNoPostAdvanced();
					dIcons.DeactivateMenusIcons_AfterSimNoPostAdvanced();					
					break;
				case EXRSM_Dimmed.EXRSM_Dimmed_UnableSim:
					dMenu.DeactivateMenusMenu_UnableSim();
					dIcons.DeactivateMenusIcons_UnableSim();
					break;	
				case EXRSM_Dimmed.EXRSM_Dimmed_BeforeSim:
				case EXRSM_Dimmed.EXRSM_Dimmed_Simulation:
					break;
			} // end switch
		}

		//____________________________________________________

		//
		// Properties
		//

		   public string EncloserFileName
		{
			// Read-only; the constructor sets it to "" and nothing in this class assigns it again.
			get {return mEncloserFileName;}
	
		}
	}//End class
}//End NameSpace 
