/*
 * Builds the application's top menu bar and ties each item to the owning XRGMenuIcon. Item text
 * comes from the message table reached through the owner's own owner, images come from the owner's
 * icon collection, and most Click handlers forward to a like-named method on the owner. During
 * construction the owner's application type picks what the New item does and decides whether the
 * View menu, with its jig and enclosure items, exists at all. Each public DeactivateMenusMenu
 * method writes a fixed pattern of Enabled flags. Items a method leaves out keep their earlier
 * state, so the last call made decides what the user sees. The three jig items are kept to a
 * single check mark by their click handlers and by SetJigState.
 */
namespace XRGUI
{
	#region Usings

	using System;
	using System.Drawing;
	using System.Windows.Forms;

	using XRHPanel;

	#endregion Usings

	/// <summary>
	/// Every menu item is created once, in the constructor. After that the owner only calls the
	/// state methods, SetJigState and EnclosureVis, which change Enabled and Checked on those same
	/// instances.
	/// </summary>
	public sealed class XRGMenu : MenuStrip
	{
		#region Instance Variables

		// Used to set the images

		public XRGMenuIcon mFather;

		// Predefined messages
		private XRG_Messages mMessage;

		#region File Menu

		private ToolStripMenuItem mFile;

		// SUB-ITEMS
		private ToolStripMenuItem mNewProject;
		private ToolStripMenuItem mOpenProject;
		private ToolStripMenuItem mCloseProject;
		private ToolStripSeparator mSeperatorProjectSave;

		private ToolStripMenuItem mSave;
		private ToolStripMenuItem mSaveAs;
		private ToolStripMenuItem mShrinkProject;
		private ToolStripMenuItem mExport;
		// PARTS
		private ToolStripMenuItem mPartExport;
		// ASSEMBLY
		private ToolStripMenuItem mAssemblyExport;
		private ToolStripMenuItem mScreenCapture;

		private ToolStripSeparator mSeperatorSaveViewImportedFile;
		/// <summary>
		/// Created only when the application type is EXRG_PE, and null for every other type.
		/// </summary>
		private ToolStripMenuItem mViewImportedFile;

		private ToolStripSeparator mSeperatorPropertiesExit;
		private ToolStripMenuItem mExit;
		/// <summary>
		/// The constructor does not create these two items. They are public so outside code can
		/// assign them. Every state method that reads them dereferences them, unconditionally in
		/// the _AfterSim, _InSimulation, _UnableSim and _AfterSimNoPostAdvanced methods, so they
		/// must be assigned before those methods run.
		/// </summary>
		public ToolStripMenuItem mPostSimAdvancedViewMode;
		public ToolStripMenuItem mPostSimAdvancedOptions;

		#endregion File Menu

		#region ACG (Active Component Gallery) Menu

		private ToolStripMenuItem mACG;

		// SUB-ITEMS
		private ToolStripSeparator mSeperatorSearchPart;

		/// <summary>
		/// Every state method that touches these three ACG items sets all of them to the same
		/// value, so they are enabled or disabled as a group.
		/// </summary>
		private ToolStripMenuItem mAddFactoryPart;
		private ToolStripMenuItem mAddMapping;
		private ToolStripMenuItem mAddUserPart;

		#endregion ACG (Active Component Gallery) Menu

		#region Import Menu

		private ToolStripMenuItem mImport;

		// SUB-ITEMS
		private ToolStripMenuItem mImportMapping;
		/// <summary>
		/// Only DeactivateMenusMenu15, 16 and 18 change this item's Enabled flag; every other state
		/// method leaves it as it was.
		/// </summary>
		private ToolStripMenuItem mImportLibrary;

		#endregion Import Menu

		#region Tools Menu

		private ToolStripMenuItem mTools;

		// SUB-ITEMS
		private ToolStripMenuItem mOptions;

		#endregion Tools Menu

		#region View Menu

		private ToolStripMenuItem mView;

		// SUB-ITEMS
		private ToolStripMenuItem mFullScreen;

		/// <summary>
		/// The View-menu fields from here down are built only for the Simulator and Both
		/// application types. For EXRG_PE they stay null, so SetJigState and EnclosureVis must not
		/// be used in that mode.
		/// </summary>
		private ToolStripMenuItem mRegionalZoom;
		private ToolStripMenuItem mRegionalUnZoom;
		private ToolStripSeparator mSeperatorZoomMove;
		private ToolStripSeparator mSeperatorDisplayMode;
		private ToolStripMenuItem mEnclosureVis;
		private ToolStripMenuItem mEnclosureTransp;
		private ToolStripMenuItem mJigsState;
		private ToolStripMenuItem mJigsSimple;
		private ToolStripMenuItem mJigsComplex;
		private ToolStripMenuItem mJigsOff;

		private ToolStripMenuItem mRendering;

		#endregion View Menu

		#region Help Menu

		private ToolStripMenuItem mHelp;

		private ToolStripMenuItem mXRobustHelp;

		private ToolStripMenuItem mAboutXRobust;

		#endregion Help Menu

		#endregion Instance Variables

		#region Constructors and Destructor

