/*
 * Defines the base for a nested state machine: each instance starts in the init state, keeps a
 * link to its parent machine, and takes its message source from the main UI object at
 * construction. Transitions pair a trigger with an operation delegate and a result state, and are
 * grouped per state in state tables. Subclasses supply Init, DoTransition and TypeOfState.
 */
using System.Windows.Forms;

namespace XRGUI
{
    abstract class XRG_StateMachine
    {
        protected bool OpenBatch;
        protected bool mIsIDF;
        protected XRG_Messages mMessage;
        protected XRG_StateMachine mFather;
        protected EXRSM_State mCurrState;
        protected XRGUIMain mXRGUI;

        public delegate void XRSM_Operation();

        public class XRSM_Transition
        {
            public EXRG_Trigger mTrigger;
            public XRSM_Operation mOperation;
            public EXRSM_State mResultState;

            public XRSM_Transition(EXRG_Trigger aTrigger, XRSM_Operation aOperation, EXRSM_State aResultState)
            {
                this.mTrigger = aTrigger;
                this.mOperation = aOperation;
                this.mResultState = aResultState;
            }
        }

        public class XRSM_StateTable
        {
            public EXRSM_State mState;
            public XRSM_Transition[] mTransition;

            public XRSM_StateTable(EXRSM_State aState, XRSM_Transition[] aTransition)
            {
                this.mState = aState;
                this.mTransition = aTransition;
            }
        }

        protected abstract void Init();

        /// <summary>
        /// The constructor reads aXRGUI.GetMessage, so a null aXRGUI fails here.
        /// </summary>
        public XRG_StateMachine(XRGUIMain aXRGUI, XRG_StateMachine aFather)
        {
            this.mFather = aFather;
            this.mCurrState = EXRSM_State.EXRSM_s1Init;
            this.mXRGUI = aXRGUI;
            this.mMessage = aXRGUI.GetMessage;
        }

        public virtual XRG_StateMachine GetFather()
        {
            return mFather;
        }

        /// <summary>
        /// The base machine reports no child machine; a subclass that nests one can override this.
        /// </summary>
        public virtual XRG_StateMachine GetSon()
        {
            return null;
        }


        public abstract EXRSM_RetVal DoTransition(EXRG_Trigger aThisTrigger);

        protected abstract EXRSM_RetVal TypeOfState(EXRSM_State aState);

        /// <summary>
        /// The title comes from the message object captured at construction, not from a fresh read
        /// of the UI object.
        /// </summary>
        public string AppTitle
        {
            get
            {
                return mMessage.GetTitle();
            }
        }
    }
}
