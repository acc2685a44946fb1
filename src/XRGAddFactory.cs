/*
 * Runs the dialog that checks whether a customer part number is in the mapping database and, when
 * it is not, adds it with no mapping yet. Typing enables Search, a search that finds nothing
 * enables Add, and a successful Add sends EXRG_tA3FactoryPartAdded to the main GUI's state machine
 * before the form disposes itself. Cancel and the window's close box both take the Cancel path,
 * which picks the trigger from whether any mapping exists. The second constructor skips the dialog
 * and adds a given number at once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace XRGUI
{
	/// <summary>
	/// The "Handle Customer Part" dialog: a customer part number is searched in the mapping
	/// database and, when new, added to it with no mapping yet; Add Mapping then goes on with it.
	/// </summary>
	public class XRGAddFactory : System.Windows.Forms.Form
	{
		/// <summary>
		/// Buffer size, in characters, of each string handed to the adapter.
		/// </summary>
		public const int XRDB_PathLen = 512;

		public struct EXD_UnicodeString
		{
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst= XRGAddFactory.XRDB_PathLen )]
			public System.String mData;
		}

		/// <summary>
		/// Owner dialog; its Father supplies the messages, the message area and DoTransition.
		/// </summary>
		private XRGACG mFather;
		private XRG_Messages mMessage;
		/// <summary>
		/// The trimmed number from the last search, or the one given to the second constructor; Add
		/// and the state machine read this, not the text box.
		/// </summary>
		private String mCustomerPartNumber;

		public System.Windows.Forms.Button AddB;
		private System.Windows.Forms.Button CancelB;
		public System.Windows.Forms.Button SearchB;
		public System.Windows.Forms.TextBox FactorytextBox;
		public System.Windows.Forms.Label MessageL;
		public System.Windows.Forms.Label MessageL1;
		private GroupBox groupBox1;

		#region Adapter Functions
		// 1 when the customer part is in the mapping database
		[DllImport("XRobustAdapter.dll")]
		public static extern Int32 XRDB_IsFPExists(IntPtr customerPartNum);

		// Adds the customer part to the mapping database, with no manufacturer part yet
		[DllImport("XRobustAdapter.dll")]
		public static extern EXRDB_RetVal XRDB_AddFactoryPart(IntPtr customerPartNum);

		/// <summary>
		/// Returns 1 when a customer mapping exists; Cancel uses it to choose between the filled
		/// and the empty view.
		/// </summary>
		[DllImport("XRobustAdapter.dll")]
		private static extern int XRM_IsMappingExist();
		#endregion  Adapter Functions

		public XRGAddFactory( XRGACG aFather )
		{
			InitializeComponent();

			// Add stays disabled until a search finds no such customer part.
			AddB.Enabled = false;

			mFather  = aFather;
			mMessage = mFather.Father.GetMessage;

			//Get Button text
			AddB.Text        = mMessage.ACG_MessageGet( XRG_Messages.EXRM_ACG_Messages.EXRM_Add );
			CancelB.Text     = mMessage.ACG_MessageGet( XRG_Messages.EXRM_ACG_Messages.EXRM_Cancel );
			SearchB.Text     = mMessage.ACG_MessageGet( XRG_Messages.EXRM_ACG_Messages.EXRM_Search );
			groupBox1.Text   = mMessage.ACG_MessageGet( XRG_Messages.EXRM_ACG_Messages.EXRM_FactoryPartNumber );
			Text             = mMessage.ACG_MessageGet( XRG_Messages.EXRM_ACG_Messages.EXRM_AddFactoryPart );

			Change_location( 0.25, 0.33 );
			Visible = true;
		}

		public XRGAddFactory(String customerPartNumber)
		{
			// Adds the customer part straight away. No form controls are created and there is no
			// search step.
			CustomerPartNumber = customerPartNumber;
			AddFactoryPartUtility();
		}

		/// <summary>
		/// Places the window at fractions of the GUI's size from its origin; with origin (100, 50),
		/// size 800x600 and (0.25, 0.33) it lands at (300, 248), the int casts truncating.
		/// </summary>
		public void Change_location(double x, double y)
		{
			//Needed to center the window to the GUI window
			Point AcgPoint  = mFather.Father.Father.Location;
			Size  AcgSize   = mFather.Father.Size;
			Location        = new Point( (int)(AcgPoint.X + AcgSize.Width*x), (int)(AcgPoint.Y + AcgSize.Height*y) );
		}

		/// <summary>
		/// Appends rather than replaces, so callers clear the label first; the message area gets
		/// the whole label text, such as the part number followed by the found text.
		/// </summary>
		private void InformUser(Label messageLabel, String Message, XRGUI_MsgType type)
		{
			//Append a message to the given label and send the label's text to the DMsgArea control
			messageLabel.Text += Message;
			mFather.Father.DMsgArea.PutMessage( type, messageLabel.Text);
		}

		/// <summary>
		/// Copies the string into a new unmanaged block of one fixed-size buffer; the caller must
		/// free it with FreeHGlobal, as IsFPExist and AddFactoryPartUtility do right after their
		/// call.
		/// </summary>
		private IntPtr AllocString(String aData)
		{
			EXD_UnicodeString buf;
			buf.mData = aData;
			IntPtr ptrBuf = Marshal.AllocHGlobal( Marshal.SizeOf( buf ));
			Marshal.StructureToPtr(buf, ptrBuf, false);
			return ptrBuf;
		}

		private Int32 IsFPExist(String customerPartNumber)
		{
			IntPtr ptrBuf = AllocString(customerPartNumber);
			// Any value other than 1 counts as not found.
			Int32 retVal = XRDB_IsFPExists(ptrBuf);
			Marshal.FreeHGlobal(ptrBuf);
			return retVal;
		}

		private EXRDB_RetVal AddFactoryPartUtility()
		{
			IntPtr ptrBuf = AllocString(CustomerPartNumber);
			EXRDB_RetVal rtVal = XRDB_AddFactoryPart(ptrBuf);
			Marshal.FreeHGlobal(ptrBuf);
			return rtVal;
		}

		private void OnSearchB_Click(object sender, System.EventArgs e)
		{
			MessageL.Text = String.Empty;
			MessageL1.Text = String.Empty;

			//Do not search the database if no entry
			if ( FactorytextBox.Text.Trim().Length == 0 )
			{
				MessageL.ForeColor = Color.Red;
				InformUser( MessageL, mMessage.ACG_MessageGet( XRG_Messages.EXRM_ACG_Messages.EXRG_FPTextBoxError ), XRGUI_MsgType.Warning );
				return;
			}

			// Search stays off until the text changes, so the same number is not searched twice.
			SearchB.Enabled = false;
			mCustomerPartNumber = FactorytextBox.Text.Trim();
			MessageL1.Text = mCustomerPartNumber;

			if (IsFPExist(mCustomerPartNumber) == 1)
			{
				InformUser( MessageL1, mMessage.ACG_MessageGet( XRG_Messages.EXRM_ACG_Messages.EXRG_Found ), XRGUI_MsgType.Report );
			}
			else
			{
				// Add is enabled only on this branch; an existing part cannot be added again from
				// here.
				AddB.Enabled = true;
				MessageL.ForeColor = Color.Blue;
				InformUser( MessageL1, mMessage.ACG_MessageGet( XRG_Messages.EXRM_ACG_Messages.EXRG_WasNotFound ), XRGUI_MsgType.Report );
				InformUser( MessageL, mMessage.ACG_MessageGet( XRG_Messages.EXRM_ACG_Messages.EXRG_NotFound ), XRGUI_MsgType.Instruct );
			}
		}

		private void OnAddB_Click(object sender, System.EventArgs e)
		{
			AddB.Enabled = false;
			MessageL.Text = String.Empty;
			MessageL1.Text = mCustomerPartNumber;
			// On failure Add stays disabled and the number must be edited and searched again.
			if (AddFactoryPartUtility() != EXRDB_RetVal.EXRDB_Ok)
			{
				InformUser( MessageL1, mMessage.ACG_MessageGet( XRG_Messages.EXRM_ACG_Messages.EXRG_WasFailedAdded ), XRGUI_MsgType.Warning );
				return;
			}
			InformUser( MessageL1, mMessage.ACG_MessageGet( XRG_Messages.EXRM_ACG_Messages.EXRG_WasAdded ), XRGUI_MsgType.Report );

			// Add Mapping goes on with this customer part.
			mFather.AddFactoryExists = false;
			// The transition runs before Dispose; XRSM_ACG2's handler for it reads
			// CustomerPartNumber through Acg.fAddFactory.
			mFather.Father.DoTransition( EXRG_Trigger.EXRG_tA3FactoryPartAdded );
			Dispose();
		}

		private void OnCancelB_Click(object sender, System.EventArgs e)
		{
			// In XRSM_ACG2, tA3Cancel returns to the filled view and tA3Cancel_E to the empty one.
			mFather.Father.DoTransition( (XRM_IsMappingExist() == 1) ? EXRG_Trigger.EXRG_tA3Cancel : EXRG_Trigger.EXRG_tA3Cancel_E );
			mFather.AddFactoryExists = false;
			mFather.DoUndimmed();
			this.Dispose();
		}

		private void FactorytextBox_TextChanged(object sender, System.EventArgs e)
		{
			// Any edit voids the last search.
			SearchB.Enabled = true;
			AddB.Enabled = false;
		}

		private void On_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Closing the window goes through the same path as Cancel.
			e.Cancel = true;
			OnCancelB_Click(sender, new System.EventArgs());
		}

		public String CustomerPartNumber
		{
			get { return mCustomerPartNumber; }
			set { mCustomerPartNumber = value; }
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.AddB = new System.Windows.Forms.Button();
			this.CancelB = new System.Windows.Forms.Button();
			this.SearchB = new System.Windows.Forms.Button();
			this.FactorytextBox = new System.Windows.Forms.TextBox();
			this.MessageL = new System.Windows.Forms.Label();
			this.MessageL1 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// AddB
			// 
			this.AddB.Location = new System.Drawing.Point(16, 120);
			this.AddB.Name = "AddB";
			this.AddB.Size = new System.Drawing.Size(81, 28);
			this.AddB.TabIndex = 0;
			this.AddB.UseVisualStyleBackColor = true;
			this.AddB.Click += new System.EventHandler(this.OnAddB_Click);
			// 
			// CancelB
			// 
			this.CancelB.Location = new System.Drawing.Point(296, 120);
			this.CancelB.Name = "CancelB";
			this.CancelB.Size = new System.Drawing.Size(81, 28);
			this.CancelB.TabIndex = 3;
			this.CancelB.UseVisualStyleBackColor = true;
			this.CancelB.Click += new System.EventHandler(this.OnCancelB_Click);
			// 
			// SearchB
			// 
			this.SearchB.Location = new System.Drawing.Point(277, 16);
			this.SearchB.Name = "SearchB";
			this.SearchB.Size = new System.Drawing.Size(81, 28);
			this.SearchB.TabIndex = 2;
			this.SearchB.UseVisualStyleBackColor = true;
			this.SearchB.Click += new System.EventHandler(this.OnSearchB_Click);
			// 
			// FactorytextBox
			// 
			this.FactorytextBox.Dock = System.Windows.Forms.DockStyle.Left;
			this.FactorytextBox.Location = new System.Drawing.Point(3, 17);
			this.FactorytextBox.Name = "FactorytextBox";
			this.FactorytextBox.Size = new System.Drawing.Size(267, 22);
			this.FactorytextBox.TabIndex = 1;
			this.FactorytextBox.TextChanged += new System.EventHandler(this.FactorytextBox_TextChanged);
			// 
			// MessageL
			// 
			this.MessageL.AutoSize = true;
			this.MessageL.ForeColor = System.Drawing.Color.Black;
			this.MessageL.Location = new System.Drawing.Point(17, 92);
			this.MessageL.Name = "MessageL";
			this.MessageL.Size = new System.Drawing.Size(0, 17);
			// 
			// MessageL1
			// 
			this.MessageL1.AutoSize = true;
			this.MessageL1.ForeColor = System.Drawing.Color.Black;
			this.MessageL1.Location = new System.Drawing.Point(17, 68);
			this.MessageL1.Name = "MessageL1";
			this.MessageL1.Size = new System.Drawing.Size(0, 17);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.SearchB);
			this.groupBox1.Controls.Add(this.FactorytextBox);
			this.groupBox1.Location = new System.Drawing.Point(16, 12);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(367, 50);
			this.groupBox1.TabStop = false;
			// 
			// XRGAddFactory
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(407, 162);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.MessageL1);
			this.Controls.Add(this.MessageL);
			this.Controls.Add(this.CancelB);
			this.Controls.Add(this.AddB);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "XRGAddFactory";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.TopMost = true;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.On_FormClosing);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