		/// <summary>
		/// Needs aFather and aFather.mFather to be non-null, because the message table and the
		/// application type are read through them before any item is built. Items go onto the bar
		/// in the order File, ACG, Import, Tools, View (when built), Help.
		/// </summary>
		public XRGMenu(XRGMenuIcon aFather)
		{
			mFather = aFather;
			// The message table is cached once here, and every MenuIcon_NameGet call below, and
			// nowhere else in the class, reads through this field.
			mMessage = mFather.mFather.GetMessage;

			#region File Menu

			mFile = new ToolStripMenuItem();
			mFile.Name = "mFile";
			mFile.Text = mMessage.MenuIcon_NameGet
				(XRG_Messages.ExrmMenuIcons.EXRM_MFile);

			mNewProject = new ToolStripMenuItem();
			mNewProject.Name = "mNewProject";
			// Images are looked up by key in the owner's image list. A key that is not in the
			// collection yields a null image, and the item then shows text only.
			mNewProject.Image =
				aFather.dIcons.ImagesCollection.Images["NewProject.png"];

			// In EXRG_PE mode the same item and field are reused for importing: it shows the
			// import text and calls ImportProject. In other modes it shows the new-project text
			// and calls NewProject. The state methods toggle the field either way, so both
			// variants share one enable rule.
			if (mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_PE)
			{
				mNewProject.Text = mMessage.MenuIcon_NameGet
					(XRG_Messages.ExrmMenuIcons.EXRM_MImportProject);
				mNewProject.Click += new EventHandler(mImportProject_Click);
			}
			else
			{
				mNewProject.Text = mMessage.MenuIcon_NameGet
					(XRG_Messages.ExrmMenuIcons.EXRM_MNewProject);
				mNewProject.Click += new EventHandler(mNewProject_Click);
			}
			mOpenProject = new ToolStripMenuItem();
			mOpenProject.Name = "mOpenProject";
			mOpenProject.Image =
				aFather.dIcons.ImagesCollection.Images["OpenProject.png"];
			mOpenProject.Text = mMessage.MenuIcon_NameGet
				(XRG_Messages.ExrmMenuIcons.EXRM_MOpenProject);
			mOpenProject.Click += new EventHandler(mOpenProject_Click);
						
			mCloseProject = new ToolStripMenuItem();
			mCloseProject.Name = "mCloseProject";
			mCloseProject.Image = aFather.dIcons.ImagesCollection.Images
				["close.png"];
			mCloseProject.Text = mMessage.MenuIcon_NameGet
				(XRG_Messages.ExrmMenuIcons.EXRM_MCloseProject);
			mCloseProject.Click += new EventHandler(mCloseProject_Click);
			mSeperatorProjectSave = new ToolStripSeparator();
			mSeperatorProjectSave.Name = "mSeperatorProjectSave";

			mSave = new ToolStripMenuItem();
			mSave.Name = "mSave";
			mSave.Image = aFather.dIcons.ImagesCollection.Images["disk.png"];
			mSave.Text = mMessage.MenuIcon_NameGet
				(XRG_Messages.ExrmMenuIcons.EXRM_MSave);
			mSave.Click += new EventHandler(mSave_Click);
						
			mSaveAs = new ToolStripMenuItem();
			mSaveAs.Name = "mSaveAs";
			mSaveAs.Image = aFather.dIcons.ImagesCollection.Images["save_as.png"];
			mSaveAs.Text = mMessage.MenuIcon_NameGet(XRG_Messages.ExrmMenuIcons.EXRM_MSaveAs);
			mSaveAs.Click += new EventHandler(mSaveAs_Click);
						
			mScreenCapture = new ToolStripMenuItem();
			mScreenCapture.Name = "mScreenCapture";
			mScreenCapture.Image =
				aFather.dIcons.ImagesCollection.Images["camera.png"];
			mScreenCapture.Text = mMessage.MenuIcon_NameGet
				(XRG_Messages.ExrmMenuIcons.EXRM_MScreenCapture);
			mScreenCapture.Click += new EventHandler(mScreenCapture_Click);
						
			// No Click handler is attached to the export item itself. It only opens its drop-down,
			// and disabling it in the state methods also blocks both export sub-items.
			mExport = new ToolStripMenuItem();
			mExport.Name = "mExport";
			mExport.Text = mMessage.MenuIcon_NameGet
				(XRG_Messages.ExrmMenuIcons.EXRM_MExport);
						
			mShrinkProject = new ToolStripMenuItem();
			mShrinkProject.Name = "mShrinkProject";
			mShrinkProject.Text = mMessage.MenuIcon_NameGet
				(XRG_Messages.ExrmMenuIcons.EXRM_MShrinkProject);
			mShrinkProject.Click += new EventHandler(mShrinkProject_Click);
						
			mPartExport = new ToolStripMenuItem();
			mPartExport.Name = "mPartExport";
			mPartExport.Text = mMessage.MenuIcon_NameGet
				(XRG_Messages.ExrmMenuIcons.EXRM_MPartExport);
			mAssemblyExport = new ToolStripMenuItem();
			mAssemblyExport.Name = "mAssemblyExport";
			mAssemblyExport.Text = mMessage.MenuIcon_NameGet
				(XRG_Messages.ExrmMenuIcons.EXRM_MAssemblyExport);

			mExport.DropDownItems.Add(mPartExport);
			mExport.DropDownItems.Add(mAssemblyExport);


			// Part export goes through mPartExport_Click, which calls mExport_Click. Assembly
			// export is wired to mExport_Click directly. Either sub-item therefore fires the same
			// export transition.
			mPartExport.Click += new EventHandler(mPartExport_Click);
			mAssemblyExport.Click += new EventHandler(mExport_Click);

			// Like the New/Import choice above, this is decided once from the application type.
			// Changing the type after construction does not add or remove the item.
			if (mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_PE)
			{
				mSeperatorSaveViewImportedFile = new ToolStripSeparator();
				mSeperatorSaveViewImportedFile.Name = "mSeperatorSaveProperties";

				mViewImportedFile = new ToolStripMenuItem();
				mViewImportedFile.Name = "mViewImportedFile";
				mViewImportedFile.Image =
					aFather.dIcons.ImagesCollection.Images["viewinput.png"];
				mViewImportedFile.Text = mMessage.MenuIcon_NameGet
					(XRG_Messages.ExrmMenuIcons.EXRM_MViewImportedFile);
				mViewImportedFile.Click += new EventHandler
					(mViewImportedFile_Click);
			}

			mSeperatorPropertiesExit = new ToolStripSeparator();
			mSeperatorPropertiesExit.Name = "mSeperatorPropertiesExit";

			mExit = new ToolStripMenuItem()
			{
				Name = "mExit",
				Image = aFather.dIcons.ImagesCollection.Images["cancel.png"],
				Text = mMessage.MenuIcon_NameGet(XRG_Messages.ExrmMenuIcons.EXRM_MExit)
			};
			mExit.Click += new EventHandler(mExit_Click);

			// The File drop-down receives the screen capture item, a separator and Exit, in that
			// order. The project items above stay reachable through their fields for the state
			// methods.
			mFile.DropDownItems.Add(mScreenCapture);
			mFile.DropDownItems.Add(mSeperatorPropertiesExit);
			mFile.DropDownItems.Add(mExit);
			this.Items.Add(mFile);

			#endregion File Menu

			#region ACG (Active Component Gallery) Menu

			// The ACG drop-down opens with a separator, followed by the three add items, in the
			// order they are added below.
			mACG = new ToolStripMenuItem();
			mACG.Name = "mACG";
			mACG.Text = mMessage.MenuIcon_NameGet
				(XRG_Messages.ExrmMenuIcons.EXRM_MACG);
			mImportMapping = new ToolStripMenuItem();
			mImportMapping.Name = "mImportMapping";
			mImportMapping.Text = mMessage.MenuIcon_NameGet
				(XRG_Messages.ExrmMenuIcons.EXRM_MExportPartMapping);
			mImportMapping.Click += new EventHandler(mImportMapping_Click);
			mSeperatorSearchPart = new ToolStripSeparator();
			mSeperatorSearchPart.Name = "mSeperatorSearchPart";
			mSeperatorSearchPart = new ToolStripSeparator();
			mSeperatorSearchPart.Name = "mSeperatorSearchPart";
						
			mAddFactoryPart = new ToolStripMenuItem();
			mAddFactoryPart.Name = "mAddFactoryPart";
			mAddFactoryPart.Image = mFather.dIcons.ImagesCollection.Images
				["AddFactoryPart.png"];
			mAddFactoryPart.Text = mMessage.MenuIcon_NameGet
				(XRG_Messages.ExrmMenuIcons.EXRM_MAddFactoryPart);
			mAddFactoryPart.Click += new EventHandler
				(mAddFactoryPart_Click);
						
			mAddMapping = new ToolStripMenuItem();
			mAddMapping.Name = "mAddMapping";
			mAddMapping.Image = mFather.dIcons.ImagesCollection.Images
				["AddMapping.png"];
			mAddMapping.Text = mMessage.MenuIcon_NameGet(XRG_Messages.ExrmMenuIcons.EXRM_MAddMapping);
			mAddMapping.Click += new EventHandler(mAddMapping_Click);
						
			mAddUserPart = new ToolStripMenuItem();
			mAddUserPart.Name = "mAddUserPart";
			mAddUserPart.Image = mFather.dIcons.ImagesCollection.Images
				["AddUserPart.png"];
			mAddUserPart.Text = mMessage.MenuIcon_NameGet
				(XRG_Messages.ExrmMenuIcons.EXRM_MAddUserPart);
			mAddUserPart.Click += new EventHandler(mAddUserPart_Click);

			mACG.DropDownItems.Add(mSeperatorSearchPart);
			mACG.DropDownItems.Add(mAddFactoryPart);
			mACG.DropDownItems.Add(mAddMapping);
			mACG.DropDownItems.Add(mAddUserPart);
			this.Items.Add(mACG);


			#endregion ACG (Active Component Gallery) Menu

			#region Import Menu

			mImport = new ToolStripMenuItem();
			mImport.Name = "mImport";
			mImport.Text = mMessage.MenuIcon_NameGet
				(XRG_Messages.ExrmMenuIcons.EXRM_MImport);
			// Assigning the field again makes it refer to this Import-menu item. From here on,
			// every state method that toggles mImportMapping acts on this instance.
			mImportMapping = new ToolStripMenuItem();
			mImportMapping.Name = "mImportMapping";
			mImportMapping.Image =
				mFather.dIcons.ImagesCollection.Images["ImportMapping.png"];
			mImportMapping.Text = mMessage.MenuIcon_NameGet
				(XRG_Messages.ExrmMenuIcons.EXRM_MImportMapping);
			mImportMapping.Click += new EventHandler(mImportMapping_Click);
				
			mImportLibrary = new ToolStripMenuItem();
			mImportLibrary.Name = "mImportLibrary";
			mImportLibrary.Image =
				mFather.dIcons.ImagesCollection.Images["ImportLibrary.png"];
			mImportLibrary.Text = mMessage.MenuIcon_NameGet
				(XRG_Messages.ExrmMenuIcons.EXRM_MImportLibrary);
			mImportLibrary.Click += new EventHandler(mImportLibrary_Click);

			// The Import drop-down lists the mapping import first and the library import second.
			mImport.DropDownItems.Add(mImportMapping);
			mImport.DropDownItems.Add(mImportLibrary);
			this.Items.Add(mImport);

			#endregion Import Menu

			#region Tools Menu

			mTools = new ToolStripMenuItem();
			mTools.Name = "mTools";
			mTools.Text = mMessage.MenuIcon_NameGet
				(XRG_Messages.ExrmMenuIcons.EXRM_MTools);
			mOptions = new ToolStripMenuItem();
			mOptions.Name = "mOptions";
			mOptions.Image =
				aFather.dIcons.ImagesCollection.Images["toolsoptions.png"];
			mOptions.Text = mMessage.MenuIcon_NameGet
				(XRG_Messages.ExrmMenuIcons.EXRM_MOptions);
			mOptions.Click += new EventHandler(mOptions_Click);

			mTools.DropDownItems.Add(mOptions);
			this.Items.Add(mTools);

			#endregion Tools Menu

			#region View and Help Menus

			// The whole View menu exists only for EXRG_Simulator and EXRG_Both. Any other type,
			// including EXRG_PE, gets no View menu on the bar.
			if ((mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Simulator)
				|| (mFather.mFather.AppType ==
				EXR_ApplicationFlow.EXRG_Both))
			{
				mView = new ToolStripMenuItem();
				mView.Name = "mView";
				mView.Text = mMessage.MenuIcon_NameGet
					(XRG_Messages.ExrmMenuIcons.EXRM_MView);
				mFullScreen = new ToolStripMenuItem();
				mFullScreen.Name = "mFullScreen";
				mFullScreen.Image =
					mFather.dIcons.ImagesCollection.Images["full_screen.png"];
				mFullScreen.Text = mMessage.MenuIcon_NameGet
					(XRG_Messages.ExrmMenuIcons.EXRM_MFullScreen);
				mFullScreen.Click += new EventHandler(mFullScreen_Click);
				mRegionalZoom = new ToolStripMenuItem();
				mRegionalZoom.Name = "mRegionalZoom";
				mRegionalZoom.Image =
					mFather.dIcons.ImagesCollection.Images["zoom_in.png"];
				mRegionalZoom.Text = mMessage.MenuIcon_NameGet
					(XRG_Messages.ExrmMenuIcons.EXRM_RegionalZoom);
				mRegionalZoom.Click += new EventHandler(mRegionalZoom_Click);
						
				mRegionalUnZoom = new ToolStripMenuItem();
				mRegionalUnZoom.Name = "mRegionalUnZoom";
				mRegionalUnZoom.Image =
					mFather.dIcons.ImagesCollection.Images["zoom_out.png"];
				mRegionalUnZoom.Text = mMessage.MenuIcon_NameGet
					(XRG_Messages.ExrmMenuIcons.EXRM_RegionalUnZoom);
				mRegionalUnZoom.Click += new EventHandler(mRegionalUnZoom_Click);

				mSeperatorZoomMove = new ToolStripSeparator();
				mSeperatorZoomMove.Name = "mSeperatorZoomMove";
				mSeperatorDisplayMode = new ToolStripSeparator();
				mSeperatorDisplayMode.Name = "mSeperatorDisplayMode";

				mJigsSimple = new ToolStripMenuItem();
				// With CheckOnClick the check mark toggles before Click runs. The handler then
				// checks the item clicked and clears the other two, so one of the three is checked.
				mJigsSimple.CheckOnClick = true;
				mJigsSimple.Name = "mJigsSimple";
				mJigsSimple.Size = new System.Drawing.Size(152, 22);
				mJigsSimple.Text = "Simple";
				mJigsSimple.Click += new System.EventHandler(this.JigSimple_Click);

				mJigsComplex = new ToolStripMenuItem();
				mJigsComplex.CheckOnClick = true;
				mJigsComplex.Name = "mJigsComplex";
				mJigsComplex.Size = new System.Drawing.Size(152, 22);
				mJigsComplex.Text = "Complex";
				mJigsComplex.Click += new System.EventHandler(this.JigComplex_Click);

				mJigsOff = new ToolStripMenuItem();
				mJigsOff.CheckOnClick = true;
				mJigsOff.Name = "mJigsOff";
				mJigsOff.Size = new System.Drawing.Size(152, 22);
				mJigsOff.Text = "Off";
				mJigsOff.Click += new System.EventHandler(this.JigOff_Click);

				// Parent submenu holding the three jig options. It has no handler of its own and
				// only opens the list.
				mJigsState = new ToolStripMenuItem();
				mJigsState.DropDownItems.AddRange(new ToolStripItem[] { mJigsSimple, mJigsComplex, mJigsOff });
				mJigsState.Name = "mJigsState";
				mJigsState.Size = new System.Drawing.Size(152, 22);
				mJigsState.Text = "Constrains";
				mJigsState.Image = mFather.dIcons.ImagesCollection.Images["jigs_state.png"];

				mRendering = new ToolStripMenuItem();
				mRendering.Name = "mRendering";
				mRendering.Text = mMessage.MenuIcon_NameGet
					(XRG_Messages.ExrmMenuIcons.EXRM_MRendering);
				mRendering.Click += new EventHandler(mRendering_Click);

				// The two enclosure items toggle their own check mark on click but have no Click
				// handler. The visibility item can also be set from outside through the
				// EnclosureVis property.
				mEnclosureVis = new ToolStripMenuItem();
				mEnclosureVis.CheckOnClick = true;
				mEnclosureVis.Name = "mEnclosureVis";
				mEnclosureVis.Size = new System.Drawing.Size(152, 22);
				mEnclosureVis.Text = "Enclosure Visibility";

				mEnclosureTransp = new ToolStripMenuItem();
				mEnclosureTransp.CheckOnClick = true;
				mEnclosureTransp.Name = "mEnclosureTransp";
				mEnclosureTransp.Size = new System.Drawing.Size(152, 22);
				mEnclosureTransp.Text = "Enclosure Transparency";


				// The View drop-down receives regional zoom, regional unzoom, a separator, full
				// screen and the Constrains submenu, in that order.
				this.Items.Add(mView);
				mView.DropDownItems.Add(mRegionalZoom);
				mView.DropDownItems.Add(mRegionalUnZoom);
				mView.DropDownItems.Add(mSeperatorDisplayMode);
				mView.DropDownItems.Add(mFullScreen);
				mView.DropDownItems.Add(mJigsState);
			}

			// Help is built for every application type, and its drop-down receives the About item.
			mHelp = new ToolStripMenuItem()
			{
				Name = "mHelp",
				Text = mMessage.MenuIcon_NameGet(XRG_Messages.ExrmMenuIcons.EXRM_MHelp)
			};

			mXRobustHelp = new ToolStripMenuItem();
			mXRobustHelp.Click += new EventHandler(mXRobustHelp_Click);
			mAboutXRobust = new ToolStripMenuItem();
			mAboutXRobust.Click += new EventHandler(mAboutXRobust_Click);

			mXRobustHelp.Name = "mXDModelHelp";
			mXRobustHelp.Text = mMessage.MenuIcon_NameGet
				(XRG_Messages.ExrmMenuIcons.EXRM_MXDModelHelp);
			mAboutXRobust.Name = "mAboutXDModel";
			mAboutXRobust.Text = mMessage.MenuIcon_NameGet
				(XRG_Messages.ExrmMenuIcons.EXRM_MAboutXDModel);
			mAboutXRobust.Image =
				aFather.dIcons.ImagesCollection.Images["about.png"];

			mHelp.DropDownItems.Add(mAboutXRobust);
			this.Items.Add(mHelp);

			#endregion View and Help Menus
		}

