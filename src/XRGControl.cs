/*
 * Defines the shared enumerations for return codes, state-machine states and triggers, tabs,
 * tree-view kinds, import modes and application flows, along with two structs that describe
 * package and material records. Most enums take implicit values that count up from 0 in
 * declaration order, so inserting a member shifts the number of every member after it. Some enums
 * instead set explicit, gapped, negative or aliased values, and the comments below point those
 * out. The two structs in XRGUI.XRGMaterial mark their string fields with MarshalAs, which sets a
 * fixed inline size for them when the marshaler converts the struct for unmanaged code.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;




namespace XRGUI
{
    /// <summary>
    /// The values are explicit and not contiguous, so 3 to 7 have no member name. Code that
    /// converts an int to a level should compare against these exact values rather than assume a
    /// dense range.
    /// </summary>
    public enum EXD_Log_Level { EXD_Log_None = 0, EXD_Log_All = 1, EXD_Log_Mid = 2, EXD_Log_Sys = 8, EXD_Log_GUI = 9 };

    public enum EXRG_RetVal
    {
        /// <summary>
        /// EXRG_Ok is 0, which is also the value of an unassigned variable of this type.
        /// </summary>
        EXRG_Ok, EXRG_NotFound, EXRG_Failed, EXRG_End, EXRG_Canceled
    };

    public enum EXRDB_RetVal
    {
        EXRDB_Ok, EXRDB_DirectoryExists, EXRDB_BadDirName, EXRDB_CreateFileError, EXRDB_WrongPath, EXRDB_AlreadyExists,
        /// <summary>
        /// EXRDB_Error is the only negative code, and the others run from 0 to 5. A success test
        /// must compare against EXRDB_Ok, because checking for a non-negative value would also
        /// accept the five non-Ok codes.
        /// </summary>
        EXRDB_Error = -1
    };

    public enum EXR_Retval
    {
        /// <summary>
        /// EXR_Ok is 0 and each later code counts up by one. Adding a code anywhere except at the
        /// end renumbers every code after it.
        /// </summary>
        EXR_Ok, EXR_Fail, EXR_NoConfigFile, EXR_PathNotSet, EXR_OpenFileFail, EXR_ReadFileFail, EXR_NoProject,
        EXR_NoVendors, EXR_NoPackages, EXR_MultipleMapping, EXR_LoggerFail, EXR_NoLicense, EXR_NoIdfFile,
        EXR_FailLoadModels, EXR_FailAlignment, EXR_FailSaveBoard, EXR_Collision_Detect
    };

    public enum EXRG_Trigger
    {
        /// <summary>
        /// Values count up from EXRG_t1MappingEmpty = 0. For example, EXRG_t1Exit is 13, EXRG_t1Any
        /// is 17 and EXRG_tM2MakeModel is 18.
        /// </summary>
        EXRG_t1MappingEmpty, EXRG_t1MappingExists, EXRG_t1OpenExists, EXRG_t1NewProject, EXRG_t1SaveAs,
        EXRG_t1SaveVirtualPrototype, EXRG_t1ShrinkProject, EXRG_t1ReadInPlace, EXRG_t1ReadIDF, EXRG_t1OpenProject,
        EXRG_t1CloseProject, EXRG_t1ModelTab, EXRG_t1ACGTab, EXRG_t1Exit,
        EXRG_tAxAddFactoryPart, EXRG_tAxAddMapping, EXRG_tAxAddUserPart,
        EXRG_t1Any,
        EXRG_tM2MakeModel, EXRG_tM2MakeCompleted, EXRG_tM2DoSimulation, EXRG_tM2CleanSimulation, EXRG_tM2PCBATab,
        EXRG_tM2AsmTab, EXRG_tM2SimTab, EXRG_tM2Cancel, EXRG_tM2SimCompleted, EXRG_tM2MK_Export, EXRG_tM2MD_Save,
        EXRG_tA2FactoryPartsTab, EXRG_tA2LibraryTab,
        EXRG_tA3ImportPartMapping, EXRG_tA3ImportLibrary, EXRG_tA3Cancel, EXRG_tA3Cancel_E, EXRG_tA3FactoryPartAdded,
        EXRG_tA3UserPartAdded_E, EXRG_tA3Cancel_AM, EXRG_tA3UserPartAdded_AM, EXRG_tA3MappingAdded, EXRG_tA3UserPartAdded,
        /// <summary>
        /// These three aliases all equal EXRG_t1Any (17), so the M2, A2 and A3 wildcards cannot be
        /// told apart from the t1 wildcard or from each other.
        /// </summary>
        EXRG_tA3Any = EXRG_t1Any, EXRG_tM2Any = EXRG_t1Any, EXRG_tA2Any = EXRG_t1Any,
        /// <summary>
        /// EXRG_tMI3TreeView restarts at 18, which is the value of EXRG_tM2MakeModel. Each MI3
        /// member therefore shares its number with the M2, A2 or A3 member at the same offset,
        /// running up to EXRG_tMI3Animation = 31. A switch cannot list both members of such a pair
        /// as separate cases.
        /// </summary>
        EXRG_tMI3TreeView = EXRG_t1Any + 1, EXRG_tMI3VendorView, EXRG_tMI3ListView, EXRG_tMI3UserView, EXRG_tMI3UnknownFP,
        EXRG_tMI3NoMapping, EXRG_tMI3Partial, EXRG_tMI3Failed, EXRG_tMI3Select, EXRG_tMI3Details, EXRG_tMI3PartNum,
        EXRG_tMI3Colored, EXRG_tMI3StressMap, EXRG_tMI3Animation
    };

    public enum EXRSM_RetVal
    {
        EXRSM_Ok, EXRSM_NotFound, EXRSM_ToFather, EXRSM_ToSon, EXRSM_TheEnd, EXRSM_Failure
    };

    public enum EXRSM_State
    {
        /// <summary>
        /// States are grouped by prefix, and the M2, A2 and A3 groups each end with a Last member.
        /// Values continue across groups, so EXRSM_sM2Empty (4) directly follows EXRSM_s1Final (3).
        /// </summary>
        EXRSM_s1Init, EXRSM_s1ACG, EXRSM_s1Model, EXRSM_s1Final,
        EXRSM_sM2Empty, EXRSM_sM2NewProject, EXRSM_sM2PCBA1, EXRSM_sM2Making, EXRSM_sM2Make1, EXRSM_sM2PCBA2,
        EXRSM_sM2Simulating, EXRSM_sM2Simulated, EXRSM_sM2Make2, EXRSM_sM2PCBA3, EXRSM_sM2Last, EXRSM_sM2ProjectState,
        EXRSM_sA2FactoryParts, EXRSM_sA2Library, EXRSM_sA2LibAddUserPart, EXRSM_sA2Last,
        EXRSM_sA3Empty, EXRSM_sA3FP, EXRSM_sA3AddFPart, EXRSM_sA3AddMapping, EXRSM_sA3FPAddUserPart, EXRSM_sA3Last
    };

    public enum EXRTab
    {
        /// <summary>
        /// EXRTab_None is last, so its value (8) equals the number of real tabs for as long as it
        /// stays last.
        /// </summary>
        EXRTab_ACG, EXRTab_Model, EXRTab_PCBA, EXRTab_ASM, EXRTab_Simulate, EXRTab_Factory, EXRTab_Library,
        EXRTab_Packages, EXRTab_None
    };

    public enum EXRTab_State
    {
        EXRSMI_sTreeView, EXRSMI_sVendorView, EXRSMI_sUserView, EXRSMI_sGeometricView, EXRSMI_sNoMapping,
        EXRSMI_sPartialMap, EXRSMI_sListView, EXRSMI_sUnknown, EXRSMI_sFailedParts
    };

	public enum EXD_InputForm{EXD_AddMappingForm, EXD_AddUserForm, EXD_SearchForm, EXD_ImportUser,  EXD_Mechanical}
	public enum EXR_ApplicationFlow
	{
		EXRG_XRobust, EXRG_PE, EXRG_EE,
		EXRG_Both, EXRG_Application, EXRG_Simulator
	}
	public enum EXRDB_Import
	{
		ImportInternal, ImportExternal, ImportMechanical, ImportLibrary
	}
	public enum EXRDB_Import_RetVal
	{
		EXRDBI_OK, EXRDBI_InputFileNotExist, EXRDBI_Part_Exist, EXRDBI_Fail_Convert,
		EXRDBI_Fail_NTBR, EXRDBI_Fail_Write_Material, EXRDBI_Fail
	}
	public enum EXRDB_MASS_PROP { TOTAL_MASS, MASS_DENSITY };

	public enum EXRG_InputType {EXRG_IDF,EXRG_ExpeditionPCB};

	public enum EXRDB_TreeView
	{
		/// <summary>
		/// Numbering starts at 1, so 0, the value of an unassigned field of this type, matches no
		/// member.
		/// </summary>
		EXRDB_TV_Pkg = 1, EXRDB_TV_LibVendor = 2, EXRDB_TV_LibElectric = 3,
		EXRDB_TV_Mapping = 4, EXRDB_TV_MappingNoMap = 5, EXRDB_TV_MappingPartial = 6,
		EXRDB_TV_PCBA = 7, EXRDB_TV_PCBAList = 8, EXRDB_TV_PCBANoMap = 9, EXRDB_TV_PCBAPartial = 10,
		EXRDB_TV_PCBAUnknown = 11, EXRDB_TV_ASM = 12, EXRDB_TV_ASMList = 13, EXRDB_TV_ASMNoMap = 14,
		EXRDB_TV_ASMUnknown = 15, EXRDB_TV_Sim = 16, EXRDB_TV_SimList = 17, EXRDB_TV_SimFailed = 18, EXRDB_TV_PCBAFact = 19, EXRDB_TV_PCBAListFact = 20, EXRDB_TV_PCBAPartialFact = 21
	}

	public enum EXRP_State { EXRM_NewProject, EXRM_ReadIDF, EXRM_MakeModel, EXRM_Simulate };

}


namespace XRGUI.XRGMaterial
{
    /// <summary>
    /// C# structs default to sequential layout, so the field order here is the order the marshaler
    /// lays out. packageName is marshaled as an inline buffer of 100 characters.
    /// </summary>
    public struct EXD_PackageMaterial
    {
        public int matIndex;

        public int matID;

        public int ITHS;

        public double massDensity;
        
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string packageName;
    }

    /// <summary>
    /// The same layout rule applies as in EXD_PackageMaterial: fields follow declaration order, and
    /// materialName takes a fixed 100-character inline buffer.
    /// </summary>
    public struct EXD_MaterialStruct
    {
        public int index;

        public double massDensity;

        public double yieldFactor;

        public double youngs;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string materialName;
    }

    public enum EXRDB_ITHS
    {
        SMT, THT
    }

};
