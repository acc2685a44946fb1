using System;
using System.Runtime.InteropServices;

namespace XRGUI
{
    /// <summary>
    /// Third-level state machine of the 3D library: the Part Numbers view (with or without a
    /// mapping) and the customer part, mapping and user part dialogs opened from it. Child of
    /// XRSM_ACG1, which hands down every trigger whose target is EXRSM_sA2FactoryParts.
    /// </summary>
    class XRSM_ACG2 : XRG_StateMachine
    {
        private XRSM_Transition[] XRSM_A3GlobalTran;
        private XRSM_Transition[] XRSM_A3ViewTran;
        private XRSM_Transition[] XRSM_A3AddFPartTran;
        private XRSM_Transition[] XRSM_A3AddMappingTran;
        private XRSM_Transition[] XRSM_A3AddUserPartTran;

        private XRSM_StateTable[] XRSM_3ACGTbl;

        [DllImport("XRobustAdapter.dll")]
        private static extern void XRDB_GetNumberOfParts(ref int num);

        [DllImport("XRobustAdapter.dll")]
        private static extern int XRM_IsMappingExist();

        public XRSM_ACG2(XRGUIMain aXRGUI, XRG_StateMachine aFather)
            : base(aXRGUI, aFather)
        {
            mCurrState = EXRSM_State.EXRSM_sA3Empty;
            Init();
        }

