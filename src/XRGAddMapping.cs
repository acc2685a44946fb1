/*
 * A dialog that maps a selected customer part to a manufacturer (library) part number through
 * native calls in XRobustAdapter.dll. Typing in NewLibTexBox enables Search. Search asks
 * XRDB_IsLPExists whether that part exists for the vendor text: a hit enables OK, a miss enables
 * Add User Part. OK copies the customer part, library part and vendor strings into fixed-size
 * unmanaged blocks and calls XRDB_AddMapping. On success it refreshes the factory tree and may
 * move an unmapped part into the PCB component collection. Cancel and closing the window both go
 * through OnCancelB_Click, which clears the parent's AddMappingExists flag and disposes the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace XRGUI
{
	public class XRGAddMapping : System.Windows.Forms.Form
	{
		/// <summary>
		/// Character capacity of every EXD_UnicodeString block passed to the adapter; the
		/// marshaller cuts a longer string to fit and keeps room for the terminator.
		/// </summary>
		public const int XRDB_PathLen = 512;

		// Declaring the struct used to hold the UnicodeString
		public struct EXD_UnicodeString
		{
			/// <summary>
			/// ByValTStr lays the string out inline as a fixed array of XRDB_PathLen characters, so
			/// Marshal.SizeOf on this struct gives the size of each unmanaged block that is
			/// allocated.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst= XRGAddMapping.XRDB_PathLen )]
			public System.String mData;
		}

		//Declare a private member for the the ACG object
		private XRGACG mFather;
		private XRG_Messages mMessage;
		/// <summary>
		/// Backing field of CustomerPartNumber; it is set by OnSearchB_Click or the two-argument
		/// constructor and read by AddMappingUtility and UpdateTreeView.
		/// </summary>
		private String mFactoryPartNumber;
		private String mLibraryPartNumber;
		/// <summary>
		/// Backing field of VendorName; it stays null after the form constructor until a successful
		/// search copies the combobox text into it.
		/// </summary>
		private String mVendorName;
		public Int64 mNodeID;

		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.Button OkB;
		public System.Windows.Forms.Button AddUserB;
		private System.Windows.Forms.Button CancelB;
		public System.Windows.Forms.Button SearchB;
		public System.Windows.Forms.TextBox NewLibTexBox;
		public System.Windows.Forms.TextBox FactorytextBox;
		public System.Windows.Forms.Label MessageL;
		public System.Windows.Forms.RichTextBox LibraryListBox;
		public System.Windows.Forms.Label MessageL1;
        public System.Windows.Forms.Button ImportB;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private CheckBox checkBox1;
        public ComboBox VendorNameBox;


		#region Adapter Functions
		//Function to get the state
		[DllImport("XRobustAdapter.dll")]
		private static extern EXRP_State XRM_GetState();

		/// <summary>
		/// Each IntPtr string argument below points at an EXD_UnicodeString block that the caller
		/// allocates with AllocHGlobal, fills with StructureToPtr and frees after the call returns.
		/// </summary>
		[DllImport("XRobustAdapter.dll")]
		private static extern void XRM_UnMapPart(IntPtr partName);

		[DllImport("XRobustAdapter.dll")]
		public static extern Boolean XRM_IsUnknownPart(IntPtr partName);

		[DllImport("XRobustAdapter.dll")]
		public static extern Boolean XRM_IsUnMappedPart(IntPtr partName);

		[DllImport("XRobustAdapter.dll")]
		public static extern void XRM_RemoveUnknownPart(IntPtr partName);
		
		[DllImport("XRobustAdapter.dll")]
		public static extern void XRM_RemoveUnMappedPart(IntPtr partName);

		[DllImport("XRobustAdapter.dll")]
		public static extern EXR_Retval XRM_AddNewPCBComponent(IntPtr partName);

		[DllImport("XRobustAdapter.dll")]
		public static extern EXRDB_RetVal XRDB_AddMapping(IntPtr customerPartNum, IntPtr manufacturerPartNum, IntPtr vendorName);

		[DllImport("XRobustAdapter.dll")]
		public static extern Int32 XRDB_IsLPExists (IntPtr LPNumber, IntPtr VendorName);

		/// <summary>
		/// The adapter writes the path into the caller's block, so the block must be at least
		/// Marshal.SizeOf(EXD_UnicodeString) bytes.
		/// </summary>
		[DllImport("XRobustAdapter.dll")]
		public static extern void XRDB_GetFPElectricalPath(IntPtr FPath);
		#endregion  Adapter Functions




		/// <summary>
		/// Needs aFather.Father and its Father for message text and positioning. OK, Add User and
		/// Search start disabled, and only an edit in NewLibTexBox re-enables Search.
		/// </summary>
		public XRGAddMapping( XRGACG aFather)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			SearchB.Enabled = false;
			AddUserB.Enabled = false;
			OkB.Enabled = false;
			mLibraryPartNumber = string.Empty;

			mFather  = aFather;
			mMessage = mFather.Father.GetMessage;
			VendorName = null;

			//Get Button text
			OkB.Text         = mMessage.ACG_MessageGet( XRG_Messages.EXRM_ACG_Messages.EXRM_Ok );
			AddUserB.Text    = mMessage.ACG_MessageGet( XRG_Messages.EXRM_ACG_Messages.EXRM_AddUserPart );
			ImportB.Text    = mMessage.ACG_MessageGet( XRG_Messages.EXRM_ACG_Messages.EXRM_Import );
			CancelB.Text     = mMessage.ACG_MessageGet( XRG_Messages.EXRM_ACG_Messages.EXRM_Cancel );
			SearchB.Text     = mMessage.ACG_MessageGet( XRG_Messages.EXRM_ACG_Messages.EXRM_Search );
			Text             = mMessage.ACG_MessageGet( XRG_Messages.EXRM_ACG_Messages.EXRM_AddMapping );
            VendorNameBox.Visible = false;

			// Places the dialog a quarter of the main window's width and a third of its height
			// from its top-left corner.
			Change_location( 0.25, 0.33 );
			Visible = true;
		}

		/// <summary>
		/// Builds no controls and sets no parent: it only stores the three strings, with vendor
		/// "User", and adds the mapping straight away through AddMappingUtility.
		/// </summary>
		public XRGAddMapping(String customerPartNumber, String manufacturerPartNumber)
		{
			CustomerPartNumber = customerPartNumber;
			LibraryPartNumber = manufacturerPartNumber;
			VendorName = "User";
			AddMappingUtility();
		}

		/// <summary>
		/// x and y are fractions of the parent's size added to the grandparent's location. Example:
		/// location (100,50), size 800x600, x=0.25, y=0.33 gives (300,248).
		/// </summary>
		public void Change_location(double x, double y)
		{
			//Needed to center the mapping window to the GUI window
			Point AcgPoint  = mFather.Father.Father.Location;
			Size  AcgSize   = mFather.Father.Size;
			Point AcgP      = new Point(AcgSize.Width, AcgSize.Height );
			Location        = new Point( (int)(AcgPoint.X + AcgP.X*x), (int)(AcgPoint.Y + AcgP.Y*y) );
			return;
		}

		/// <summary>
		/// The message is appended, so callers first put a prefix such as the part number in the
		/// label, and the whole label text goes to the message area.
		/// </summary>
		private void InformUser(Label messageLabel, String Message, XRGUI_MsgType type)
		{
			//Append a message to the given label and send the label's text to the DMsgArea control on the "Default Tab" 
			messageLabel.Text += Message;
			mFather.Father.DMsgArea.PutMessage( type, messageLabel.Text);
			return;
		}

		/// <summary>
		/// Returns the adapter's raw result; OnSearchB_Click treats only 1 as found.
		/// </summary>
		private Int32 IsLPExist(String LibPartNumber, String VendorName)
		{
			EXD_UnicodeString bufLibPartNumber;
			bufLibPartNumber.mData = null;
			IntPtr ptrBufLibPartNumber = Marshal.AllocHGlobal( Marshal.SizeOf( bufLibPartNumber ));
			bufLibPartNumber.mData = LibPartNumber;
			Marshal.StructureToPtr(bufLibPartNumber, ptrBufLibPartNumber, true);

			EXD_UnicodeString bufVendorName;
			bufVendorName.mData = null;
			IntPtr ptrBufVendorName = Marshal.AllocHGlobal( Marshal.SizeOf( bufVendorName ));
			bufVendorName.mData = VendorName;
			Marshal.StructureToPtr(bufVendorName, ptrBufVendorName, true);

			Int32 retVal = XRDB_IsLPExists (ptrBufLibPartNumber, ptrBufVendorName);

			// Free the allocated memory
			Marshal.FreeHGlobal( ptrBufLibPartNumber);
			Marshal.FreeHGlobal( ptrBufVendorName);

			return retVal;
		}
		/// <summary>
		/// Reads CustomerPartNumber, LibraryPartNumber and VendorName as they are at call time and
		/// frees all three blocks before returning the adapter's status.
		/// </summary>
		private EXRDB_RetVal AddMappingUtility()
		{
			EXD_UnicodeString bufCustomerPartNumber;
			bufCustomerPartNumber.mData = null;
			IntPtr ptrBufCustomerPartNumber = Marshal.AllocHGlobal( Marshal.SizeOf( bufCustomerPartNumber ));
			bufCustomerPartNumber.mData = CustomerPartNumber;
			Marshal.StructureToPtr(bufCustomerPartNumber, ptrBufCustomerPartNumber, true);

			EXD_UnicodeString bufLibraryPartNumber;
			bufLibraryPartNumber.mData = null;
			IntPtr ptrBufLibraryPartNumber = Marshal.AllocHGlobal( Marshal.SizeOf( bufLibraryPartNumber ));
			bufLibraryPartNumber.mData = LibraryPartNumber;
			Marshal.StructureToPtr(bufLibraryPartNumber, ptrBufLibraryPartNumber, true);

			EXD_UnicodeString bufVendorName;
			bufVendorName.mData = null;
			IntPtr ptrBufVendorName = Marshal.AllocHGlobal( Marshal.SizeOf( bufVendorName ));
			bufVendorName.mData = VendorName;
			Marshal.StructureToPtr(bufVendorName, ptrBufVendorName, true);

			EXRDB_RetVal rtVal =  XRDB_AddMapping(ptrBufCustomerPartNumber, ptrBufLibraryPartNumber, ptrBufVendorName);

			// Free the allocated memory
			Marshal.FreeHGlobal( ptrBufCustomerPartNumber);
			Marshal.FreeHGlobal( ptrBufLibraryPartNumber);
			Marshal.FreeHGlobal( ptrBufVendorName);

			return rtVal;
		}

		private void UpdateTreeView(System.Object sender, System.EventArgs e)
		{
			EXD_UnicodeString buf;
			buf.mData = null;
			// The adapter writes the path into this block, and PtrToStructure copies it out. That
			// is why ptrBuf is freed only at the end of the method.
			IntPtr ptrBuf = Marshal.AllocHGlobal( Marshal.SizeOf( buf));
			XRDB_GetFPElectricalPath(ptrBuf);
			buf = (EXD_UnicodeString)Marshal.PtrToStructure( ptrBuf , typeof(EXD_UnicodeString ) );
			// The factory tab is shown and its tree redrawn before the node for the new mapping is
			// updated with the path just read.
			mFather.Father.DTabs.Show(EXRTab.EXRTab_Factory);
			mFather.Father.DTabs.FactoryTab.DisplayTree(sender, e);

			this.mFather.AddMappingExists = false;
			mFather.Father.DTabs.FactoryTab.UpdateNode(buf.mData, mFactoryPartNumber);
			EXRP_State XRMstateVal;
			XRMstateVal=XRM_GetState();
			if (XRMstateVal==EXRP_State.EXRM_ReadIDF || XRMstateVal==EXRP_State.EXRM_MakeModel) // were in readIDF or makeModel, if there are units in both collections, and your current part is an UMPart ...
			{

				EXD_UnicodeString buf2;
				buf2.mData=null;
						
				IntPtr ptrD = Marshal.AllocHGlobal(Marshal.SizeOf(buf2));
				
				buf2.mData=CustomerPartNumber;
				// false because ptrD is a freshly allocated block with no earlier structure in it
				// to release.
				Marshal.StructureToPtr(buf2, ptrD, false);
				// Only in the ReadIDF or MakeModel state is a customer part still in the unmapped
				// collection taken out of it and added as a new PCB component.
				if (XRM_IsUnMappedPart(ptrD))
				{
					// move part back and forth between collections
					
					XRM_RemoveUnMappedPart(ptrD);
					
					XRM_AddNewPCBComponent(ptrD);
				}
				Marshal.FreeHGlobal(ptrD);
			}

			Marshal.FreeHGlobal(ptrBuf);
		}

		/// <summary>
		/// Three outcomes: EXRDB_Ok refreshes the tree and returns at once, EXRDB_AlreadyExists is
		/// reported, and any other status is a warning prefixed with the customer part number.
		/// </summary>
		private EXRDB_RetVal AddMapping(System.Object sender, System.EventArgs e)
		{
			EXRDB_RetVal rtVal;
			rtVal = AddMappingUtility();

			//Success Adding a mapping
			if( EXRDB_RetVal.EXRDB_Ok == rtVal )
			{
				UpdateTreeView(sender, e);
				return rtVal;
			}

			//Mapping already Exists
			if( rtVal == EXRDB_RetVal.EXRDB_AlreadyExists )
			{
				//Inform the user that there is already a mapping
				MessageL.ForeColor = Color.Black;
				// MessageL1 is not cleared first, so the message is appended to whatever text the
				// label already holds.
				InformUser( MessageL1, mMessage.ACG_MessageGet( XRG_Messages.EXRM_ACG_Messages.EXRG_MappingAlreadyExists ), XRGUI_MsgType.Report );
			}
			else
			{
				//Inform the user that adding the mapping failed
				MessageL1.Text = mFactoryPartNumber.ToString();
				MessageL1.ForeColor = Color.Red;
				InformUser( MessageL1, mMessage.ACG_MessageGet( XRG_Messages.EXRM_ACG_Messages.EXRG_MappingFailed), XRGUI_MsgType.Warning );
			}

			// Both failure paths empty the labels here, so the message stays visible only in the
			// main window's message area.
			MessageL.Text = String.Empty;
			MessageL1.Text = String.Empty;

			return rtVal;
		}

		private void OnOkB_Click(object sender, System.EventArgs e)
		{
			// OK is disabled before the adapter call, so a second click cannot add the mapping
			// twice. After a failure it stays off until an edit in NewLibTexBox.
			OkB.Enabled = false;
			if( AddMapping(sender, e) == EXRDB_RetVal.EXRDB_Ok)
			{
				mFather.Father.DoTransition( EXRG_Trigger.EXRG_tA3MappingAdded );

				//Continue
				mFather.AddMappingExists = false;
				mFather.DoUndimmed(); 

				// Tells the parent the mapping was added and undims it before the form is
				// disposed.
				Dispose();
			}
			else AddUserB.Enabled = false;
		}

		private void OnAddUserB_Click(object sender, System.EventArgs e)
		{
			// Stores the typed library part, moves the dialog toward the lower right of the main
			// window and has the parent disable this form's controls.
			mFather.Father.DoTransition( EXRG_Trigger.EXRG_tAxAddUserPart );

			mLibraryPartNumber = NewLibTexBox.Text;
			Change_location( 0.75, 0.75 );
			mFather.EnableAllControls( this, false );
		}

		private void OnCancelB_Click(object sender, System.EventArgs e)
		{
			mFather.Father.DoTransition( EXRG_Trigger.EXRG_tA3Cancel );
			mFather.AddMappingExists = false;
			mFather.DoUndimmed(); 
			this.Dispose();
			// Finalization is suppressed after the explicit Dispose.
			GC.SuppressFinalize(this);
		}

		private void OnSearchB_Click(object sender, System.EventArgs e)
		{
			//Do not search the database if no entry
			if ( FactorytextBox.Text.Trim().Length == 0 )
			{
				// The check trims the text, so a customer part made only of whitespace is treated
				// as empty and no search is run.
				MessageL.ForeColor = Color.Red;
				InformUser( MessageL, mMessage.ACG_MessageGet( XRG_Messages.EXRM_ACG_Messages.EXRG_FPTextBoxError ), XRGUI_MsgType.Warning );
				return;
			}

			// Search stays off until the next edit in NewLibTexBox. Both part numbers are captured
			// here and are the values OK later maps.
			SearchB.Enabled= false;
			mLibraryPartNumber = NewLibTexBox.Text;
			mFactoryPartNumber = FactorytextBox.Text;


			//Check if the library part already exists 
			if (VendorNameBox != null && IsLPExist(LibraryPartNumber, VendorNameBox.Text) == 1)
			{
				// The part is mapped under the manufacturer it was found with.
				VendorName = VendorNameBox.Text;
				// Locking the customer part box keeps the part that was searched the same as the
				// part that OK maps.
				OkB.Enabled = true;	
				FactorytextBox.Enabled= false;

				//Display messages to AddMappingTab.MessageL and XRGUI Status-Bar MessageArea TextBox
				MessageL1.Text = mLibraryPartNumber;
				MessageL.ForeColor = Color.Blue;
				InformUser( MessageL1, mMessage.ACG_MessageGet( XRG_Messages.EXRM_ACG_Messages.EXRG_WasFound ), XRGUI_MsgType.Report );
				InformUser( MessageL, mMessage.ACG_MessageGet( XRG_Messages.EXRM_ACG_Messages.EXRG_FoundMapping ), XRGUI_MsgType.Instruct );
			}
			else
			{
				// OK stays disabled, so a part that was not found can only go through Add User
				// Part.
				AddUserB.Enabled = true;

				//Display messages to AddMappingTab.MessageL and XRGUI Status-Bar MessageArea TextBox
				MessageL1.Text = mLibraryPartNumber;
				MessageL.ForeColor = Color.Blue;
				InformUser( MessageL1, mMessage.ACG_MessageGet( XRG_Messages.EXRM_ACG_Messages.EXRG_WasNotFound ), XRGUI_MsgType.Report );
				InformUser( MessageL, mMessage.ACG_MessageGet( XRG_Messages.EXRM_ACG_Messages.EXRG_NotFoundMapping ), XRGUI_MsgType.Instruct );
			}
		}

        private void ImportB_Click(object sender, EventArgs e)
        {
			mFather.Father.DMenuIcon.ImportUser();
        }

		/// <summary>
		/// Any edit invalidates the last search: OK and Add User are turned off until Search is run
		/// again.
		/// </summary>
		private void AMTextBox_TextChanged(object sender, System.EventArgs e)
		{
			SearchB.Enabled = true;
			OkB.Enabled = false;
			AddUserB.Enabled = false;
			MessageL.Text = " ";
		}

		/// <summary>
		/// Closing is cancelled so the form is torn down only through the cancel path, which also
		/// resets the parent's state.
		/// </summary>
		private void On_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			e.Cancel = true;
			OnCancelB_Click(sender, new System.EventArgs());
		}

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            // Vendor names are loaded only once, the first time the box is checked. If loading
            // fails, the combobox stays hidden even though the box is checked.
            if (checkBox1.Checked)
            {                
                // If Vendor descriptions are not loaded in the combobox ...
                if (VendorNameBox != null && VendorNameBox.Items.Count == 0)
                {
                    // ... load them, and if failed ...
                    if (!mFather.ReadVendorCodesFile(mFather.PartDBDir, VendorNameBox))
                    {
                        //... leave the combobox hidden.
                        return;
                    }
                }
                VendorNameBox.Visible = true;
            }
            else
            {
                // Clearing the text means a later search passes empty vendor text to
                // XRDB_IsLPExists.
                VendorNameBox.Text = "";
                VendorNameBox.Visible = false;
            }
        }



		public String CustomerPartNumber
		{
			get { return mFactoryPartNumber; }
			set { mFactoryPartNumber = value; }
		}

		public String LibraryPartNumber
		{
			get { return mLibraryPartNumber; }
			set { mLibraryPartNumber = value; }
		}

		public String VendorName
		{
			get { return mVendorName; }
			set { mVendorName = value; }
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only on explicit disposal are the designer components released; the base class then
			// disposes the form itself.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.OkB = new System.Windows.Forms.Button();
			this.AddUserB = new System.Windows.Forms.Button();
			this.CancelB = new System.Windows.Forms.Button();
			this.SearchB = new System.Windows.Forms.Button();
			this.NewLibTexBox = new System.Windows.Forms.TextBox();
			this.FactorytextBox = new System.Windows.Forms.TextBox();
			this.MessageL = new System.Windows.Forms.Label();
			this.LibraryListBox = new System.Windows.Forms.RichTextBox();
			this.MessageL1 = new System.Windows.Forms.Label();
			this.ImportB = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.VendorNameBox = new System.Windows.Forms.ComboBox();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// OkB
			// 
			this.OkB.Location = new System.Drawing.Point(16, 383);
			this.OkB.Margin = new System.Windows.Forms.Padding(5);
			this.OkB.Name = "OkB";
			this.OkB.Size = new System.Drawing.Size(81, 28);
			this.OkB.TabIndex = 0;
			this.OkB.UseVisualStyleBackColor = true;
			this.OkB.Click += new System.EventHandler(this.OnOkB_Click);
			// 
			// AddUserB
			// 
			this.AddUserB.Location = new System.Drawing.Point(107, 383);
			this.AddUserB.Margin = new System.Windows.Forms.Padding(5);
			this.AddUserB.Name = "AddUserB";
			this.AddUserB.Size = new System.Drawing.Size(81, 28);
			this.AddUserB.TabIndex = 2;
			this.AddUserB.UseVisualStyleBackColor = true;
			this.AddUserB.Click += new System.EventHandler(this.OnAddUserB_Click);
			// 
			// CancelB
			// 
			this.CancelB.Location = new System.Drawing.Point(296, 383);
			this.CancelB.Margin = new System.Windows.Forms.Padding(5);
			this.CancelB.Name = "CancelB";
			this.CancelB.Size = new System.Drawing.Size(81, 28);
			this.CancelB.TabIndex = 3;
			this.CancelB.UseVisualStyleBackColor = true;
			this.CancelB.Click += new System.EventHandler(this.OnCancelB_Click);
			// 
			// SearchB
			// 
			this.SearchB.Location = new System.Drawing.Point(277, 16);
			this.SearchB.Margin = new System.Windows.Forms.Padding(5);
			this.SearchB.Name = "SearchB";
			this.SearchB.Size = new System.Drawing.Size(81, 28);
			this.SearchB.TabIndex = 4;
			this.SearchB.UseVisualStyleBackColor = true;
			this.SearchB.Click += new System.EventHandler(this.OnSearchB_Click);
			// 
			// NewLibTexBox
			// 
			this.NewLibTexBox.Dock = System.Windows.Forms.DockStyle.Left;
			this.NewLibTexBox.Location = new System.Drawing.Point(3, 17);
			this.NewLibTexBox.Margin = new System.Windows.Forms.Padding(5);
			this.NewLibTexBox.Name = "NewLibTexBox";
			this.NewLibTexBox.Size = new System.Drawing.Size(267, 22);
			this.NewLibTexBox.TabIndex = 6;
			this.NewLibTexBox.TextChanged += new System.EventHandler(this.AMTextBox_TextChanged);
			// 
			// FactorytextBox
			// 
			this.FactorytextBox.BackColor = System.Drawing.SystemColors.InactiveBorder;
			this.FactorytextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.FactorytextBox.Enabled = false;
			this.FactorytextBox.Location = new System.Drawing.Point(3, 17);
			this.FactorytextBox.Margin = new System.Windows.Forms.Padding(5);
			this.FactorytextBox.Name = "FactorytextBox";
			this.FactorytextBox.Size = new System.Drawing.Size(361, 22);
			this.FactorytextBox.TabIndex = 7;
			// 
			// MessageL
			// 
			this.MessageL.AutoSize = true;
			this.MessageL.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.MessageL.ForeColor = System.Drawing.Color.Black;
			this.MessageL.Location = new System.Drawing.Point(17, 356);
			this.MessageL.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.MessageL.Name = "MessageL";
			this.MessageL.Size = new System.Drawing.Size(0, 17);
			this.MessageL.TabIndex = 10;
			// 
			// LibraryListBox
			// 
			this.LibraryListBox.BackColor = System.Drawing.SystemColors.InactiveBorder;
			this.LibraryListBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LibraryListBox.Location = new System.Drawing.Point(3, 17);
			this.LibraryListBox.Margin = new System.Windows.Forms.Padding(5);
			this.LibraryListBox.Name = "LibraryListBox";
			this.LibraryListBox.ReadOnly = true;
			this.LibraryListBox.Size = new System.Drawing.Size(361, 134);
			this.LibraryListBox.TabIndex = 11;
			this.LibraryListBox.Text = "";
			// 
			// MessageL1
			// 
			this.MessageL1.AutoSize = true;
			this.MessageL1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.MessageL1.ForeColor = System.Drawing.Color.Black;
			this.MessageL1.Location = new System.Drawing.Point(21, 332);
			this.MessageL1.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.MessageL1.Name = "MessageL1";
			this.MessageL1.Size = new System.Drawing.Size(0, 17);
			this.MessageL1.TabIndex = 13;
			// 
			// ImportB
			// 
			this.ImportB.Location = new System.Drawing.Point(150, 311);
			this.ImportB.Margin = new System.Windows.Forms.Padding(4);
			this.ImportB.Name = "ImportB";
			this.ImportB.Size = new System.Drawing.Size(61, 23);
			this.ImportB.TabIndex = 14;
			this.ImportB.UseVisualStyleBackColor = true;
			this.ImportB.Click += new System.EventHandler(this.ImportB_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.FactorytextBox);
			this.groupBox1.Location = new System.Drawing.Point(16, 12);
			this.groupBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.groupBox1.Size = new System.Drawing.Size(367, 46);
			this.groupBox1.TabIndex = 15;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Selected Customer Part";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.LibraryListBox);
			this.groupBox2.Location = new System.Drawing.Point(16, 63);
			this.groupBox2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.groupBox2.Size = new System.Drawing.Size(367, 153);
			this.groupBox2.TabIndex = 16;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Associated Manufacturer Part Numbers";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.SearchB);
			this.groupBox3.Controls.Add(this.NewLibTexBox);
			this.groupBox3.Location = new System.Drawing.Point(16, 222);
			this.groupBox3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.groupBox3.Size = new System.Drawing.Size(367, 50);
			this.groupBox3.TabIndex = 17;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "New Manufacturer Part Number";
			// 
			// checkBox1
			// 
			this.checkBox1.AutoSize = true;
			this.checkBox1.Location = new System.Drawing.Point(19, 288);
			this.checkBox1.Margin = new System.Windows.Forms.Padding(4);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(155, 21);
			this.checkBox1.TabIndex = 18;
			this.checkBox1.Text = "Manufacturer Name";
			this.checkBox1.UseVisualStyleBackColor = true;
			this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// VendorNameBox
			// 
			this.VendorNameBox.FormattingEnabled = true;
			this.VendorNameBox.Location = new System.Drawing.Point(223, 286);
			this.VendorNameBox.Margin = new System.Windows.Forms.Padding(4);
			this.VendorNameBox.Name = "VendorNameBox";
			this.VendorNameBox.Size = new System.Drawing.Size(160, 24);
			this.VendorNameBox.TabIndex = 19;
			// 
			// XRGAddMapping
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(407, 425);
			this.Controls.Add(this.VendorNameBox);
			this.Controls.Add(this.checkBox1);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.MessageL1);
			this.Controls.Add(this.MessageL);
			this.Controls.Add(this.CancelB);
			this.Controls.Add(this.AddUserB);
			this.Controls.Add(this.OkB);
			this.Margin = new System.Windows.Forms.Padding(5);
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(425, 470);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(425, 470);
			this.Name = "XRGAddMapping";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.TopMost = true;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.On_FormClosing);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
