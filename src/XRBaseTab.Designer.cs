namespace XRGUI
{
    partial class XRBaseTab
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        protected virtual void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XRGUI.XRBaseTab));
            this.dIcons = new System.Windows.Forms.ToolStrip();
            this.mName = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.dTreeIcons = new System.Windows.Forms.ImageList(this.components);
            this.Images = new System.Windows.Forms.ImageList(this.components);
            this.dLegend = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.dIcons.SuspendLayout();
            this.dLegend.SuspendLayout();
            this.SuspendLayout();
            // 
            // dIcons
            // 
            this.dIcons.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mName,
            this.toolStripSeparator1});
            this.dIcons.Location = new System.Drawing.Point(0, 0);
            this.dIcons.Name = "dIcons";
            this.dIcons.Size = new System.Drawing.Size(357, 25);
            this.dIcons.TabIndex = 1;
            // 
            // mName
            // 
            this.mName.BackColor = System.Drawing.SystemColors.Window;
            this.mName.Name = "mName";
            this.mName.Size = new System.Drawing.Size(0, 22);
            this.mName.Visible = false;
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            this.toolStripSeparator1.Visible = false;
            // 
            // dTreeIcons
            // 
            this.dTreeIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("dTreeIcons.ImageStream")));
            this.dTreeIcons.TransparentColor = System.Drawing.Color.White;
            this.dTreeIcons.Images.SetKeyName(0, "empty.bmp");
            this.dTreeIcons.Images.SetKeyName(1, "FactoryPart.bmp");
            this.dTreeIcons.Images.SetKeyName(2, "LibPart.bmp");
            this.dTreeIcons.Images.SetKeyName(3, "MissingFactoryPart.bmp");
            this.dTreeIcons.Images.SetKeyName(4, "PartialFactoryPart.bmp");
            this.dTreeIcons.Images.SetKeyName(5, "PkgLeaf.bmp");
            this.dTreeIcons.Images.SetKeyName(6, "PkgNode.bmp");
            this.dTreeIcons.Images.SetKeyName(7, "Refdes1.bmp");
            this.dTreeIcons.Images.SetKeyName(8, "Refdes2.bmp");
            this.dTreeIcons.Images.SetKeyName(9, "Refdes3.bmp");
            this.dTreeIcons.Images.SetKeyName(10, "Refdes4.bmp");
            this.dTreeIcons.Images.SetKeyName(11, "Refdes.bmp");
            this.dTreeIcons.Images.SetKeyName(12, "SelectedLibPart.bmp");
            this.dTreeIcons.Images.SetKeyName(13, "SelectedUnknownLibPart.bmp");
            this.dTreeIcons.Images.SetKeyName(14, "Series.bmp");
            this.dTreeIcons.Images.SetKeyName(15, "UnknownFactoryPart.bmp");
            this.dTreeIcons.Images.SetKeyName(16, "UnknownLibPart.bmp");
            this.dTreeIcons.Images.SetKeyName(17, "Vendor.bmp");
            this.dTreeIcons.Images.SetKeyName(18, "SelectedUserLibPart.bmp");
            this.dTreeIcons.Images.SetKeyName(19, "UserLibPart.bmp");
            this.dTreeIcons.Images.SetKeyName(20, "User.bmp");
            // 
            // Images
            // 
            this.Images.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("Images.ImageStream")));
            this.Images.TransparentColor = System.Drawing.Color.Magenta;
            this.Images.Images.SetKeyName(0, "Zoom.png");
            this.Images.Images.SetKeyName(1, "AddFactoryPart.png");
            this.Images.Images.SetKeyName(2, "AddUserPart.png");
            this.Images.Images.SetKeyName(3, "Animation.png");
            this.Images.Images.SetKeyName(4, "ChangeSelect.bmp");
            this.Images.Images.SetKeyName(5, "Colored.png");
            this.Images.Images.SetKeyName(6, "Details.png");
            this.Images.Images.SetKeyName(7, "Failed.bmp");
            this.Images.Images.SetKeyName(8, "FullScreen.png");
            this.Images.Images.SetKeyName(9, "ListView.bmp");
            this.Images.Images.SetKeyName(10, "MakeModel.bmp");
            this.Images.Images.SetKeyName(11, "Move.png");
            this.Images.Images.SetKeyName(12, "NewProject.png");
            this.Images.Images.SetKeyName(13, "NoMapping.png");
            this.Images.Images.SetKeyName(14, "OpenProject.png");
            this.Images.Images.SetKeyName(15, "Pan.png");
            this.Images.Images.SetKeyName(16, "Partial.bmp");
            this.Images.Images.SetKeyName(17, "PartNumbers.bmp");
            this.Images.Images.SetKeyName(18, "ReadFile.png");
            this.Images.Images.SetKeyName(19, "Rotate.png");
            this.Images.Images.SetKeyName(20, "SaveProject.png");
            this.Images.Images.SetKeyName(21, "Select.bmp");
            this.Images.Images.SetKeyName(22, "Select_old.bmp");
            this.Images.Images.SetKeyName(23, "TreeView.bmp");
            this.Images.Images.SetKeyName(24, "Try.bmp");
            this.Images.Images.SetKeyName(25, "Unknown.bmp");
            this.Images.Images.SetKeyName(26, "UserTree.bmp");
            this.Images.Images.SetKeyName(27, "VendorTree.bmp");
            this.Images.Images.SetKeyName(28, "Expand.bmp");
            this.Images.Images.SetKeyName(29, "StressMap.png");
            this.Images.Images.SetKeyName(30, "Simulate.png");
            this.Images.Images.SetKeyName(31, "GeometricTree.bmp");
            // 
            // dLegend
            // 
            this.dLegend.BackColor = System.Drawing.SystemColors.Control;
            this.dLegend.CanOverflow = false;
            this.dLegend.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dLegend.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.dLegend.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.dLegend.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.toolStripSeparator2});
            this.dLegend.Location = new System.Drawing.Point(0, 365);
            this.dLegend.Name = "dLegend";
            this.dLegend.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.dLegend.Size = new System.Drawing.Size(357, 25);
            this.dLegend.TabIndex = 3;
            this.dLegend.Text = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.ForeColor = System.Drawing.Color.Black;
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(0, 22);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // XRBaseTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.dLegend);
            this.ForeColor = System.Drawing.SystemColors.Window;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "XRBaseTab";
            this.Size = new System.Drawing.Size(357, 390);
            this.dIcons.ResumeLayout(false);
            this.dIcons.PerformLayout();
            this.dLegend.ResumeLayout(false);
            this.dLegend.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        protected MyScrollTree dTView;
        protected System.Windows.Forms.ToolStrip dIcons;
        protected System.Windows.Forms.ToolStripLabel mName;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        protected System.Windows.Forms.ImageList dTreeIcons;
        protected System.Windows.Forms.ImageList Images;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        protected System.Windows.Forms.ToolStrip dLegend;
    }
}
