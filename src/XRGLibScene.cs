/*
 * Looks up a library item's picture path in the native database and appends it to the caller's
 * builder. The tab's state picks which tree is searched: the electric tree in tree view, the
 * vendor tree otherwise.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;

namespace XRGUI
{
	public class XRGLibScene : XRJpgScene
	{
		#region withUI
		public XRGLibScene() : base()
		{
			InitializeComponent();
		}
		#endregion

		#region helper-function section
		protected override void ExtractJpg(int ID, StringBuilder str)
		{
			EXD_UnicodeString JpgPath = new EXD_UnicodeString();
			IntPtr ptrJpgPath = Marshal.AllocHGlobal(Marshal.SizeOf(JpgPath));
			if (Tab.CurrentState == EXRTab_State.EXRSMI_sTreeView)
			{
				XRGBaseScene.XRDB_GetJpg(EXRDB_TreeView.EXRDB_TV_LibElectric, ID, ptrJpgPath);
			}
			else
			{
				XRGBaseScene.XRDB_GetJpg(EXRDB_TreeView.EXRDB_TV_LibVendor, ID, ptrJpgPath);
			}
			// Copies the text into a managed struct before FreeHGlobal releases the buffer below.
			JpgPath = (EXD_UnicodeString)Marshal.PtrToStructure(ptrJpgPath, typeof(EXD_UnicodeString));
			str.Append(JpgPath.mData);
			Marshal.FreeHGlobal(ptrJpgPath);
		}
		#endregion
	}
}
