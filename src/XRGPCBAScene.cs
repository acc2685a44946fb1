using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace XRGUI {
	/// @brief Scene Panel for PCBA Tree (Top Left from Panel 5 - PCBA-LibrarySelection).
	/// @ingroup Visibility
	public class XRGPCBAScene : XRJpgScene {
		//Creates the DLLImports of the functions of the adapter
		[DllImport("XRobustAdapter.dll")]
		public static extern void XRM_GetJpg(EXRDB_TreeView aTree, Int32 aID, IntPtr aJpgPath);

        #region Code
        /// @brief 
		///    Constructor for Scene Panel for PCBA Tree (Top Left from Panel 5 - PCBA-LibrarySelection).
        public XRGPCBAScene() {
            InitializeComponent();
        }
		/// <summary>
		/// Writes the picture path of the selected node into str. In the NoMapping and Unknown
		/// states str is left untouched.
		/// </summary>
		protected override void ExtractJpg(Int32 ID, System.Text.StringBuilder str) {
			if (Tab.CurrentState == EXRTab_State.EXRSMI_sNoMapping) {
				return;
			}
			if (Tab.CurrentState == EXRTab_State.EXRSMI_sUnknown) {
				return;
			}

			EXD_UnicodeString nodeData = new EXD_UnicodeString();

			IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(nodeData));
			
			// The tab state picks which native tree the ID belongs to. The engine writes the path
			// into a buffer of XRDB_PathLen chars.
			if (Tab.CurrentState == EXRTab_State.EXRSMI_sPartialMap) {
				XRM_GetJpg(EXRDB_TreeView.EXRDB_TV_MappingPartial, ID, ptr);
			}
			if (Tab.CurrentState == EXRTab_State.EXRSMI_sTreeView) {
				XRM_GetJpg(EXRDB_TreeView.EXRDB_TV_PCBA, ID, ptr);
			}
			if (Tab.CurrentState == EXRTab_State.EXRSMI_sListView) {
				XRM_GetJpg(EXRDB_TreeView.EXRDB_TV_PCBAList, ID, ptr);
			}

			nodeData = (EXD_UnicodeString)Marshal.PtrToStructure(ptr, typeof(EXD_UnicodeString));
			str.Append(nodeData.mData);
			Marshal.FreeHGlobal(ptr);
		}
        #endregion


    }
}