        /// <summary>
        /// The two views (empty and full mapping) share one table. XRSM_A3GlobalTran applies in
        /// every state and holds all the triggers XRSM_ACG1 hands down, so each of them is
        /// consumed here.
        /// </summary>
        protected override void Init()
        {
            // Objects of class XRSM_Transition are of the form (aTrigger, aOperation, aResultState)
            XRSM_A3GlobalTran = new XRSM_Transition[7];
            XRSM_A3GlobalTran[0] = new XRSM_Transition(EXRG_Trigger.EXRG_t1MappingEmpty,
                new XRSM_Operation(fA3DisplayEmptyFP_E), EXRSM_State.EXRSM_sA3Empty);
            XRSM_A3GlobalTran[1] = new XRSM_Transition(EXRG_Trigger.EXRG_t1MappingExists,
                new XRSM_Operation(fA3DisplayFullFP_E), EXRSM_State.EXRSM_sA3FP);
            XRSM_A3GlobalTran[2] = new XRSM_Transition(EXRG_Trigger.EXRG_t1ACGTab,
                new XRSM_Operation(fA3DisplayLast_E), EXRSM_State.EXRSM_sA3Last);
            XRSM_A3GlobalTran[3] = new XRSM_Transition(EXRG_Trigger.EXRG_t1NewProject,
                new XRSM_Operation(fA3DisplayLast_E), EXRSM_State.EXRSM_sA3Last);
            XRSM_A3GlobalTran[4] = new XRSM_Transition(EXRG_Trigger.EXRG_tA2FactoryPartsTab,
                new XRSM_Operation(fA3DisplayLast_E), EXRSM_State.EXRSM_sA3Last);
            // While a dialog is open its menus are dimmed; a double-click on the tree still sends
            // these, and the open dialog takes the part instead of a second dialog opening.
            XRSM_A3GlobalTran[5] = new XRSM_Transition(EXRG_Trigger.EXRG_tAxAddFactoryPart,
                new XRSM_Operation(fA3DisplayLast_E), EXRSM_State.EXRSM_sA3Last);
            XRSM_A3GlobalTran[6] = new XRSM_Transition(EXRG_Trigger.EXRG_tAxAddMapping,
                new XRSM_Operation(fA3DisplayLast_E), EXRSM_State.EXRSM_sA3Last);

            XRSM_A3ViewTran = new XRSM_Transition[5];
            XRSM_A3ViewTran[0] = new XRSM_Transition(EXRG_Trigger.EXRG_tAxAddFactoryPart,
                new XRSM_Operation(fA3AddFPart), EXRSM_State.EXRSM_sA3AddFPart);
            XRSM_A3ViewTran[1] = new XRSM_Transition(EXRG_Trigger.EXRG_tAxAddMapping,
                new XRSM_Operation(fA3AddMapping), EXRSM_State.EXRSM_sA3AddMapping);
            XRSM_A3ViewTran[2] = new XRSM_Transition(EXRG_Trigger.EXRG_tAxAddUserPart,
                new XRSM_Operation(fA3AddUserPart), EXRSM_State.EXRSM_sA3FPAddUserPart);
            XRSM_A3ViewTran[3] = new XRSM_Transition(EXRG_Trigger.EXRG_tA3ImportPartMapping,
                new XRSM_Operation(fA3ImportMapping), EXRSM_State.EXRSM_sA3Last);
            XRSM_A3ViewTran[4] = new XRSM_Transition(EXRG_Trigger.EXRG_tA3ImportLibrary,
                new XRSM_Operation(fA3ImportLibrary), EXRSM_State.EXRSM_sA3Last);

            // tA3Cancel closes a dialog over an existing mapping, tA3Cancel_E over an empty one.
            XRSM_A3AddFPartTran = new XRSM_Transition[3];
            XRSM_A3AddFPartTran[0] = new XRSM_Transition(EXRG_Trigger.EXRG_tA3FactoryPartAdded,
                new XRSM_Operation(fA3FPAdded), EXRSM_State.EXRSM_sA3AddMapping);
            XRSM_A3AddFPartTran[1] = new XRSM_Transition(EXRG_Trigger.EXRG_tA3Cancel,
                new XRSM_Operation(fA3Cancel), EXRSM_State.EXRSM_sA3FP);
            XRSM_A3AddFPartTran[2] = new XRSM_Transition(EXRG_Trigger.EXRG_tA3Cancel_E,
                new XRSM_Operation(fA3Cancel), EXRSM_State.EXRSM_sA3Empty);

            XRSM_A3AddMappingTran = new XRSM_Transition[3];
            XRSM_A3AddMappingTran[0] = new XRSM_Transition(EXRG_Trigger.EXRG_tA3MappingAdded,
                new XRSM_Operation(fA3MappingAdded), EXRSM_State.EXRSM_sA3FP);
            XRSM_A3AddMappingTran[1] = new XRSM_Transition(EXRG_Trigger.EXRG_tA3Cancel,
                new XRSM_Operation(fA3Cancel), EXRSM_State.EXRSM_sA3FP);
            XRSM_A3AddMappingTran[2] = new XRSM_Transition(EXRG_Trigger.EXRG_tAxAddUserPart,
                new XRSM_Operation(fA3AddUserPart_AM), EXRSM_State.EXRSM_sA3FPAddUserPart);

            XRSM_A3AddUserPartTran = new XRSM_Transition[6];
            XRSM_A3AddUserPartTran[0] = new XRSM_Transition(EXRG_Trigger.EXRG_tA3UserPartAdded,
                new XRSM_Operation(fA3UserPartAdded), EXRSM_State.EXRSM_sA3FP);
            XRSM_A3AddUserPartTran[1] = new XRSM_Transition(EXRG_Trigger.EXRG_tA3UserPartAdded_E,
                new XRSM_Operation(fA3UserPartAdded), EXRSM_State.EXRSM_sA3Empty);
            XRSM_A3AddUserPartTran[2] = new XRSM_Transition(EXRG_Trigger.EXRG_tA3UserPartAdded_AM,
                new XRSM_Operation(fA3UserPartAdded), EXRSM_State.EXRSM_sA3AddMapping);
            XRSM_A3AddUserPartTran[3] = new XRSM_Transition(EXRG_Trigger.EXRG_tA3Cancel,
                new XRSM_Operation(fA3Cancel), EXRSM_State.EXRSM_sA3FP);
            XRSM_A3AddUserPartTran[4] = new XRSM_Transition(EXRG_Trigger.EXRG_tA3Cancel_E,
                new XRSM_Operation(fA3Cancel), EXRSM_State.EXRSM_sA3Empty);
            XRSM_A3AddUserPartTran[5] = new XRSM_Transition(EXRG_Trigger.EXRG_tA3Cancel_AM,
                new XRSM_Operation(fA3Cancel), EXRSM_State.EXRSM_sA3AddMapping);

            XRSM_3ACGTbl = new XRSM_StateTable[5];
            XRSM_3ACGTbl[0] = new XRSM_StateTable(EXRSM_State.EXRSM_sA3Empty, XRSM_A3ViewTran);
            XRSM_3ACGTbl[1] = new XRSM_StateTable(EXRSM_State.EXRSM_sA3FP, XRSM_A3ViewTran);
            XRSM_3ACGTbl[2] = new XRSM_StateTable(EXRSM_State.EXRSM_sA3AddFPart, XRSM_A3AddFPartTran);
            XRSM_3ACGTbl[3] = new XRSM_StateTable(EXRSM_State.EXRSM_sA3AddMapping, XRSM_A3AddMappingTran);
            XRSM_3ACGTbl[4] = new XRSM_StateTable(EXRSM_State.EXRSM_sA3FPAddUserPart, XRSM_A3AddUserPartTran);
        }

