/*
 * Runs the ACG level of a nested state machine, one level down from a father machine and one level
 * up from a child ACG2 machine. The constructor sets the start state, builds the child and calls
 * Init, which fills the per-state and global transition tables that DoTransition needs.
 * DoTransition finds a transition for the trigger, runs its operation, and uses TypeOfState to
 * decide whether to keep the new state (Ok) or hand control to the child (ToSon) or the father
 * (ToFather). GetSon exposes the child so the caller can route the next trigger to it.
 */
using System;
using System.Runtime.InteropServices;

namespace XRGUI
{
    class XRSM_ACG1 : XRG_StateMachine
    {
        /// <summary>
        /// Fallback transitions that apply in every state listed in XRSM_2ACGTbl and are searched
        /// only after the current state's own transitions.
        /// </summary>
        private XRSM_Transition[] XRSM_A2GlobalTran;
        private XRSM_Transition[] XRSM_A2LibraryTran;
        private XRSM_Transition[] XRSM_A2LibAddUserPartTran;
        private XRSM_Transition[] XRSM_A2FactoryPartTran;

        /// <summary>
        /// Maps each local state to its transition array; a current state missing from it makes
        /// DoTransition return Failure.
        /// </summary>
        private XRSM_StateTable[] XRSM_2ACGTbl;

        /// <summary>
        /// DLL interface to XDLogger
        /// message is a pointer to the string to be sent into XDLogger 
        ///</summary>
        [DllImport("XDLogger.dll")]
        private static extern void XDL_Log(IntPtr message);


        /// <summary>
        /// Child machine, created in the constructor and returned by GetSon; fAG2NewProject
        /// forwards to it.
        /// </summary>
        private XRSM_ACG2 mACG2;


        public XRSM_ACG1(XRGUIMain aXRGUI, XRG_StateMachine aFather)
            : base(aXRGUI, aFather)
        {
            mCurrState = EXRSM_State.EXRSM_sA2FactoryParts;
            // The child is built before Init, so it already exists whenever any operation in the
            // tables runs.
            mACG2 = new XRSM_ACG2(aXRGUI, this);
            Init();

        }