		#endregion Constructors and Destructor

		#region Activate/Deactive Menus functions

		/// <summary>
		/// State 0 disables every project item (new, open, close, save, save as, shrink, export)
		/// and keeps Exit, mapping import and the ACG add items enabled.
		/// </summary>
		public void DeactivateMenusMenu0() // 0
		{
			mNewProject.Enabled = false;
			mOpenProject.Enabled = false;
			mCloseProject.Enabled = false;
			mSave.Enabled = false;
			mSaveAs.Enabled = false;
			mShrinkProject.Enabled = false;
			mExport.Enabled = false;

			mExit.Enabled = true;
			// For the Simulator and Both types, both post-simulation items are turned off. For
			// other types those fields are not read at all.
			if (mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Simulator || mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Both)
			{
				mPostSimAdvancedViewMode.Enabled = false;
				mPostSimAdvancedOptions.Enabled = false;
			}
			mImportMapping.Enabled = true;
			mAddFactoryPart.Enabled = true;
			mAddMapping.Enabled = true;
			mAddUserPart.Enabled = true;
		}

		/// <summary>
		/// State 1 enables only New and Open among the project items; close, save, save as, shrink
		/// and export are off.
		/// </summary>
		public void DeactivateMenusMenu1() // 1
		{
			mNewProject.Enabled = true;
			mOpenProject.Enabled = true;
			mCloseProject.Enabled = false;
			mSave.Enabled = false;
			mShrinkProject.Enabled = false;
			mSaveAs.Enabled = false;
			mExport.Enabled = false;
			mExit.Enabled = true;
			if (mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Simulator || mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Both)
			{
				mPostSimAdvancedViewMode.Enabled = false;
				mPostSimAdvancedOptions.Enabled = false;
			}
			mImportMapping.Enabled = true;
			mAddFactoryPart.Enabled = true;
			mAddMapping.Enabled = true;
			mAddUserPart.Enabled = true;
		}

