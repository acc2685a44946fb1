/*
 * A Windows Forms dialog that checks whether a library part exists in the native part database
 * and, if it does not, gathers its parameters and adds it. XRobustAdapter.dll does the native
 * work. Editing the name re-enables Search. Search calls IsLPExist and enables Parameters only
 * when the part is not found and a package is shown. Parameters opens an XRGSetParameters dialog
 * and disables this form. OK reads that dialog's values into an array, makes and adds the part,
 * refreshes the library tab and drives the owner's state machine. Cancel and closing the window
 * take the cancel transitions. In the EE application flow the part name comes from the owner, the
 * outcome goes to the console and the application is told to exit.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using XRHPanel;

namespace XRGUI
{
  public class XRGAddUserPart : Form
  {
    /// <summary>
    /// Same signature as Get_CurrentParam: a pointer to an unmanaged TXRG_Param slot and the index
    /// of the parameter to copy into it.
    /// </summary>
    public delegate void XRDB_FillParameters( IntPtr param, int index );

    private System.ComponentModel.IContainer components = null;
    public TextBox UPNametextBox;
    public Button OkB;
    public Button ParametersB;
    public Button CancelB;
    public Button SearchB;
    public Label messageL;
    public Label messageL2;
    private GroupBox groupBox1;
    public TextBox SelPacktextBox;
    private GroupBox groupBox2;
    public ComboBox VendorNameBox;
    public CheckBox checkBox1;

    /// <summary>
    /// Owning XRGACG. Its Father supplies the message area, the tabs, the application type and
    /// DoTransition, which every button handler uses.
    /// </summary>
    private XRGACG mFather;
    /// <summary>
    /// Parameters dialog created by OnParametersB_Click. OnOkB_Click reads its values and then
    /// disposes it, so Parameters must have run before OK is pressed.
    /// </summary>
    private XRGSetParameters mParam;

    // These are the variables that are used to store the information to send to MakeUserParts
    public string mPackageNumber;
    public string mLibraryPartNumber;
    public int mNodeID;
    /// <summary>
    /// Set when the parameters dialog is created and cleared in OnOkB_Click just before that dialog
    /// is disposed.
    /// </summary>
    private bool mParamExists;
    private XRG_Messages mMessage;

    /// <summary>
    /// Takes pointers to marshalled EXD_UnicodeString structs. Callers here treat a return of 1 as
    /// found and any other value as not found.
    /// </summary>
    [DllImport( "XRobustAdapter.dll" )]
    public static extern int XRDB_IsLPExists( IntPtr LPNumber, IntPtr VendorName );

    /// <summary>
    /// numberofParams is passed alongside the array and must equal its length; OnOkB_Click passes
    /// NumofParams for both.
    /// </summary>
    [DllImport( "XRobustAdapter.dll" )]
    public static extern void XRDB_MakeUserPart(
      int numberofParams,
      [In][MarshalAs( UnmanagedType.LPArray )] TXRG_Param[] parameterList,
      IntPtr part_name, IntPtr package_name, EXRDB_Import import );

    [DllImport( "XRobustAdapter.dll" )]
    public static extern EXRDB_RetVal XRDB_AddUserPart( IntPtr USNumber, EXRDB_Import import );

    /// <summary>
    /// Fills a caller-allocated EXD_UnicodeString buffer, which OnOkB_Click then reads back.
    /// </summary>
    [DllImport( "XRobustAdapter.dll" )]
    public static extern void XRDB_GetLPElectricalPath( IntPtr FPath );

    /// <summary>
    /// OnCancelB_Click takes EXRG_tA3Cancel when this returns 1 and EXRG_tA3Cancel_E otherwise.
    /// </summary>
    [DllImport( "XRobustAdapter.dll" )]
    private static extern int XRM_IsMappingExist();

    protected override void Dispose( bool disposing )
    {
      if( disposing && ( components != null ) )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    private void InitializeComponent()
    {
      this.UPNametextBox = new TextBox();
      this.OkB = new Button();
      this.ParametersB = new Button();
      this.CancelB = new Button();
      this.SearchB = new Button();
      this.messageL = new Label();
      this.messageL2 = new Label();
      this.groupBox1 = new GroupBox();
      this.SelPacktextBox = new TextBox();
      this.groupBox2 = new GroupBox();
      this.VendorNameBox = new ComboBox();
      this.checkBox1 = new CheckBox();
      this.groupBox1.SuspendLayout();
      this.groupBox2.SuspendLayout();
      this.SuspendLayout();
      //
      // UPNametextBox
      //
      this.UPNametextBox.Location = new Point( 3, 16 );
      this.UPNametextBox.Margin = new Padding( 4, 4, 4, 4 );
      this.UPNametextBox.Name = "UPNametextBox";
      this.UPNametextBox.Size = new Size( 263, 22 );
      this.UPNametextBox.TabIndex = 9;
      this.UPNametextBox.TextChanged += new EventHandler( this.UPNametextBox_TextChanged );
      //
      // OkB
      //
      this.OkB.Location = new Point( 5, 188 );
      this.OkB.Margin = new Padding( 4, 4, 4, 4 );
      this.OkB.Name = "OkB";
      this.OkB.Size = new Size( 92, 28 );
      this.OkB.TabIndex = 10;
      this.OkB.UseVisualStyleBackColor = true;
      this.OkB.Click += new EventHandler( this.OnOkB_Click );
      //
      // ParametersB
      //
      this.ParametersB.Location = new Point( 105, 188 );
      this.ParametersB.Margin = new Padding( 4, 4, 4, 4 );
      this.ParametersB.Name = "ParametersB";
      this.ParametersB.Size = new Size( 92, 28 );
      this.ParametersB.TabIndex = 11;
      this.ParametersB.UseVisualStyleBackColor = true;
      this.ParametersB.Click += new EventHandler( this.OnParametersB_Click );
      //
      // CancelB
      //
      this.CancelB.Location = new Point( 283, 188 );
      this.CancelB.Margin = new Padding( 4, 4, 4, 4 );
      this.CancelB.Name = "CancelB";
      this.CancelB.Size = new Size( 92, 28 );
      this.CancelB.TabIndex = 12;
      this.CancelB.UseVisualStyleBackColor = true;
      this.CancelB.Click += new EventHandler( this.OnCancelB_Click );
      //
      // SearchB
      //
      this.SearchB.Location = new Point( 279, 16 );
      this.SearchB.Margin = new Padding( 4, 4, 4, 4 );
      this.SearchB.Name = "SearchB";
      this.SearchB.Size = new Size( 93, 25 );
      this.SearchB.TabIndex = 15;
      this.SearchB.UseVisualStyleBackColor = true;
      this.SearchB.Click += new EventHandler( this.OnSearchB_Click );
      //
      // messageL
      //
      this.messageL.AutoSize = true;
      this.messageL.Font = new Font( "Microsoft Sans Serif", 7.8F, FontStyle.Regular, GraphicsUnit.Point, ( ( byte )( 0 ) ) );
      this.messageL.ForeColor = Color.DarkRed;
      this.messageL.Location = new Point( 9, 150 );
      this.messageL.Margin = new Padding( 4, 0, 4, 0 );
      this.messageL.Name = "messageL";
      this.messageL.Size = new Size( 0, 17 );
      this.messageL.TabIndex = 16;
      //
      // messageL2
      //
      this.messageL2.AutoSize = true;
      this.messageL2.Font = new Font( "Microsoft Sans Serif", 7.8F, FontStyle.Regular, GraphicsUnit.Point, ( ( byte )( 0 ) ) );
      this.messageL2.ForeColor = Color.Black;
      this.messageL2.Location = new Point( 9, 76 );
      this.messageL2.Margin = new Padding( 4, 0, 4, 0 );
      this.messageL2.Name = "messageL2";
      this.messageL2.Size = new Size( 0, 17 );
      this.messageL2.TabIndex = 17;
      //
      // groupBox1
      //
      this.groupBox1.Controls.Add( this.UPNametextBox );
      this.groupBox1.Controls.Add( this.SearchB );
      this.groupBox1.Location = new Point( 3, 4 );
      this.groupBox1.Margin = new Padding( 3, 2, 3, 2 );
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Padding = new Padding( 3, 2, 3, 2 );
      this.groupBox1.Size = new Size( 379, 46 );
      this.groupBox1.TabIndex = 18;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Part name";
      //
      // SelPacktextBox
      //
      this.SelPacktextBox.BackColor = SystemColors.ControlLightLight;
      this.SelPacktextBox.Dock = DockStyle.Fill;
      this.SelPacktextBox.Enabled = false;
      this.SelPacktextBox.Location = new Point( 3, 17 );
      this.SelPacktextBox.Margin = new Padding( 4, 4, 4, 4 );
      this.SelPacktextBox.Name = "SelPacktextBox";
      this.SelPacktextBox.Size = new Size( 373, 22 );
      this.SelPacktextBox.TabIndex = 8;
      this.SelPacktextBox.TextChanged += new EventHandler( this.SelPacktextBox_TextChanged );
      //
      // groupBox2
      //
      this.groupBox2.Controls.Add( this.SelPacktextBox );
      this.groupBox2.Location = new Point( 3, 98 );
      this.groupBox2.Margin = new Padding( 3, 2, 3, 2 );
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Padding = new Padding( 3, 2, 3, 2 );
      this.groupBox2.Size = new Size( 379, 47 );
      this.groupBox2.TabIndex = 19;
      this.groupBox2.TabStop = false;
      this.groupBox2.Text = "Selected Package name";
      //
      // VendorNameBox
      //
      this.VendorNameBox.FormattingEnabled = true;
      this.VendorNameBox.Location = new Point( 176, 48 );
      this.VendorNameBox.Margin = new Padding( 3, 2, 3, 2 );
      this.VendorNameBox.Name = "VendorNameBox";
      this.VendorNameBox.Size = new Size( 199, 24 );
      this.VendorNameBox.TabIndex = 20;
      //
      // checkBox1
      //
      this.checkBox1.AutoSize = true;
      this.checkBox1.Location = new Point( 5, 53 );
      this.checkBox1.Margin = new Padding( 3, 2, 3, 2 );
      this.checkBox1.Name = "checkBox1";
      this.checkBox1.Size = new Size( 155, 21 );
      this.checkBox1.TabIndex = 21;
      this.checkBox1.Text = "Manufacturer Name";
      this.checkBox1.UseVisualStyleBackColor = true;
      this.checkBox1.CheckedChanged += new EventHandler( this.checkBox1_CheckedChanged );
      //
      // XRGAddUserPart
      //
      this.AutoScaleDimensions = new SizeF( 8F, 16F );
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size( 381, 223 );
      this.Controls.Add( this.checkBox1 );
      this.Controls.Add( this.VendorNameBox );
      this.Controls.Add( this.groupBox2 );
      this.Controls.Add( this.groupBox1 );
      this.Controls.Add( this.messageL2 );
      this.Controls.Add( this.messageL );
      this.Controls.Add( this.CancelB );
      this.Controls.Add( this.ParametersB );
      this.Controls.Add( this.OkB );
      this.Margin = new Padding( 4, 4, 4, 4 );
      this.MaximizeBox = false;
      this.MaximumSize = new Size( 399, 268 );
      this.MinimizeBox = false;
      this.MinimumSize = new Size( 399, 268 );
      this.Name = "XRGAddUserPart";
      this.StartPosition = FormStartPosition.Manual;
      this.TopMost = true;
      this.FormClosing += new FormClosingEventHandler( this.XRGAddUserPart_FormClosing );
      this.groupBox1.ResumeLayout( false );
      this.groupBox1.PerformLayout();
      this.groupBox2.ResumeLayout( false );
      this.groupBox2.PerformLayout();
      this.ResumeLayout( false );
      this.PerformLayout();
    }

    /// <summary>
    /// OK, Parameters and Search start disabled and are enabled by the edit and search handlers.
    /// Button captions come from the owner's message table. In the EE flow the part name is fixed
    /// from the owner's ManufacturerPartNumber and made read-only, Search and the vendor checkbox
    /// are hidden, and LibraryPartNumber is set directly because no search will set it.
    /// </summary>
    public XRGAddUserPart( XRGACG aFather )
    {
      InitializeComponent();
      ParametersB.Enabled = false;
      OkB.Enabled = false;
      SearchB.Enabled = false;

      mFather = aFather;

      mMessage = mFather.Father.GetMessage;

      // set the messages in their places.
      OkB.Text = mMessage.ACG_MessageGet( XRG_Messages.EXRM_ACG_Messages.EXRM_Ok );
      ParametersB.Text = mMessage.ACG_MessageGet( XRG_Messages.EXRM_ACG_Messages.EXRM_Parameters_ );
      CancelB.Text = mMessage.ACG_MessageGet( XRG_Messages.EXRM_ACG_Messages.EXRM_Cancel );
      SearchB.Text = mMessage.ACG_MessageGet( XRG_Messages.EXRM_ACG_Messages.EXRM_Search );
      this.Text = mMessage.ACG_MessageGet( XRG_Messages.EXRM_ACG_Messages.EXRM_UserPart );

      VendorNameBox.Visible = false;

      Change_location( 0.25, 0.33 );
      Visible = true;
      if( EXR_ApplicationFlow.EXRG_EE == Father.Father.AppType )
      {
        UPNametextBox.Text = Father.ManufacturerPartNumber;
        UPNametextBox.ReadOnly = true;
        SearchB.Visible = false;

        checkBox1.Visible = false;

        // Widens the name box to the package box's size, using the room left by the hidden Search
        // button.
        UPNametextBox.Size = SelPacktextBox.Size;

        LibraryPartNumber = UPNametextBox.Text;
        Size = new Size( 399, 268 );
        StartPosition = FormStartPosition.CenterScreen;
        TopMost = true;
        Visible = true;
      }

    }

    public string PackageNumber
    {
      get { return mPackageNumber; }
      set { mPackageNumber = value; }
    }

    public string LibraryPartNumber
    {
      get { return mLibraryPartNumber; }
      set { mLibraryPartNumber = value; }
    }

    public XRGSetParameters Param
    {
      get { return mParam; }
      set { mParam = value; }
    }

    public XRGACG Father
    {
      get { return mFather; }
      set { mFather = value; }
    }

    public bool ParamExists
    {
      get { return mParamExists; }
      set { mParamExists = value; }
    }

    /// <summary>
    /// Adds fractions of one window's size to another window's location: the size comes from
    /// mFather.Father, the location from mFather.Father.Father. For example, with a size of
    /// 800x600, a location of (100,50) and fractions 0.25 and 0.33, the result is (300,248). The
    /// int cast truncates 248.0.
    /// </summary>
    public void Change_location( double x, double y )
    {
      System.Drawing.Point p1;
      System.Drawing.Size p2;
      p2 = this.mFather.Father.Size;
      p1 = this.mFather.Father.Father.Location;
      System.Drawing.Point p3;
      p3 = new System.Drawing.Point( p2.Width, p2.Height );
      this.Location = new System.Drawing.Point( ( int )( p1.X + p3.X * x ), ( int )( p1.Y + p3.Y * y ) );
    }

    /// <summary>
    /// Copies parameter index from mParam into the unmanaged slot. The out argument replaces the
    /// struct read from the pointer, and StructureToPtr with true frees what the slot's old
    /// contents referenced before overwriting it.
    /// </summary>
    private void Get_CurrentParam( IntPtr param, int index )
    {
      TXRG_Param ParamStr = ( TXRG_Param )Marshal.PtrToStructure( param, typeof( TXRG_Param ) );
      mParam.GetOutputParameter( index, out ParamStr );
      Marshal.StructureToPtr( ParamStr, param, true );
    }

    /// <summary>
    /// Appends to the label rather than replacing its text, so callers that want a fresh message
    /// clear or reset the label first. The message area receives the label's whole accumulated
    /// text.
    /// </summary>
    public void InformUser( Label messageLabel, String Message, XRGUI_MsgType type )
    {
      messageLabel.Text += Message;
      mFather.Father.DMsgArea.PutMessage( type, messageLabel.Text );
    }

    /// <summary>
    /// Each string is wrapped in an EXD_UnicodeString and copied to HGlobal memory, which is freed
    /// right after the native call. VendorName is empty when the manufacturer option is off.
    /// </summary>
    private int IsLPExist( string LibPartNumber, string VendorName )
    {
      EXD_UnicodeString sstr;
      sstr = new EXD_UnicodeString();
      IntPtr ustr_out = Marshal.AllocHGlobal( Marshal.SizeOf( sstr ) );
      sstr.mData = LibPartNumber;
      Marshal.StructureToPtr( sstr, ustr_out, true );

      EXD_UnicodeString gstr;
      gstr = new EXD_UnicodeString();
      IntPtr gtr_out = Marshal.AllocHGlobal( Marshal.SizeOf( gstr ) );
      gstr.mData = VendorName;
      Marshal.StructureToPtr( gstr, gtr_out, true );

      int status = XRDB_IsLPExists( ustr_out, gtr_out );
      Marshal.FreeHGlobal( ustr_out );
      Marshal.FreeHGlobal( gtr_out );

      return status;
    }

    /// <summary>
    /// MakeUserPart runs before AddUserPart, which adds the part by name. The add result only
    /// chooses the text for the EE console line; the library tab refresh and the state transitions
    /// happen either way.
    /// </summary>
    private void OnOkB_Click( object sender, EventArgs e )
    {
      EXD_UnicodeString sstr;
      EXD_UnicodeString bstr;
      bstr = new EXD_UnicodeString();
      sstr = new EXD_UnicodeString();

      IntPtr ustr_out = Marshal.AllocHGlobal( Marshal.SizeOf( sstr ) );
      IntPtr ustr_out2 = Marshal.AllocHGlobal( Marshal.SizeOf( bstr ) );

      sstr.mData = mLibraryPartNumber;
      bstr.mData = mPackageNumber;
      Marshal.StructureToPtr( sstr, ustr_out, true );
      Marshal.StructureToPtr( bstr, ustr_out2, true );

      // One slot per parameter, filled by index from the parameters dialog in the order it reports
      // them.
      TXRG_Param[] paramlist = new TXRG_Param[mParam.NumofParams];
      int i;
      for( i = 0; i < mParam.NumofParams; i++ )
      {
        mParam.GetOutputParameter( i, out paramlist[ i ] );
      }

      XRDB_MakeUserPart( mParam.NumofParams, paramlist, ustr_out, ustr_out2, EXRDB_Import.ImportInternal );

      EXD_UnicodeString sstr2;
      sstr2 = new EXD_UnicodeString();
      // Sized from sstr, which has the same struct type as sstr2.
      IntPtr ustr_out3 = Marshal.AllocHGlobal( Marshal.SizeOf( sstr ) );
      sstr2.mData = mLibraryPartNumber;

      Marshal.StructureToPtr( sstr2, ustr_out3, true );

      string strInstruct;
      // EXRDB_Ok means the part was added; any other value is reported as a failure.
      if( XRDB_AddUserPart( ustr_out3, EXRDB_Import.ImportInternal ) == EXRDB_RetVal.EXRDB_Ok )
      {
        strInstruct = " was successfully added to the library";
      }
      else
      {
        strInstruct = " failed to be added to the library";
      }

      EXD_UnicodeString sstr3;
      sstr3 = new EXD_UnicodeString();
      IntPtr ustr_out4 = Marshal.AllocHGlobal( Marshal.SizeOf( sstr3 ) );
      // The native call writes the path into the buffer, which is read back as a struct so that
      // its string can be passed to UpdateNode together with the part number.
      XRDB_GetLPElectricalPath( ustr_out4 );
      sstr3 = ( EXD_UnicodeString )Marshal.PtrToStructure( ustr_out4, typeof( EXD_UnicodeString ) );

      mFather.Father.DTabs.Show( EXRTab.EXRTab_Library );
      mFather.Father.DTabs.LibTab.UpdateNode( sstr3.mData, mLibraryPartNumber );

      mParamExists = false;
      mParam.Dispose();

      // When the add-mapping form is open, it is moved back, re-enabled with its add-user, search,
      // factory and library controls kept disabled, and shown the found-mapping message. The _AM
      // transition is used in this case.
      if( mFather.AddMappingExists )
      {
        mFather.fAddMapping.Change_location( 0.25, 0.33 );
        mFather.EnableAllControls( mFather.fAddMapping, true );
        mFather.fAddMapping.AddUserB.Enabled = false;
        mFather.fAddMapping.SearchB.Enabled = false;
        mFather.fAddMapping.FactorytextBox.Enabled = false;
        mFather.fAddMapping.LibraryListBox.Enabled = false;
        mFather.Father.DoTransition( EXRG_Trigger.EXRG_tA3UserPartAdded_AM );
        mFather.fAddMapping.MessageL.Text = "";
        mFather.fAddMapping.MessageL1.Text = "";
        this.InformUser( mFather.fAddMapping.MessageL1, mFather.Father.DMsgArea.Message.ACG_MessageGet( XRG_Messages.EXRM_ACG_Messages.EXRG_FoundMapping ), XRGUI_MsgType.Instruct );
      }
      else
      {
        mFather.Father.DoTransition( EXRG_Trigger.EXRG_tA3UserPartAdded );
        mFather.DoUndimmed();
      }
      mFather.AddUserExists = false;

      // Enable factory part and mapping forms
      if( mFather.Father.Acg.ToAddCustomerPart == true )
      {
        mFather.AddFactory();
        mFather.AddMapping();
      }

      #region Free memory

      Marshal.FreeHGlobal( ustr_out );
      Marshal.FreeHGlobal( ustr_out2 );
      Marshal.FreeHGlobal( ustr_out3 );
      Marshal.FreeHGlobal( ustr_out4 );

      #endregion

      // The Father property reads the mFather field, so the EE branch below can still reach the
      // owner after disposal.
      Dispose();

      if( EXR_ApplicationFlow.EXRG_EE == Father.Father.AppType )
      {
        // For a part named R100 this prints "R100" was successfully added to the library.
        Console.Out.WriteLine( "\"" + LibraryPartNumber + "\"" + strInstruct );
        Father.Father.DoTransition( EXRG_Trigger.EXRG_t1Exit );
      }
    }

    /// <summary>
    /// Requires a selected package. A new XRGSetParameters is created on each press, and this form
    /// is disabled and moved to the (0.75,0.75) offset while that dialog is open.
    /// </summary>
    private void OnParametersB_Click( object sender, EventArgs e )
    {
      if( SelPacktextBox.Text == "" )
      {
        messageL.ForeColor = System.Drawing.Color.Red;
        InformUser( messageL, mMessage.ACG_MessageGet( XRG_Messages.EXRM_ACG_Messages.EXRG_ErrorSelectPackage ), XRGUI_MsgType.Warning );
        return;
      }

      mParam = new XRGSetParameters( this );
      mParamExists = true;
      mParam.FillParameters();

      OkB.Enabled = false;
      ParametersB.Enabled = false;
      SearchB.Enabled = false;
      CancelB.Enabled = false;
      Change_location( 0.75, 0.75 );
      mFather.EnableAllControls( this, false );
    }

    /// <summary>
    /// Search stays disabled after a lookup until the name text changes again, which re-enables it.
    /// </summary>
    private void OnSearchB_Click( object sender, EventArgs e )
    {
      if( UPNametextBox.Text == "" )
      {
        messageL.ForeColor = System.Drawing.Color.Red;
        InformUser( messageL, mMessage.ACG_MessageGet( XRG_Messages.EXRM_ACG_Messages.EXRG_ErrorUPTBEmpty ), XRGUI_MsgType.Warning );
        return;
      }

      SearchB.Enabled = false;

      LibraryPartNumber = UPNametextBox.Text;
      // Any status other than 1 falls to the not-found branch. In the found branch Parameters is
      // left disabled, so an existing part cannot be added again from here.
      if( (VendorNameBox != null) && 1 == IsLPExist( LibraryPartNumber, VendorNameBox.Text ) )
      {
        // The label is set to the part number first; InformUser then appends the found or
        // not-found text after it.
        messageL2.Text = mLibraryPartNumber;
        if( SelPacktextBox.Text == "" )
        {
          InformUser( messageL2, mMessage.ACG_MessageGet( XRG_Messages.EXRM_ACG_Messages.EXRG_WasFound ), XRGUI_MsgType.Report );
          messageL.ForeColor = System.Drawing.Color.Blue;
          InformUser( messageL, mMessage.ACG_MessageGet( XRG_Messages.EXRM_ACG_Messages.EXRG_FoundUserSelectPackage ), XRGUI_MsgType.Instruct );
        }
        else
        {
          InformUser( messageL2, mMessage.ACG_MessageGet( XRG_Messages.EXRM_ACG_Messages.EXRG_WasFound ), XRGUI_MsgType.Report );
          messageL.ForeColor = System.Drawing.Color.Blue;
          InformUser( messageL, mMessage.ACG_MessageGet( XRG_Messages.EXRM_ACG_Messages.EXRG_FoundUser ), XRGUI_MsgType.Instruct );
        }
      }
      else
      {
        messageL2.Text = mLibraryPartNumber;
        // Parameters is enabled only when a package is already shown; otherwise the user is told
        // to select one, and SelPacktextBox_TextChanged enables Parameters later.
        if( SelPacktextBox.Text != "" )
        {
          ParametersB.Enabled = true;
          InformUser( messageL2, mMessage.ACG_MessageGet( XRG_Messages.EXRM_ACG_Messages.EXRG_WasNotFound ), XRGUI_MsgType.Report );
          messageL.ForeColor = System.Drawing.Color.Blue;
          InformUser( messageL, mMessage.ACG_MessageGet( XRG_Messages.EXRM_ACG_Messages.EXRG_NotFoundUser ), XRGUI_MsgType.Instruct );
        }
        else
        {
          InformUser( messageL2, mMessage.ACG_MessageGet( XRG_Messages.EXRM_ACG_Messages.EXRG_WasNotFound ), XRGUI_MsgType.Report );
          messageL.ForeColor = System.Drawing.Color.Blue;
          InformUser( messageL, mMessage.ACG_MessageGet( XRG_Messages.EXRM_ACG_Messages.EXRG_NotFoundUserSelectPackage ), XRGUI_MsgType.Instruct );
        }
      }
    }

    /// <summary>
    /// Mirrors the OK path's hand-back to the add-mapping form, using the _AM cancel transition.
    /// Without that form, the transition depends on whether the native side reports an existing
    /// mapping.
    /// </summary>
    private void OnCancelB_Click( object sender, EventArgs e )
    {
      if( mFather.AddMappingExists )
      {
        mFather.fAddMapping.Change_location( 0.25, 0.33 );
        mFather.EnableAllControls( mFather.fAddMapping, true );
        mFather.fAddMapping.OkB.Enabled = false;
        mFather.fAddMapping.SearchB.Enabled = false;
        mFather.fAddMapping.FactorytextBox.Enabled = false;
        mFather.fAddMapping.LibraryListBox.Enabled = false;
        mFather.Father.DoTransition( EXRG_Trigger.EXRG_tA3Cancel_AM );
        mFather.fAddMapping.MessageL.Text = "";
        mFather.fAddMapping.MessageL1.Text = "";
      }
      else
      {
        if( XRM_IsMappingExist() == 1 )
          mFather.Father.DoTransition( EXRG_Trigger.EXRG_tA3Cancel );
        else
          mFather.Father.DoTransition( EXRG_Trigger.EXRG_tA3Cancel_E );
      }
      mFather.AddUserExists = false;
      mFather.DoUndimmed();

      Dispose();
      GC.SuppressFinalize( this );

      if( EXR_ApplicationFlow.EXRG_EE == Father.Father.AppType )
      {
        Console.Out.WriteLine( "Operation was canceled by user" );
        Father.Father.DoTransition( EXRG_Trigger.EXRG_t1Exit );
      }
    }

    /// <summary>
    /// The package box is disabled for typing, so this runs when its text is set by code.
    /// Parameters is enabled only after a search has run, shown by Search being disabled, and with
    /// a non-empty part name.
    /// </summary>
    private void SelPacktextBox_TextChanged( object sender, EventArgs e )
    {
      messageL.Text = "";
      if( ( UPNametextBox.Text != "" ) && ( !SearchB.Enabled ) )
      {
        messageL.ForeColor = System.Drawing.Color.Blue;
        InformUser( messageL, mMessage.ACG_MessageGet( XRG_Messages.EXRM_ACG_Messages.EXRG_PressParameters ), XRGUI_MsgType.Instruct );
        ParametersB.Enabled = true;
      }
    }

    /// <summary>
    /// Any edit to the name invalidates the previous lookup: messages clear, Search re-enables and
    /// Parameters turns off.
    /// </summary>
    private void UPNametextBox_TextChanged( object sender, EventArgs e )
    {
      {
        messageL.Text = "";
        SearchB.Enabled = true;
        ParametersB.Enabled = false;
      }
    }

    private void XRGAddUserPart_FormClosing( object sender, FormClosingEventArgs e )
    {
      // Closing is cancelled and routed through the cancel handler, so the window closes through
      // the same state transitions as Cancel, the exit of the EE flow included.
      e.Cancel = true;
      OnCancelB_Click( sender, new EventArgs() );
    }

    private void XRGAddUserPart_SystemColorsChanged( object sender, EventArgs e )
    {
      messageL.Text = "Does it really happend?";
    }

    /// <summary>
    /// The vendor list is loaded on first check only. If loading fails, the method returns with the
    /// box still hidden and skips the EE exit below. Unchecking clears the vendor text, so later
    /// searches pass an empty vendor name.
    /// </summary>
    private void checkBox1_CheckedChanged( object sender, EventArgs e )
    {
      if( checkBox1.Checked )
      {
        if( VendorNameBox != null )
        {
          if( ( VendorNameBox.Items.Count == 0 ) && ( !mFather.ReadVendorCodesFile( mFather.PartDBDir, VendorNameBox ) ) )
            return;
        }
        VendorNameBox.Visible = true;
      }
      else
      {
        VendorNameBox.Text = "";
        VendorNameBox.Visible = false;
      }

      if( Father.Father.AppType == EXR_ApplicationFlow.EXRG_EE )
      {
        Father.Father.DoTransition( EXRG_Trigger.EXRG_t1Exit );
      }
    }//CheckedChanged
  }//class
}//namespace
