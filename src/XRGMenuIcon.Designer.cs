using System.Drawing;
using System.Windows.Forms;

namespace XRGUI
{
	public partial class XRGMenuIcon
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			dIcons = new XRGIcons (this);
			dMenu = new XRGMenu (this);
			ToolStripMenuItem = new ToolStripMenuItem();
			ToolStripComboBox = new ToolStripComboBox();
			toolStripMenuItem1 = new ToolStripMenuItem();
			openFileDialog1 = new OpenFileDialog();
			this.SuspendLayout();
			// dMenu
			//
			this.dMenu.Location = new System.Drawing.Point(0, 0);
			this.dMenu.Name = "dMenu";
			this.dMenu.Size = new System.Drawing.Size(587, 24);
			this.dMenu.TabIndex = 0;
			this.dMenu.Text = "dMenu";
			// dIcons
			//
			this.dIcons.Location = new System.Drawing.Point(0, 24);
			this.dIcons.Name = "dIcons";
			this.dIcons.Size = new System.Drawing.Size(587, 25);
			this.dIcons.TabIndex = 1;
			this.dIcons.Text = "dIcons";
			// ToolStripMenuItem
			// 
			this.ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripComboBox});
			this.ToolStripMenuItem.Name = "ToolStripMenuItem";
			this.ToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
			this.ToolStripMenuItem.Text = "Results Display";
			// ToolStripComboBox
			// 
			this.ToolStripComboBox.Items.AddRange(new object[] {
            "Failed Components",
            "Contour Display",
            "Animation"});
			this.ToolStripComboBox.Name = "ToolStripComboBox";
			this.ToolStripComboBox.Size = new System.Drawing.Size(121, 21);
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.DefaultExt = "prt";
			this.openFileDialog1.Filter = "PRT Files (*.prt)|*.prt*|Step files (*.stp)|*.stp|IGES files (*.igs)|(*.igs) |ASI" +
				"C (*.sat) | (*.sat) | Parasolid (*.x_t) |(*.x_t)";
			this.openFileDialog1.Title = "Choose Encloser";
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(32, 19);
			// 
			// XRGMenuIcon
			// 
			this.Controls.Add(this.dIcons);
			this.Controls.Add(this.dMenu);
			this.Name = "XRGMenuIcon";
			this.Size = new System.Drawing.Size(587, 48);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private ToolStripMenuItem ToolStripMenuItem;

		private ToolStripComboBox ToolStripComboBox;

		private ToolStripMenuItem toolStripMenuItem1;

		private OpenFileDialog openFileDialog1;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// Both strips are created in InitializeComponent with this control as owner. The menu sits
        /// at the top and the icon strip directly below it, 24 pixels down.
        /// </summary>
        public XRGIcons dIcons;

        public XRGMenu dMenu;
	}
}
