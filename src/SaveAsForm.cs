/*
 * Dialog that collects a target folder and a new project name, then passes both, with the current
 * project path, to SaveAsUtil.SaveAs. Save stays disabled until both text boxes are non-empty, and
 * every way the form closes runs the caller's callback.
 */
using System;
using System.Windows.Forms;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;

namespace XRGUI {
	public class SaveAsForm : Form {
		public delegate void CallBackDelegate ( );
		private String mCurrProjPath;
		private String mCurrProjName;
		private CallBackDelegate callbackfunction;
		#region GUI

		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.mPath = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.mBrowse = new System.Windows.Forms.Button();
			this.mNewName = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.mSave = new System.Windows.Forms.Button();
			this.mCancel = new System.Windows.Forms.Button();
			this.mFolderBrowser = new System.Windows.Forms.FolderBrowserDialog();
			this.SuspendLayout();
			// 
			// mPath
			// 
			this.mPath.Location = new System.Drawing.Point(33, 54);
			this.mPath.Margin = new System.Windows.Forms.Padding(4);
			this.mPath.Name = "mPath";
			this.mPath.Size = new System.Drawing.Size(629, 22);
			this.mPath.TabIndex = 0;
			this.mPath.TextChanged += new System.EventHandler(this.FieldTextChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(29, 34);
			this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(101, 17);
			this.label1.TabIndex = 1;
			this.label1.Text = "New Location :";
			// 
			// mBrowse
			// 
			this.mBrowse.Location = new System.Drawing.Point(672, 52);
			this.mBrowse.Margin = new System.Windows.Forms.Padding(4);
			this.mBrowse.Name = "mBrowse";
			this.mBrowse.Size = new System.Drawing.Size(104, 28);
			this.mBrowse.TabIndex = 2;
			this.mBrowse.Text = "Browse";
			this.mBrowse.UseVisualStyleBackColor = true;
			this.mBrowse.Click += new System.EventHandler(this.mBrowse_Click);
			// 
			// mNewName
			// 
			this.mNewName.Location = new System.Drawing.Point(33, 121);
			this.mNewName.Margin = new System.Windows.Forms.Padding(4);
			this.mNewName.Name = "mNewName";
			this.mNewName.Size = new System.Drawing.Size(629, 22);
			this.mNewName.TabIndex = 3;
			this.mNewName.TextChanged += new System.EventHandler(this.FieldTextChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(29, 101);
			this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(84, 17);
			this.label2.TabIndex = 4;
			this.label2.Text = "New Name :";
			// 
			// mSave
			// 
			this.mSave.Location = new System.Drawing.Point(169, 236);
			this.mSave.Margin = new System.Windows.Forms.Padding(4);
			this.mSave.Name = "mSave";
			this.mSave.Size = new System.Drawing.Size(163, 43);
			this.mSave.TabIndex = 6;
			this.mSave.Text = "Save";
			this.mSave.UseVisualStyleBackColor = true;
			this.mSave.Click += new System.EventHandler(this.mSave_Click);
			this.mSave.Enabled = false;
			// 
			// mCancel
			// 
			this.mCancel.Location = new System.Drawing.Point(472, 236);
			this.mCancel.Margin = new System.Windows.Forms.Padding(4);
			this.mCancel.Name = "mCancel";
			this.mCancel.Size = new System.Drawing.Size(169, 43);
			this.mCancel.TabIndex = 7;
			this.mCancel.Text = "Cancel";
			this.mCancel.UseVisualStyleBackColor = true;
			this.mCancel.Click += new System.EventHandler(this.mCancel_Click);
			// 
			// SaveAsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(792, 297);
			this.Controls.Add(this.mCancel);
			this.Controls.Add(this.mSave);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.mNewName);
			this.Controls.Add(this.mBrowse);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.mPath);
			this.Margin = new System.Windows.Forms.Padding(4);
			this.Name = "SaveAsForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "SaveAs ";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.SaveAsForm_FormClosing );
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private TextBox mPath;
		private Label label1;
		private Button mBrowse;
		private TextBox mNewName;
		private Label label2;
		private Button mSave;
		private Button mCancel;
		private FolderBrowserDialog mFolderBrowser;

		#endregion

		/// <summary>
		/// str must contain a backslash, and mCurrProjName keeps that backslash, so "C:\wa\Board"
		/// gives "\Board". The folder box starts at the folder returned by SaveAsUtil.GetWorkArea.
		/// </summary>
		public SaveAsForm(String str, CallBackDelegate callback) {
			InitializeComponent();
			mPath.Text = XRGUI.XRGForms.SaveAsUtil.GetWorkArea();
			mCurrProjPath = str;
			callbackfunction = callback;
			mCurrProjName = mCurrProjPath.Substring(mCurrProjPath.LastIndexOf("\\"));
		}

		/// <summary>
		/// A cancelled folder dialog keeps the previous path. The Save state is then worked out
		/// with the same rule as FieldTextChanged.
		/// </summary>
		private void mBrowse_Click(object sender, EventArgs e) {
			if (mFolderBrowser.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
				mPath.Text = mFolderBrowser.SelectedPath;
			}
			if (mPath.Text.Length > 0 && mNewName.Text.Length > 0) {
				mSave.Enabled = true;
			} else {
				mSave.Enabled = false;
			}
		}

		/// <summary>
		/// When SaveAs returns false the form stays open so the user can correct the fields. On
		/// success, Close raises FormClosing.
		/// </summary>
		private void mSave_Click(object sender, EventArgs e) {
			this.BringToFront();
			bool ret = XRGUI.XRGForms.SaveAsUtil.SaveAs(mPath.Text, mNewName.Text, mCurrProjPath, false);

			if (!ret) {
				return;
			} else {
				this.Close();
			}
		}

		private void mCancel_Click(object sender, EventArgs e) {
			this.Close();
		}

		private void mSimulation_CheckedChanged(object sender, EventArgs e) {

		}

		private bool VerifyName(String aName) {
			bool nameOk = true;
			foreach (char aChar in aName.ToCharArray()) {
				if (!Char.IsDigit(aChar) && !Char.IsLetter(aChar) && aChar != '_') {
					nameOk = false;
					break;
				}
			}
			if (!nameOk) {
				MessageBox.Show("Use only digits , letters and underscore in project name" ,"Wrong Name",MessageBoxButtons.OK,MessageBoxIcon.Hand);
				return nameOk;
			}
			return nameOk;
		}

		/// <summary>
		/// Runs for Save, Cancel and the window's own close box alike, so the caller is notified
		/// whenever the form closes.
		/// </summary>
		private void SaveAsForm_FormClosing( object sender, FormClosingEventArgs e ) {
			callbackfunction.Invoke ( );
		}

		private void FieldTextChanged(object sender, EventArgs e) {
			if ( mPath.Text.Length > 0 && mNewName.Text.Length > 0 ) {
				mSave.Enabled = true;
			} else {
				mSave.Enabled = false;
			}
		}
	}
}
