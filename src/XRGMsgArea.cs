using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace XRGUI
{
    public class XRGMsgArea : UserControl
    {
		public bool		  mProgressRunning;
		private update_time time;

		public    struct EXD_UnicodeString
			{
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = XRDB_PathLen)]
			public    string mData;
			}		
		const	 double				solver_XRSolver_Coof = 1.5;
		public const int XRDB_PathLen = 512;

		private XRGUIMain mFather = null;
		private XRG_Messages mMessage;

		private Font mDefaultFont;
		private Font mBold;
		private Font mFont1;

		#region import function
		[DllImport("XDLogger.dll")]
		private static extern void XDL_Log(IntPtr message);

		[DllImport("XDConfig.dll")]
		private static extern void XRG_GetXRWorkArea(IntPtr aWorkArea);

		[DllImport("XDConfig.dll")]
		private static extern double XRG_GetMsgAreaTabFont();
		#endregion

		#region Component Designer generated code
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.SplitContainer dSplitMessageProgressBar;
		private System.Windows.Forms.Button dCancelBarB;
		private System.Windows.Forms.ProgressBar dProgressBar;
		private System.Windows.Forms.RichTextBox dMessage;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.dSplitMessageProgressBar = new System.Windows.Forms.SplitContainer();
			this.dCancelBarB = new System.Windows.Forms.Button();
			this.dProgressBar = new System.Windows.Forms.ProgressBar();
			this.dMessage = new System.Windows.Forms.RichTextBox();
			this.dSplitMessageProgressBar.Panel1.SuspendLayout();
			this.dSplitMessageProgressBar.Panel2.SuspendLayout();
			this.dSplitMessageProgressBar.SuspendLayout();
			this.SuspendLayout();
			// 
			// dSplitMessageProgressBar
			// 
			this.dSplitMessageProgressBar.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dSplitMessageProgressBar.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.dSplitMessageProgressBar.Location = new System.Drawing.Point(0, 0);
			this.dSplitMessageProgressBar.Margin = new System.Windows.Forms.Padding(0);
			this.dSplitMessageProgressBar.Name = "dSplitMessageProgressBar";
			this.dSplitMessageProgressBar.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// dSplitMessageProgressBar.Panel1
			// 
			this.dSplitMessageProgressBar.Panel1.AllowDrop = true;
			this.dSplitMessageProgressBar.Panel1.BackColor = System.Drawing.Color.Transparent;
			this.dSplitMessageProgressBar.Panel1.Controls.Add(this.dCancelBarB);
			this.dSplitMessageProgressBar.Panel1.Controls.Add(this.dProgressBar);
			this.dSplitMessageProgressBar.Panel1.Cursor = System.Windows.Forms.Cursors.Default;
			this.dSplitMessageProgressBar.Panel1MinSize = 22;
			// 
			// dSplitMessageProgressBar.Panel2
			// 
			this.dSplitMessageProgressBar.Panel2.AllowDrop = true;
			this.dSplitMessageProgressBar.Panel2.BackColor = System.Drawing.SystemColors.ButtonHighlight;
			this.dSplitMessageProgressBar.Panel2.Controls.Add(this.dMessage);
			this.dSplitMessageProgressBar.Size = new System.Drawing.Size(807, 163);
			this.dSplitMessageProgressBar.SplitterDistance = 22;
			this.dSplitMessageProgressBar.SplitterWidth = 1;
			this.dSplitMessageProgressBar.TabIndex = 0;
			// 
			// dCancelBarB
			// 
			this.dCancelBarB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.dCancelBarB.Location = new System.Drawing.Point(730, 0);
			this.dCancelBarB.Name = "dCancelBarB";
			this.dCancelBarB.Size = new System.Drawing.Size(75, 20);
			this.dCancelBarB.TabIndex = 1;
			this.dCancelBarB.Text = "Cancel";
			this.dCancelBarB.UseVisualStyleBackColor = true;
			this.dCancelBarB.Click += new System.EventHandler(this.dCancelBarB_Click);
			// 
			// dProgressBar
			// 
			this.dProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.dProgressBar.ForeColor = System.Drawing.Color.DarkBlue;
			this.dProgressBar.Location = new System.Drawing.Point(3, 1);
			this.dProgressBar.Name = "dProgressBar";
			this.dProgressBar.Size = new System.Drawing.Size(725, 18);
			this.dProgressBar.TabIndex = 0;
			// 
			// dMessage
			// 
			this.dMessage.BackColor = System.Drawing.Color.White;
			this.dMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.dMessage.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.dMessage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.dMessage.Location = new System.Drawing.Point(0, 0);
			this.dMessage.Name = "dMessage";
			this.dMessage.ReadOnly = true;
			this.dMessage.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			this.dMessage.Size = new System.Drawing.Size(807, 140);
			this.dMessage.TabIndex = 0;
			this.dMessage.Text = "";
			// 
			// XRGMsgArea
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CausesValidation = false;
			this.Controls.Add(this.dSplitMessageProgressBar);
			this.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.Name = "XRGMsgArea";
			this.Size = new System.Drawing.Size(807, 163);
			this.dSplitMessageProgressBar.Panel1.ResumeLayout(false);
			this.dSplitMessageProgressBar.Panel2.ResumeLayout(false);
			this.dSplitMessageProgressBar.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region withUI
		public	XRGMsgArea(XRGUIMain aFather) 
		{
			InitializeComponent();
			mFather		= aFather;
			// aFather must be non-null, since its message table is read here.
			mMessage	= mFather.GetMessage;

			//get the default font
			float fontSize   = (float)XRG_GetMsgAreaTabFont();
			mDefaultFont  = new Font("Tahoma", fontSize, FontStyle.Regular);
			mBold		  = new Font("Tahoma", fontSize + 2, FontStyle.Bold);
			mFont1		  = new Font("Tahoma", fontSize + 4, FontStyle.Regular);
			dMessage.SelectionFont = mDefaultFont;
		}

		#endregion

		#region helper-function section
		public	void	PutMessage(XRGUI_MsgType type, XRG_Messages.EXRM_Message st)  //! Writes the message to the window, does not erase what is in there.
		{
			PutMessage(type, mMessage.MsgGet(st), XRGUI_MsgFont.Default);
		}

		public	void	PutMessage(XRGUI_MsgType type, string st)  //! Writes the message to the window, does not erase what is in there.
		{
			PutMessage(type, st, XRGUI_MsgFont.Default);
		}

		public	void	PutMessage(XRGUI_MsgType type, XRG_Messages.EXRM_Message st, XRGUI_MsgFont mFont)  //! Writes the message to the window, does not erase what is in there.
		{
			PutMessage(type, mMessage.MsgGet(st), mFont);
		}

		public	void	PutMessage(XRGUI_MsgType type, string st, XRGUI_MsgFont mFont)  //! Writes the message to the window, does not erase what is in there.
		{
			// Debug messages are dropped here, before any colouring or logging.
			if (type == XRGUI_MsgType.Debug)
				return;

			// A null text is ignored. Exceptions while writing are swallowed.
			if (dMessage == null || st == null) return;
			try
			{
				Color color = Color.Black;
				switch (type)
				{
					case XRGUI_MsgType.Debug:
						color = Color.Green;
						break;
					case XRGUI_MsgType.Instruct:
						color = Color.Blue;
						break;
					case XRGUI_MsgType.Report:
						color = Color.Black;
						break;
					case XRGUI_MsgType.Warning:
						color = Color.Red;
						break;
				}
				// Colour and font are set on the selection before AppendText, so only the new text
				// takes them. The font is reset to the default afterwards.
				dMessage.SelectionColor = color;
				if (mFont != XRGUI_MsgFont.Default)
				{
					switch (mFont)
					{
						case XRGUI_MsgFont.Font1:
							dMessage.SelectionFont = mFont1;
							break;
						case XRGUI_MsgFont.Bold:
							dMessage.SelectionFont = mBold;
							break;
					}
				}
				else
				{
					dMessage.SelectionFont = mDefaultFont;
				}
				if (type == XRGUI_MsgType.Debug)
				{
					st = "Debug: " + st;
				}
				// Each message also goes to the native logger before it is shown.
				Log(st);
				dMessage.AppendText(st + '\n');
				dMessage.SelectionStart = dMessage.Text.Length;
				dMessage.ScrollToCaret();
				dMessage.SelectionFont = mDefaultFont;

			}
			catch
			{
			}

		}

		public void ScrollToCaret()
		{
			dMessage.Focus();
			dMessage.ScrollToCaret();
		}

		public void Log(string st)
		{
			EXD_UnicodeString mst = new EXD_UnicodeString();
			mst.mData = st;
			// The text is marshalled into a fixed 512-char buffer, so longer messages are cut to
			// fit.
			IntPtr mstPtr = Marshal.AllocHGlobal(Marshal.SizeOf(mst));
			Marshal.StructureToPtr(mst, mstPtr, true);
			XDL_Log(mstPtr);
			Marshal.FreeHGlobal(mstPtr);
		}

		public	void	ShowProgressBar(bool WithCancel)  //Turns on the solver status bar
		{
			// Shows the bar panel. Refresh paints at once, since the caller may block next.
			dSplitMessageProgressBar.Panel1Collapsed = false;
			dProgressBar.Value = 0;
			if (WithCancel)
				dCancelBarB.Visible = true;
			else
				dCancelBarB.Visible = false;
			Refresh();
		}

		public	void	HideProgressBar()  //Turns off the solver status bar.
		{
			// Cancelling first lets a running StartProgressBar loop exit before the panel is
			// collapsed.
			CancelProgressBar();
			dSplitMessageProgressBar.Panel1Collapsed = true;
		}

		public	void	StartProgressBar(double init_time, int number_of_refdeses, double modifier)
		//the init_time and number of refdeses is empirical and should better be calibrated. You can approximetly say that init_time should be 120, and number of refdeses is the total number of refdeses in the design.
		{
			dProgressBar.Value = 1;
			dProgressBar.Step = 1;

			// Milliseconds slept per 1% step. For example, init_time 120, no refdeses: 10 * 120 *
			// 1.2 = 1440 ms.
			time.curr_time = (int)(10 * (modifier * number_of_refdeses + init_time) * 1.2);
			mProgressRunning = true;
			// Value starts at 1 and steps by 1, so at most 96 steps run, ending at 97. Each pass
			// rereads curr_time, so UpdateProgressBar changes the pace mid-run. The loop blocks
			// the calling thread and stops early once CancelProgressBar clears mProgressRunning.
			while (mProgressRunning && dProgressBar.Value <= 96)
			{
				System.Threading.Thread.Sleep(time.curr_time);
				dProgressBar.PerformStep();
				Refresh();
			}
		}

		public	void	ChangeFontColor(Color aColor)  //Changes the color of the window font, will only affect new text.
		{
			dMessage.Focus();
			dMessage.SelectionColor = aColor;
		}
		public	void	ChangeFontSize(int aFontSize)  //Changes the size of the window font, will only affect new text.  Must be a whole number greter than 0.
		{
			dMessage.Focus();
			Font mFont = dMessage.SelectionFont;
			dMessage.SelectionFont = new Font(mFont.FontFamily, aFontSize, mFont.Style);
		}
		public	void	ChangeFont(string aFontName, int aFontSize, bool aIsBold)  //Changes the window font, will only affect new text.
		{
			dMessage.Focus();
			FontStyle mStyle = aIsBold?FontStyle.Bold:FontStyle.Regular;
			dMessage.SelectionFont = new Font(aFontName, aFontSize, mStyle);  
		}

		public	void	ReplaceLine(string oldString, string newString)
		{
			// Reverts the box's most recent undoable change, if there is one, then writes
			// newString as a Report message.
			if(dMessage.CanUndo)
				dMessage.Undo();
			PutMessage(XRGUI_MsgType.Report, newString);
		}

		public	void	CancelProgressBar()
		{
			lock(dProgressBar)
			{
				mProgressRunning = false;
			}
		}

		void	HardwareTimeTick(ref  double timeperEqutation)
		//this function is for calibration of the wait time for each equation.
		//based on the processor clock speed and memory speed. Since this is highly empirical 
		//we set a very default value for time per equation parameter.
		{	
			timeperEqutation = 5.0 / 13.0;
		}

		int		RunningTick(int num_equtations)
		//quotes time in miliseconds
		{	
			double timeperEqutation = 0.0;

			// timeperEqutation is always 0 here, so the fixed 5/13 value is always used.
			if(0.0 == timeperEqutation)
				HardwareTimeTick(ref timeperEqutation);
			double    time_req = num_equtations * timeperEqutation;
		
			int	  stamp_time;
			int	  dt_percentage = (100 - dProgressBar.Value);

			// The two solver_XRSolver_Coof factors cancel, leaving time_req divided by the percent
			// still to go, truncated. For example, 1300 equations * 5/13 = 500; at Value 50, 500 /
			// 50 = 10 ms.
			stamp_time = (int) (((time_req/(dt_percentage * solver_XRSolver_Coof))) * solver_XRSolver_Coof);
			return stamp_time;
		}

		public void	UpdateProgressBar(int num_equtations)
		{
			lock(dProgressBar)
			{		
				time.curr_time = RunningTick(num_equtations);
			}
		}

		private void dCancelBarB_Click(object sender, EventArgs e)
		{
			string msg		   = mMessage.MsgGet(XRG_Messages.EXRM_Message.EXRM_AbortSim);
			string title	   = mMessage.MsgGet(XRG_Messages.EXRM_Message.EXRM_Warning);
			MessageBoxButtons btn = MessageBoxButtons.OKCancel;
			// Only OK in the confirmation dialog triggers the cancel transition.
			if(DialogResult.OK == MessageBox.Show(msg, title, btn, MessageBoxIcon.Exclamation))
			{
				mFather.DoTransition (EXRG_Trigger.EXRG_tM2Cancel);			
			}
		}

		#endregion

		public void		SetFather(XRGUIMain aFather)
		{
			mFather = aFather;
		}

		public XRG_Messages Message
		{
			set{mMessage = value;}
			get{return mMessage;}
		}
    }
}