		/// <summary>
		/// State 2 enables close, save and save as but leaves Export off. It does not touch Shrink,
		/// so Shrink keeps whatever value an earlier call set.
		/// </summary>
		public void DeactivateMenusMenu2() // 2
		{
			mNewProject.Enabled = true;
			mOpenProject.Enabled = true;
			mCloseProject.Enabled = true;
			mSave.Enabled = true;
			mSaveAs.Enabled = true;
			mExport.Enabled = false;
			mExit.Enabled = true;
			if (mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Simulator || mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Both)
			{
				mPostSimAdvancedViewMode.Enabled = false;
				mPostSimAdvancedOptions.Enabled = false;
			}
			mImportMapping.Enabled = true;
			mAddFactoryPart.Enabled = true;
			mAddMapping.Enabled = true;
			mAddUserPart.Enabled = true;
		}

		/// <summary>
		/// State 3 enables every project item except Export.
		/// </summary>
		public void DeactivateMenusMenu3() // 3
		{
			mNewProject.Enabled = true;
			mOpenProject.Enabled = true;
			mCloseProject.Enabled = true;
			mSave.Enabled = true;
			mShrinkProject.Enabled = true;
			mSaveAs.Enabled = true;
			mExport.Enabled = false;
			mExit.Enabled = true;
			if (mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Simulator || mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Both)
			{
				mPostSimAdvancedViewMode.Enabled = false;
				mPostSimAdvancedOptions.Enabled = false;
			}
			mImportMapping.Enabled = true;
			mAddFactoryPart.Enabled = true;
			mAddMapping.Enabled = true;
			mAddUserPart.Enabled = true;
		}

