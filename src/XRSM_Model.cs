/*
 * Runs the model part of the GUI's state machine: triggers are looked up in a table of per-state
 * transitions, with a global transition list as fallback, and each match runs a handler and yields
 * the next state. DoTransition adopts that state when it belongs here and otherwise returns
 * ToFather so the parent machine can take over. Handlers call the native XRobust adapter through
 * P/Invoke to read input, build and clean the model, save, shrink and cancel. Project paths are
 * passed to native code as fixed-size Unicode structs copied into unmanaged memory. Making a model
 * runs the native build and the progress bar on two background threads; the build thread reports
 * completion by sending EXRG_tM2MakeCompleted back through the GUI, and cancel handlers abort and
 * join these threads. The constructor runs Init, which builds the tables, before any transition
 * can be looked up.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;
using System.IO;

namespace XRGUI
{
    internal class XRSM_Model : XRG_StateMachine
    {
        /// <summary>
        /// Capacity in UTF-16 characters of every marshalled path buffer, so
        /// Marshal.SizeOf(EXD_UnicodeString) is 512 * 2 = 1024 bytes.
        /// </summary>
        public const Int32 XRDB_PathLen = 512;
        /// <summary>
        /// Lower bound on the reference-designator count given to the make-model progress bar; a
        /// board reporting 2 is started as if it had 4.
        /// </summary>
        private const int MinimalNumOfRefdeses = 4;

        /// <summary>
        /// Every import binds by name to an adapter DLL that is loaded on the first call, so a
        /// missing DLL shows up as DllNotFoundException at that call and not at startup.
        /// </summary>
        [DllImport("XRobustAdapter.dll")]
        private static extern EXR_Retval XRM_SaveProject();

        [DllImport("XRobustAdapter.dll")]
        private static extern EXR_Retval XRM_ShrinkProject();

        [DllImport("XRobustAdapter.dll")]
        private static extern Int32 XRM_GetSimulationType();

        [DllImport("XRobustAdapter.dll")]
        unsafe private static extern void XRM_CloseProject();

        [DllImport("XRobustAdapter.dll")]
        unsafe private static extern EXR_Retval XRM_RestartModel();

        [DllImport("XRobustAdapter.dll")]
        unsafe private static extern void XRM_CloseModel();

        /// <summary>
        /// Takes a pointer to a marshalled path and a callback for messages, and writes the unknown
        /// count through the ref argument.
        /// </summary>
        [DllImport("XRobustAdapter.dll")]
        unsafe private static extern EXR_Retval XRM_ReadInput(IntPtr FullFileName, MessageFunction func, ref Int32 numofUnknown);

        [DllImport("XRobustAdapter.dll")]
        unsafe private static extern EXR_Retval XRM_MakeAcisModel(Boolean simplify);

        [DllImport("XRobustAdapter.dll")]
        unsafe private static extern EXR_Retval XRM_MakeAcisModel0();

        [DllImport("XRobustAdapter.dll")]
        unsafe private static extern void XRM_InitXRACreate(IntPtr projectName);

        [DllImport("XRobustAdapter.dll")]
        unsafe private static extern Int32 XRM_FirstAnnotation(IntPtr projectName, bool simplify);

        [DllImport("XRobustAdapter.dll")]
        unsafe private static extern Int32 XRM_GetNumberOfRefdeses();


        [DllImport("XRobustAdapter.dll")]
        private static extern EXR_Retval XRM_CancelSimulation();

        [DllImport("XRobustAdapter.dll")]
        unsafe private static extern EXR_Retval XRM_CleanSimulation();

        [DllImport("XRobustAdapter.dll")]
        unsafe private static extern EXR_Retval XRM_CleanModel();

        [DllImport("XRobustAdapter.dll")]
        private static extern EXR_Retval XRM_CancelMake();

        [DllImport("XRobustAdapter.dll")]
        private static extern Int32 XRM_GetConstType();

        /// <summary>
        /// Writes the work-area path into a buffer the caller provides; callers allocate
        /// SizeOf(EXD_UnicodeString) bytes and read the result back as that struct.
        /// </summary>
        [DllImport("XDConfig.dll")]
        private static extern void XRG_GetXRWorkArea(IntPtr aWorkArea);

        [DllImport("XRobustAdapter.dll")]
        unsafe private static extern EXRP_State XRM_GetState();



        /// <summary>
        /// Callback shape for native code: the pointer refers to an EXD_UnicodeString holding one
        /// message, as ShowMessage expects.
        /// </summary>
        public delegate void MessageFunction(IntPtr data);
        private delegate void StartProgressBar(double init_time, int number_of_refdeses, double modifier);
        /// <summary>
        /// Wraps DMsgArea.UpdateProgressBar so SimulateThread_update can post it to the UI thread
        /// with BeginInvoke.
        /// </summary>
        private delegate void UpdateProgressBar(int numEqutations);

        /// <summary>
        /// TabsShow and TabsSet wrap DTabs.Show and DTabs.SetModelState so worker threads can run
        /// them on the UI thread through Control.Invoke.
        /// </summary>
        private delegate void TabsShow(EXRTab tab);
        private delegate void TabsSet(EXRP_State state);


        /// <summary>
        /// Sequential Unicode layout with a ByValTStr field makes the string an inline wchar array
        /// of XRDB_PathLen characters rather than a pointer, which is the block native calls read
        /// and write.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public unsafe struct EXD_UnicodeString
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = XRDB_PathLen)]
            public string mData;
        }


        #region M2
        /// <summary>
        /// Consulted only when the current state's own list has no matching trigger; its entries
        /// must match exactly, with no EXRG_t1Any wildcard.
        /// </summary>
        XRSM_Transition[] XRSM_M2GlobalTrans;

        /// <summary>
        /// One transition list per model state; within a list the first match wins, so entry order
        /// decides priority.
        /// </summary>
        XRSM_Transition[] XRSM_M2EmptyTrans;
        XRSM_Transition[] XRSM_M2NewProjectTrans;
        XRSM_Transition[] XRSM_M2PCBA1Trans;
        XRSM_Transition[] XRSM_M2MakingTrans;
        XRSM_Transition[] XRSM_M2Make1Trans;
        XRSM_Transition[] XRSM_M2PCBA2Trans;
        XRSM_Transition[] XRSM_M2SimulatingTrans;
        XRSM_Transition[] XRSM_M2SimulatedTrans;
        XRSM_Transition[] XRSM_M2Make2Trans;
        XRSM_Transition[] XRSM_M2PCBA3Trans;
        /// <summary>
        /// Maps each of the 10 model states to its list; DoTransition scans it linearly for the
        /// current state.
        /// </summary>
        XRSM_StateTable[] XRSM_M2ModelTbl;

        /// <summary>
        /// Created anew on each make or simulate run and kept so the cancel handlers can abort and
        /// join them.
        /// </summary>
        Thread MakeProgressbarThread;
        Thread ModelThread;
        Thread simulateThread;
        Thread progressbarThread;

        /// <summary>
        /// Counts set from outside through NumOfUnknown and NumOfNoMapping; OpenProject_helper
        /// warns when either is above zero.
        /// </summary>
        int mnumofUnknow;
        int mnumofNoMapping;
        #endregion

        public XRSM_Model(XRGUIMain aXRGUI, XRG_StateMachine aFather)
            : base(aXRGUI, aFather)
        {
            // Starts in Empty, so until a project exists only NewProject matches locally and
            // everything else goes to the global list.
            mCurrState = EXRSM_State.EXRSM_sM2Empty;
            Init();

            mnumofUnknow = 0;
            mnumofNoMapping = 0;
        }

        protected override void Init()
        {
            #region TabelM
            #region GL
            // Result EXRSM_sM2Last means stay in the current state, EXRSM_sM2ProjectState means
            // derive the state from the saved project, and s1ACG or s1Final hand control to the
            // parent after the handler has run.
            XRSM_M2GlobalTrans = new XRSM_Transition[11];

            XRSM_M2GlobalTrans[0] = new XRSM_Transition(EXRG_Trigger.EXRG_t1NewProject, fMG2NewProject, EXRSM_State.EXRSM_sM2NewProject);
            XRSM_M2GlobalTrans[1] = new XRSM_Transition(EXRG_Trigger.EXRG_t1OpenProject, fMG2OpenProject, EXRSM_State.EXRSM_sM2ProjectState);
            XRSM_M2GlobalTrans[2] = new XRSM_Transition(EXRG_Trigger.EXRG_t1OpenExists, fMG2OpenExists, EXRSM_State.EXRSM_sM2ProjectState);
            XRSM_M2GlobalTrans[3] = new XRSM_Transition(EXRG_Trigger.EXRG_t1CloseProject, fMG2CloseProject, EXRSM_State.EXRSM_sM2Empty);
            // Switching to the model tab only logs; the state is kept.
            XRSM_M2GlobalTrans[4] = new XRSM_Transition(EXRG_Trigger.EXRG_t1ModelTab, fMG2DisplayLast_E, EXRSM_State.EXRSM_sM2Last);
            XRSM_M2GlobalTrans[5] = new XRSM_Transition(EXRG_Trigger.EXRG_t1ACGTab, fMG2SaveProject, EXRSM_State.EXRSM_s1ACG);
            XRSM_M2GlobalTrans[6] = new XRSM_Transition(EXRG_Trigger.EXRG_t1Exit, fMG2SaveProject_E, EXRSM_State.EXRSM_s1Final);
            XRSM_M2GlobalTrans[7] = new XRSM_Transition(EXRG_Trigger.EXRG_tM2MD_Save, fMG2SaveProject, EXRSM_State.EXRSM_sM2Last);
            XRSM_M2GlobalTrans[8] = new XRSM_Transition(EXRG_Trigger.EXRG_t1SaveAs, fMG2SaveAsProject, EXRSM_State.EXRSM_sM2Last);
            XRSM_M2GlobalTrans[9] = new XRSM_Transition(EXRG_Trigger.EXRG_t1SaveVirtualPrototype, fMG2SaveVirtualPrototype, EXRSM_State.EXRSM_sM2Last);
            XRSM_M2GlobalTrans[10] = new XRSM_Transition(EXRG_Trigger.EXRG_t1ShrinkProject, fMG2ShrinkProject, EXRSM_State.EXRSM_sM2Last);
            #endregion
            #region Empty
            XRSM_M2EmptyTrans = new XRSM_Transition[1];

            // Even from Empty, a new project goes through fM2NewProject, the same handler the
            // global entry reaches through fMG2NewProject.
            XRSM_M2EmptyTrans[0] = new XRSM_Transition(EXRG_Trigger.EXRG_t1NewProject, fM2NewProject, EXRSM_State.EXRSM_sM2NewProject);
            #endregion
            #region NewProject
            XRSM_M2NewProjectTrans = new XRSM_Transition[2];

            // Reading in place keeps the NewProject state; only reading the IDF moves on to PCBA1.
            XRSM_M2NewProjectTrans[0] = new XRSM_Transition(EXRG_Trigger.EXRG_t1ReadInPlace, fM2ReadInPlace, EXRSM_State.EXRSM_sM2NewProject);
            XRSM_M2NewProjectTrans[1] = new XRSM_Transition(EXRG_Trigger.EXRG_t1ReadIDF, fM2ReadIDF, EXRSM_State.EXRSM_sM2PCBA1);
            #endregion
            #region PCBA1
            XRSM_M2PCBA1Trans = new XRSM_Transition[1];

            // fM2DoModel only starts the worker threads, so the machine waits in Making until the
            // build thread sends EXRG_tM2MakeCompleted.
            XRSM_M2PCBA1Trans[0] = new XRSM_Transition(EXRG_Trigger.EXRG_tM2MakeModel, fM2DoModel, EXRSM_State.EXRSM_sM2Making);

            #endregion
            #region Making
            XRSM_M2MakingTrans = new XRSM_Transition[3];

            // Completed and Cancel sit before the EXRG_t1Any catch-all because the first match
            // wins. Any other trigger, even a global one such as CloseProject, is absorbed by
            // fM2DoNothing while making, since a local match stops the search.
            XRSM_M2MakingTrans[0] = new XRSM_Transition(EXRG_Trigger.EXRG_tM2MakeCompleted, fM2MakeCompleted, EXRSM_State.EXRSM_sM2Make1);
            XRSM_M2MakingTrans[1] = new XRSM_Transition(EXRG_Trigger.EXRG_tM2Cancel, fM2MakeCanceled, EXRSM_State.EXRSM_sM2PCBA1);
            XRSM_M2MakingTrans[2] = new XRSM_Transition(EXRG_Trigger.EXRG_t1Any, fM2DoNothing, EXRSM_State.EXRSM_sM2Making);
            #endregion
            #region Make1
            XRSM_M2Make1Trans = new XRSM_Transition[2];

            // Make1 is the assembly view before simulation; its tab switches toggle with PCBA2,
            // and either of them can start a simulation.
            XRSM_M2Make1Trans[0] = new XRSM_Transition(EXRG_Trigger.EXRG_tM2DoSimulation, fM2ProgressBar, EXRSM_State.EXRSM_sM2Simulating);
            XRSM_M2Make1Trans[1] = new XRSM_Transition(EXRG_Trigger.EXRG_tM2PCBATab, fM2DisplayPCBA, EXRSM_State.EXRSM_sM2PCBA2);
            #endregion
            #region PCBA2
            XRSM_M2PCBA2Trans = new XRSM_Transition[2];

            XRSM_M2PCBA2Trans[0] = new XRSM_Transition(EXRG_Trigger.EXRG_tM2AsmTab, fM2DisplayModel, EXRSM_State.EXRSM_sM2Make1);
            XRSM_M2PCBA2Trans[1] = new XRSM_Transition(EXRG_Trigger.EXRG_tM2DoSimulation, fM2ProgressBar, EXRSM_State.EXRSM_sM2Simulating);
            #endregion
            #region Simulating
            XRSM_M2SimulatingTrans = new XRSM_Transition[3];

            // As in Making, Cancel and SimCompleted must stay ahead of the EXRG_t1Any entry that
            // absorbs every other trigger while simulating.
            XRSM_M2SimulatingTrans[0] = new XRSM_Transition(EXRG_Trigger.EXRG_tM2Cancel, fM2CancelSim, EXRSM_State.EXRSM_sM2Make1);
            XRSM_M2SimulatingTrans[1] = new XRSM_Transition(EXRG_Trigger.EXRG_tM2SimCompleted, fM2SimCompleted, EXRSM_State.EXRSM_sM2Simulated);
            XRSM_M2SimulatingTrans[2] = new XRSM_Transition(EXRG_Trigger.EXRG_t1Any, fM2DoNothing, EXRSM_State.EXRSM_sM2Simulating);
            #endregion
            #region Simulated
            XRSM_M2SimulatedTrans = new XRSM_Transition[2];

            // After simulation the views cycle among Simulated, Make2 and PCBA3, so the
            // pre-simulation states Make1 and PCBA2 are not entered again from here.
            XRSM_M2SimulatedTrans[0] = new XRSM_Transition(EXRG_Trigger.EXRG_tM2PCBATab, fM2DisplayPCBA, EXRSM_State.EXRSM_sM2PCBA3);
            XRSM_M2SimulatedTrans[1] = new XRSM_Transition(EXRG_Trigger.EXRG_tM2AsmTab, fM2DisplayModel, EXRSM_State.EXRSM_sM2Make2);
            #endregion
            #region Make2
            XRSM_M2Make2Trans = new XRSM_Transition[2];

            XRSM_M2Make2Trans[0] = new XRSM_Transition(EXRG_Trigger.EXRG_tM2SimTab, fM2DisplaySim, EXRSM_State.EXRSM_sM2Simulated);
            XRSM_M2Make2Trans[1] = new XRSM_Transition(EXRG_Trigger.EXRG_tM2PCBATab, fM2DisplayPCBA, EXRSM_State.EXRSM_sM2PCBA3);
            #endregion
            #region PCBA3
            XRSM_M2PCBA3Trans = new XRSM_Transition[2];

            XRSM_M2PCBA3Trans[0] = new XRSM_Transition(EXRG_Trigger.EXRG_tM2AsmTab, fM2DisplayModel, EXRSM_State.EXRSM_sM2Make2);
            XRSM_M2PCBA3Trans[1] = new XRSM_Transition(EXRG_Trigger.EXRG_tM2SimTab, fM2DisplaySim, EXRSM_State.EXRSM_sM2Simulated);
            #endregion

            // Last and ProjectState have no rows; they are pseudo-states resolved inside
            // DoTransition. A current state with no row makes DoTransition return Failure.
            XRSM_M2ModelTbl = new XRSM_StateTable[10];

            #region Table

            XRSM_M2ModelTbl[0] = new XRSM_StateTable(EXRSM_State.EXRSM_sM2Empty, XRSM_M2EmptyTrans);
            XRSM_M2ModelTbl[1] = new XRSM_StateTable(EXRSM_State.EXRSM_sM2NewProject, XRSM_M2NewProjectTrans);
            XRSM_M2ModelTbl[2] = new XRSM_StateTable(EXRSM_State.EXRSM_sM2PCBA1, XRSM_M2PCBA1Trans);
            XRSM_M2ModelTbl[3] = new XRSM_StateTable(EXRSM_State.EXRSM_sM2Making, XRSM_M2MakingTrans);
            XRSM_M2ModelTbl[4] = new XRSM_StateTable(EXRSM_State.EXRSM_sM2Make1, XRSM_M2Make1Trans);
            XRSM_M2ModelTbl[5] = new XRSM_StateTable(EXRSM_State.EXRSM_sM2PCBA2, XRSM_M2PCBA2Trans);
            XRSM_M2ModelTbl[6] = new XRSM_StateTable(EXRSM_State.EXRSM_sM2Simulating, XRSM_M2SimulatingTrans);
            XRSM_M2ModelTbl[7] = new XRSM_StateTable(EXRSM_State.EXRSM_sM2Simulated, XRSM_M2SimulatedTrans);
            XRSM_M2ModelTbl[8] = new XRSM_StateTable(EXRSM_State.EXRSM_sM2Make2, XRSM_M2Make2Trans);
            XRSM_M2ModelTbl[9] = new XRSM_StateTable(EXRSM_State.EXRSM_sM2PCBA3, XRSM_M2PCBA3Trans);
            #endregion
            #endregion
        }

        /// <summary>
        /// Trace: in Make1, EXRG_t1ACGTab has no local match, global entry 5 matches,
        /// fMG2SaveProject runs, and its result s1ACG makes TypeOfState return ToFather, so
        /// mCurrState stays Make1 and ToFather is returned.
        /// </summary>
        public override EXRSM_RetVal DoTransition(EXRG_Trigger aTrigger)
        {
            Boolean fnd = false;
            XRSM_Transition tmp = null;
            EXRSM_State resultState;
            EXRSM_RetVal endresult;

            foreach (XRSM_StateTable st in XRSM_M2ModelTbl)
            {
                if (st.mState == mCurrState)
                {
                    foreach (XRSM_Transition tr in st.mTransition)
                    {
                        // The EXRG_t1Any wildcard is honoured only in per-state lists, so a state
                        // that has one never reaches the global list.
                        if ((tr.mTrigger == aTrigger) || (tr.mTrigger == EXRG_Trigger.EXRG_t1Any))
                        {
                            fnd = true;
                            tmp = tr;
                            mXRGUI.DMsgArea.Log(aTrigger.ToString() + " Trigger was found in local Model table");
                            break;
                        }
                    }
                    if (!fnd)
                        foreach (XRSM_Transition tr in XRSM_M2GlobalTrans)
                        {
                            if ((tr.mTrigger == aTrigger))
                            {
                                fnd = true;
                                tmp = tr;
                                mXRGUI.DMsgArea.Log(aTrigger.ToString() + " Trigger was found in global Model table");
                                break;
                            }
                        }
                    // No handler runs on this path, and ToFather lets the parent machine try the
                    // trigger.
                    if (!fnd)
                    {
                        mXRGUI.DMsgArea.Log(aTrigger.ToString() + " Trigger was not found in Model table");
                        return (EXRSM_RetVal.EXRSM_ToFather);
                    }

                    // The handler runs synchronously on the caller's thread, which is a worker
                    // thread when a completion trigger arrives; handlers that start threads return
                    // before that work ends.
                    tmp.mOperation();

                    if (tmp.mResultState == EXRSM_State.EXRSM_sM2Last)
                        resultState = mCurrState;
                    else if (tmp.mResultState == EXRSM_State.EXRSM_sM2ProjectState)
                        resultState = GetProjectState();
                    else
                        resultState = tmp.mResultState;

                    // A result outside this machine (ToFather or Failure from TypeOfState) leaves
                    // mCurrState unchanged and returns ToFather, even though the handler has
                    // already run.
                    if (TypeOfState(resultState) == EXRSM_RetVal.EXRSM_Ok)
                    {
                        mCurrState = resultState;
                        endresult = EXRSM_RetVal.EXRSM_Ok;
                    }
                    else
                        endresult = EXRSM_RetVal.EXRSM_ToFather;

                    return (endresult);
                }
            }


            // Reached only when mCurrState has no row in XRSM_M2ModelTbl, for example after
            // CurrentState has been set directly to a state of another machine.
            return (EXRSM_RetVal.EXRSM_Failure);
        }


        /// <summary>
        /// Sorts a state as ours (Ok), the parent's (ToFather) or unknown (Failure); DoTransition
        /// treats Failure the same as ToFather.
        /// </summary>
        protected override EXRSM_RetVal TypeOfState(EXRSM_State aState)
        {
            switch (aState)
            {
                case EXRSM_State.EXRSM_sM2Empty:
                case EXRSM_State.EXRSM_sM2NewProject:
                case EXRSM_State.EXRSM_sM2PCBA1:
                case EXRSM_State.EXRSM_sM2Making:
                case EXRSM_State.EXRSM_sM2Make1:
                case EXRSM_State.EXRSM_sM2PCBA2:
                case EXRSM_State.EXRSM_sM2Simulating:
                case EXRSM_State.EXRSM_sM2Simulated:
                case EXRSM_State.EXRSM_sM2Make2:
                case EXRSM_State.EXRSM_sM2PCBA3:
                case EXRSM_State.EXRSM_sM2Last: //its our state
                    mXRGUI.DMsgArea.Log("Changing internal state in Model to " + aState.ToString());
                    return (EXRSM_RetVal.EXRSM_Ok);
                case EXRSM_State.EXRSM_s1ACG:
                case EXRSM_State.EXRSM_s1Final:
                    mXRGUI.DMsgArea.Log("Changing to Main from Model");
                    return (EXRSM_RetVal.EXRSM_ToFather);
                default:
                    return (EXRSM_RetVal.EXRSM_Failure);
            }
        }


        /// <summary>
        /// Maps the project stage stored by the GUI to a model state for the EXRSM_sM2ProjectState
        /// pseudo-result; stages it does not know open as NewProject.
        /// </summary>
        private EXRSM_State GetProjectState()
        {
            EXRP_State sm_modelState;

            sm_modelState = mXRGUI.GetProjectState();
            // In the PE application flow a simulated project is treated as a made model, so it
            // opens in Make1 and not in Simulated.
            if ((mXRGUI.AppType == EXR_ApplicationFlow.EXRG_PE) && (sm_modelState == EXRP_State.EXRM_Simulate))
                sm_modelState = EXRP_State.EXRM_MakeModel;

            switch (sm_modelState)
            {
                case EXRP_State.EXRM_NewProject:
                    return (EXRSM_State.EXRSM_sM2NewProject);

                case EXRP_State.EXRM_ReadIDF:
                    return (EXRSM_State.EXRSM_sM2PCBA1);

                case EXRP_State.EXRM_MakeModel:
                    return (EXRSM_State.EXRSM_sM2Make1);

                case EXRP_State.EXRM_Simulate:
                    return (EXRSM_State.EXRSM_sM2Simulated);

                default:
                    return (EXRSM_State.EXRSM_sM2NewProject);
            }
        }

        /// <summary>
        /// Global counterpart of the Empty entry, so a new project can be started from any state
        /// that lacks a local NewProject entry.
        /// </summary>
        private void fMG2NewProject()
        {
            mXRGUI.DMsgArea.Log("Model : fMG2NewProject() was called");
            fM2NewProject();
        }
        private void fM2NewProject()
        {
            mXRGUI.DMsgArea.Log("Model : fM2NewProject() was called");

            // The UI changes only when the parent's helper reports Ok; the table's result state
            // NewProject is applied by DoTransition whatever this returns.
            if (((XRSM_Main)mFather).NewProject_helper()== EXRG_RetVal.EXRG_Ok)
            {
                mXRGUI.DMenuIcon.DeactivateMenus(XRGMenuIcon.EXRSM_Dimmed.EXRSM_Dimmed2);
                // The shown name is the text after the last backslash: "C:\p\Board1" gives
                // "Board1", and a name with no backslash gives LastIndexOf -1 + 1 = 0, so the
                // whole string.
                mXRGUI.DMsgArea.PutMessage(XRGUI_MsgType.Report, mMessage.MsgGet(XRG_Messages.EXRM_Message.EXRM_NewProjectOpened) + mXRGUI.NameProject.Substring(mXRGUI.NameProject.LastIndexOf('\\') + 1));
                mXRGUI.DTabs.SetModelState(EXRP_State.EXRM_NewProject);
                mXRGUI.DTabs.Show(EXRTab.EXRTab_Model);
            }
            
        }

        /// <summary>
        /// Public so other code can move the tabs and menus to the read-IDF stage without a
        /// transition; fM2ReadIDF calls it first.
        /// </summary>
        public void ReadIDF_helper()
        {
            mXRGUI.DMsgArea.Log("Model : ReadIDF_helper() was called");
            mXRGUI.DTabs.SetModelState(EXRP_State.EXRM_ReadIDF);
            mXRGUI.DTabs.Show(EXRTab.EXRTab_PCBA);
            mXRGUI.DMenuIcon.DeactivateMenus(XRGMenuIcon.EXRSM_Dimmed.EXRSM_Dimmed3);
        }

        private void fMG2SaveAsProject()
        {
        }

        private void fMG2SaveVirtualPrototype()
        {
        }


        private unsafe void fM2ReadIDF()
        {
            mXRGUI.DMsgArea.Log("Model : fM2ReadIDF() was called");
            // BlockExit stays raised for the duration of the native calls below and is lowered
            // once they return.
            mXRGUI.BlockExit = true;

            ReadIDF_helper();

            Int32 numOfRefdeses;
            // The project name is copied into a fixed 512-character struct in unmanaged memory
            // because the native side takes a pointer to that layout, not a managed string.
            EXD_UnicodeString tmp = new EXD_UnicodeString();
            IntPtr ptmp = Marshal.AllocHGlobal(Marshal.SizeOf(tmp));
            tmp.mData = mXRGUI.NameProject;
            Marshal.StructureToPtr(tmp, ptmp, true);

            // Only Expedition PCB input calls XRM_InitXRACreate here; the refdes count is queried
            // for every input type.
            if (mXRGUI.InputType == EXRG_InputType.EXRG_ExpeditionPCB)
                XRM_InitXRACreate(ptmp);

            numOfRefdeses = XRM_GetNumberOfRefdeses();

            mXRGUI.DMsgArea.PutMessage(XRGUI_MsgType.Report, mMessage.MsgGet(XRG_Messages.EXRM_Message.EXRM_RefDesNumber) + ' ' + numOfRefdeses.ToString());

            mXRGUI.BlockExit = false;

            // The buffer is freed only after the native calls have returned, so the pointer stays
            // valid throughout them.
            Marshal.FreeHGlobal(ptmp);
        }

        private void fM2ReadInPlace()
        {
            // Exit is blocked while the parent reads the input file and allowed again once the
            // read returns.
            mXRGUI.BlockExit = true;
            ((XRSM_Main)mFather).ReadInputFile();
            mXRGUI.BlockExit = false;
        }

        /// <summary>
        /// Rebuilds tabs and menus from the saved project stage after an open, using the same PE
        /// remapping as GetProjectState. A null project name returns before anything changes.
        /// </summary>
        public unsafe void OpenProject_helper()
        {
            if (mXRGUI.NameProject == null)
                return;
            mXRGUI.DMsgArea.Log("Model :OpenProject_helper was called");
            // NewProject is applied first as the baseline; later cases add the stages reached so
            // far.
            mXRGUI.DTabs.SetModelState(EXRP_State.EXRM_NewProject);

            EXRP_State sm_modelState;

            sm_modelState = mXRGUI.GetProjectState();
            if ((mXRGUI.AppType == EXR_ApplicationFlow.EXRG_PE) && (sm_modelState == EXRP_State.EXRM_Simulate))
                sm_modelState = EXRP_State.EXRM_MakeModel;

            switch (sm_modelState)
            {
                case EXRP_State.EXRM_ReadIDF:
                    mXRGUI.DTabs.SetModelState(EXRP_State.EXRM_ReadIDF);
                    mXRGUI.DMenuIcon.DeactivateMenus(XRGMenuIcon.EXRSM_Dimmed.EXRSM_Dimmed3);
                    mXRGUI.DTabs.Show(EXRTab.EXRTab_PCBA);
                    EXD_UnicodeString tmpRI = new EXD_UnicodeString();
                    IntPtr ptmpRI = Marshal.AllocHGlobal(Marshal.SizeOf(tmpRI));
                    tmpRI.mData = mXRGUI.NameProject;
                    Marshal.StructureToPtr(tmpRI, ptmpRI, true);
                    XRM_InitXRACreate(ptmpRI);
                    Marshal.FreeHGlobal(ptmpRI);
                    break;

                case EXRP_State.EXRM_MakeModel:
                    // ReadIDF is applied before MakeModel, so the tabs go through each stage in
                    // order up to the made model.
                    mXRGUI.DTabs.SetModelState(EXRP_State.EXRM_ReadIDF);
                    mXRGUI.DTabs.SetModelState(EXRP_State.EXRM_MakeModel);
                    mXRGUI.DMenuIcon.DeactivateMenus(XRGMenuIcon.EXRSM_Dimmed.EXRSM_Dimmed_BeforeSim);
                    mXRGUI.DTabs.Show(EXRTab.EXRTab_ASM);
                    EXD_UnicodeString tmpMM = new EXD_UnicodeString();
                    // Same marshalling as in fM2ReadIDF: allocate the struct size, copy the name
                    // in, call native, then free.
                    IntPtr ptmpMM = Marshal.AllocHGlobal(Marshal.SizeOf(tmpMM));
                    tmpMM.mData = mXRGUI.NameProject;
                    Marshal.StructureToPtr(tmpMM, ptmpMM, true);
                    XRM_InitXRACreate(ptmpMM);
                    Marshal.FreeHGlobal(ptmpMM);
                    break;

                default:
                    mXRGUI.DMenuIcon.DeactivateMenus(XRGMenuIcon.EXRSM_Dimmed.EXRSM_Dimmed2);
                    break;
            }
            // The Model tab is shown last in every case, after any case-specific tab.
            mXRGUI.DTabs.Show(EXRTab.EXRTab_Model);

            mXRGUI.DMsgArea.PutMessage(XRGUI_MsgType.Report, (mXRGUI.NameProject.Substring(mXRGUI.NameProject.LastIndexOf('\\') + 1) + mMessage.MsgGet(XRG_Messages.EXRM_Message.EXRM_OpenProject)));

            if (mnumofUnknow > 0)
                mXRGUI.DMsgArea.PutMessage(XRGUI_MsgType.Warning, mMessage.MsgGet(XRG_Messages.EXRM_Message.EXRM_UnknownPartsExists));
            if (mnumofNoMapping > 0)
                mXRGUI.DMsgArea.PutMessage(XRGUI_MsgType.Warning, mMessage.MsgGet(XRG_Messages.EXRM_Message.EXRM_NoMappingPartsExists));
        }

        /// <summary>
        /// Acts only in batch mode and clears the flag before opening, so a repeated trigger does
        /// not reopen; the state still comes from ProjectState either way.
        /// </summary>
        private void fMG2OpenExists()
        {
            if (((XRSM_Main)mFather).BatchMode == true)
            {
                ((XRSM_Main)mFather).BatchMode = false;
                OpenProject_helper();
            }
        }

        private void fMG2OpenProject()
        {
        }

        /// <summary>
        /// The project is saved before it is closed so its native state is written out. The title,
        /// tabs and menus are then reset to the no-project look, and NameProject must still be set
        /// for the closing message.
        /// </summary>
        public unsafe void fMG2CloseProject()
        {
            mXRGUI.DMsgArea.Log("Model : fMG2CloseProject() was called");
            XRM_GetState();
            XRM_SaveProject();
            XRM_CloseProject();
            mXRGUI.Father.Text = mMessage.GetTitle();
            mXRGUI.Refresh();
            mXRGUI.DTabs.SetModelState(EXRP_State.EXRM_NewProject);
            mXRGUI.DMenuIcon.DeactivateMenus(XRGMenuIcon.EXRSM_Dimmed.EXRSM_Dimmed1);
            mXRGUI.DMsgArea.PutMessage(XRGUI_MsgType.Report, (mXRGUI.NameProject.Substring(mXRGUI.NameProject.LastIndexOf('\\') + 1) + mMessage.MsgGet(XRG_Messages.EXRM_Message.EXRM_CloseProject)));
        }

        private void fMG2DisplayLast_E()
        {
            mXRGUI.DMsgArea.Log("Model : fMG2DisplayLast_E() was called");
        }


        private void fMG2SaveProject_E()
        {
            mXRGUI.DMsgArea.Log("Model : fMG2SaveProject_E() was called");
        }

        private void fMG2SaveProject()
        {
            mXRGUI.DMsgArea.Log("Model : fMG2SaveProject() was called");
        }

        /// <summary>
        /// Asks for confirmation, then checks that the minimize script exists under the install's
        /// Data folder before calling the native shrink.
        /// </summary>
        private unsafe void fMG2ShrinkProject()
        {
            mXRGUI.DMsgArea.Log("Model : fMG2ShrinkProject() was called");

            DialogResult result = MessageBox.Show("Are you sure you want to compact the project?", "", MessageBoxButtons.OKCancel);
            if (result == DialogResult.Cancel)
                return;

            EXD_UnicodeString tmp = new EXD_UnicodeString();
            IntPtr ptmp = Marshal.AllocHGlobal(Marshal.SizeOf(tmp));
            XRG_GetXRWorkArea(ptmp);
            tmp = (EXD_UnicodeString)Marshal.PtrToStructure(ptmp, typeof(EXD_UnicodeString));
            string minimizeCommand = tmp.mData;
            // Every "WorkArea" in the path is replaced: "D:\X\WorkArea" becomes
            // "D:\X\Data/Scripts/Project_minimize_full_functionality.bat", and a path without that
            // text is left unchanged.
            minimizeCommand = minimizeCommand.Replace("WorkArea", "Data/Scripts/Project_minimize_full_functionality.bat");
            FileInfo fi = new FileInfo(minimizeCommand);
            if (!fi.Exists)
            {
                mXRGUI.DMsgArea.PutMessage(XRGUI_MsgType.Warning, "Can't shrink project , XRobust data is missing");
                // The buffer is freed on both the early return and the normal path.
                Marshal.FreeHGlobal(ptmp);
                return;
            }

            XRM_ShrinkProject();

            mXRGUI.DMsgArea.PutMessage(XRGUI_MsgType.Report, "Project compacted");
            Marshal.FreeHGlobal(ptmp);
        }

        /// <summary>
        /// Matches the MessageFunction shape: reads one message from native memory and picks its
        /// level by exact text, with two known texts going to Debug and Report and all others shown
        /// as warnings.
        /// </summary>
        public void ShowMessage(IntPtr data)
        {
            EXD_UnicodeString tmp = new EXD_UnicodeString();
            tmp = (EXD_UnicodeString)Marshal.PtrToStructure(data, typeof(EXD_UnicodeString));
            switch (tmp.mData)
            {
                case "Finished successfully":
                    mXRGUI.DMsgArea.PutMessage(XRGUI_MsgType.Debug, tmp.mData);
                    break;
                case "PCBA Mapping created":
                    mXRGUI.DMsgArea.PutMessage(XRGUI_MsgType.Report, tmp.mData);
                    break;
                default:
                    mXRGUI.DMsgArea.PutMessage(XRGUI_MsgType.Warning, tmp.mData);
                    break;
            }
            // Refreshes after each message so it shows while long native work is still running.
            mXRGUI.Refresh();
        }

        /// <summary>
        /// Body of ModelThread: runs the blocking native build, saves, stops the progress bar, sets
        /// menus by result, updates tabs on the UI thread and sends EXRG_tM2MakeCompleted.
        /// </summary>
        private unsafe void StartMakeModelThread()
        {
            EXR_Retval retval;
            MessageFunction func;
            TabsShow tabfunction;
            TabsSet setfunction;

            try
            {
                mXRGUI.BlockExit = true;
                func = new MessageFunction(((XRSM_Main)mFather).ShowMessage);
                retval = XRM_MakeAcisModel(false);
                // The project is saved after the build whatever the build returned.
                XRM_SaveProject();
                mXRGUI.BlockExit = false;
                mXRGUI.DMsgArea.PutMessage(XRGUI_MsgType.Report, mMessage.MsgGet(XRG_Messages.EXRM_Message.EXRM_Virtual_prototype_created));
                mXRGUI.DMsgArea.CancelProgressBar();
                mXRGUI.DMsgArea.HideProgressBar();
                // Ok enables the pre-simulation menus; a collision keeps the model but dims
                // simulation; any other code cleans the model and falls back to the read-IDF
                // menus.
                switch (retval)
                {
                    case EXR_Retval.EXR_Ok:
                        mXRGUI.DMenuIcon.DeactivateMenus(XRGMenuIcon.EXRSM_Dimmed.EXRSM_Dimmed_BeforeSim);
                        break;

                    case EXR_Retval.EXR_Collision_Detect:
                        MessageBox.Show("Components collision was detected!\n view input report for more details", "Collision Warning!", MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);
                        mXRGUI.DMsgArea.PutMessage(XRGUI_MsgType.Warning, "Components collision was detected!");
                        mXRGUI.DMenuIcon.DeactivateMenus(XRGMenuIcon.EXRSM_Dimmed.EXRSM_Dimmed_UnableSim);
                        break;

                    default:
                        XRM_CleanModel();
                        MessageBox.Show("Failed to Make Model!", "XRobust Critical Error!", MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);
                        mXRGUI.DMsgArea.PutMessage(XRGUI_MsgType.Warning, "Failed to Make Model");
                        mXRGUI.DMenuIcon.DeactivateMenus(XRGMenuIcon.EXRSM_Dimmed.EXRSM_Dimmed3);
                        break;
                }

                // Invoke is synchronous, so the tab state is set before the tab is shown and both
                // finish before the completion trigger is sent.
                if (mXRGUI.DTabs.InvokeRequired)
                {
                    mXRGUI.Focus();
                    setfunction = new TabsSet(mXRGUI.DTabs.SetModelState);
                    
                    mXRGUI.Invoke(setfunction,new object[] { EXRP_State.EXRM_MakeModel});
                    tabfunction = new TabsShow(mXRGUI.DTabs.Show);
                    

                    mXRGUI.Invoke(tabfunction, new object[] { EXRTab.EXRTab_ASM });

                }
                else
                {
                    mXRGUI.DTabs.SetModelState(EXRP_State.EXRM_MakeModel);
                    mXRGUI.DTabs.Show(EXRTab.EXRTab_ASM);

                }


                mXRGUI.BlockExit = false;
                // With the state still Making, this matches the first Making entry:
                // fM2MakeCompleted saves again on this thread and the state becomes Make1. The
                // trigger is sent after every return code, failures included.
                mXRGUI.DoTransition(EXRG_Trigger.EXRG_tM2MakeCompleted);
            }
            catch (Exception e)
            {
                mXRGUI.DMenuIcon.DeactivateMenus(XRGMenuIcon.EXRSM_Dimmed.EXRSM_Dimmed3);
                // fM2MakeCanceled aborts this thread; ResetAbort stops the abort from being
                // rethrown at the end of the catch, so the thread ends quietly without an error
                // box.
                if (e is ThreadAbortException)
                {
                    Thread.ResetAbort();
                }
                else
                {
                    MessageBox.Show("Failed to Make Model!", "XRobust Critical Error!", MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);
                    mXRGUI.DMsgArea.PutMessage(XRGUI_MsgType.Warning, "Failed to Make Model");
                }
            }
        }

        /// <summary>
        /// Body of MakeProgressbarThread: works out the progress-bar arguments and starts the bar,
        /// then ends.
        /// </summary>
        private unsafe void StartMakeModelProgressBarThread()
        {
            int numOfRefdeses = XRM_GetNumberOfRefdeses();
            // This is a static setting, so from here on cross-thread checks are off for every
            // control in the process.
            Control.CheckForIllegalCrossThreadCalls = false;
            double initTime = 0;
            EXD_UnicodeString tmp2 = new EXD_UnicodeString();
            IntPtr ptmp2 = Marshal.AllocHGlobal(Marshal.SizeOf(tmp2));
            XRG_GetXRWorkArea(ptmp2);
            tmp2 = (EXD_UnicodeString)Marshal.PtrToStructure(ptmp2, typeof(EXD_UnicodeString));
            string markerFile = tmp2.mData;
            // A marker file under the Data folder selects the non-zero starting value and is
            // deleted, so that value is used for only one make after each time the file is placed.
            markerFile = markerFile.Replace("WorkArea", "Data/DontDelete.txt");
            FileInfo fi = new FileInfo(markerFile);
            if (fi.Exists)
            {
                initTime = 0.68;
                fi.Delete();
            }

            if (numOfRefdeses < MinimalNumOfRefdeses)
            {
                numOfRefdeses = MinimalNumOfRefdeses;
            }

            // Example: 2 refdeses and no marker give StartProgressBar(0, 4, 0.04).
            mXRGUI.DMsgArea.StartProgressBar(initTime, numOfRefdeses, 0.04);
            Marshal.FreeHGlobal(ptmp2);
        }

        /// <summary>
        /// Restarts the native model, then starts the progress-bar and build threads. Both are
        /// background threads so they do not keep the process alive on exit, and both are stored
        /// for fM2MakeCanceled.
        /// </summary>
        private void fM2DoModel()
        {
            XRM_RestartModel();
            mXRGUI.DMsgArea.PutMessage(XRGUI_MsgType.Report, mMessage.MsgGet(XRG_Messages.EXRM_Message.EXRM_CreatingModel));
            MakeProgressbarThread = new Thread(StartMakeModelProgressBarThread);
            ModelThread = new Thread(StartMakeModelThread);


            mXRGUI.DMsgArea.ShowProgressBar(true);
            MakeProgressbarThread.IsBackground = true;
            MakeProgressbarThread.Start();
            ModelThread.IsBackground = true;
            ModelThread.Start();
        }

        /// <summary>
        /// Runs inside DoTransition on the build thread when EXRG_tM2MakeCompleted arrives.
        /// </summary>
        private unsafe void fM2MakeCompleted()
        {
            XRM_SaveProject();
        }

        /// <summary>
        /// Cancel reaches this handler only from Making, which fM2DoModel enters, so both thread
        /// fields are set. Native cancel is requested first, then the thread is aborted and joined
        /// for at most 10 seconds before the model is cleaned and saved.
        /// </summary>
        private unsafe void fM2MakeCanceled()
        {
            XRM_CancelMake();
            if (ModelThread.IsAlive)
                ModelThread.Abort();
            

            ModelThread.Join(10000);
            
            mXRGUI.DMsgArea.CancelProgressBar();
            mXRGUI.DMsgArea.HideProgressBar();
            // Waits without a timeout for the progress-bar thread, which ends once it has started
            // the bar.
            MakeProgressbarThread.Join();
            XRM_CleanModel();
            XRM_SaveProject();
            CancelMessage();
        }

        /// <summary>
        /// Shows a modal notice and only then allows exit again, so exit stays blocked until it is
        /// dismissed.
        /// </summary>
        private void CancelMessage()
        {
            MessageBox.Show("The operation was canceled!", "Cancel Operation!",MessageBoxButtons.OK,
                        MessageBoxIcon.None);
            mXRGUI.BlockExit = false;
        }

        /// <summary>
        /// Like fM2MakeCanceled but for a simulation: simulateThread and progressbarThread come
        /// from fM2ProgressBar, which is how Simulating is entered.
        /// </summary>
        private unsafe void fM2CancelSim()
        {
            mXRGUI.DMsgArea.Log("Model : fM2CancelSim() was called");
               
            XRM_CancelSimulation();          
            mXRGUI.DMsgArea.PutMessage(XRGUI_MsgType.Report, "Aborting...");
            if (simulateThread.IsAlive)
            {
                simulateThread.Abort();
            }
            // Join waits up to 10 seconds; the state returns to Make1 through the table once this
            // handler ends.
            simulateThread.Join(10000);
            mXRGUI.BlockExit = false;
            mXRGUI.DTabs.Show(EXRTab.EXRTab_ASM);
            mXRGUI.DMsgArea.CancelProgressBar();
            mXRGUI.DMsgArea.HideProgressBar();
            mXRGUI.DMenuIcon.DeactivateMenus(XRGMenuIcon.EXRSM_Dimmed.EXRSM_Dimmed_BeforeSim);
            progressbarThread.Join();
            XRM_SaveProject();
            CancelMessage();
        }

        private void StartSimulateThread()
        {
        }

        /// <summary>
        /// BeginInvoke posts the update to the UI thread and does not wait, so a worker calling
        /// this is never held up by the UI.
        /// </summary>
        private void SimulateThread_update(int numEqutations)
        {
            if (mXRGUI.DMsgArea.InvokeRequired)
            {
                mXRGUI.Focus();
                UpdateProgressBar invoker = new UpdateProgressBar(mXRGUI.DMsgArea.UpdateProgressBar);
                mXRGUI.BeginInvoke(invoker, new object[] { numEqutations });
            }
            else
                mXRGUI.DMsgArea.UpdateProgressBar(numEqutations);
        }

        /// <summary>
        /// The trigger goes first: from Simulating it runs fM2SimCompleted and moves to Simulated,
        /// and then the menus and the completion message are set.
        /// </summary>
        private void SimulateThread_end()
        {
            mXRGUI.DoTransition(EXRG_Trigger.EXRG_tM2SimCompleted);
            mXRGUI.DMenuIcon.DeactivateMenus(XRGMenuIcon.EXRSM_Dimmed.EXRSM_Dimmed8);        
            mXRGUI.DMsgArea.PutMessage(XRGUI_MsgType.Report, mMessage.MsgGet(XRG_Messages.EXRM_Message.EXRM_Simulation_process_completed));
         
        }

        /// <summary>
        /// Unlike the make progress bar, the refdes count is passed with no floor, so 0 refdeses
        /// gives StartProgressBar(0, 0, 3).
        /// </summary>
        private void StartProgressBarThread()
        {
            int numOfRefdeses = XRM_GetNumberOfRefdeses();
            Control.CheckForIllegalCrossThreadCalls = false;
            mXRGUI.DMsgArea.StartProgressBar(0, numOfRefdeses, 3);
        }


        /// <summary>
        /// Starts a simulation run: restarts the native model, dims menus for simulation, shows the
        /// bar and starts both background threads. The project is saved without waiting for the
        /// threads.
        /// </summary>
        private unsafe void fM2ProgressBar()
        {
            mXRGUI.DMsgArea.Log("Model : fM2ProgressBar() was called");
            XRM_RestartModel();                        
            simulateThread = new Thread(StartSimulateThread);
            progressbarThread = new Thread(StartProgressBarThread);            
            mXRGUI.DMenuIcon.DeactivateMenus(XRGMenuIcon.EXRSM_Dimmed.EXRSM_Dimmed_Simulation);
                      
            mXRGUI.DMsgArea.ShowProgressBar(true);
            simulateThread.IsBackground = true;
            simulateThread.Start();
            progressbarThread.IsBackground = true;
            progressbarThread.Start();
            XRM_SaveProject();
        }

        /// <summary>
        /// Shows the PCBA tab and saves the project; it is shared by the PCBA2 and PCBA3
        /// transitions.
        /// </summary>
        private unsafe void fM2DisplayPCBA()
        {
            mXRGUI.DMsgArea.Log("Model : fM2DisplayPCBA() was called");
            mXRGUI.DTabs.Show(EXRTab.EXRTab_PCBA);
            XRM_SaveProject();
        }

        /// <summary>
        /// Shows the assembly tab and saves the project; it is shared by the Make1 and Make2
        /// transitions.
        /// </summary>
        private unsafe void fM2DisplayModel()
        {
            mXRGUI.DMsgArea.Log("Model : fM2DisplayModel() was called");
            mXRGUI.DTabs.Show(EXRTab.EXRTab_ASM);
            XRM_SaveProject();
        }

        /// <summary>
        /// Can run on a worker thread through fM2SimCompleted, so the tab change is sent to the UI
        /// thread with Invoke when needed.
        /// </summary>
        private unsafe void fM2DisplaySim()
        {
            mXRGUI.DMsgArea.Log("Model : fM2DisplaySim() was called");
            
            if (mXRGUI.DTabs.InvokeRequired)
            {
                TabsShow function = new TabsShow(mXRGUI.DTabs.Show);
                mXRGUI.Invoke(function,new object[] { EXRTab.EXRTab_Simulate });
            }
            else
                mXRGUI.DTabs.Show(EXRTab.EXRTab_Simulate);
        }

        /// <summary>
        /// Stops the progress bar, marks the project as simulated on the UI thread, shows the
        /// simulation tab and saves.
        /// </summary>
        private unsafe void fM2SimCompleted()
        {
            mXRGUI.DMsgArea.Log("Model : fM2SimCompleted() was called");
            mXRGUI.DMsgArea.CancelProgressBar();
            mXRGUI.DMsgArea.HideProgressBar();
            if (mXRGUI.DTabs.InvokeRequired)
            {
                TabsSet function = new TabsSet(mXRGUI.DTabs.SetModelState);
                mXRGUI.Invoke(function,new object[] { EXRP_State.EXRM_Simulate });
            }
            else
                mXRGUI.DTabs.SetModelState(EXRP_State.EXRM_Simulate);
            fM2DisplaySim();
            XRM_SaveProject();
        }

        /// <summary>
        /// Target of the EXRG_t1Any entries: it absorbs triggers while a make or simulation runs,
        /// so no other handler starts during it.
        /// </summary>
        private unsafe void fM2DoNothing()
        {
            mXRGUI.DMsgArea.Log("Model : fM2DoNothing() was called");
        }
     
        /// <summary>
        /// The setter skips DoTransition and TypeOfState, so any state can be stored, including one
        /// with no table row; DoTransition then returns Failure.
        /// </summary>
        public EXRSM_State CurrentState
        {
            get { return mCurrState; }
            set { mCurrState = value; }
        }

        /// <summary>
        /// Set by other code before opening; a value above zero makes OpenProject_helper show the
        /// unknown-parts warning.
        /// </summary>
        public int NumOfUnknown
        {
            get { return mnumofUnknow; }
            set { mnumofUnknow = value; }
        }

        /// <summary>
        /// A value above zero makes OpenProject_helper show the no-mapping warning.
        /// </summary>
        public int NumOfNoMapping
        {
            get { return mnumofNoMapping; }
            set { mnumofNoMapping = value; }
        }
    }
}
