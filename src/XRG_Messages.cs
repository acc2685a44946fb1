/*
 * Turns enum members into display strings by casting each member to an int and indexing a parallel
 * string array. Each array's order must therefore match the declaration order of its enum, and an
 * index beyond the end of an array throws IndexOutOfRangeException. The constructor stores the
 * owning XRGUIMain. MsgGet and GetTitle read its AppType on every call, choosing between two
 * message tables and among three titles. Form labels, ACG prompts and menu captions do not depend
 * on the flow. A helper that recolors a label is also included.
 */
using System.Windows.Forms;
using System.Drawing;


namespace XRGUI
{

//*************************** Local type declarations ***************************************

	public class XRG_Messages
//*************************** Class declaration *********************************************
	{
	    /// <summary>
	    /// Each member indexes both _msg and _msg1 by position, so a new member needs a string at
	    /// the same position in both arrays. For example, EXRM_Warning is 13 and reads _msg[13],
	    /// "Warning".
	    /// </summary>
	    public  enum EXRM_Message
	//**************************** Local type declarations **************************************
	    {
		EXRM_Wellcome, EXRM_NewProjectOpened, EXRM_ReadIDF, EXRM_OpenProject, EXRM_CloseProject, 
		EXRM_NoMappingFound, EXRM_PartsDatabaseLoaded, EXRM_NumberOfParts, EXRM_MappingFound, 
		EXRM_CreatingModel, EXRM_Simulation, EXRM_MakeModelProcess, EXRM_LongTimeSim, EXRM_Warning, 
		EXRM_AbortSim, EXRM_SimCanceled, EXRM_ExitApp, EXRM_Exit3DLibrary, EXRM_EMNfile, EXRM_FPart, EXRM_FPSelection, 
		EXRM_MappingSaved, EXRM_LegendDisp, EXRM_DetailsNotSup, EXRM_DetailsOf, EXRM_SimulationResults, EXRM_PartNumber, EXRM_SearchPart, 
		EXRM_ACGFactory, EXRM_ACGMapping, EXRM_ACGAddUser, EXRM_Ok, EXRM_Cancel, EXRM_Parameters, 
		EXRM_Assembly_File, EXRM_HSF_File, EXRM_ASIC_File, EXRM_Parasolid, EXRM_STEP, EXRM_IGES, EXRM_VRML,
		EXRM_Choose_Format_Export, EXRM_SimplifyAssempbly, EXRM_MergedSurfaces, EXRM_MergedSolids, EXRM_Export, EXRM_UnknownPartsExists, EXRM_NoMappingPartsExists, EXRM_Virtual_prototype_created,
		EXRM_Simulation_process_completed, EXRM_Enclouser_assembled, EXRM_Assembly_Exported, EXRM_Finish, EXRM_FactoryPart, EXRM_LibPart, EXRM_Series, EXRM_RefDes,
        EXRM_Detailsof, EXRM_IdentificationError, EXRM_InterfFailed, EXRM_InterfParts, EXRM_InterfStart, EXRM_InterfNoParts,
        EXRM_PostSimulation,EXRM_RefDesNumber,EXRM_ModelMass, EXRM_MassUnits,
        EXPF_StartAnimation, EXHS_AnimationPrep,  EXHS_AnimationPrepEnd, EXPF_QuitAnimation
	    };


	    /// <summary>
	    /// The values 0, 1 and 2 index Titles, and GetTitle chooses among them based on the
	    /// application flow.
	    /// </summary>
	    public enum EXRM_Title
	    {
		    EXRM_XRobust, EXRM_XDModel, EXRM_Both
	    }

	    /// <summary>
	    /// A cast to int indexes _menuIcon: EXRM_MFile is 0 and gives "File", and EXRM_MExit is 14
	    /// and gives "Exit". The caption does not always echo the member name. EXRM_MShrinkProject
	    /// (10) shows "Compact Project", and EXRM_MShading (79) shows "Shadowing".
	    /// </summary>
	    public enum ExrmMenuIcons
	    {

	    EXRM_MFile,EXRM_MNewProject,EXRM_MImportProject,EXRM_MOpenProject,EXRM_MCloseProject,//5
	    EXRM_MSave,EXRM_MSaveAs,EXRM_MSaveVirtualPrototype,EXRM_MScreenCapture,EXRM_MExport,//5
	    EXRM_MShrinkProject,EXRM_MPartExport,EXRM_MAssemblyExport,EXRM_MViewImportedFile,EXRM_MExit,//5
	    EXRM_MReadRD, EXRM_MModel, EXRM_MReadInput, EXRM_MViewInput, EXRM_MMakeVirtual, 
		EXRM_MEnclosure, EXRM_MInterference, EXRM_MSimulation, EXRM_MSimulationSetup,
		EXRM_MRunSimulation, EXRM_MRunHaltSimulation, EXRM_MRunAccelerationSimulation,
		EXRM_MGenerateMesh,EXRM_MSwitchPostSimViewMode,EXRM_MSwitchPostSimAdvancedOptions,
        EXRM_MPostSimAdvancedViewMode, EXRM_MPostSimAdvancedOptions, EXRM_MCleanSimulationOptions,
		EXRM_MFailedComponents, EXRM_MContourDisplay, EXRM_MAnimation, EXRM_MSimulationResults, 
        EXRM_MReports, 
	    EXRM_MCreateJpg, EXRM_MInputReport, EXRM_MPartsList, EXRM_MMissingPartsList, EXRM_MPartsDrawing,
	    EXRM_MAssemblyDrawing, EXRM_MEchoInputFile, EXRM_MACG, EXRM_MExportPartMapping, EXRM_MSearchPart, EXRM_MAddFactoryPart, EXRM_MAddMapping, 
	    EXRM_MAddUserPart, EXRM_MImportUserPart, EXRM_MImportMechanicalPart, EXRM_MDeletePart, EXRM_MSearchFactoryPart, EXRM_MSearchLibraryPart, 
	    EXRM_MImport, EXRM_MImportMapping, EXRM_MImportLibrary, EXRM_MImportPart, EXRM_MTools, EXRM_MOptions, EXRM_MMesuremnt, EXRM_MSimplify, EXRM_MClearence, 
	    EXRM_MCompToComp, EXRM_MCompToEnclosure, EXRM_MView, EXRM_MFullScreen, EXRM_Zooming, EXRM_RestoreFromZooming, EXRM_SelectRegiontoZoom,
	    EXRM_RegionalZoom, EXRM_RegionalUnZoom, EXRM_MZoomIn,EXRM_MZoomOut, EXRM_MRepaint, EXRM_MRotate,  EXRM_MPan,  EXRM_MShading, 
	    EXRM_MTransparency, EXRM_MOriginToggleonoff, EXRM_MJigsToggleonoff, EXRM_MRendering, EXRM_MHiddenLine, EXRM_MWireFrame,
	    EXRM_MHelp, EXRM_MXRobustHelp, EXRM_MAboutXRobust, EXRM_MXDModelHelp, EXRM_MAboutXDModel
	    };

	    /// <summary>
	    /// The EXRG_ and EXRM_ members share one sequence that indexes _acgMessage. For example,
	    /// EXRG_WasFound is 2 and returns " found in PartDB". The EXRM_Ok here is 27, unlike
	    /// EXRM_Message.EXRM_Ok, which is 31. The nested enums are separate types, and each may
	    /// index only its own array.
	    /// </summary>
	    public  enum EXRM_ACG_Messages
	    {
		    EXRG_Empty, EXRG_Found, EXRG_WasFound, EXRG_WasNotFound, EXRG_FoundMapping, EXRG_AddUserOk, 
		    EXRG_FoundUser, EXRG_FoundUserOk, EXRG_FoundUserSelectPackage, EXRG_NotFound, 
		    EXRG_NotFoundMapping, EXRG_NotFoundUser, EXRG_NotFoundUserSelectPackage, 
		    EXRG_NotFoundUserImportPackage, EXRG_WasAdded, EXRG_WasDeleted, EXRG_WasFailedAdded, EXRG_FPTextBoxError, EXRG_MappingFailed,
		    EXRG_MappingAlreadyExists, EXRG_ErrorSelectPackage, EXRG_ErrorUPTBEmpty, EXRG_Error_ValidValue, 
		    EXRG_PressParameters, EXRG_SelectPackage, EXRG_SelectPackageTypeName, EXRG_SelectPackageName,
            EXRM_Ok, EXRM_Cancel, EXRM_ChangeComponentWeight,
            EXRM_Parameters, EXRM_UserPartName,EXRM_PackageName,EXRM_Mapping,EXRM_DeleteMapping,EXRM_Search,EXRM_Searching, EXRM_FactoryPartNumber,
            EXRM_Add,EXRM_AddFactoryPart,EXRM_AddUserPart, EXRM_SelectedFactoryPart, EXRM_EnterSearchValue, EXRM_Import, EXRM_NewLibraryPart, EXRM_AssociatedLibraryPart, EXRM_AddMapping,
            EXRM_Parameters_, EXRM_UserPartname, EXRM_SelectedPackage, EXRM_UserPart, EXRM_ImportPart, EXRM_Mechanical, EXRM_DeletePart, EXRM_CheckExistance
	    };

	    /// <summary>
	    /// The index follows declaration order, so EXRM_EMNFile (26) and EXRM_ChooseEMN (31) both
	    /// return "Select Input File". Which label a form shows depends on position, not on the
	    /// member name.
	    /// </summary>
	    public  enum EXRM_FormsMessages
	    {
		    EXRM_Debug, EXRM_MapFileLocation, EXRM_MapFileName, EXRM_RootpartDB, EXRM_RootUserpartDB, 
		    EXRM_LogLevel, EXRM_Save, EXRM_Close, EXRM_XRobustInstall, EXRM_3DLibraryInstall, 
		    EXRM_XRobustRoot, EXRM_3DLibraryRoot, EXRM_label7, EXRM_Reset, EXRM_AnalysisSensivity, 
		    EXRM_WorkAreaLocation, EXRM_ToolsOptions, EXRM_InfoForm, EXRM_InsertPassword, EXRM_ImportMapping, EXRM_Cancel, EXRM_Read_Update, EXRM_ClearMapping, EXRM_CompletellyRemove, EXRM_ImportMappingForm, EXRM_OK, EXRM_EMNFile, EXRM_EMPFile, EXRM_PCBFile, EXRM_Select, EXRM_Optional,
            EXRM_ChooseEMN,EXRM_ChooseEMP,EXRM_IdfSelection
	    };
	//**************************** Class constant declarations **********************************
        XRGUIMain _mFather = null;
        /// <summary>
        /// Stores the owner whose AppType MsgGet and GetTitle read on every call. A null aFather is
        /// accepted here, but it makes both of those methods throw NullReferenceException.
        /// </summary>
        public XRG_Messages(XRGUIMain aFather)
        {
            _mFather = aFather;
        }
	/// <summary>
	/// This array is read only through Forms_MessageName, with positions that follow
	/// EXRM_FormsMessages. Inserting a string without a matching enum member shifts every label
	/// after it by one.
	/// </summary>
	private readonly string[] _formMessages =
	{
		"Debug","Map file location","Map file name","Root of part DB","Root of user part DB",//5
		"Log level","Save","Close","XRobust Installation %M3DLRoot%:","3D Library Tools Installation %3DLibraryRoot%:",//5
		"%M3DLRoot%"/* Constant value*/,"%3DLibraryRoot%"/* Constant value*/,"label7","Reset","Analysis sensivity",//5
		"Work area location","ToolsOptions","InfoForm","Insert Password :","Import Mapping",//5
		"Cancel","To Read/Update Mapping press 'Import Mapping' button","Clear Mapping","To completely remove Mapping press 'Clear Mapping' button","ImportMappingForm",//5
		"OK","Select Input File","Emp file","Pcb file","Select",//5
		"(Optional)","Select Input File","Choose .emp file","Input File Selection"//4
	};

	/// <summary>
	/// This array is read through ACG_MessageGet. The status texts that begin with a space, such as
	/// " added to PartDB" at 14, carry their own separator for any text placed before them. Index
	/// 0, for EXRG_Empty, is a single space rather than an empty string.
	/// </summary>
	private readonly string[] _acgMessage =
	{
		" "/* Empty*/, " already exists in PartDB" /* Found*/, " found in PartDB" /* WasFound*/, " not found in PartDB" /* WasNotFound*/, //4
		"Press 'Ok' to map the new Part Number"/* FoundMapping*/, "Press 'Ok' to add the new Part Number" /*AddUserOk*/, 
		"Retype new part" /* FoundUser*/, "Press 'Ok' button to add new part to database"/* FoundUserok*/, //4
		"Select a package from the package tree"/* FoundUserSelectPackage*/, "Press 'Add' button to add to database" /* NotFound*/, 
		"Press 'Make Part' button to add new User Part" /* NotFoundMapping*/, "Press 'Parameters' button to review / edit parameters"/* NotFoundUser*/, 
		"Select a package from the package tree" /*NotFoundUserSelectPackage*/, //5
		"Press 'Import' to import part" /* NotFoundUserImportPackage*/, " added to PartDB" /* WasAdded*/, 
		" deleted from PartDB " /* WasDeleted*/, " not added to PartDB" /* WasFailedAdded*/, "Error! Select Customer Part" /* FPTextBoxError*/,//5
		" failed to add to mapping\nElectrical path is different" /* MappingFailed*/,"Mapping already exists"/* MappingAlreadyExists*/, 
		"Error! Select package" /* ErrorSelectPackage*/, "Error! Enter a number" /*ErrorUPTBEmpty*/, 
		"Enter a valid value" /* Error_ValidValue*/, "Press 'Parameters' button to review / edit parameters" /* PressParameters*/, "Select a package from the Package Types tab"/* SelectPackage*/,
		"Enter a user name and select a package \nfrom the Package Types tab"/* SelectPackageTypeName*/, "Select a package from the Package Types tab"/* SelectPackageName*/, 
		"Ok",
		"Cancel",
		"Change component weight",
        "Parameters",
		"User Part Number: ",
		"Package Name: ",
		"Add Mapping",
		"Delete Mapping",
		"Search",
		"Searching...",
		"Customer Part Number",
		"Add",
		"Handle Customer Part",
		"Make Part",
		"Selected Customer Part",
		"Enter Search Value",
		"Import",	
		"New Manufacturer Part Number",
		"Associated Manufacturer Part Numbers",	
		"Add Mapping",		
		"Parameters...",
		"Parts name",
		"Selected Package name",		
		"Make part",
		"Import part",
		"Import mechanical part",
		"Delete part",
		"Check existance"
	};



	/// <summary>
	/// This array is read through MenuIcon_NameGet in ExrmMenuIcons order. For example,
	/// EXRM_MAddFactoryPart is 48 and shows "Handle Customer Part", and EXRM_MACG is 45 and shows
	/// "3D Model Generator".
	/// </summary>
	private readonly string[] _menuIcon =
	{
	    "File","New Project","Import Project","Open Project","Close Project",//5
	    "Save","Save As","Save Virtual Prototype","Save Picture","Export...",//5
	    "Compact Project","Export Part","Export Assembly","View Imported File","Exit",//5
	    "Report data", "Model", "Read Input File", "View Input File", "Make Virtual Prototype",//5
	    "Add Enclosure", "Interference Check", "Simulation", "Simulation Setup", "Run Simulation",//5
	    "Run Halt Simulation", "Run Acceleration Simulation", "Generate Mesh File","Post Simulation Advanced View Mode",//4
        "Open Post Simulation Advanced Options Form","Post Simulation Advanced View Mode","Post Simulation Advanced Options",//3
        "Clean Simulation Results", "Failed Components", "Contour Display", "Animation", "Simulation Results", //5
	    "Reports",//1
	    "Create JPG", "Input Report", "Parts List", "Missing Parts List", "Parts Drawing", //5
	    "Assembly Drawing", "Echo Input File", "3D Model Generator", "Import Part Mapping", "Search Part", //5
	    "Handle Customer Part","Add Mapping","Make Part","Import Part","Import Mechanical Part",//5
	    "Delete Part","Search Customer Part","Search Manufacturer Part","Import","Import Mapping",//5
	    "Import Library","Import Part","Tools","Options","Measurement",//5	
	    "Simplify","Clearance","Component to component","Component to enclosure","View",//5
	    "Full Screen","Zooming","Restore from zooming","Select Region to zoom in to","Regional Zoom",//5
	    "Regional UnZoom","Zoom In","Zoom Out",  "Repaint","Rotate",//5	
	    "Pan","Shadowing","Transparency","Origin Toggle on/off","Jigs Toggle on/off",//5
	    "Rendering", "Hidden Line","Wire Frame","Help","XRobust Help",//5
	    "About","3D Library Tools Help","About 3D Library Tools","Post Processing Options"
	};

	/// <summary>
	/// MsgGet returns this table when AppType is EXRG_XRobust or EXRG_Both. The companion table
	/// _msg1 matches it position by position and differs only in casing or wording at a few
	/// entries, such as 0 and 34. A string edited here may therefore also need editing there.
	/// </summary>
	private readonly string[] _msg =
	{
		"Welcome to XRobust", "Created new project: ", " File read", " project opened", " project closed",//5
		"No mapping found", "3D Library loaded", " Part Numbers in 3D Library", "Customer Mapping loaded",//4
		"Starting the virtual prototype creation process...", "Starting the simulation process...",//2
		"Would you like to create 3D virtual prototype?", "The simulation process may be time consuming, Ok to continue?",//2
		"Warning", "Are you sure you want to abort the simulation?", "Simulation canceled",//3
		"Are you sure you want to exit XRobust?", "Are you sure you want to exit 3D Library Tools?",//2
		"You must choose a valid file (or click cancel to abort)", "Customer part: ", " Selection changed to: ", //3
		"Mapping Changes were saved","Legend: ", "Details option for this type is not supported" ,//3
		"Details of: ","Simulation Results","The part numbers option is not supported yet",//3	
		"ACG - Searching Part...","ACG - Adding Customer Part...","ACG - Mapping Customer Part to Part Number...","ACG - Make Part",//4
		"Ok",
		"Cancel",
		"Parameters",
		"Assembly File (*.asm)",
		"HSF File (*.hsf)",
		"ASIC File (*.sat)",
		"Parasolid (*.x_t)",
		"STEP (*.stp)",
		"IGES (*.igs)",
		"VRML (*.wrl)",
		"Choose the format to export:",
		"Simplified Assembly",
		"Merged Surfaces",
		"Merged Solids",
		"Export",
		"There are unknown Customer Parts in this PCBA",
		"There are No mapping parts in this PCBA",
		"Virtual prototype created",
		"Simulation process completed",
		"Enclouser assembled",
		"Assembly Exported",
		"Finished",
		"Customer Part  ",
		"Manufacturer Part  ",
		"Series  ",
		"RefDes  ",
		"Details of ",
		"Error identify all the component in this PCBA , project will be closed",
        "Interference check failed",
        "Interfering parts: ",
        "Starting interference check...",
        "There are no interfering parts",
        "Starting post simulation process",
        "Number of Reference Designators: ",
        "Total model mass: ",
        "[kgf*sec^2/mm]",
        "Would you like to enter animation mode?",
        "Preparing Animation Frames...",
        "Animation mode started.",
        "Are you sure you want to exit animation mode?"
	};


	/// <summary>
	/// Wording for the other editions, one entry for each member, as in _msg.
	/// </summary>
	private readonly string[] _msg1 =
	{
		"Welcome to 3D Library Tools", "Created new project: ", " File read", " project opened", " project closed",//5
		"No mapping found", "3D Library loaded", " Part Numbers in 3D Library", "Customer Mapping loaded",//4
		"Starting the virtual prototype creation process...", "Starting the simulation process...",//2
		"Would you like to create 3D virtual prototype?", "The simulation process may be time consuming, Ok to continue?",//2
		"Warning", "Are you sure you want to abort the simulation?", "Simulation canceled",//3
		"Are you sure you want to exit XRobust?", "Are you sure you want to exit 3D Library Tools?",//2
		"You must choose a Valid file (or click cancel to abort)","Customer part: ", " Selection changed to: ",//3
		"Mapping Changes were saved","Legend: ", "Details option for this type is not supported",//3
		"Details of: ","Simulation Results","The part numbers option is not supported yet",//3
		"ACG - Searching Part...","ACG - Adding Customer Part...","ACG - Mapping Customer Part to Part Number...","ACG - Make Part",//4
		"Ok",
		"Cancel",
		"Parameters",
		"ProE File (*.asm)",
		"HSF File (*.hsf)",
		"ASIC File (*.sat)",
		"Parasolid (*.x_t)",
		"STEP (*.stp)",
		"IGES (*.igs)",
		"VRML (*.wrl)",
		"Choose the format to export:",
		"Simpified assembly",
		"Merged surfaces",
		"Merged solids",
		"Export",
		"There are unknown Customer Parts in this PCBA",
		"There are No mapping parts in this PCBA",
		"Virtual prototype created",
		"Simulation process completed",
		"Enclouser assembled",
		"Assembly Exported",
		"Finished",
		"Customer Part  ",
		"Manufacturer Part  ",
		"Series  ",
		"RefDes  ",
		"Details of ",
		"Error identify all the component in this PCBA , project will be closed",
        "Interference check failed",
        "Interfering parts: ",
        "Starting interference check...",
        "There are no interfering parts",
        "Starting post simulation process",
        "Number of Reference Designators: ",
        "Total model mass: ",
        "[kgf*sec^2/mm]",
        "Would you like to enter animation mode?",
        "Preparing Animation Frames...",
        "Animation mode started.",
        "Are you sure you want to exit animation mode?"
	};

	    /// <summary>
	    /// This array is indexed by EXRM_Title: 0 for any flow not matched below, 1 for EXRG_PE and
	    /// EXRG_EE, and 2 for EXRG_Both, as GetTitle selects.
	    /// </summary>
	    private readonly string[] Titles =
	    {
		    "XRobust version 1.0", "3D Library Tools", "XRobust version 1.0.22.2 Alpha"
	    };

	//**************************** Class function declarations ***********************************


	    public string Forms_MessageName(EXRM_FormsMessages name)
	//********************************************************************************************
	    {
		// Any value at or past the array's length, or below zero, throws IndexOutOfRangeException
		// because no range check is made. For example, EXRM_IdfSelection (33) is the last valid
		// entry, "Input File Selection".
		return _formMessages[(int)name];
	    }

	    /// <summary>
	    /// Calls Focus on the label, then sets ForeColor. The return value of Focus is ignored, so
	    /// the color changes whether or not the label accepts focus.
	    /// </summary>
	    public void ChangeFontColor(Label aLabel ,Color aColor)
	//****************************************************************************
	    {
		aLabel.Focus();
		aLabel.ForeColor = aColor;
	    }

	    /// <summary>
	    /// Returns the array entry itself. For example, EXRM_Searching (36) gives "Searching...",
	    /// and EXRM_Mapping (33) gives "Add Mapping" rather than a word matching its name.
	    /// </summary>
	    public string ACG_MessageGet(EXRM_ACG_Messages name)
	//*********************************************************************
	    { 
		    return _acgMessage[(int)name];
	    }

	    /// <summary>
	    /// Menu text follows array position, not member name. EXRM_MAddFactoryPart (48) returns
	    /// "Handle Customer Part", and EXRM_MSearchFactoryPart (54) returns "Search Customer Part".
	    /// </summary>
	    public string MenuIcon_NameGet(ExrmMenuIcons name)
	//***********************************************
	    {
		    return _menuIcon[(int)name];
	    }

	    /// <summary>
	    /// Reads _mFather.AppType on each call, so a change of flow takes effect on the next
	    /// lookup. EXRG_Application and EXRG_Simulator also receive _msg1. For example,
	    /// EXRM_Assembly_File (34) gives "Assembly File (*.asm)" under EXRG_Both and a different
	    /// filter label under EXRG_PE.
	    /// </summary>
	    public string MsgGet(EXRM_Message msg)
	//**********************************************
	    {
		    // XRobust and Both share _msg; PE and EE fall through to _msg1.
		    if (_mFather.AppType == EXR_ApplicationFlow.EXRG_XRobust || _mFather.AppType == EXR_ApplicationFlow.EXRG_Both)
			    return _msg[(int)msg];
		    else
			    return _msg1[(int)msg];

	    }

	    /// <summary>
	    /// Checks EXRG_Both first, then EXRG_PE or EXRG_EE. Every other flow, including
	    /// EXRG_XRobust, EXRG_Application and EXRG_Simulator, gets Titles[0]. Unlike MsgGet, which
	    /// gives EXRG_Both the same table as EXRG_XRobust, this method gives EXRG_Both its own
	    /// title.
	    /// </summary>
	    public string GetTitle()
	//***********************************************
	    {
		    if (_mFather.AppType==EXR_ApplicationFlow.EXRG_Both)
			    return Titles[(int)EXRM_Title.EXRM_Both];
		    else if (_mFather.AppType == EXR_ApplicationFlow.EXRG_PE || _mFather.AppType == EXR_ApplicationFlow.EXRG_EE)
			    return Titles[(int) EXRM_Title.EXRM_XDModel];
		    else
			    return Titles[(int) EXRM_Title.EXRM_XRobust];
	    }

  };
}