        public override EXRSM_RetVal DoTransition(EXRG_Trigger aTrigger)
        {
            XRSM_Transition lTransition = null;
            EXRSM_State lNextState;

            foreach (XRSM_StateTable lStateEntry in XRSM_3ACGTbl)
            {
                if (lStateEntry.mState == mCurrState)
                {   // search for the specific trigger, then in the global table
                    lTransition = Array.Find(lStateEntry.mTransition, t => t.mTrigger == aTrigger);
                    if (lTransition == null)
                    {
                        lTransition = Array.Find(XRSM_A3GlobalTran, t => t.mTrigger == aTrigger);
                    }

                    // Unknown here: the father is asked.
                    if (lTransition == null)
                    {
                        return EXRSM_RetVal.EXRSM_ToFather;
                    }

                    lTransition.mOperation();       // execute the attached operation
                    if (lTransition.mResultState == EXRSM_State.EXRSM_sA3Last)
                        lNextState = mCurrState;    // this is a history state transition
                    else
                        lNextState = lTransition.mResultState;

                    EXRSM_RetVal lRetVal = TypeOfState(lNextState);
                    if (lRetVal == EXRSM_RetVal.EXRSM_Ok)
                    {
                        mCurrState = lNextState;
                    }
                    return lRetVal;
                }
            }
            return EXRSM_RetVal.EXRSM_Failure;
        }

        protected override EXRSM_RetVal TypeOfState(EXRSM_State aState)
        {
            switch (aState)
            {
                case EXRSM_State.EXRSM_sA3Empty:
                case EXRSM_State.EXRSM_sA3FP:
                case EXRSM_State.EXRSM_sA3AddFPart:
                case EXRSM_State.EXRSM_sA3AddMapping:
                case EXRSM_State.EXRSM_sA3FPAddUserPart:
                    return EXRSM_RetVal.EXRSM_Ok;
                default:
                    return EXRSM_RetVal.EXRSM_Failure;
            }
        }

        /// <summary>
        /// A new project starts again from the mapping view.
        /// </summary>
        public void fA3GNewProject()
        {
            mCurrState = (XRM_IsMappingExist() == 1) ? EXRSM_State.EXRSM_sA3FP : EXRSM_State.EXRSM_sA3Empty;
        }

        #region Functions for acting when entering a new state

        /// <summary>
        /// Start-up work of the 3D library, the way XRSM_Main.f1OpenExists does it for a project.
        /// </summary>
        private void fA3DisplayLibrary(XRG_Messages.EXRM_Message aMappingMessage)
        {
            int numParts = 0;
            XRDB_GetNumberOfParts(ref numParts);
            mXRGUI.DTabs.Show(EXRTab.EXRTab_Factory);
            mXRGUI.DTabs.CreateFactoryTree();
            mXRGUI.DTabs.RemovePackages();
            mXRGUI.DTabs.CreateElectricLibTree();
            mXRGUI.DTabs.SetModelState(EXRP_State.EXRM_NewProject);
            mXRGUI.DMenuIcon.DeactivateMenus(XRGMenuIcon.EXRSM_Dimmed.EXRSM_Dimmed1);

            mXRGUI.DMsgArea.PutMessage(XRGUI_MsgType.Report, XRG_Messages.EXRM_Message.EXRM_PartsDatabaseLoaded);
            mXRGUI.DMsgArea.PutMessage(XRGUI_MsgType.Report, numParts + " User Parts in Database");
            mXRGUI.DMsgArea.PutMessage(XRGUI_MsgType.Report, aMappingMessage);
        }