		/// <summary>
		/// State 4 enables every project item, Export included, along with mapping import and the
		/// ACG add items.
		/// </summary>
		public void DeactivateMenusMenu4() // 4
		{
			mNewProject.Enabled = true;
			mOpenProject.Enabled = true;
			mCloseProject.Enabled = true;
			mSave.Enabled = true;
			mShrinkProject.Enabled = true;
			mSaveAs.Enabled = true;
			mExport.Enabled = true;
			mExit.Enabled = true;
			if (mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Simulator || mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Both)
			{
				mPostSimAdvancedViewMode.Enabled = false;
				mPostSimAdvancedOptions.Enabled = false;
			}
			mImportMapping.Enabled = true;
			mAddFactoryPart.Enabled = true;
			mAddMapping.Enabled = true;
			mAddUserPart.Enabled = true;
		}

		/// <summary>
		/// State 5 keeps New, Open and Export enabled but disables close, save, save as and shrink,
		/// and also the ACG add items.
		/// </summary>
		public void DeactivateMenusMenu5() // 5
		{
			mNewProject.Enabled = true;
			mOpenProject.Enabled = true;
			mCloseProject.Enabled = false;
			mSave.Enabled = false;
			mShrinkProject.Enabled = false;
			mSaveAs.Enabled = false;
			mExport.Enabled = true;
			mExit.Enabled = true;
			if (mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Simulator || mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Both)
			{
				mPostSimAdvancedViewMode.Enabled = false;
				mPostSimAdvancedOptions.Enabled = false;
			}
			mImportMapping.Enabled = true;
			mAddFactoryPart.Enabled = false;
			mAddMapping.Enabled = false;
			mAddUserPart.Enabled = false;
		}

		/// <summary>
		/// States 6 and 4 produce identical flags because this method only delegates.
		/// </summary>
		public void DeactivateMenusMenu6() // 6
		{
			DeactivateMenusMenu4();
		}

