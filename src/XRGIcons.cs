/*
 * Builds a WinForms toolbar of image buttons for the XRGMenuIcon owner and keeps each button's
 * enabled state in step with the application's workflow. The constructor loads the image list and
 * asks the native XDConfig library for the icon size. It then creates the buttons and places on
 * the strip only those that fit the application type read from mFather.mFather.AppType, so the
 * layout differs between PE, Application and Both modes. Each click handler forwards to a method
 * on mFather and then clears the button's Checked flag. The owner calls the public state methods,
 * and each writes only the Enabled flags it names, so what the user sees is the sum of the calls
 * made so far; a few of these methods first ask LicenseManager whether a license is valid.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

namespace XRGUI
{
    /// <summary>
    /// Being a ToolStrip, the instance is itself the toolbar: buttons go straight into its Items
    /// collection, and the order in which the constructor adds them is their left-to-right order on
    /// screen.
    /// </summary>
    public sealed class XRGIcons : System.Windows.Forms.ToolStrip // added for GCS | Mapit!
    {
        #region variables

        /// <summary>
        /// Built in every mode with the NewProject.png image; only its tooltip and click handler
        /// depend on the application type, and every state method that touches the project buttons
        /// writes this one too.
        /// </summary>
        private ToolStripButton mNewProjectB;
        private ToolStripButton mOpenProjectB;
        private ToolStripButton mSaveProjectB;
        private ToolStripButton mScreenCaptureB;

        /// <summary>
        /// Public and never created in this class, so the owner must assign it before any state
        /// method reaches it. DoDimmedIcons_BeforeSim and the _AfterSim, _AfterSimNoPostAdvanced,
        /// _Simulation and _UnableSim methods write it in every mode, including PE. Most numbered
        /// methods write it only in Application or Both mode.
        /// </summary>
        public ToolStripButton mPostSimulation;

        /// <summary>
        /// Has the same precondition as mPostSimulation. Every state method that writes this button
        /// sets it to false, so nothing in this class ever enables it.
        /// </summary>
        public ToolStripButton mAdvancedPostSimulationOptions;

        private ToolStripButton mImportMappingB;
        private ToolStripButton mImportLibraryB;
        /// <summary>
        /// Filled by InitializeComponent from the embedded resource stream. Every button image is
        /// looked up here by key name, so the list must be loaded before any button is built.
        /// </summary>
        private System.Windows.Forms.ImageList Images;
        private System.ComponentModel.IContainer components;

        private ToolStripSeparator mSeperatorModelAddPart; //added for GCS
        /// <summary>
        /// Every state method that touches one of the three add-part buttons sets all three to the
        /// same value, so they are always enabled or disabled as a group.
        /// </summary>
        private ToolStripButton mAddFactoryPartB; //added for GCS
        private ToolStripButton mAddMappingB;      // added for GCS
        private ToolStripButton mAddUserPartB; //added for GCS

        private ToolStripSeparator mSeperatorAddPartPrintScreen;
        private ToolStripSeparator mSeperatorACG; // added for ACG

        /// <summary>
        /// This second camera button is placed only in Application or Both mode, at the view end of
        /// the strip. mScreenCaptureB covers PE mode next to the project buttons, and both buttons
        /// share one click handler.
        /// </summary>
        private ToolStripButton mScreenCapture;

        private ToolStripSeparator mSeperatorAddPartView;

        private ToolStripButton mRegionZoom;
        private ToolStripButton mUnZoom;

        /// <summary>
        /// The owning menu object. Clicks are forwarded to it, and its own mFather supplies the
        /// application type and the message source that the whole class reads.
        /// </summary>
        private XRGMenuIcon mFather;
        /// <summary>
        /// Supplies each button's tooltip text through MenuIcon_NameGet; it is set before any
        /// button is built.
        /// </summary>
        private XRG_Messages mMessage;
        
        // Constants

        [DllImport("XDConfig.dll")]
        static private extern void XRG_GetIconsSize(ref double width, ref double height);

        [DllImport("XRobustAdapter.dll")]
        static private extern int XRM_setReport();

        /// <summary>
        /// Fallback icon size in pixels, passed in as the starting values of the native size query.
        /// If the call leaves them unchanged, buttons are 23 by 22.
        /// </summary>
        private const int XrgIconWidthDefault = 23;
        private const int XrgIconHeightDefault = 22;

        #endregion
        #region "Constructors"
        /// <summary>
        /// Requires aFather and aFather.mFather to be non-null, since both are dereferenced before
        /// any control exists. The steps run in a fixed order: message source, image list, icon
        /// size, then buttons.
        /// </summary>
        public XRGIcons(XRGMenuIcon aFather)
        {
            mFather = aFather;
            // Must be assigned before the first tooltip lookup below, because every button's
            // ToolTipText is read through it.
            mMessage = mFather.mFather.GetMessage;

            // Must run before any button is built, because every Image assignment below reads a
            // key from the list this call loads.
            this.InitializeComponent();

            // get icons size
            double dWidth = XrgIconWidthDefault;
            // The native call receives both values by ref, so whatever it leaves in them is the
            // size every button uses.
            double dHeight = XrgIconHeightDefault;
            XRG_GetIconsSize(ref dWidth, ref dHeight);
            // The cast truncates toward zero. A reported 23.8 by 21.5 becomes 23 by 21, and the
            // defaults 23.0 by 22.0 pass through unchanged.
            int iWidth = (int)dWidth;
            int iHeight = (int)dHeight;

            
            mNewProjectB = new ToolStripButton
            { 
                DisplayStyle = ToolStripItemDisplayStyle.Image,
                Image = Images.Images["NewProject.png"],
                ImageTransparentColor = Color.Magenta,
                Name = "mNewProjectB",
                Size = new System.Drawing.Size(iWidth, iHeight),
                CheckOnClick = true
            };

            //Base PE
            if (mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_PE)
            {
                // PE mode reuses the new-project button for importing a project: it keeps the
                // NewProject.png image but gets the import tooltip and handler.
                mNewProjectB.ToolTipText = mMessage.MenuIcon_NameGet(XRG_Messages.ExrmMenuIcons.EXRM_MImportProject);
                mNewProjectB.Click += new EventHandler(mImportProjectB_Click);
            }
            else
            {// else base Application ( BOTH : will use the same icon as application)
                // Application and Both modes both take this path, so they share the new-project
                // tooltip and handler.
                mNewProjectB.ToolTipText = mMessage.MenuIcon_NameGet(XRG_Messages.ExrmMenuIcons.EXRM_MNewProject);
                mNewProjectB.Click += new EventHandler(mNewProjectB_Click);
            }


            // Created in every mode, even though it is placed only in Application or Both mode.
            // The state methods set its Enabled flag without any mode check, so it must never be
            // null.
            mOpenProjectB = new ToolStripButton
            {
                DisplayStyle = ToolStripItemDisplayStyle.Image,
                Image = Images.Images["OpenProject.png"],
                ImageTransparentColor = Color.Magenta,
                Name = "mOpenProjectB",
                Size = new System.Drawing.Size(iWidth, iHeight),
                ToolTipText = mMessage.MenuIcon_NameGet(XRG_Messages.ExrmMenuIcons.EXRM_MOpenProject),
                CheckOnClick = true
            };

            mOpenProjectB.Click += new EventHandler(mOpenProjectB_Click);

            if ((mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Application) || 
                (mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Both))
            {
                // Only Application and Both modes show the open button.
                Items.Add(mOpenProjectB);
            }

            // Save and the PE camera button are both built in every mode, so the state methods and
            // the shared click handler can always reach them. Only one of the two is placed on the
            // strip, depending on mode.
            mSaveProjectB = new ToolStripButton();
            mSaveProjectB.DisplayStyle = ToolStripItemDisplayStyle.Image;
            mSaveProjectB.Image = Images.Images["disk.png"];
            mSaveProjectB.ImageTransparentColor = Color.Magenta;
            mSaveProjectB.Name = "mSaveProjectB";
            mSaveProjectB.Size = new System.Drawing.Size(iWidth, iHeight);
            mSaveProjectB.ToolTipText = mMessage.MenuIcon_NameGet(XRG_Messages.ExrmMenuIcons.EXRM_MSave);
            mSaveProjectB.CheckOnClick = true;
            mSaveProjectB.Click += new EventHandler(mSaveProjectB_Click);

            mScreenCaptureB = new ToolStripButton();
            mScreenCaptureB.DisplayStyle = ToolStripItemDisplayStyle.Image;
            mScreenCaptureB.Image = Images.Images["camera.png"];
            mScreenCaptureB.ImageTransparentColor = Color.Magenta;
            mScreenCaptureB.Name = "mScreenCaptureB";
            mScreenCaptureB.Size = new System.Drawing.Size(iWidth, iHeight);
            mScreenCaptureB.ToolTipText = mMessage.MenuIcon_NameGet(XRG_Messages.ExrmMenuIcons.EXRM_MScreenCapture);
            mScreenCaptureB.CheckOnClick = true;
            mScreenCaptureB.Click += new EventHandler(mScreenCapture_Click);

            if ((mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Application) || (mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Both))
            {
                // Application and Both modes get save here. PE mode gets the camera in its place,
                // because PE never receives the view group at the end of the strip.
                Items.Add(mSaveProjectB);
            }
            else
            {
                Items.Add(mScreenCaptureB);
            }

            // separator
            mSeperatorModelAddPart = new ToolStripSeparator();
            // The separator width is fixed at 6 by 25 pixels and does not follow the native icon
            // size.
            mSeperatorModelAddPart.Name = "mSeperatorModelAddPart";
            mSeperatorModelAddPart.Size = new System.Drawing.Size(6, 25);
            Items.Add(mSeperatorModelAddPart);
            // End separator
            

            // Add Factory Part (FP)
            mAddFactoryPartB = new ToolStripButton();
            // The three add-part buttons and the two import buttons below are added in every mode,
            // between the two separators.
            mAddFactoryPartB.DisplayStyle = ToolStripItemDisplayStyle.Image;
            mAddFactoryPartB.Image = Images.Images["AddFactoryPart.png"];
            mAddFactoryPartB.ImageTransparentColor = Color.Magenta;
            mAddFactoryPartB.Name = "mAddFactoryPartB";
            mAddFactoryPartB.Size = new System.Drawing.Size(iWidth, iHeight);
            mAddFactoryPartB.ToolTipText = mMessage.MenuIcon_NameGet(XRG_Messages.ExrmMenuIcons.EXRM_MAddFactoryPart);
            mAddFactoryPartB.CheckOnClick = true;
            mAddFactoryPartB.Click += new EventHandler(mAddFactoryPartB_Click);
            Items.Add(mAddFactoryPartB);
            //End: Add Factory Part (FP)

            // Add MAPPING
            mAddMappingB = new ToolStripButton();
            mAddMappingB.DisplayStyle = ToolStripItemDisplayStyle.Image;
            mAddMappingB.Image = Images.Images["AddMapping.png"];
            mAddMappingB.ImageTransparentColor = Color.Magenta;
            mAddMappingB.Name = "mAddMappingB";
            mAddMappingB.Size = new System.Drawing.Size(iWidth, iHeight);
            mAddMappingB.ToolTipText = mMessage.MenuIcon_NameGet(XRG_Messages.ExrmMenuIcons.EXRM_MAddMapping);
            mAddMappingB.CheckOnClick = true;
            mAddMappingB.Click += new EventHandler(mAddMappingB_Click);
            Items.Add(mAddMappingB);
            // END of ADD MAPPING

            // Add User Part
            mAddUserPartB = new ToolStripButton();
            mAddUserPartB.DisplayStyle = ToolStripItemDisplayStyle.Image;
            mAddUserPartB.Image = Images.Images["AddUserPart.png"];
            mAddUserPartB.ImageTransparentColor = Color.Magenta;
            mAddUserPartB.Name = "mAddUserPartB";
            mAddUserPartB.Size = new System.Drawing.Size(iWidth, iHeight);
            mAddUserPartB.ToolTipText = mMessage.MenuIcon_NameGet(XRG_Messages.ExrmMenuIcons.EXRM_MAddUserPart);
            mAddUserPartB.CheckOnClick = true;
            mAddUserPartB.Click += new EventHandler(mAddUserPartB_Click);
            Items.Add(mAddUserPartB);
            // END of ADD USER PART

            
            // separator
            mSeperatorACG = new ToolStripSeparator();
            mSeperatorACG.Name = "mSeperatorModelAddPart";
            mSeperatorACG.Size = new System.Drawing.Size(6, 25);
            Items.Add(mSeperatorACG);
            // End separator

            // Import Mapping
            mImportMappingB = new ToolStripButton
            { 
                DisplayStyle = ToolStripItemDisplayStyle.Image,
                Image = Images.Images["ImportMapping.png"],
                ImageTransparentColor = Color.Magenta,
                Name = "mImportMappingB",
                Size = new System.Drawing.Size(iWidth, iHeight)
            };
            // Several state methods set this button's Enabled flag from the ACG license check;
            // DeactivateMenusIcons7, 8 and 17 enable it only in PE or Both mode.
            mImportMappingB.Click += new EventHandler(mImportMapping_Click);
            mImportMappingB.ToolTipText = mMessage.MenuIcon_NameGet(XRG_Messages.ExrmMenuIcons.EXRM_MImportMapping);
            mImportMappingB.CheckOnClick = true;
            Items.Add(mImportMappingB);
            // END of Import Mapping

            // Import Library
            mImportLibraryB = new ToolStripButton
            {
                DisplayStyle = ToolStripItemDisplayStyle.Image,
                Image = Images.Images["ImportLibrary.png"],
                ImageTransparentColor = Color.Magenta,
                Name = "mImportLibraryB",
                Size = new System.Drawing.Size(iWidth, iHeight)
            };
            // Only DeactivateMenusIcons15, 16 and 18 change this button's Enabled flag. Every
            // other state method leaves it as it was.
            mImportLibraryB.Click += new EventHandler(mImportLibrary_Click);
            mImportLibraryB.ToolTipText = mMessage.MenuIcon_NameGet(XRG_Messages.ExrmMenuIcons.EXRM_MImportLibrary);
            mImportLibraryB.CheckOnClick = true;
            Items.Add(mImportLibraryB);
            // END of Import Library			

            // Print Screen

            // separator
            mSeperatorAddPartPrintScreen = new ToolStripSeparator
            {
                Name = "mSeperatorAddPartPrintScreen", 
                Size = new System.Drawing.Size(6, 25)
            };
            

            // button
            mScreenCapture = new ToolStripButton
            {
                ToolTipText = mMessage.MenuIcon_NameGet(XRG_Messages.ExrmMenuIcons.EXRM_MScreenCapture),
                Image = Images.Images["camera.png"],
                DisplayStyle = ToolStripItemDisplayStyle.Image,
                ImageTransparentColor = Color.Magenta,
                Name = "mScreenCapture",
                Size = new System.Drawing.Size(iWidth, iHeight),
                CheckOnClick = true
            };

            // Shares its handler with mScreenCaptureB. The handler clears both buttons' Checked
            // flags rather than reading sender, so whichever button raised the click is released.
            mScreenCapture.Click += new EventHandler(mScreenCapture_Click);
            // END of Print Screen

            // Add separator between PRINT SCREEN and ZOOM
            mSeperatorAddPartView = new ToolStripSeparator
            {
                Name = "mSeperatorAddPartView", 
                Size = new System.Drawing.Size(6, 25)
            };

            // Zoom in and out in the Model View
            mRegionZoom = new ToolStripButton
            {
                ToolTipText = mMessage.MenuIcon_NameGet(XRG_Messages.ExrmMenuIcons.EXRM_SelectRegiontoZoom),
                Image = Images.Images["zoom_in.png"],
                DisplayStyle = ToolStripItemDisplayStyle.Image,
                ImageTransparentColor = Color.Magenta,
                Name = "mRegionZoom",
                Size = new System.Drawing.Size(iWidth, iHeight),
                CheckOnClick = true
            };

            mRegionZoom.Click += new EventHandler(mRegionZoom_Click);

            // Unlike the other buttons, this one has CheckOnClick false, so it never latches when
            // clicked.
            mUnZoom = new ToolStripButton
            {
                ToolTipText = mMessage.MenuIcon_NameGet(XRG_Messages.ExrmMenuIcons.EXRM_RestoreFromZooming),
                Image = Images.Images["zoom_out.png"],
                DisplayStyle = ToolStripItemDisplayStyle.Image,
                ImageTransparentColor = Color.Magenta,
                Name = "mUnZoom",
                Size = new System.Drawing.Size(iWidth, iHeight),
                CheckOnClick = false
            };

            mUnZoom.Click += new EventHandler(mUnZoom_Click);
            // END of Zoom in and out in the Model View

            if ((mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Application) || (mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Both))
            {
                // The view group is appended last and only in Application or Both mode: separator,
                // camera, separator, zoom in, zoom out. In PE mode these controls exist but are
                // never on the strip.
                Items.Add(mSeperatorAddPartPrintScreen);
                Items.Add(mScreenCapture);
                Items.Add(mSeperatorAddPartView);
                Items.Add(mRegionZoom);
                Items.Add(mUnZoom);
            }


        }//</constructor>

        // Change the MenuBar status
        public void DeactivateMenusIcons0()
        {
            // Disables the three project buttons and enables the add-part group. In Application or
            // Both mode it also disables post-simulation, its advanced options and import mapping;
            // in PE mode import mapping keeps its previous state. Import library is never touched.
            mNewProjectB.Enabled = false;
            mOpenProjectB.Enabled = false;
            mSaveProjectB.Enabled = false;

            if ((mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Application) || 
                (mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Both))
            {
                mPostSimulation.Enabled = false;
                mAdvancedPostSimulationOptions.Enabled = false;
                mImportMappingB.Enabled = false;
            }

            mAddFactoryPartB.Enabled = true; //status change due to GCS
            mAddMappingB.Enabled = true;     //status change due to GCS
            mAddUserPartB.Enabled = true;    //status change due to GCS
        }

        /// <summary>
        /// Sets the same flags as DeactivateMenusIcons13. New and open go on, save goes off, the
        /// post-simulation pair goes off in Application or Both mode, and the add-part group goes
        /// on. Both import buttons keep whatever an earlier call left.
        /// </summary>
        public void DeactivateMenusIcons1()
        {
            mNewProjectB.Enabled = true;
            mOpenProjectB.Enabled = true;
            mSaveProjectB.Enabled = false;
            if ((mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Application) || 
                (mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Both))
            {
                mPostSimulation.Enabled = false;
                mAdvancedPostSimulationOptions.Enabled = false;
            }

            mAddFactoryPartB.Enabled = true;//status change due to GCS
            mAddMappingB.Enabled = true;    //status change due to GCS
            mAddUserPartB.Enabled = true;   //status change due to GCS
        }
        /// <summary>
        /// Enables all three project buttons and the add-part group. In Application or Both mode it
        /// also disables post-simulation, advanced options and import mapping.
        /// </summary>
        public void DeactivateMenusIcons2()
        {
            mNewProjectB.Enabled = true;
            mOpenProjectB.Enabled = true;
            mSaveProjectB.Enabled = true;
            if ((mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Application) || 
                (mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Both))
            {
                mPostSimulation.Enabled = false;
                mAdvancedPostSimulationOptions.Enabled = false;
                mImportMappingB.Enabled = false;
            }

            mAddFactoryPartB.Enabled = true;//status change due to GCS
            mAddMappingB.Enabled = true;    //status change due to GCS
            mAddUserPartB.Enabled = true;   //status change due to GCS
        }
        /// <summary>
        /// Writes exactly the same flags as DeactivateMenusIcons4, 9, 11, 12 and 14. The project
        /// buttons go on, the post-simulation pair goes off in Application or Both mode, and the
        /// add-part group goes on.
        /// </summary>
        public void DeactivateMenusIcons3()
        {
            mNewProjectB.Enabled = true;
            mOpenProjectB.Enabled = true;
            mSaveProjectB.Enabled = true;
            if ((mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Application) || 
                (mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Both))
            {
                mPostSimulation.Enabled = false;
                mAdvancedPostSimulationOptions.Enabled = false;
            }

            mAddFactoryPartB.Enabled = true;//status change due to GCS
            mAddMappingB.Enabled = true;    //status change due to GCS
            mAddUserPartB.Enabled = true;   //status change due to GCS
        }
        /// <summary>
        /// DeactivateMenusIcons6 delegates to this method, so any change here changes both states.
        /// </summary>
        public void DeactivateMenusIcons4()
        {
            mNewProjectB.Enabled = true;
            mOpenProjectB.Enabled = true;
            mSaveProjectB.Enabled = true;
            if ((mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Application) || 
                (mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Both))
            {
                mPostSimulation.Enabled = false;
                mAdvancedPostSimulationOptions.Enabled = false;
            }

            mAddFactoryPartB.Enabled = true;//status change due to GCS
            mAddMappingB.Enabled = true;    //status change due to GCS
            mAddUserPartB.Enabled = true;   //status change due to GCS
        }
        /// <summary>
        /// Like DeactivateMenusIcons1, except that the add-part group is disabled instead of
        /// enabled.
        /// </summary>
        public void DeactivateMenusIcons5()
        {
            mNewProjectB.Enabled = true;
            mOpenProjectB.Enabled = true;
            mSaveProjectB.Enabled = false;
            if ((mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Application) || 
                (mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Both))
            {
                mPostSimulation.Enabled = false;
                mAdvancedPostSimulationOptions.Enabled = false;
            }

            mAddFactoryPartB.Enabled = false; //status change due to GCS
            mAddMappingB.Enabled = false;     //status change due to GCS
            mAddUserPartB.Enabled = false;    //status change due to GCS
        }
        /// <summary>
        /// Delegates entirely, so its result always matches DeactivateMenusIcons4.
        /// </summary>
        public void DeactivateMenusIcons6()
        {
            // Don't modify
            DeactivateMenusIcons4();
        }

        /// <summary>
        /// Unlike the numbered methods, this one writes the post-simulation pair in every mode.
        /// mPostSimulation and mAdvancedPostSimulationOptions must therefore be assigned even in PE
        /// mode before it is called.
        /// </summary>
        public void DoDimmedIcons_BeforeSim()
        {
            // Don't modify
            mNewProjectB.Enabled = (mFather.EnableOpenProject());
            // Each of these two lines calls mFather.EnableOpenProject separately, so new and open
            // agree only when both calls return the same value.
            mOpenProjectB.Enabled = (mFather.EnableOpenProject());
            mSaveProjectB.Enabled = true;
            mPostSimulation.Enabled = false;
            mAdvancedPostSimulationOptions.Enabled = false;
            
            mAddFactoryPartB.Enabled = false;//status change due to GCS
            mAddMappingB.Enabled = false;    //status change due to GCS
            mAddUserPartB.Enabled = false;   //status change due to GCS
            // The false starting value is overwritten at once by the license check. The if/else
            // then copies the result into the button: true enables import mapping, false disables
            // it.
            bool bret = false;
            bret = LicenseManager.checkValidACGLicense();
            if (bret == false)
            {
                mImportMappingB.Enabled = false ;
            }
            else
            {
                mImportMappingB.Enabled = true ;
            }
        } 

        /// <summary>
        /// Both mode meets both conditions below, so it gets the post-simulation pair disabled and
        /// import mapping enabled. PE mode gets only the import mapping change, and Application
        /// mode only the post-simulation change.
        /// </summary>
        public void DeactivateMenusIcons7()//AFR Project Opened In Load Factor After Read Input
        {
            mNewProjectB.Enabled = true;
            mOpenProjectB.Enabled = true;
            mSaveProjectB.Enabled = true;
            if ((mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Application) 
                || (mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Both))
            {
                mPostSimulation.Enabled = false;
                mAdvancedPostSimulationOptions.Enabled = false;
            }

            if ((mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_PE) 
                || (mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Both))
            {
                mImportMappingB.Enabled = true;
            }

            mAddFactoryPartB.Enabled = false;//status change due to GCS
            mAddMappingB.Enabled = false;    //status change due to GCS
            mAddUserPartB.Enabled = false;   //status change due to GCS
        }

        /// <summary>
        /// Writes the same flags as DeactivateMenusIcons7, with the same per-mode split.
        /// </summary>
        public void DeactivateMenusIcons8()//AFR Project Opened In AFR Model View After Start Thermal
        {
            mNewProjectB.Enabled = true;
            mOpenProjectB.Enabled = true;
            mSaveProjectB.Enabled = true;
            if ((mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Application) 
                || (mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Both))
            {
                mPostSimulation.Enabled = false;
                mAdvancedPostSimulationOptions.Enabled = false;
            }

            if ((mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_PE) 
                || (mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Both))
            {
                mImportMappingB.Enabled = true;
            }

            mAddFactoryPartB.Enabled = false;//status change due to GCS
            mAddMappingB.Enabled = false;    //status change due to GCS
            mAddUserPartB.Enabled = false;   //status change due to GCS
        }

        /// <summary>
        /// Same flags as DeactivateMenusIcons3.
        /// </summary>
        public void DeactivateMenusIcons9()
        {
            mNewProjectB.Enabled = true;
            mOpenProjectB.Enabled = true;
            mSaveProjectB.Enabled = true;
            
            if ((mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Application) 
                || (mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Both))
            {
                mPostSimulation.Enabled = false;
                mAdvancedPostSimulationOptions.Enabled = false;
            }

            mAddFactoryPartB.Enabled = true;//status change due to GCS
            mAddMappingB.Enabled = true;    //status change due to GCS
            mAddUserPartB.Enabled = true;   //status change due to GCS
        }

        /// <summary>
        /// Same as DeactivateMenusIcons0, except that import mapping is left unchanged in every
        /// mode.
        /// </summary>
        public void DeactivateMenusIcons10()
        {
            mNewProjectB.Enabled = false;
            mOpenProjectB.Enabled = false;
            mSaveProjectB.Enabled = false;
            if ((mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Application) 
                || (mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Both))
            {
                mPostSimulation.Enabled = false;
                mAdvancedPostSimulationOptions.Enabled = false;
            }

            mAddFactoryPartB.Enabled = true;//status change due to GCS
            mAddMappingB.Enabled = true;    //status change due to GCS
            mAddUserPartB.Enabled = true;   //status change due to GCS
        }
        /// <summary>
        /// Same flags as DeactivateMenusIcons3.
        /// </summary>
        public void DeactivateMenusIcons11()
        {
            mNewProjectB.Enabled = true;
            mOpenProjectB.Enabled = true;
            mSaveProjectB.Enabled = true;
            if ((mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Application) 
                || (mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Both))
            {
                mPostSimulation.Enabled = false;
                mAdvancedPostSimulationOptions.Enabled = false;
            }

            mAddFactoryPartB.Enabled = true;//status change due to GCS
            mAddMappingB.Enabled = true;    //status change due to GCS
            mAddUserPartB.Enabled = true;   //status change due to GCS
        }

        /// <summary>
        /// Same flags as DeactivateMenusIcons3.
        /// </summary>
        public void DeactivateMenusIcons12()
        {
            mNewProjectB.Enabled = true;
            mOpenProjectB.Enabled = true;
            mSaveProjectB.Enabled = true;

            if ((mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Application) 
                || (mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Both))
            {
                mPostSimulation.Enabled = false;
                mAdvancedPostSimulationOptions.Enabled = false;
            }

            mAddFactoryPartB.Enabled = true;//status change due to GCS
            mAddMappingB.Enabled = true;    //status change due to GCS
            mAddUserPartB.Enabled = true;   //status change due to GCS
        }
        
        /// <summary>
        /// Same flags as DeactivateMenusIcons1.
        /// </summary>
        public void DeactivateMenusIcons13()
        {
            mNewProjectB.Enabled = true;
            mOpenProjectB.Enabled = true;
            mSaveProjectB.Enabled = false;
            
            if ((mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Application) 
                || (mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Both))
            {
                mPostSimulation.Enabled = false;
                mAdvancedPostSimulationOptions.Enabled = false;
            }

            mAddFactoryPartB.Enabled = true;//status change due to GCS
            mAddMappingB.Enabled = true;    //status change due to GCS
            mAddUserPartB.Enabled = true;   //status change due to GCS
        }
        /// <summary>
        /// Same flags as DeactivateMenusIcons3.
        /// </summary>
        public void DeactivateMenusIcons14()
        {
            mNewProjectB.Enabled = true;
            mOpenProjectB.Enabled = true;
            mSaveProjectB.Enabled = true;
            if ((mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Application) 
                || (mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Both))
            {
                mPostSimulation.Enabled = false;
                mAdvancedPostSimulationOptions.Enabled = false;
            }

            mAddFactoryPartB.Enabled = true;//status change due to GCS
            mAddMappingB.Enabled = true;    //status change due to GCS
            mAddUserPartB.Enabled = true;   //status change due to GCS
        }

        /// <summary>
        /// Writes only five flags, disabling both import buttons and the add-part group. Project
        /// and post-simulation buttons keep their previous state, so no application-type check is
        /// needed. DeactivateMenusIcons16 is its exact inverse.
        /// </summary>
        public void DeactivateMenusIcons15()
        {
            mAddFactoryPartB.Enabled = false;//status change due to GCS
            mAddMappingB.Enabled = false;    //status change due to GCS
            mAddUserPartB.Enabled = false;   //status change due to GCS
            mImportLibraryB.Enabled = false;
            mImportMappingB.Enabled = false;
        }

        /// <summary>
        /// Re-enables the same five buttons that DeactivateMenusIcons15 disables and touches
        /// nothing else.
        /// </summary>
        public void DeactivateMenusIcons16()
        {
            mAddFactoryPartB.Enabled = true;//status change due to GCS
            mAddMappingB.Enabled = true;    //status change due to GCS
            mAddUserPartB.Enabled = true;   //status change due to GCS
            mImportLibraryB.Enabled = true;
            mImportMappingB.Enabled = true;
        }

        /// <summary>
        /// Differs from DeactivateMenusIcons7 only by enabling mPostSimulation in Application or
        /// Both mode. It is the only numbered state method that enables that button.
        /// </summary>
        public void DeactivateMenusIcons17()//AFR Project Opened In Analysis Results
        {
            mNewProjectB.Enabled = true;
            mOpenProjectB.Enabled = true;
            mSaveProjectB.Enabled = true;
            if ((mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Application) || 
                (mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Both))
            {
                mPostSimulation.Enabled = true;
                mAdvancedPostSimulationOptions.Enabled = false;
            }

            if ((mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_PE) || 
                (mFather.mFather.AppType == EXR_ApplicationFlow.EXRG_Both))
            {
                mImportMappingB.Enabled = true;
            }

            mAddFactoryPartB.Enabled = false;//status change due to GCS
            mAddMappingB.Enabled = false;    //status change due to GCS
            mAddUserPartB.Enabled = false;   //status change due to GCS
        }

        /// <summary>
        /// Writes six flags: save goes on, and both imports and the add-part group go off. New,
        /// open and the post-simulation pair are left as they were, so the method needs no
        /// application-type check.
        /// </summary>
        public void DeactivateMenusIcons18()//AFR Project Opened in the Advanced Post Simulation Options Screen
        {
            mSaveProjectB.Enabled = true;
            mImportMappingB.Enabled = false;
            mImportLibraryB.Enabled = false;
            mAddFactoryPartB.Enabled = false;//status change due to GCS
            mAddMappingB.Enabled = false;    //status change due to GCS
            mAddUserPartB.Enabled = false;   //status change due to GCS
        }

        /// <summary>
        /// Post-simulation follows the simulation license check and import mapping follows the ACG
        /// license check, both evaluated afresh on each call. Advanced options and the add-part
        /// group are forced off, and import library is not touched. Example: a valid simulation
        /// license and no ACG license leave post-simulation enabled and import mapping disabled.
        /// </summary>
        public void DeactivateMenusIcons_AfterSim()
        {
            // Don't modify
            mNewProjectB.Enabled = (mFather.EnableOpenProject());
            mOpenProjectB.Enabled = (mFather.EnableOpenProject());
            mSaveProjectB.Enabled = true;

            mAddFactoryPartB.Enabled = false;//status change due to GCS
            mAddMappingB.Enabled = false;    //status change due to GCS
            mAddUserPartB.Enabled = false;   //status change due to GCS

            mAdvancedPostSimulationOptions.Enabled = false;

            // The starting values given to bret are never read; each is replaced by the license
            // call on the following line.
            bool bret = true ;
            bret = LicenseManager.checkValidSimLicense();
            if (bret == false)
            {
                mPostSimulation.Enabled = false;
            }
            else
            {
                mPostSimulation.Enabled = true;
            }
            bret = false;
            bret = LicenseManager.checkValidACGLicense();
            if (bret == false)
            {
                mImportMappingB.Enabled = false;
            }
            else
            {
                mImportMappingB.Enabled = true;
            }
        }

        /// <summary>
        /// Same as DeactivateMenusIcons_AfterSim, except that post-simulation is forced off without
        /// consulting the simulation license.
        /// </summary>
        public void DeactivateMenusIcons_AfterSimNoPostAdvanced()
        {
            // Don't modify
            mNewProjectB.Enabled = (mFather.EnableOpenProject());
            mOpenProjectB.Enabled = (mFather.EnableOpenProject());
            mSaveProjectB.Enabled = true ;

            mPostSimulation.Enabled = false;
            mAdvancedPostSimulationOptions.Enabled = false;
            
            mAddFactoryPartB.Enabled = false;//status change due to GCS
            mAddMappingB.Enabled = false;    //status change due to GCS
            mAddUserPartB.Enabled = false;   //status change due to GCS
            bool bret = false;
            bret = LicenseManager.checkValidACGLicense();
            if (bret == false)
            {
                mImportMappingB.Enabled = false;
            }
            else
            {
                mImportMappingB.Enabled = true ;
            }
        }

        public void DeactivateMenusIcons_Simulation()
        {
            // Don't modify
            mNewProjectB.Enabled = false;
            // Disables the project, post-simulation, import-mapping and add-part buttons in every
            // mode. Import library and the camera and zoom buttons keep their previous state.
            mOpenProjectB.Enabled = false;
            mSaveProjectB.Enabled = false;
            mPostSimulation.Enabled = false;
            mAdvancedPostSimulationOptions.Enabled = false;
            mImportMappingB.Enabled = false;
            mAddFactoryPartB.Enabled = false;//status change due to GCS
            mAddMappingB.Enabled = false;    //status change due to GCS
            mAddUserPartB.Enabled = false;   //status change due to GCS
        }

        public void DeactivateMenusIcons_UnableSim()
        {
            // Don't modify
            mNewProjectB.Enabled = (mFather.EnableOpenProject());
            // Here the ACG license check drives the add-part group rather than import mapping,
            // which this method leaves unchanged. All three add-part buttons get the same result.
            mOpenProjectB.Enabled = (mFather.EnableOpenProject());
            mSaveProjectB.Enabled = true;
            mPostSimulation.Enabled = false;
            mAdvancedPostSimulationOptions.Enabled = false;
            
            bool bret = false;
            bret = LicenseManager.checkValidACGLicense();
            if (bret == false)
            {
                mAddFactoryPartB.Enabled = false;
                mAddMappingB.Enabled = false;
                mAddUserPartB.Enabled = false;
            }
            else
            {
                mAddFactoryPartB.Enabled = true;
                mAddMappingB.Enabled = true;
                mAddUserPartB.Enabled = true;
            }
        }

        #endregion
        #region "ToolStripButtons"

        /// <summary>
        /// CheckOnClick flips Checked as the button is clicked, so it shows as pressed while
        /// mFather.NewProject runs. Clearing the flag afterwards makes it act as a push button
        /// rather than a toggle. If the owner call throws, the reset is skipped and the button
        /// stays checked. The other forwarding handlers follow the same pattern.
        /// </summary>
        private void mNewProjectB_Click(object sender, EventArgs e)
        {
            mFather.NewProject();
            mNewProjectB.Checked = false;
        }

        /// <summary>
        /// Wired only in PE mode, in place of mNewProjectB_Click. It clears mNewProjectB because
        /// that is the button it is attached to.
        /// </summary>
        private void mImportProjectB_Click(object sender, EventArgs e)
        {
            mFather.ImportProject();
            mNewProjectB.Checked = false;
        }

        /// <summary>
        /// Releases the open button after mFather.OpenProject returns.
        /// </summary>
        private void mOpenProjectB_Click(object sender, EventArgs e)
        {
            mFather.OpenProject();
            mOpenProjectB.Checked = false;
        }

        /// <summary>
        /// Releases the save button after mFather.Save returns.
        /// </summary>
        private void mSaveProjectB_Click(object sender, EventArgs e)
        {
            mFather.Save();
            mSaveProjectB.Checked = false;
        }

        /// <summary>
        /// Forwards to the owner without touching any Checked flag.
        /// </summary>
        private void mReadIDFB_Click(object sender, EventArgs e)
        {
            mFather.ReadIDF();
        }

        private void mMakeModelB_Click(object sender, EventArgs e)
        {
            mFather.MakeModel();
        }

        private void mSimulateB_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Releases the import mapping button after mFather.ImportMapping returns.
        /// </summary>
        private void mImportMapping_Click(object sender, EventArgs e) // MAPIT
        {
            mFather.ImportMapping();
            mImportMappingB.Checked = false;
        }

        /// <summary>
        /// Releases the import library button after mFather.ImportLibrary returns.
        /// </summary>
        private void mImportLibrary_Click(object sender, EventArgs e) // MAPIT
        {
            mFather.ImportLibrary();
            mImportLibraryB.Checked = false;
        }

        /// <summary>
        /// Forwards to the owner, then releases the factory-part button.
        /// </summary>
        private void mAddFactoryPartB_Click(object sender, EventArgs e) // MAPIT
        {
            mFather.AddFactoryPart();
            mAddFactoryPartB.Checked = false;
        }

        /// <summary>
        /// Forwards to the owner, then releases the mapping button.
        /// </summary>
        private void mAddMappingB_Click(object sender, EventArgs e) // MAPIT
        {
            mFather.AddMapping();
            mAddMappingB.Checked = false;
        }

        /// <summary>
        /// Forwards to the owner, then releases the user-part button.
        /// </summary>
        private void mAddUserPartB_Click(object sender, EventArgs e) // MAPIT
        {
            mFather.AddUserPart();
            mAddUserPartB.Checked = false;
        }

        private void mImportMechanical_Click(object sender, EventArgs e) // MAPIT
        {
            mFather.ImportMechanical();
            mImportMappingB.Checked = false;
        }

        private void mImportUser_Click(object sender, EventArgs e) // MAPIT
        {
            mFather.ImportUser();
            mImportMappingB.Checked = false;
        }

        private void mDeletePart_Click(object sender, EventArgs e) // MAPIT
        {
            mFather.DeletePart();
            mImportMappingB.Checked = false;
        }

        private void mScreenCapture_Click(object sender, EventArgs e)
        {
            // Serves both camera buttons. Clearing a flag that is already unchecked changes
            // nothing, so resetting both is harmless whichever button was clicked.
            mFather.ScreenCapture();
            mScreenCapture.Checked = false;
            mScreenCaptureB.Checked = false;
        }

        private void mRegionZoom_Click(object sender, EventArgs e)
        {	
            // Asks the owner to start a region zoom, then releases the zoom-in button.
            mFather.RegionZoom();
            mRegionZoom.Checked = false;
        }

        private void mUnZoom_Click(object sender, EventArgs e)
        {
            mUnZoom.Checked = false;
        }

        /// <summary>
        /// The zoom-in and zoom-out handlers both make the same argument-free call to mFather.Zoom.
        /// </summary>
        private void mZoomInB_Click(object sender, EventArgs e)
        {
            mFather.Zoom();
        }

        private void mZoomOutB_Click(object sender, EventArgs e)
        {
            mFather.Zoom();
        }

        /// <summary>
        /// Forwards straight to the owner without touching any Checked flag.
        /// </summary>
        private void mRotateB_Click(object sender, EventArgs e)
        {
            mFather.Rotate();
        }

        private void mPanB_Click(object sender, EventArgs e)
        {
            mFather.Pan();
        }

        #endregion

        /// <summary>
        /// Returns the same ImageList instance the buttons draw from, not a copy. Other code can
        /// reuse the images by the same key names, and changes made through it also affect this
        /// class.
        /// </summary>
        public System.Windows.Forms.ImageList ImagesCollection
        {
            get
            {
                return Images;
            }
        }

        /// <summary>
        /// Creates the image list inside a component container and loads its images from this
        /// class's resource stream. Each SetKeyName call attaches a name to the image at that
        /// index, so a name matches the right picture only while the key order matches the order of
        /// images in the stream. The constructor's lookups rely on these names. Layout is suspended
        /// during setup and resumed without forcing a layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XRGIcons));
            this.Images = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // Images
            // 
            this.Images.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("Images.ImageStream")));
            this.Images.TransparentColor = System.Drawing.Color.White;
            this.Images.Images.SetKeyName(0, "Animation.png");
            this.Images.Images.SetKeyName(1, "ChangeSelect.bmp");
            this.Images.Images.SetKeyName(2, "Colored.png");
            this.Images.Images.SetKeyName(3, "Details.png");
            this.Images.Images.SetKeyName(4, "Expand.bmp");
            this.Images.Images.SetKeyName(5, "Failed.bmp");
            this.Images.Images.SetKeyName(6, "FullScreen.png");
            this.Images.Images.SetKeyName(7, "ListView.bmp");
            this.Images.Images.SetKeyName(8, "Move.png");
            this.Images.Images.SetKeyName(9, "NoMapping.png");
            this.Images.Images.SetKeyName(10, "OpenProject_1.png");
            this.Images.Images.SetKeyName(11, "Partial.bmp");
            this.Images.Images.SetKeyName(12, "PartNumbers.bmp");
            this.Images.Images.SetKeyName(13, "SaveProject.png");
            this.Images.Images.SetKeyName(14, "Select.bmp");
            this.Images.Images.SetKeyName(15, "Select_old.bmp");
            this.Images.Images.SetKeyName(16, "TreeView.bmp");
            this.Images.Images.SetKeyName(17, "Try.bmp");
            this.Images.Images.SetKeyName(18, "Unknown.bmp");
            this.Images.Images.SetKeyName(19, "UserTree.bmp");
            this.Images.Images.SetKeyName(20, "VendorTree.bmp");
            this.Images.Images.SetKeyName(21, "ZoomIn.PNG");
            this.Images.Images.SetKeyName(22, "ZoomOut.PNG");
            this.Images.Images.SetKeyName(23, "Zoom.bmp");
            this.Images.Images.SetKeyName(24, "Rotate.png");
            this.Images.Images.SetKeyName(25, "Pan.png");
            this.Images.Images.SetKeyName(26, "Unzoom.bmp");
            this.Images.Images.SetKeyName(27, "StressMap.png");
            this.Images.Images.SetKeyName(28, "ScreenCapture.bmp");
            this.Images.Images.SetKeyName(29, "Interference.png");
            this.Images.Images.SetKeyName(30, "ReadIDF.png");
            this.Images.Images.SetKeyName(31, "Enclosure.png");
            this.Images.Images.SetKeyName(32, "Simulate_1.png");
            this.Images.Images.SetKeyName(33, "MakeModel_1.ico");
            this.Images.Images.SetKeyName(34, "zoom_in.png");
            this.Images.Images.SetKeyName(35, "zoom_out.png");
            this.Images.Images.SetKeyName(36, "disk.png");
            this.Images.Images.SetKeyName(37, "camera.png");
            this.Images.Images.SetKeyName(38, "Logo_32.png");
            this.Images.Images.SetKeyName(39, "cancel.png");
            this.Images.Images.SetKeyName(40, "close.png");
            this.Images.Images.SetKeyName(41, "viewinput.png");
            this.Images.Images.SetKeyName(42, "toolsoptions.png");
            this.Images.Images.SetKeyName(43, "about.png");
            this.Images.Images.SetKeyName(44, "Simulate.png");
            this.Images.Images.SetKeyName(45, "simsetup.png");
            this.Images.Images.SetKeyName(46, "MakeModel_1.ico");
            this.Images.Images.SetKeyName(47, "NewProject.png");
            this.Images.Images.SetKeyName(48, "OpenProject.png");
            this.Images.Images.SetKeyName(49, "SearchPart.png");
            this.Images.Images.SetKeyName(50, "DeletePart.png");
            this.Images.Images.SetKeyName(51, "ImportUser.png");
            this.Images.Images.SetKeyName(52, "ImportMechanical.png");
            this.Images.Images.SetKeyName(53, "AddMapping.png");
            this.Images.Images.SetKeyName(54, "AddUserPart.png");
            this.Images.Images.SetKeyName(55, "AddFactoryPart.png");
            this.Images.Images.SetKeyName(56, "advanced_view.png");
            this.Images.Images.SetKeyName(57, "advanced_prop.png");
            this.Images.Images.SetKeyName(58, "read_input.png");
            this.Images.Images.SetKeyName(59, "save_as.png");
            this.Images.Images.SetKeyName(60, "ImportLibrary.png");
            this.Images.Images.SetKeyName(61, "ImportMapping.png");
            this.Images.Images.SetKeyName(62, "view_input.png");
            this.Images.Images.SetKeyName(63, "jigs_state.png");
            this.Images.Images.SetKeyName(64, "full_screen.png");
            this.Images.Images.SetKeyName(65, "MakeModel.ico");
            this.ResumeLayout(false);

        }
    }
}
