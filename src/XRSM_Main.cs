/*
 * Top-level GUI state machine with Init, ACG, Model and Final states. Triggers are looked up in
 * per-state transition tables: the transition's operation runs first, then the new state decides
 * whether control passes to the ACG or Model child machine, which the caller collects through
 * GetSon. The project helpers exchange strings with the native adapter through a fixed
 * 512-character struct. Each helper allocates unmanaged memory, has it filled or fills it, and
 * frees it. The helpers also update the window titles, the project name and the Model child's
 * counters.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace XRGUI {
	class XRSM_Main : XRG_StateMachine {
		/// <summary>
		/// Marshalling layout for a tree node. The name is stored inline as a fixed character
		/// buffer rather than as a pointer.
		/// </summary>
		public struct EXD_DB_GuiNode {
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = XRDB_PathLen)]
			public String mName;
			public int mType;
			public int mID;
			public int mNumOfSons;
		}

		/// <summary>
		/// Shared SizeConst for the ByValTStr fields. Because the terminator takes one character,
		/// at most 511 characters travel across the native boundary.
		/// </summary>
		public const int XRDB_PathLen = 512;

		/// <summary>
		/// Single-string carrier used in both directions. To send, the code allocates SizeOf bytes
		/// and calls StructureToPtr. To receive, native code fills the buffer and PtrToStructure
		/// reads it back.
		/// </summary>
		public struct EXD_UnicodeString {
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = XRDB_PathLen)]
			public string mData;
		}

		/// <summary>
		/// Transition lists for the Init, ACG and Model states. XRSM_1MainTbl pairs each list with
		/// its state. No table exists for Final.
		/// </summary>
		XRSM_Transition[] XRSM_1InitTran;
		XRSM_Transition[] XRSM_1ACG_Tran;
		XRSM_Transition[] XRSM_1ModelTran;
		XRSM_StateTable[] XRSM_1MainTbl;
		bool mIsCanceled;
		bool mBatchMode;
		XRSM_ACG1 mACG;
		XRSM_Model mModel;
		/// <summary>
		/// Child chosen by TypeOfState and handed out once by GetSon.
		/// </summary>
		XRG_StateMachine mSelectedSon;

		[DllImport("XRobustAdapter.dll")]
		private static extern EXR_Retval XRM_IsIDFSource();
		[DllImport("XRobustAdapter.dll")]
		private static extern void XRM_NewProject(IntPtr NameProject, ref int numofUnknown, ref int numofNoMapping);
		[DllImport("XRobustAdapter.dll")]
		private static extern EXR_Retval XRM_OpenProject(IntPtr NameProject, MessageFunction func, ref int numofUnknown, ref int numofNoMapping);
		/// <summary>
		/// Callback signature that native open and read calls use to push progress text. The
		/// pointer refers to an EXD_UnicodeString layout.
		/// </summary>
		public delegate void  MessageFunction ( IntPtr data ) ;
		[DllImport("XRobustAdapter.dll")]
		private static extern EXR_Retval XRM_SaveProject();
		[DllImport("XRobustAdapter.dll")]
		private static extern EXR_Retval XRM_ReadInput(IntPtr FullFileName, MessageFunction func, ref int numofUnknown);
		[DllImport("XRobustAdapter.dll")]
		private static extern void XRM_CloseProject();
		[DllImport("XDConfig.dll")]
		private static extern void XRG_GetXRWorkArea(IntPtr aWorkArea);
		[DllImport("XRobustAdapter.dll")]
		private static extern void XRM_InitXRACreate ( IntPtr projectName ) ;

		[DllImport("XRobustAdapter.dll")]
		public static extern IntPtr XRM_GetRoot(EXRDB_TreeView aTree);
		[DllImport("XRobustAdapter.dll")]
		public static extern IntPtr XRM_GetFirstSon(EXRDB_TreeView aTree, Int32 aID);
		[DllImport("XRobustAdapter.dll")]
		private static extern void XRDB_GetNumberOfParts(ref int num);
		[DllImport("XRobustAdapter.dll")]
		public static extern void XRDB_RemoveNode(EXRDB_TreeView aTree, Int32 aID);
		[DllImport("XRobustAdapter.dll")]
		private static extern void XRM_setReportData ();

		/// <summary>
		/// aFather is not used, and the base receives null as its father. Both children get this
		/// object as their father. The start state is set before Init builds the tables.
		/// </summary>
		public XRSM_Main(XRGUIMain aXRGUI, XRG_StateMachine aFather)
			: base(aXRGUI, null) {
			mXRGUI = aXRGUI;
			mACG = new XRSM_ACG1(aXRGUI, this);
			mModel = new XRSM_Model(aXRGUI, this);		
			mCurrState = EXRSM_State.EXRSM_s1Init;
			mSelectedSon = null;
			Init();
		}

		/// <summary>
		/// Within a table each trigger appears once, so DoTransition's first match is the only
		/// match. A trigger missing from the current state's table is reported as not found, not
		/// ignored.
		/// </summary>
		protected sealed override void Init() {
			XRSM_1InitTran = new XRSM_Transition[3];
			XRSM_1InitTran[0] = new XRSM_Transition(EXRG_Trigger.EXRG_t1MappingEmpty, f1MappingEmpty_E, EXRSM_State.EXRSM_s1ACG );
			XRSM_1InitTran[1] = new XRSM_Transition(EXRG_Trigger.EXRG_t1MappingExists, f1MappingExists_E, EXRSM_State.EXRSM_s1ACG);
			XRSM_1InitTran[2] = new XRSM_Transition(EXRG_Trigger.EXRG_t1OpenExists, f1OpenExists, EXRSM_State.EXRSM_s1Model);			

			XRSM_1ACG_Tran = new XRSM_Transition[6];
			XRSM_1ACG_Tran[0] = new XRSM_Transition(EXRG_Trigger.EXRG_t1NewProject, f1NewProjectACG_E, EXRSM_State.EXRSM_s1ACG );
			XRSM_1ACG_Tran[1] = new XRSM_Transition(EXRG_Trigger.EXRG_t1ReadInPlace, f1ReadInPlace, EXRSM_State.EXRSM_s1Model );
			XRSM_1ACG_Tran[2] = new XRSM_Transition(EXRG_Trigger.EXRG_t1ReadIDF, f1ReadIDF, EXRSM_State.EXRSM_s1Model );				
			XRSM_1ACG_Tran[3] = new XRSM_Transition(EXRG_Trigger.EXRG_t1OpenProject, f1OpenProjectACG, EXRSM_State.EXRSM_s1Model );
			XRSM_1ACG_Tran[4] = new XRSM_Transition(EXRG_Trigger.EXRG_t1ModelTab, f1ModelTab, EXRSM_State.EXRSM_s1Model );
			XRSM_1ACG_Tran[5] = new XRSM_Transition(EXRG_Trigger.EXRG_t1Exit, f1Exit, EXRSM_State.EXRSM_s1Final);

			XRSM_1ModelTran = new XRSM_Transition[5];
			XRSM_1ModelTran[0] = new XRSM_Transition(EXRG_Trigger.EXRG_t1NewProject, f1NewProjectModel_E, EXRSM_State.EXRSM_s1Model);
			XRSM_1ModelTran[1] = new XRSM_Transition(EXRG_Trigger.EXRG_t1OpenProject, f1OpenProjectModel_E, EXRSM_State.EXRSM_s1Model);
			XRSM_1ModelTran[2] = new XRSM_Transition(EXRG_Trigger.EXRG_t1CloseProject, f1CloseProject_E, EXRSM_State.EXRSM_s1Model );
			XRSM_1ModelTran[3] = new XRSM_Transition(EXRG_Trigger.EXRG_t1ACGTab, f1ACGTab, EXRSM_State.EXRSM_s1ACG );
			XRSM_1ModelTran[4] = new XRSM_Transition(EXRG_Trigger.EXRG_t1Exit, f1Exit, EXRSM_State.EXRSM_s1Final );

			XRSM_1MainTbl = new XRSM_StateTable[3];
			XRSM_1MainTbl[0] = new XRSM_StateTable ( EXRSM_State.EXRSM_s1Init, XRSM_1InitTran);
			XRSM_1MainTbl[1] = new XRSM_StateTable ( EXRSM_State.EXRSM_s1ACG, XRSM_1ACG_Tran);
			XRSM_1MainTbl[2] = new XRSM_StateTable ( EXRSM_State.EXRSM_s1Model, XRSM_1ModelTran);
		}

		/// <summary>
		/// The operation runs before mCurrState changes, so it still sees the old state. For
		/// example, in ACG the ModelTab trigger runs f1ModelTab, moves to Model, and TypeOfState
		/// returns ToSon with mModel selected. In Final, which has no table, every trigger returns
		/// Failure.
		/// </summary>
		public override EXRSM_RetVal DoTransition( EXRG_Trigger aTrigger) {
			EXRSM_RetVal res;
			foreach (XRSM_StateTable tbl in XRSM_1MainTbl) {
				if (tbl.mState == mCurrState) {
					foreach (XRSM_Transition tran in tbl.mTransition) {
						if (tran.mTrigger == aTrigger) {
							//Call the method
							tran.mOperation();
							//Set the State
							mCurrState = tran.mResultState;
							//Check type
							res = TypeOfState ( mCurrState);
							return res;
						}
					}
					return EXRSM_RetVal.EXRSM_NotFound;
				}
			}
			//Wrong Table!!!! ( Not found the State)
			return EXRSM_RetVal.EXRSM_Failure;
		}

		/// <summary>
		/// Entering ACG or Model selects that child and returns ToSon. Init hands off to the Model
		/// child only in batch mode. Any state not listed yields Failure.
		/// </summary>
		protected override EXRSM_RetVal TypeOfState( EXRSM_State aState ) {
			switch ( aState) {
				case EXRSM_State.EXRSM_s1Init: {
						if (BatchMode) {
							mSelectedSon = mModel;
							return EXRSM_RetVal.EXRSM_ToSon;
						} else {
							return EXRSM_RetVal.EXRSM_Ok;
						}
				}
				case EXRSM_State.EXRSM_s1Final: {
					return EXRSM_RetVal.EXRSM_TheEnd;
				}
				case EXRSM_State.EXRSM_s1ACG: {
							mSelectedSon = mACG;
							return EXRSM_RetVal.EXRSM_ToSon;
				}
				case  EXRSM_State.EXRSM_s1Model: {
							mSelectedSon = mModel;
							return EXRSM_RetVal.EXRSM_ToSon;
				}
			}
			return EXRSM_RetVal.EXRSM_Failure;
		}

		/// <summary>
		/// Clears the selection after reading it, so a second call without a new transition returns
		/// null.
		/// </summary>
		public override XRG_StateMachine GetSon() {
			XRG_StateMachine newSon = mSelectedSon;
			mSelectedSon = null;
			return newSon;
		}

		/// <summary>
		/// Repeats the save dialog until the file name after the last backslash has only letters,
		/// digits and underscores, or until the user cancels. For example, "my_proj1" creates the
		/// project, while "my-proj" shows a warning and reopens the dialog. Cancel returns Failed.
		/// </summary>
		public EXRG_RetVal NewProject_helper ( ) {
			mXRGUI.saveFileDialog.Title = "New Project";
			mXRGUI.saveFileDialog.FileName = "";
			mXRGUI.saveFileDialog.Filter = "";

			//Work_area name
			EXD_UnicodeString workArea = new EXD_UnicodeString();
			// The native call writes the work-area path into the struct-sized buffer, and the
			// dialog then opens there.
			IntPtr ptr1 = Marshal.AllocHGlobal(Marshal.SizeOf(workArea));
			XRG_GetXRWorkArea(ptr1);
			workArea = (EXD_UnicodeString)Marshal.PtrToStructure(ptr1, typeof(EXD_UnicodeString));
			mXRGUI.saveFileDialog.InitialDirectory = workArea.mData;
			Marshal.FreeHGlobal(ptr1);

			bool nameOk = false;
			while (!nameOk) {
				if (mXRGUI.saveFileDialog.ShowDialog() == DialogResult.OK) {
					nameOk = true;
					String aName = mXRGUI.saveFileDialog.FileName.Substring(mXRGUI.saveFileDialog.FileName.LastIndexOf('\\') + 1);
					foreach (char aChar in aName.ToCharArray()) {
						if (!Char.IsDigit(aChar) && !Char.IsLetter(aChar) && aChar != '_') {
							nameOk = false;
							break;
						}
					}
					if (!nameOk) {
						MessageBox.Show("Use only digits , letters and underscore in project name","Wrong Name",MessageBoxButtons.OK,MessageBoxIcon.Hand);
					} else {
						mXRGUI.NameProject = mXRGUI.saveFileDialog.FileName;
						EXD_UnicodeString aProjectName = new EXD_UnicodeString();
						IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(aProjectName));							
						aProjectName.mData = mXRGUI.NameProject;
						// The full chosen path is marshalled and passed to the native project
						// creation. The two counters it returns are not used here.
						Marshal.StructureToPtr(aProjectName, ptr, true);
						int numofUnknown = 0, numofNoMapping = 0;
						XRM_NewProject(ptr, ref numofUnknown ,ref numofNoMapping);
						// The parent title becomes the bare project name plus the message title,
						// for example "Board - " followed by GetTitle().
						mXRGUI.Father.Text = mXRGUI.NameProject.Substring(mXRGUI.NameProject.LastIndexOf('\\') + 1) + " - " + mMessage.GetTitle();
						mModel.CurrentState = EXRSM_State.EXRSM_sM2NewProject;
						Marshal.FreeHGlobal(ptr);
						return EXRG_RetVal.EXRG_Ok;
					}
				} else {
					return EXRG_RetVal.EXRG_Failed;
				}
			}
			return EXRG_RetVal.EXRG_Ok;
		}

		private void f1NewProjectACG_E() {
		}

		private void f1NewProjectModel_E() {
		}

		public bool ReadInputFile( ) {
			return true;
		}

		/// <summary>
		/// Only these two exact texts get the Debug and Report types. Any other native message is
		/// shown as a Warning. Refresh repaints the window while the native call is still running.
		/// </summary>
		public void ShowMessage ( IntPtr data ) {
			EXD_UnicodeString reason = (EXD_UnicodeString)Marshal.PtrToStructure(data, typeof(EXD_UnicodeString));
			switch (reason.mData) {
				case "Finished successfully":
					mXRGUI.DMsgArea.PutMessage(XRGUI_MsgType.Debug, reason.mData);
					break;
				case "PCBA Mapping created":
					mXRGUI.DMsgArea.PutMessage(XRGUI_MsgType.Report, reason.mData);
					break;
				default:
					mXRGUI.DMsgArea.PutMessage(XRGUI_MsgType.Warning, reason.mData);
					break;
			}
			mXRGUI.Refresh();
		}

		/// <summary>
		/// Every message is logged as a Report after scrolling the message area to its caret.
		/// </summary>
		public void ShowMessageFea ( IntPtr data ) {
			EXD_UnicodeString reason = (EXD_UnicodeString)Marshal.PtrToStructure(data, typeof(EXD_UnicodeString));
			mXRGUI.DMsgArea.ScrollToCaret();
			mXRGUI.DMsgArea.PutMessage(XRGUI_MsgType.Report,reason.mData);
			mXRGUI.Refresh();
		}

		private void f1ReadIDF() {
		}

		private void f1ReadInPlace( ) {
		}
		private void f1OpenProjectACG() {
		}

		private void f1OpenProjectModel_E() {
		}

		/// <summary>
		/// Lets the user pick an .emn file. The project becomes the folder that holds it, so
		/// "C:\wa\Board\top.emn" gives NameProject "C:\wa\Board" and window text "Board". Returns
		/// Ok or Failed depending on the native open result, or Canceled.
		/// </summary>
		public EXRG_RetVal ImportProject_helper() {
			EXD_UnicodeString workArea = new EXD_UnicodeString();
			IntPtr ptr1 = Marshal.AllocHGlobal(Marshal.SizeOf(workArea));
			XRG_GetXRWorkArea(ptr1);
			workArea = (EXD_UnicodeString)Marshal.PtrToStructure(ptr1, typeof(EXD_UnicodeString));
			Marshal.FreeHGlobal(ptr1);
			Frame helpFrm = new Frame("Choose a Valid file to import", " IDF File (*.emn)|*.emn", "emn", workArea.mData);
			SelectForm _selectForm = new SelectForm(helpFrm);
			_selectForm.ImportFileDialog.FileName = String.Empty;
			if (_selectForm.ImportFileDialog.ShowDialog() == DialogResult.OK) {
				mXRGUI.NameProject = _selectForm.ImportFileDialog.FileName;
				mXRGUI.NameProject = mXRGUI.NameProject.Remove(mXRGUI.NameProject.LastIndexOf('\\'));
				//Set Message
				mXRGUI.Father.Text = mMessage.GetTitle();
				//Set The Title
				mXRGUI.Text = mXRGUI.NameProject.Substring(mXRGUI.NameProject.LastIndexOf('\\') + 1);
				EXD_UnicodeString aProjectName = new EXD_UnicodeString();
				IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(aProjectName));
				aProjectName.mData = mXRGUI.NameProject;
				Marshal.StructureToPtr(aProjectName, ptr, true);
				// The delegate stays referenced by this local for the whole native call, while
				// native code may invoke it.
				MessageFunction HelpShowMessage = new MessageFunction(this.ShowMessage);
				int numofUnknown = 0, numofNoMapping = 0;
				EXR_Retval isOpened = XRM_OpenProject(ptr, HelpShowMessage, ref numofUnknown, ref numofNoMapping);
				Marshal.FreeHGlobal(ptr);
				mModel.NumOfUnknown = numofUnknown;
				mModel.NumOfNoMapping = numofNoMapping;
				//Set Message
				mXRGUI.Father.Text = mXRGUI.NameProject.Substring(mXRGUI.NameProject.LastIndexOf('\\') + 1) + " - " + mMessage.GetTitle();
				// Called for its effect on the adapter; the returned value is discarded.
				XRM_IsIDFSource();
				_selectForm.Dispose();
				// A project the engine fails to open is reported as a failure.
				return (isOpened == EXR_Retval.EXR_Ok) ? EXRG_RetVal.EXRG_Ok : EXRG_RetVal.EXRG_Failed;
			} else {
				_selectForm.Dispose();
				return EXRG_RetVal.EXRG_Canceled;
			}
		}

		/// <summary>
		/// Opens the project at projectPath without any dialog, then copies the unknown and
		/// no-mapping counts into the Model child. The open result is not checked.
		/// </summary>
		public void OpenProjectUtil ( String projectPath ) {
			//Read input
			EXD_UnicodeString aProjectName = new EXD_UnicodeString();
			IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(aProjectName));
			aProjectName.mData = projectPath;
			Marshal.StructureToPtr(aProjectName, ptr, true);
			MessageFunction HelpShowMessage = new MessageFunction(this.ShowMessage);
			int numofUnknown = 0, numofNoMapping = 0;
			XRM_OpenProject(ptr, HelpShowMessage , ref numofUnknown, ref numofNoMapping);
			Marshal.FreeHGlobal(ptr);
			mModel.NumOfUnknown = numofUnknown;
			mModel.NumOfNoMapping = numofNoMapping;
		}

		public void f1CloseProject_E() {
		}

		/// <summary>
		/// Switches to the Model tab and dims a menu set only while the project is in the MakeModel
		/// or Simulate state.
		/// </summary>
		private void f1ModelTab() {
			mXRGUI.DTabs.Show ( EXRTab.EXRTab_Model );
			EXRP_State state;
			state = mXRGUI.GetProjectState ( );
			if (state == EXRP_State.EXRM_MakeModel || state == EXRP_State.EXRM_Simulate ) {
				mXRGUI.DMenuIcon.DeactivateMenus(XRGMenuIcon.EXRSM_Dimmed.EXRSM_Dimmed15);
			}
		}
		private void f1ACGTab() {
			mXRGUI.DTabs.Show ( EXRTab.EXRTab_ACG );
			EXRP_State state;
			state = mXRGUI.GetProjectState ( );
			if (state == EXRP_State.EXRM_MakeModel || state == EXRP_State.EXRM_Simulate) {
				mXRGUI.DMenuIcon.DeactivateMenus(XRGMenuIcon.EXRSM_Dimmed.EXRSM_Dimmed16);
			}
		}

		/// <summary>
		/// Saves and closes the native project before setting the exit flags and calling
		/// Application.Exit.
		/// </summary>
		private void f1Exit() {
			mXRGUI.DMsgArea.Log("Main : f1Exit() was called");
			XRM_SaveProject();
			XRM_CloseProject();
			mXRGUI.IsExitFromGUI = true;
			mXRGUI.ImportMapForm.mExitRequestFromGui = true;
			mXRGUI.DMsgArea.Log("Closing application");
			Application.Exit();
		}
		private void f1MappingEmpty_E () {
			mXRGUI.DMsgArea.Log("Main : f1MappingEmpty_E() was called");
		}
		private void f1MappingExists_E() {
		}

		/// <summary>
		/// Runs when the Init state receives the open-existing trigger. It sets batch mode, builds
		/// the factory and electric library trees, and reports the part count. Despite its name,
		/// numNoMapping holds that part count. It then opens the project under the work area.
		/// </summary>
		private void f1OpenExists() {
			BatchMode = true;
			int numNoMapping = 0;
			XRDB_GetNumberOfParts(ref numNoMapping);
			mXRGUI.DTabs.Show(EXRTab.EXRTab_Factory);
			mXRGUI.DTabs.CreateFactoryTree();
			mXRGUI.DTabs.RemovePackages();
			mXRGUI.DTabs.CreateElectricLibTree();
			mXRGUI.DTabs.SetModelState(EXRP_State.EXRM_NewProject);
			mXRGUI.DMenuIcon.DeactivateMenus(XRGMenuIcon.EXRSM_Dimmed.EXRSM_Dimmed1);

			mXRGUI.DMsgArea.PutMessage(XRGUI_MsgType.Report, XRG_Messages.EXRM_Message.EXRM_PartsDatabaseLoaded);
			mXRGUI.DMsgArea.PutMessage(XRGUI_MsgType.Report, numNoMapping + " User Parts in Database");
			mXRGUI.DMsgArea.PutMessage(XRGUI_MsgType.Report, XRG_Messages.EXRM_Message.EXRM_MappingFound);
			
			EXD_UnicodeString workArea = new EXD_UnicodeString();
			// Unmanaged buffer sized for one EXD_UnicodeString, for the work-area path.
			int iii = Marshal.SizeOf(workArea);
			IntPtr ptr = Marshal.AllocHGlobal(iii);
			XRG_GetXRWorkArea(ptr);
			workArea = (EXD_UnicodeString)Marshal.PtrToStructure(ptr, typeof(EXD_UnicodeString));
			String ProjectName = mXRGUI.NameProject; // for temporary use
			// NameProject holds a bare name at this point and becomes a full path, so "Board"
			// under "C:\wa" becomes "C:\wa\Board".
			mXRGUI.NameProject = workArea.mData + "\\" + ProjectName;
			mXRGUI.Father.Text = mMessage.GetTitle();
			mXRGUI.Text = mXRGUI.NameProject.Substring(mXRGUI.NameProject.LastIndexOf('\\') + 1);
			//Read input
			EXD_UnicodeString aProjectName = new EXD_UnicodeString();
			IntPtr ptr1 = Marshal.AllocHGlobal(Marshal.SizeOf(aProjectName));
			aProjectName.mData = mXRGUI.NameProject;
			Marshal.StructureToPtr(aProjectName, ptr1, true);
			MessageFunction HelpShowMessage = new MessageFunction(this.ShowMessage);
			int numofUnknown = 0, numofNoMapping = 0;
			XRM_OpenProject(ptr1, HelpShowMessage, ref numofUnknown, ref numofNoMapping);
			mModel.NumOfUnknown = numofUnknown;
			mModel.NumOfNoMapping = numofNoMapping;
			//Set Message
			mXRGUI.Father.Text = mXRGUI.NameProject.Substring(mXRGUI.NameProject.LastIndexOf('\\') + 1) + " - " + mMessage.GetTitle();

			// Both buffers are released only after the open call and the title update, so each
			// stays valid while it is in use.
			Marshal.FreeHGlobal(ptr);
			Marshal.FreeHGlobal(ptr1);
		}

		public bool IsCanceled {
			get {
				return mIsCanceled;
			}
			set {
				mIsCanceled = value;
			}
		}
		/// <summary>
		/// TypeOfState reads this only when entering Init; f1OpenExists sets it.
		/// </summary>
		public bool BatchMode {
			get {
				return mBatchMode;
			}
			set {
				mBatchMode = value;
			}
		}
	}
}