		/// <summary>
		/// State 7 enables every project item and disables the ACG add items. Among the
		/// post-simulation items it turns off only the view mode and leaves the options item
		/// unchanged.
		/// </summary>
		public void DeactivateMenusMenu7() // 7
		{
			mNewProject.Enabled = true;
			mOpenProject.Enabled = true;
			mCloseProject.Enabled = true;
			mSave.Enabled = true;
			mShrinkProject.Enabled = true;
			mSaveAs.Enabled = true;
			mExport.Enabled = true;
			mExit.Enabled = true;
			if (mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Simulator || mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Both)
			{
				mPostSimAdvancedViewMode.Enabled = false;
			}
			mImportMapping.Enabled = true;
			mAddFactoryPart.Enabled = false;
			mAddMapping.Enabled = false;
			mAddUserPart.Enabled = false;
		}

		/// <summary>
		/// State 8 is state 7 with the post-simulation options item also turned off.
		/// </summary>
		public void DeactivateMenusMenu8() // 8
		{
			mNewProject.Enabled = true;
			mOpenProject.Enabled = true;
			mCloseProject.Enabled = true;
			mSave.Enabled = true;
			mShrinkProject.Enabled = true;
			mSaveAs.Enabled = true;
			mExport.Enabled = true;
			mExit.Enabled = true;
			if (mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Simulator || mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Both)
			{
				mPostSimAdvancedViewMode.Enabled = false;
				mPostSimAdvancedOptions.Enabled = false;
			}
			mImportMapping.Enabled = true;
			mAddFactoryPart.Enabled = false;
			mAddMapping.Enabled = false;
			mAddUserPart.Enabled = false;
		}

		/// <summary>
		/// A partial update: it enables Save and Exit, disables both import items and the ACG add
		/// items, and leaves every other item as the previous state method set it.
		/// </summary>
		public void DeactivateMenusMenu18()
		{
			mSave.Enabled = true;
			mExit.Enabled = true;
			mImportMapping.Enabled = false;
			mImportLibrary.Enabled = false;
			mAddFactoryPart.Enabled = false;
			mAddMapping.Enabled = false;
			mAddUserPart.Enabled = false;
		}

		/// <summary>
		/// State 9 writes the same values as DeactivateMenusMenu4.
		/// </summary>
		public void DeactivateMenusMenu9() // 9
		{
			mNewProject.Enabled = true;
			mOpenProject.Enabled = true;
			mCloseProject.Enabled = true;
			mSave.Enabled = true;
			mShrinkProject.Enabled = true;
			mSaveAs.Enabled = true;
			mExport.Enabled = true;
			mExit.Enabled = true;
			if (mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Simulator || mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Both)
			{
				mPostSimAdvancedViewMode.Enabled = false;
				mPostSimAdvancedOptions.Enabled = false;
			}
			mImportMapping.Enabled = true;
			mAddFactoryPart.Enabled = true;
			mAddMapping.Enabled = true;
			mAddUserPart.Enabled = true;
		}

		/// <summary>
		/// State 10 disables every project item, Exit included, and mapping import, yet leaves the
		/// three ACG add items enabled.
		/// </summary>
		public void DeactivateMenusMenu10() // 10
		{
			mNewProject.Enabled = false;
			mOpenProject.Enabled = false;
			mCloseProject.Enabled = false;
			mSave.Enabled = false;
			mShrinkProject.Enabled = false;
			mSaveAs.Enabled = false;
			mExport.Enabled = false;
			mExit.Enabled = false;
			if (mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Simulator || mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Both)
			{
				mPostSimAdvancedViewMode.Enabled = false;
				mPostSimAdvancedOptions.Enabled = false;
			}
			mImportMapping.Enabled = false;
			mAddFactoryPart.Enabled = true;
			mAddMapping.Enabled = true;
			mAddUserPart.Enabled = true;
		}

		/// <summary>
		/// States 11 and 12 write the same values as DeactivateMenusMenu4.
		/// </summary>
		public void DeactivateMenusMenu11()
		{
			mNewProject.Enabled = true;
			mOpenProject.Enabled = true;
			mCloseProject.Enabled = true;
			mSave.Enabled = true;
			mShrinkProject.Enabled = true;
			mSaveAs.Enabled = true;
			mExport.Enabled = true;
			mExit.Enabled = true;
			if (mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Simulator || mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Both)
			{
				mPostSimAdvancedViewMode.Enabled = false;
				mPostSimAdvancedOptions.Enabled = false;
			}
			mImportMapping.Enabled = true;
			mAddFactoryPart.Enabled = true;
			mAddMapping.Enabled = true;
			mAddUserPart.Enabled = true;
		}

		public void DeactivateMenusMenu12()
		{
			mNewProject.Enabled = true;
			mOpenProject.Enabled = true;
			mCloseProject.Enabled = true;
			mSave.Enabled = true;
			mShrinkProject.Enabled = true;
			mSaveAs.Enabled = true;
			mExport.Enabled = true;
			mExit.Enabled = true;
			if (mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Simulator || mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Both)
			{
				mPostSimAdvancedViewMode.Enabled = false;
				mPostSimAdvancedOptions.Enabled = false;
			}
			mImportMapping.Enabled = true;
			mAddFactoryPart.Enabled = true;
			mAddMapping.Enabled = true;
			mAddUserPart.Enabled = true;
		}