        /// <summary>
        /// Must run before DoTransition, because the tables start out null and the loops in
        /// DoTransition would throw on them.
        /// </summary>
        protected override void Init()
        {
            // Objects of class XRSM_Transition are of the form (aTrigger, aOperation, aResultState)
            XRSM_A2GlobalTran = new XRSM_Transition[9];
            // The result state sA2FactoryParts maps to ToSon in TypeOfState, so the operation
            // runs, ToSon is returned and mCurrState is left as it was.
            XRSM_A2GlobalTran[0] = new XRSM_Transition(EXRG_Trigger.EXRG_t1MappingEmpty, 
                new XRSM_Operation(fAG2DisplayEmptyFP_E), EXRSM_State.EXRSM_sA2FactoryParts);
            XRSM_A2GlobalTran[1] = new XRSM_Transition(EXRG_Trigger.EXRG_t1MappingExists, 
                new XRSM_Operation(fAG2DisplayFullFP_E), EXRSM_State.EXRSM_sA2FactoryParts);
            // sA2Last is a history target: DoTransition swaps it for the current state, so the
            // machine stays where it is.
            XRSM_A2GlobalTran[2] = new XRSM_Transition(EXRG_Trigger.EXRG_t1ACGTab, new XRSM_Operation(fAG2DisplayLast_E),
                EXRSM_State.EXRSM_sA2Last);
            XRSM_A2GlobalTran[3] = new XRSM_Transition(EXRG_Trigger.EXRG_t1NewProject, new XRSM_Operation(fAG2NewProject),
                EXRSM_State.EXRSM_sA2Last);
            // All four s1Model results map to ToFather, so the operation runs here and then the
            // father takes over while mCurrState is unchanged.
            XRSM_A2GlobalTran[4] = new XRSM_Transition(EXRG_Trigger.EXRG_t1ModelTab, new XRSM_Operation(fAG2MoveModelTab_E),
                EXRSM_State.EXRSM_s1Model);
            XRSM_A2GlobalTran[5] = new XRSM_Transition(EXRG_Trigger.EXRG_t1ReadInPlace, new XRSM_Operation(fAG2ReadInPlace),
                EXRSM_State.EXRSM_s1Model);
            XRSM_A2GlobalTran[6] = new XRSM_Transition(EXRG_Trigger.EXRG_t1ReadIDF, new XRSM_Operation(fAG2ReadIDF),
                EXRSM_State.EXRSM_s1Model);
            XRSM_A2GlobalTran[7] = new XRSM_Transition(EXRG_Trigger.EXRG_t1OpenProject, new XRSM_Operation(fAG2OpenProject),
                EXRSM_State.EXRSM_s1Model);
            // s1Final also maps to ToFather, so exit is reported upward after the save operation.
            XRSM_A2GlobalTran[8] = new XRSM_Transition(EXRG_Trigger.EXRG_t1Exit, new XRSM_Operation(fAG2SaveProject_E),
                EXRSM_State.EXRSM_s1Final);
            
            XRSM_A2LibraryTran = new XRSM_Transition[6];
            // Example from sA2Library: this trigger shows the factory tab, then resolves to
            // sA2FactoryParts, which makes DoTransition return ToSon while mCurrState stays
            // sA2Library.
            XRSM_A2LibraryTran[0] = new XRSM_Transition(EXRG_Trigger.EXRG_tA2FactoryPartsTab,
                new XRSM_Operation(fA2ShowFactoryParts), EXRSM_State.EXRSM_sA2FactoryParts);
            // The only transition into sA2LibAddUserPart; that state then accepts just the two
            // triggers below locally, plus the global ones.
            XRSM_A2LibraryTran[1] = new XRSM_Transition(EXRG_Trigger.EXRG_tAxAddUserPart,
                new XRSM_Operation(fA2AddUserPart), EXRSM_State.EXRSM_sA2LibAddUserPart);
            XRSM_A2LibraryTran[2] = new XRSM_Transition(EXRG_Trigger.EXRG_tAxAddFactoryPart,
                new XRSM_Operation(fA2AddFPart), EXRSM_State.EXRSM_sA2FactoryParts);
            XRSM_A2LibraryTran[3] = new XRSM_Transition(EXRG_Trigger.EXRG_tAxAddMapping,
                new XRSM_Operation(fA2AddMapping), EXRSM_State.EXRSM_sA2FactoryParts);
            XRSM_A2LibraryTran[4] = new XRSM_Transition(EXRG_Trigger.EXRG_tA3ImportPartMapping,
                new XRSM_Operation(fA2Import), EXRSM_State.EXRSM_sA2FactoryParts);
            XRSM_A2LibraryTran[5] = new XRSM_Transition(EXRG_Trigger.EXRG_tA3ImportLibrary,
                new XRSM_Operation(fA2Import), EXRSM_State.EXRSM_sA2FactoryParts);

            XRSM_A2LibAddUserPartTran = new XRSM_Transition[2];
            XRSM_A2LibAddUserPartTran[0] = new XRSM_Transition(EXRG_Trigger.EXRG_tA3UserPartAdded,
                new XRSM_Operation(fA2AUPAdded), EXRSM_State.EXRSM_sA2Library);
            XRSM_A2LibAddUserPartTran[1] = new XRSM_Transition(EXRG_Trigger.EXRG_tA3Cancel,
                new XRSM_Operation(fA2AUPCancel), EXRSM_State.EXRSM_sA2Library);


            // The start state has a single local transition; every other trigger in it goes to the
            // global table or to the father.
            XRSM_A2FactoryPartTran = new XRSM_Transition[1];

            XRSM_A2FactoryPartTran[0] = new XRSM_Transition(EXRG_Trigger.EXRG_tA2LibraryTab, 
                new XRSM_Operation(fA2ShowLibrary),EXRSM_State.EXRSM_sA2Library);
        
            XRSM_2ACGTbl = new XRSM_StateTable[3];
            XRSM_2ACGTbl[0] = new XRSM_StateTable(EXRSM_State.EXRSM_sA2FactoryParts, XRSM_A2FactoryPartTran);
            XRSM_2ACGTbl[1] = new XRSM_StateTable(EXRSM_State.EXRSM_sA2Library, XRSM_A2LibraryTran);
            XRSM_2ACGTbl[2] = new XRSM_StateTable(EXRSM_State.EXRSM_sA2LibAddUserPart, XRSM_A2LibAddUserPartTran);


        }
        /// <summary>
        /// Searches the current state's transitions first and the global ones second, so a local
        /// entry with the same trigger as a global one takes precedence. The state is committed
        /// only when TypeOfState returns Ok.
        /// </summary>
        public override EXRSM_RetVal DoTransition(EXRG_Trigger aTrigger)
        {
            bool found = false;
            EXRSM_RetVal lRetVal;
            EXRSM_State lNextState;
            XRSM_Transition lTransition = null;

            foreach (XRSM_StateTable lStateEntry in XRSM_2ACGTbl)
            {
                if (lStateEntry.mState == mCurrState)
                {   // search for the specific trigger
                    foreach (XRSM_Transition lTransEntry in lStateEntry.mTransition)
                    {
                        if (lTransEntry.mTrigger == aTrigger)
                        {
                            lTransition = lTransEntry;
                            found = true;
                            break;
                        }
                    }

                    // The global table is consulted only when the current state has no matching
                    // local entry.
                    if (!found)
                    {   // Check if transition can be done in this model
                        foreach (XRSM_Transition lTransEntry in XRSM_A2GlobalTran)
                        {
                            if (lTransEntry.mTrigger == aTrigger)
                            {
                                lTransition = lTransEntry;
                                found = true;
                                break;
                            }
                        }
                    }

                    // No operation has run at this point, so unknown triggers have no side effects
                    // here.
                    if (!found)
                    {
                        // send the XRSM_ToFather value that is needed in most cases
                        lRetVal = EXRSM_RetVal.EXRSM_ToFather;
                        return lRetVal;
                    }

                    // The operation runs before the target state is checked, so its effects take
                    // place even when the call then returns ToSon or ToFather.
                    lTransition.mOperation();       // execute the attached operation
                    if (lTransition.mResultState == EXRSM_State.EXRSM_sA2Last)
                        lNextState = mCurrState;    // this is a history state transition
                    else
                        lNextState = lTransition.mResultState;  // just a usual transition

                    // ToSon, ToFather and Failure return early and leave mCurrState unchanged;
                    // only Ok moves the machine.
                    lRetVal = TypeOfState(lNextState);
                    if (lRetVal != EXRSM_RetVal.EXRSM_Ok)
                        return lRetVal;
                    else
                    {
                        mCurrState = lNextState;
                        return EXRSM_RetVal.EXRSM_Ok;
                    }
                }
            }
            // Reached only when mCurrState has no entry in XRSM_2ACGTbl, for example after some
            // other code sets it to a state outside the table.
            return EXRSM_RetVal.EXRSM_Failure;

        }

