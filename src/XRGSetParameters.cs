/*
 * Shows the parameters of the Make Part dialog's package in a grid and hands the edited values
 * back to that dialog. The constructor records the enabled state of every control in the Make Part
 * dialog; FillParameters loads the grid from the adapter and shows this form. OK parses every
 * value and stores the set, then restores the Make Part dialog and enables its OK; Cancel or the
 * close box only restores it. The Make Part dialog then reads the stored set through NumofParams
 * and GetOutputParameter.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace XRGUI
{
  /// <summary>
  /// Parameters dialog of Make Part: lists the parameters of the chosen package for editing. OK
  /// hands the values back to the Make Part dialog and enables its OK; Cancel gives that dialog
  /// back as it was.
  /// </summary>
  public class XRGSetParameters : Form
  {
    private System.ComponentModel.IContainer components = null;
    private DataGridView dataGridView1;
    private DataGridViewTextBoxColumn ParamListColumn;
    private DataGridViewTextBoxColumn UnitsColumn;
    private DataGridViewTextBoxColumn ValueColumn;
    public Button OkB;
    public Button CancelB;
    public Label messageL;

    private XRGAddUserPart mFather;
    private XRG_Messages mMessage;
    /// <summary>
    /// Empty until an OK succeeds; a Cancel keeps the last accepted set.
    /// </summary>
    private TXRG_Param[] mOutputParams = new TXRG_Param[0];
    // Enabled state of the Make Part controls when this dialog was opened
    private Dictionary<Control, bool> mFatherState = new Dictionary<Control, bool>();

    [DllImport( "XRobustAdapter.dll" )]
    public static extern void XRDB_FillDetailsParameters( IntPtr aPTDPath, IntPtr aLibPartName );

    [DllImport( "XRobustAdapter.dll" )]
    public static extern void XRDB_GetNextParameter( IntPtr aParamName, IntPtr value );

    [DllImport( "XRobustAdapter.dll" )]
    public static extern int XRDB_GetNumOfParameters();

    [DllImport( "XRobustAdapter.dll" )]
    public static extern void XRDB_GetPTDPath( IntPtr aPTDPath );

    public XRGSetParameters( XRGAddUserPart aFather )
    {
      InitializeComponent();
      mFather = aFather;
      mMessage = mFather.Father.Father.GetMessage;

      OkB.Text = mMessage.ACG_MessageGet( XRG_Messages.EXRM_ACG_Messages.EXRM_Ok );
      CancelB.Text = mMessage.ACG_MessageGet( XRG_Messages.EXRM_ACG_Messages.EXRM_Cancel );
      this.Text = mMessage.ACG_MessageGet( XRG_Messages.EXRM_ACG_Messages.EXRM_Parameters ) + " : " + mFather.PackageNumber;
      SaveState( mFather );
    }

    /// <summary>
    /// Recursive, so controls nested in containers are recorded too.
    /// </summary>
    private void SaveState( Control aParent )
    {
      foreach( Control control in aParent.Controls )
      {
        mFatherState[ control ] = control.Enabled;
        SaveState( control );
      }
    }

    /// <summary>
    /// Reads the parameters of the selected package and shows them for editing.
    /// </summary>
    public void FillParameters()
    {
      // One struct sizes all four unmanaged buffers, each holding one fixed-size string.
      EXD_UnicodeString wStr = new EXD_UnicodeString();
      IntPtr lPathP = Marshal.AllocHGlobal( Marshal.SizeOf( wStr ) );
      // The adapter fills the path buffer, which goes straight back to it unread.
      XRDB_GetPTDPath( lPathP );

      wStr.mData = mFather.PackageNumber;
      IntPtr lNameP = Marshal.AllocHGlobal( Marshal.SizeOf( wStr ) );
      Marshal.StructureToPtr( wStr, lNameP, false );

      // Loads the package's parameter list; the count and the GetNextParameter walk below depend
      // on this call coming first.
      XRDB_FillDetailsParameters( lPathP, lNameP );

      int numOfParams = XRDB_GetNumOfParameters();
      IntPtr ptrName = Marshal.AllocHGlobal( Marshal.SizeOf( wStr ) );
      IntPtr ptrValue = Marshal.AllocHGlobal( Marshal.SizeOf( wStr ) );
      // Clearing first keeps a refill from appending to the previous rows.
      dataGridView1.Rows.Clear();
      for( int i = 0; i < numOfParams; i++ )
      {
        // Each call overwrites the same two buffers, so both are read back before the next call.
        XRDB_GetNextParameter( ptrName, ptrValue );
        string name = ( ( EXD_UnicodeString )Marshal.PtrToStructure( ptrName, typeof( EXD_UnicodeString ) ) ).mData;
        string value = ( ( EXD_UnicodeString )Marshal.PtrToStructure( ptrValue, typeof( EXD_UnicodeString ) ) ).mData;
        // Counts are "qty", as in the Details window.
        dataGridView1.Rows.Add( name, name.Contains( "NUMBER" ) ? "qty" : "mm", value );
      }

      Marshal.FreeHGlobal( lPathP );
      Marshal.FreeHGlobal( lNameP );
      Marshal.FreeHGlobal( ptrName );
      Marshal.FreeHGlobal( ptrValue );
      // Shown without being modal; the call returns at once.
      Show();
    }

    public int NumofParams
    {
      get { return mOutputParams.Length; }
    }

    /// <summary>
    /// Index runs from 0 to NumofParams - 1; any other index throws IndexOutOfRangeException.
    /// </summary>
    public void GetOutputParameter( int index, out TXRG_Param aParam )
    {
      aParam = mOutputParams[ index ];
    }

    /// <summary>
    /// Puts the Make Part dialog back where and as it was.
    /// </summary>
    private void ReturnToFather()
    {
      foreach( KeyValuePair<Control, bool> pair in mFatherState )
      {
        pair.Key.Enabled = pair.Value;
      }
      mFather.Change_location( 0.25, 0.33 );
      // Hidden rather than closed, so the same form can be filled and shown again.
      Hide();
    }

    private void OnOkB_Click( object sender, EventArgs e )
    {
      // Users cannot add rows, so Rows.Count has no placeholder row.
      TXRG_Param[] lParams = new TXRG_Param[ dataGridView1.Rows.Count ];
      for( int i = 0; i < lParams.Length; i++ )
      {
        DataGridViewRow row = dataGridView1.Rows[ i ];
        // An empty cell becomes "" and fails to parse; at the first failing row the error shows
        // and nothing is stored, so "12.5" is accepted but "abc" is not.
        if( !double.TryParse( Convert.ToString( row.Cells[ 2 ].Value ), out lParams[ i ].Value ) )
        {
          messageL.Text = mMessage.ACG_MessageGet( XRG_Messages.EXRM_ACG_Messages.EXRG_Error_ValidValue );
          return;
        }
        lParams[ i ].Name = Convert.ToString( row.Cells[ 0 ].Value );
        lParams[ i ].Unit = Convert.ToString( row.Cells[ 1 ].Value );
      }
      mOutputParams = lParams;
      // Restoring comes before enabling OK, since the restore would reset the Make Part dialog's
      // OK if that button was recorded at opening.
      ReturnToFather();
      mFather.OkB.Enabled = true;
      mFather.messageL.Text = "";
      mFather.InformUser( mFather.messageL, mMessage.ACG_MessageGet( XRG_Messages.EXRM_ACG_Messages.EXRG_FoundUserOk ), XRGUI_MsgType.Instruct );
    }

    private void OnCancelB_Click( object sender, EventArgs e )
    {
      ReturnToFather();
    }

    private void XRGSetParameters_FormClosing( object sender, FormClosingEventArgs e )
    {
      // Closing the window is a Cancel; the form stays for the Make Part dialog to dispose.
      if( e.CloseReason == CloseReason.UserClosing )
      {
        e.Cancel = true;
        OnCancelB_Click( sender, e );
      }
    }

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
      this.dataGridView1 = new DataGridView();
      this.ParamListColumn = new DataGridViewTextBoxColumn();
      this.UnitsColumn = new DataGridViewTextBoxColumn();
      this.ValueColumn = new DataGridViewTextBoxColumn();
      this.OkB = new Button();
      this.CancelB = new Button();
      this.messageL = new Label();
      ( ( System.ComponentModel.ISupportInitialize )( this.dataGridView1 ) ).BeginInit();
      this.SuspendLayout();
      //
      // dataGridView1
      //
      this.dataGridView1.AllowUserToAddRows = false;
      this.dataGridView1.AllowUserToDeleteRows = false;
      this.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
      this.dataGridView1.BackgroundColor = SystemColors.Control;
      this.dataGridView1.Columns.AddRange( new DataGridViewColumn[] {
        this.ParamListColumn,
        this.UnitsColumn,
        this.ValueColumn} );
      this.dataGridView1.Location = new Point( 5, 5 );
      this.dataGridView1.Name = "dataGridView1";
      this.dataGridView1.Size = new Size( 371, 250 );
      this.dataGridView1.TabIndex = 0;
      //
      // ParamListColumn
      //
      this.ParamListColumn.FillWeight = 120F;
      this.ParamListColumn.HeaderText = "Parameters List";
      this.ParamListColumn.Name = "ParamListColumn";
      this.ParamListColumn.ReadOnly = true;
      //
      // UnitsColumn
      //
      this.UnitsColumn.FillWeight = 30F;
      this.UnitsColumn.HeaderText = "Units";
      this.UnitsColumn.Name = "UnitsColumn";
      this.UnitsColumn.ReadOnly = true;
      //
      // ValueColumn
      //
      this.ValueColumn.FillWeight = 50F;
      this.ValueColumn.HeaderText = "Value";
      this.ValueColumn.Name = "ValueColumn";
      this.ValueColumn.DefaultCellStyle.BackColor = Color.YellowGreen;
      //
      // messageL
      //
      this.messageL.AutoSize = true;
      this.messageL.ForeColor = Color.Red;
      this.messageL.Location = new Point( 5, 262 );
      this.messageL.Name = "messageL";
      this.messageL.Size = new Size( 0, 17 );
      //
      // OkB
      //
      this.OkB.Location = new Point( 5, 285 );
      this.OkB.Name = "OkB";
      this.OkB.Size = new Size( 92, 28 );
      this.OkB.TabIndex = 1;
      this.OkB.UseVisualStyleBackColor = true;
      this.OkB.Click += new EventHandler( this.OnOkB_Click );
      //
      // CancelB
      //
      this.CancelB.Location = new Point( 283, 285 );
      this.CancelB.Name = "CancelB";
      this.CancelB.Size = new Size( 92, 28 );
      this.CancelB.TabIndex = 2;
      this.CancelB.UseVisualStyleBackColor = true;
      this.CancelB.Click += new EventHandler( this.OnCancelB_Click );
      //
      // XRGSetParameters
      //
      this.AutoScaleDimensions = new SizeF( 8F, 16F );
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size( 381, 320 );
      this.Controls.Add( this.dataGridView1 );
      this.Controls.Add( this.messageL );
      this.Controls.Add( this.OkB );
      this.Controls.Add( this.CancelB );
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "XRGSetParameters";
      this.StartPosition = FormStartPosition.CenterScreen;
      this.TopMost = true;
      this.FormClosing += new FormClosingEventHandler( this.XRGSetParameters_FormClosing );
      ( ( System.ComponentModel.ISupportInitialize )( this.dataGridView1 ) ).EndInit();
      this.ResumeLayout( false );
      this.PerformLayout();
    }
  }
}
