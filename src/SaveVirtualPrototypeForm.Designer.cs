namespace XRGUI
{
    partial class SaveVirtualPrototypeForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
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
            // SaveVirtualPrototypeForm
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
            this.Name = "SaveVirtualPrototypeForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Save Virtual Prototype";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SaveAsForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox mPath;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button mBrowse;
        private System.Windows.Forms.TextBox mNewName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button mSave;
        private System.Windows.Forms.Button mCancel;
        private System.Windows.Forms.FolderBrowserDialog mFolderBrowser;
    }
}