        private void fA3DisplayEmptyFP_E()
        {
            fA3DisplayLibrary(XRG_Messages.EXRM_Message.EXRM_NoMappingFound);
        }

        private void fA3DisplayFullFP_E()
        {
            fA3DisplayLibrary(XRG_Messages.EXRM_Message.EXRM_MappingFound);
        }

        private void fA3DisplayLast_E()
        {
        }

        private void fA3AddFPart()
        {
            mXRGUI.Acg.InteractiveMode = true;
            mXRGUI.Acg.AddFactory();
            mXRGUI.DMsgArea.PutMessage(XRGUI_MsgType.Report, XRG_Messages.EXRM_Message.EXRM_ACGFactory);
        }

        private void fA3AddMapping()
        {
            mXRGUI.Acg.AddMapping(XRGACG.EXRG_FromOptions.EXRG_fromIcon);
            mXRGUI.DMsgArea.PutMessage(XRGUI_MsgType.Report, XRG_Messages.EXRM_Message.EXRM_ACGMapping);
        }

        /// <summary>
        /// The same steps as XRSM_ACG1 takes from the Series tab.
        /// </summary>
        private void fA3AddUserPart()
        {
            ((XRSM_ACG1)mFather).fA2AddUserPart();
        }

        /// <summary>
        /// Make Part of the Add Mapping dialog: the part takes the manufacturer part number typed
        /// there.
        /// </summary>
        private void fA3AddUserPart_AM()
        {
            mXRGUI.DTabs.CreatePackages();
            mXRGUI.Acg.AddUserPart(XRGACG.EXRG_FromOptions.EXRG_fromComponent);
            mXRGUI.DMsgArea.PutMessage(XRGUI_MsgType.Report, XRG_Messages.EXRM_Message.EXRM_ACGAddUser);
        }

        private void fA3FPAdded()
        {
            mXRGUI.DTabs.FactoryTab.AddFPartNode(mXRGUI.Acg.fAddFactory.CustomerPartNumber);
            mXRGUI.Acg.AddMapping(XRGACG.EXRG_FromOptions.EXRG_fromComponent);
            mXRGUI.DMsgArea.PutMessage(XRGUI_MsgType.Report, XRG_Messages.EXRM_Message.EXRM_ACGMapping);
        }

        /// <summary>
        /// The dialog has put the new mapping in the tree; a customer part whose electrical path
        /// the tree did not hold yet leaves nothing selected, and the tree is read again.
        /// </summary>
        private void fA3MappingAdded()
        {
            if (mXRGUI.DTabs.FactoryTab.TreeView.SelectedNode == null)
            {
                mXRGUI.DTabs.CreateFactoryTree();
            }
        }

        private void fA3UserPartAdded()
        {
        }

        private void fA3Cancel()
        {
        }

        private void fA3ImportMapping()
        {
            mXRGUI.DTabs.Show(EXRTab.EXRTab_Factory);
            mXRGUI.ImportMapForm.CallbackFunction = new XRGImportMappingForm.CallbackFunc(fA3MappingImported);
            mXRGUI.ImportMapForm.LoadForm();
        }

        /// <summary>
        /// Called by the import form whatever its outcome: the Part Numbers tab shows the mapping
        /// as it now stands.
        /// </summary>
        private void fA3MappingImported()
        {
            if (mXRGUI.ImportMapForm.MapWasRead || mXRGUI.ImportMapForm.MapWasCleared)
            {
                mXRGUI.DoTransition((XRM_IsMappingExist() == 1) ? EXRG_Trigger.EXRG_t1MappingExists : EXRG_Trigger.EXRG_t1MappingEmpty);
            }
        }

        private void fA3ImportLibrary()
        {
            mXRGUI.ImportLibrary.ShowDialog();
        }

        #endregion
    }
}