        /// <summary>
        /// Classifies a target state. Factory parts belongs to the child, Model and Final belong to
        /// the father, and the library states stay here. Any other state gives Failure.
        /// </summary>
        protected override EXRSM_RetVal TypeOfState(EXRSM_State aState)
        {
            switch (aState)
            {
                case EXRSM_State.EXRSM_sA2FactoryParts:
                    return EXRSM_RetVal.EXRSM_ToSon;
                case EXRSM_State.EXRSM_s1Model:
                case EXRSM_State.EXRSM_s1Final:
                    return EXRSM_RetVal.EXRSM_ToFather;
                case EXRSM_State.EXRSM_sA2LibAddUserPart:
                case EXRSM_State.EXRSM_sA2Library:
                // DoTransition never passes sA2Last, because it replaces it first; this case
                // covers direct callers.
                case EXRSM_State.EXRSM_sA2Last:
                    return EXRSM_RetVal.EXRSM_Ok;
                default:
                    return EXRSM_RetVal.EXRSM_Failure;
            }

        }
        /// <summary>
        /// Lets the caller reach the child when DoTransition returns ToSon.
        /// </summary>
        public override XRG_StateMachine GetSon()
        {
            return mACG2;
        }

        #region Functions for acting when entering a new state

        private void fAG2NewProject()
        {
            // New-project handling is forwarded to the child machine.
            mACG2.fA3GNewProject();            
        }

