/*
 * Maps UI message enums to English display text. Each of the three getters casts its enum value to
 * int and uses it directly as an index into a matching string array, so an enum member and its
 * string must sit at the same position. The arrays belong to each instance and are never modified
 * after construction, and nothing ties their lengths to the enum member counts.
 */
using System.Collections.Generic;
using System.Linq;

using System.Windows.Forms;


namespace XRGUI
{
    public class XRG_TabStrings
    {
        /// <summary>
        /// Members are numbered from zero in declaration order to match TabsMessages; for example,
        /// EXRM_ShowJigs is 7 and reads "Show Jigs".
        /// </summary>
        public enum EXRM_TabsMessages
        {
            EXRM_Legend = 0,
            EXRM_Shading,
            EXRM_Zooming,
            EXRM_SelectRegiontoZoom,
            EXRM_BoardTrans,
            EXRM_ShowCoordinateSystem,
            EXRM_ShowUnknown,
            EXRM_ShowJigs,
            EXRM_View,
            EXRM_RestoreTo,
            EXRM_RestoreView,
            EXRM_PCBATab,
        };

        /// <summary>
        /// Inserting or removing an entry here shifts the text returned for every later enum member
        /// unless the enum is changed in the same way.
        /// </summary>
        private string[]    TabsMessages = {
                "Legend :",
                "Shading",
                "Zooming",
                "Select Region to zoom in to",
                "Board Transparency",
                "Show Coordinate System",
                "Show Unknown Components",
                "Show Jigs",
                "View :",
                "Restore to :",
                "Restore view as viewed from:",
                "PCBA Tab",
        };

        /// <summary>
        /// There is no range check, so any int that falls outside the array's bounds, including a
        /// cast value not defined in the enum, throws IndexOutOfRangeException.
        /// </summary>
        public string Tabs_NameGet(EXRM_TabsMessages name)
        {
            return TabsMessages[(int)name];
        }

        /// <summary>
        /// The order must mirror ToolTips; for example, EXRM_DispVendor is 9 and yields
        /// "Manufacturer’s Tree".
        /// </summary>
        public enum EXRM_ToolTip
        {
            EXRM_DispTree = 0,
            EXRM_DispList,
            EXRM_Partial,
            EXRM_DispNoMap,
            EXRM_DispUnknown,
            EXRM_Expand,
            EXRM_Details,
            EXRM_ChangeSelection,
            EXRM_DispElectric,
            EXRM_DispVendor,
            EXRM_DispUser,
            EXRM_PartNmubers,
            EXRM_DispPackages,
            EXRM_DispGeometric,
            EXRM_SelPkg,
            EXRM_DispFailed,
            EXRM_DispColored,
            EXRM_DispStress,
            EXRM_DispAnim,
            EXRM_Disp,
        };

        private string[] ToolTips = {
            "Tree View",
            "Display List",
            "Partial Mapping",
            "No Mapping",
            "Unknown Parts",
            "Expand Sub Tree",
            "Show Details",
            "Change Selection",
            "Electrical Tree",
            "Manufacturer’s Tree",
            "User Tree",
            "Show Part Numbers",
            "Display Package Tree",
            "Display Geometric Tree",
            "Select Package",
            "Failed Parts",
            "Colored Parts",
            "Show Stress Map",
            "Show Animation",
       };

        /// <summary>
        /// Any member whose index reaches ToolTips.Length throws IndexOutOfRangeException instead
        /// of returning a default string.
        /// </summary>
        public string ToolTipGet(EXRM_ToolTip msg)
        {
            return ToolTips[(int)msg];
        }

        /// <summary>
        /// Members are numbered implicitly from zero; for example, EXRM_LgndSelectedLib is 3 and
        /// maps to "Selected Manufacturer’s Part Number".
        /// </summary>
        public enum EXRM_Legend
        {
            EXRM_LgndFactName,
            EXRM_LgndNoVend,
            EXRM_LgndFactNotPresent,
            EXRM_LgndSelectedLib,
            EXRM_LgndRefdes,
            EXRM_LgndPartial,
            EXRM_LgndLibName,
            EXRM_LgndUnknownLib,
            EXRM_LgndSelMisLib,
            EXRM_LgndUserLib,
            EXRM_LgndSelUserLib,
            EXRM_LgndVendor,
            EXRM_LgndSeries,
            EXRM_LgndUserSeries,
            EXRM_LgndRefOK,
            EXRM_LgndRefFailed,
            EXRM_LgndHighFail,
            EXRM_LgndSomeFail,
            EXRM_LgndPkgType,
        };

        /// <summary>
        /// Entries 14 to 17 describe simulation outcomes for a refdes and are reached through
        /// EXRM_LgndRefOK to EXRM_LgndSomeFail.
        /// </summary>
        private string[] Legends = {
            "Customer Part",
            "Customer Part with no mapping",
            "Unknown Customer Part",
            "Selected Manufacturer’s Part Number",
            "Refdes Name",
            "Customer Part with partial mapping",
            "Manufacturer’s Part Number",
            "Unknown Manufacturer’s Part Number",
            "Selected unknown Manufacturer’s Part Number",
            "User Part",
            "Selected User Part",
            "Manufacturer name",
            "Series name",
            "User series name",
            "Refdes didn't fail in the simulation",
            "Refdes failed in the simulation",
            "Refdes has high severity to fail in a long run",
            "Refdes has some severity to fail in a long run",
            "Package type"
        };

        /// <summary>
        /// Like the other getters, this returns the array element directly and does no bounds
        /// check.
        /// </summary>
        public string LegendGet(EXRM_Legend msg)
        {
            return Legends[(int)msg];
        }
    }
}