		/// <summary>
		/// State 13 matches state 1 except that New is not touched and keeps its earlier value.
		/// </summary>
		public void DeactivateMenusMenu13()
		{
			mOpenProject.Enabled = true;
			mCloseProject.Enabled = false;
			mSave.Enabled = false;
			mShrinkProject.Enabled = false;
			mSaveAs.Enabled = false;
			mExport.Enabled = false;
			mExit.Enabled = true;
			if (mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Simulator || mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Both)
			{
				mPostSimAdvancedViewMode.Enabled = false;
				mPostSimAdvancedOptions.Enabled = false;
			}
			mImportMapping.Enabled = true;
			mAddFactoryPart.Enabled = true;
			mAddMapping.Enabled = true;
			mAddUserPart.Enabled = true;
		}
		/// <summary>
		/// State 14 enables open, close, save, shrink and save as but does not touch New or Export.
		/// </summary>
		public void DeactivateMenusMenu14()
		{
			mOpenProject.Enabled = true;
			mCloseProject.Enabled = true;
			mSave.Enabled = true;
			mShrinkProject.Enabled = true;
			mSaveAs.Enabled = true;
			mExit.Enabled = true;
			if (mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Simulator || mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Both)
			{
				mPostSimAdvancedViewMode.Enabled = false;
				mPostSimAdvancedOptions.Enabled = false;
			}
			mImportMapping.Enabled = true;
			mAddFactoryPart.Enabled = true;
			mAddMapping.Enabled = true;
			mAddUserPart.Enabled = true;
		}
		/// <summary>
		/// Disables only the ACG add items and both import items. All other items keep their
		/// current state.
		/// </summary>
		public void DeactivateMenusMenu15() // 15
		{
			mAddFactoryPart.Enabled = false;
			mAddMapping.Enabled = false;
			mAddUserPart.Enabled = false;
			mImportLibrary.Enabled = false;
			mImportMapping.Enabled = false;
		}

		/// <summary>
		/// The counterpart of state 15: it re-enables exactly the five items that state 15
		/// disables.
		/// </summary>
		public void DeactivateMenusMenu16() // 16
		{
			mAddFactoryPart.Enabled = true;
			mAddMapping.Enabled = true;
			mAddUserPart.Enabled = true;
			mImportLibrary.Enabled = true;
			mImportMapping.Enabled = true;
		}

		/// <summary>
		/// Enables the post-simulation view mode, keeps its options off, then asks the owner to
		/// refresh the input report icon color. It runs without checking the application type.
		/// </summary>
		public void DeactivateMenusMenu_AfterSim()
		{
			mPostSimAdvancedViewMode.Enabled = true;
			mPostSimAdvancedOptions.Enabled = false;
			mFather.SetInputReportIconColor();
		}

		/// <summary>
		/// Export is not touched here, so it keeps the value from the state that preceded the
		/// simulation. The ACG add items are disabled while mapping import stays enabled.
		/// </summary>
		public void DeactivateMenusMenu_InSimulation()
		{
			mNewProject.Enabled = false;
			mOpenProject.Enabled = false;
			mCloseProject.Enabled = false;
			mSave.Enabled = false;
			mSaveAs.Enabled = false;
			mShrinkProject.Enabled = false;
			mExit.Enabled = true;
			mFather.SetInputReportIconColor();
			mPostSimAdvancedViewMode.Enabled = false;
			mPostSimAdvancedOptions.Enabled = false;
			mImportMapping.Enabled = true;
			mAddFactoryPart.Enabled = false;
			mAddMapping.Enabled = false;
			mAddUserPart.Enabled = false;
		}

		/// <summary>
		/// Project availability comes from the owner. New and Open both follow EnableOpenProject
		/// (called once for each), and Close follows EnableCloseProject. Save, Shrink and Save As
		/// are forced on.
		/// </summary>
		public void DeactivateMenusMenu_UnableSim()
		{
			mNewProject.Enabled = mFather.EnableOpenProject();
			mOpenProject.Enabled = mFather.EnableOpenProject();
			mCloseProject.Enabled = mFather.EnableCloseProject();
			mSave.Enabled = true;
			mShrinkProject.Enabled = true;
			mSaveAs.Enabled = true;
			mExit.Enabled = true;
			mPostSimAdvancedViewMode.Enabled = false;
			mPostSimAdvancedOptions.Enabled = false;
			mFather.SetInputReportIconColor();
		}

		/// <summary>
		/// Turns off both post-simulation items regardless of the application type, then refreshes
		/// the icon color through the owner.
		/// </summary>
		public void DeactivateMenusMenu_AfterSimNoPostAdvanced()
		{
			mPostSimAdvancedViewMode.Enabled = false;
			mPostSimAdvancedOptions.Enabled = false;
			mFather.SetInputReportIconColor();
		}

		/// <summary>
		/// Applies state 7 first and then, for Simulator or Both, overrides the view mode to
		/// enabled. The order matters, because state 7 itself turns the view mode off.
		/// </summary>
		public void DeactivateMenusMenu17() // 17
		{
			DeactivateMenusMenu7();
			if (mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Simulator || mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Both)
			{
				mPostSimAdvancedViewMode.Enabled = true;
				mPostSimAdvancedOptions.Enabled = false;
			}
		}

		#endregion Activate/Deactive Menus functions

		#region Event Functions

		private void mNewProject_Click(object sender, EventArgs e)
		{
			mFather.NewProject();
		}

		private void mImportProject_Click(object sender, EventArgs e)
		{
			mFather.ImportProject();
		}

		private void mOpenProject_Click(object sender, EventArgs e)
		{
			mFather.OpenProject();
		}

		private void mCloseProject_Click(object sender, EventArgs e)
		{
			mFather.CloseProject();
		}

		private void mSave_Click(object sender, EventArgs e)
		{
			mFather.Save();
		}

		private void mSaveAs_Click(object sender, EventArgs e)
		{
			mFather.SaveAs();
		}

		private void mShrinkProject_Click(object sender, EventArgs e)
		{
			mFather.ShrinkProject();
		}

		private void mScreenCapture_Click(object sender, EventArgs e)
		{
			mFather.ScreenCapture();
		}

		/// <summary>
		/// Shares the assembly export path, so there is only one place where export is started.
		/// </summary>
		private void mPartExport_Click(object sender, EventArgs e)
		{
			mExport_Click(sender, e);
		}

		/// <summary>
		/// Unlike the other handlers, this one goes past the XRGMenuIcon and calls DoTransition on
		/// its owner with the export trigger.
		/// </summary>
		private void mExport_Click(object sender, EventArgs e)
		{
			mFather.mFather.DoTransition
                (EXRG_Trigger.EXRG_tM2MK_Export);
		}

		private void mViewImportedFile_Click(object sender, EventArgs e)
		{
			mFather.ViewImportedFile();
		}

		private void mExit_Click(object sender, EventArgs e)
		{
			mFather.Exit();
		}