        private void fAG2ReadIDF()
        {
            
        }

        private void fAG2ReadInPlace()
        {
            
        }

        private void fAG2OpenProject()
        {
            
        }

        private void fAG2DisplayLast_E()
        {
            
        }

        private void fAG2SaveProject_E()
        {
            
        }

        private void fAG2DisplayEmptyFP_E()
        {
            // Writes a trace line to the message area whenever the mapping-empty trigger fires.
            mXRGUI.DMsgArea.Log("ACG2 : fAG2DisplayEmptyFP_E() was called");
        }

        private void fAG2DisplayFullFP_E()
        {
        }

        private void fAG2MoveModelTab_E()
        {
         
        }

        private void fA2ShowFactoryParts()
        {
            mXRGUI.DTabs.Show(EXRTab.EXRTab_Factory);
        }

        private void fA2AddFPart()
        {
            
        }

        /// <summary>
        /// Does nothing if an add-user form already exists, so repeated triggers do not open a
        /// second one. Otherwise it creates packages, opens the add-user part from the icon, posts
        /// a report, and colours the form's message label blue.
        /// </summary>
        internal void fA2AddUserPart()
        {
            if (!mXRGUI.Acg.AddUserExists)
            {
                // Packages are created before AddUserPart is called; this order is kept as
                // written.
                mXRGUI.DTabs.CreatePackages();
                mXRGUI.Acg.AddUserPart(XRGACG.EXRG_FromOptions.EXRG_fromIcon);

                mXRGUI.DMsgArea.PutMessage(XRGUI_MsgType.Report, XRG_Messages.EXRM_Message.EXRM_ACGAddUser);
                mXRGUI.Acg.fAddUser.messageL.ForeColor = System.Drawing.Color.Blue;

                // The EE application flow prompts for a package name, and every other flow prompts
                // for a package type name; both are sent as instructions on the form's label.
                if (mXRGUI.AppType == EXR_ApplicationFlow.EXRG_EE)
                    mXRGUI.Acg.fAddUser.InformUser(mXRGUI.Acg.fAddUser.messageL,
                        mXRGUI.DMsgArea.Message.ACG_MessageGet(XRG_Messages.EXRM_ACG_Messages.EXRG_SelectPackageName),
                        XRGUI_MsgType.Instruct);
                else
                    mXRGUI.Acg.fAddUser.InformUser(mXRGUI.Acg.fAddUser.messageL,
                         mXRGUI.DMsgArea.Message.ACG_MessageGet(XRG_Messages.EXRM_ACG_Messages.EXRG_SelectPackageTypeName),
                        XRGUI_MsgType.Instruct);
            }
        }

        private void fA2AddMapping()
        {
            
        }

        private void fA2Import()
        {
        }

        private void fA2AUPAdded()
        {
            
        }

        private void fA2AUPCancel()
        {
            
        }

        private void fA2ShowLibrary()
        {
            // Mirrors fA2ShowFactoryParts, but shows the library tab on the way into sA2Library.
            mXRGUI.DTabs.Show(EXRTab.EXRTab_Library);
        }
        

        #endregion

    }
}