		private void mReadIDF_Click(object sender, EventArgs e)
		{
			mFather.ReadIDF();
		}

		private void mViewIDF_Click(object sender, EventArgs e)
		{
			mFather.ViewIDF();
		}

		private void mMakeModel_Click(object sender, EventArgs e)
		{
			mFather.MakeModel();
		}

		private void mSimulationSetup_Click(object sender, EventArgs e)
		{
		}

		private void mRunSimulation_Click(object sender, EventArgs e)
		{
		}

		private void mGenerateMesh_Click(object sender, EventArgs e)
		{
			mFather.GenerateMesh();
		}

		private void mPostSimAdvancedViewMode_Click(object sender, EventArgs e)
		{
		}

		private void mContourDisplay_Click(object sender, EventArgs e)
		{
		}

		private void mAnimation_Click(object sender, EventArgs e)
		{
		}

		private void mFailedComponents_Click(object sender, EventArgs e)
		{
		}

		private void mImportMapping_Click(object sender, EventArgs e)
		{
			mFather.ImportMapping();
		}

		private void mImportLibrary_Click(object sender, EventArgs e)
		{
			mFather.ImportLibrary();
		}

		private void mAddFactoryPart_Click(object sender, EventArgs e)
		{
			mFather.AddFactoryPart();
		}

		private void mAddMapping_Click(object sender, EventArgs e)
		{
			mFather.AddMapping();
		}

		private void mSearchFactoryPart_Click(object sender, EventArgs e)
		{
		}

		private void mAddUserPart_Click(object sender, EventArgs e)
		{
			mFather.AddUserPart();
		}

		private void mSearchLibraryPart_Click(object sender, EventArgs e)
		{

			mFather.SearchLibraryPart();

		}

		private void mImportUser_Click(object sender, EventArgs e)
		{
			mFather.ImportUser();
		}

		private void mImportMechanicalPart_Click(object sender, EventArgs e)
		{
			mFather.ImportMechanical();
		}

		private void mDeletePart_Click(object sender, EventArgs e)
		{
			mFather.DeletePart();
		}

		private void mOptions_Click(object sender, EventArgs e)
		{
			mFather.Options();
		}

		private void mFullScreen_Click(object sender, EventArgs e)
		{
			mFather.FullScreen();
		}

		private void mZoom_Click(object sender, EventArgs e)
		{
			mFather.Zoom();
		}

		private void mRegionalZoom_Click(object sender, EventArgs e)
		{
			mFather.RegionZoom();
		}

		private void mRegionalUnZoom_Click(object sender, EventArgs e)
		{
		}

		private void mRepaint_Click(object sender, EventArgs e)
		{
			mFather.Repaint();
		}

		private void mRotate_Click(object sender, EventArgs e)
		{
			mFather.Rotate();
		}

		private void mPan_Click(object sender, EventArgs e)
		{
			mFather.Pan();
		}

		private void mOriginToggle_Click(object sender, EventArgs e)
		{
			mFather.OriginToggle();
		}

		/// <summary>
		/// Because of CheckOnClick, a repeat click on an already checked item has just unchecked
		/// it. Setting Checked to true restores the mark before the owner is told about the simple
		/// option.
		/// </summary>
		private void JigSimple_Click(object sender, System.EventArgs e)
		{
			mJigsSimple.Checked = true;
			mJigsComplex.Checked = false;
			mJigsOff.Checked = false;
			mFather.JigState(XRHPanel.EXRH_JigOption.EXRH_JO_Simple);
		}

		/// <summary>
		/// Same pattern as the simple handler: force this item checked, clear the other two, then
		/// pass the complex option to the owner.
		/// </summary>
		private void JigComplex_Click(object sender, System.EventArgs e)
		{
			mJigsComplex.Checked = true;
			mJigsSimple.Checked = false;
			mJigsOff.Checked = false;
			mFather.JigState(XRHPanel.EXRH_JigOption.EXRH_JO_Complex);
		}

		/// <summary>
		/// Same pattern again, for the off option.
		/// </summary>
		private void JigOff_Click(object sender, System.EventArgs e)
		{
			mJigsOff.Checked = true;
			mJigsComplex.Checked = false;
			mJigsSimple.Checked = false;
			mFather.JigState(XRHPanel.EXRH_JigOption.EXRH_JO_Off);
		}

		/// <summary>
		/// Mirrors a jig option chosen elsewhere onto the check marks. Setting Checked raises no
		/// Click, and the owner's JigState is not called, so the change does not feed back. All
		/// three are cleared first, so a value outside the three cases leaves none checked.
		/// </summary>
		public void SetJigState(XRHPanel.EXRH_JigOption state)
		{
			mJigsSimple.Checked = false;
			mJigsComplex.Checked = false;
			mJigsOff.Checked = false;
			switch (state)
			{
				case XRHPanel.EXRH_JigOption.EXRH_JO_Simple:
					mJigsSimple.Checked = true;
					break;

				case XRHPanel.EXRH_JigOption.EXRH_JO_Complex:
					mJigsComplex.Checked = true;
					break;

				case XRHPanel.EXRH_JigOption.EXRH_JO_Off:
					mJigsOff.Checked = true;
					break;
			}
		}

		private void mRendering_Click(object sender, EventArgs e)
		{
			mFather.Rendering();
		}

		private void mXRobustHelp_Click(object sender, EventArgs e)
		{
			mFather.XRobustHelp();
		}

		private void mAboutXRobust_Click(object sender, EventArgs e)
		{
			mFather.AboutXRobust();
		}

		#endregion Event Functions

		#region IO Variables Functions

		/// <summary>
		/// Write-only property. It sets only the check mark, raises no Click and tells the owner
		/// nothing; it requires the View menu to have been built.
		/// </summary>
		public bool EnclosureVis
		{
			set
			{
				mEnclosureVis.Checked = value;
			}
		}

		public bool AddEnclosure
		{
			set	{ }
		}

		#endregion IO Variables Functions
	}
}
