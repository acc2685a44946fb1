/*
 * Picture-grid scene that builds 201 reusable tiles once and then fills them from a linked list of
 * nodes. Each tile is a gray frame holding a highlight panel, a picture panel and a caption.
 * Display clears the grid and fills it from slot 0, and DisplayRest continues from a given slot.
 * Both record in the parallel textIndex arrays whether each slot was shown (0), merged into the
 * previous tile because it has the same picture (1), or left unused (-1). IsSelected later reads
 * those flags to highlight tiles whose caption matches a tree node, drawing merged slots on the
 * tile that shows their picture.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace XRGUI
{
    public class XRJpgScene : XRGBaseScene
    {
        /// <summary>
        /// Selected and IsSelected compare node types against these copies of the XRGTreeNode class
        /// codes.
        /// </summary>
        public const int XRDB_CLS_BaseNode = 200;
        public const int XRDB_CLS_Node = 201;
        public const int XRDB_CLS_BaseLeaf = 202;
        public const int XRDB_CLS_LibLeaf = 203;
        public const int XRDB_CLS_GenNode = 204;
        public const int XRDB_CLS_PkgNode = 205;
        public const int XRDB_CLS_PkgLeaf = 206;
        public const int XRDB_CLS_LibNode = 207;
        public const int XRDB_CLS_GenLeaf = 208;

        public const int XRDB_CLS_MapBasePart = 210;
        public const int XRDB_CLS_MapFPart = 211;
        public const int XRDB_CLS_MapLibPart = 212;
        public const int XRDB_CLS_MapLibList = 213;
        public const int XRDB_CLS_MapSelectedLibPart = 214;
        public const int XRDB_CLS_MapMissingLibPart = 215;
        public const int XRDB_CLS_MapSelMissLibPart = 216;
        public const int XRDB_CLS_MapUserLibPart = 217;
        public const int XRDB_CLS_MapSelUserLibPart = 218;
        public const int XRDB_CLS_MapObsoliteLibPart = 219;
        public const int XRDB_CLS_MapSelObsLibPart = 220;
        public const int XRDB_CLS_MapUserObsLibPart = 221;
        public const int XRDB_CLS_MapSelUserObsLibPart = 222;

        public const int XRDB_CLS_FactoryRefDes = 230;
        public const int XRDB_CLS_Failed1RefDes = 231;
        public const int XRDB_CLS_Failed2RefDes = 232;
        public const int XRDB_CLS_Failed3RefDes = 233;
        public const int XRDB_CLS_Failed4RefDes = 234;
        public const int XRDB_CLS_Helper = 300;

        public const int XRDB_CLS_FactoryNoMap = 1001;
        public const int XRDB_CLS_FactoryPartialMap = 1002;
        public const int XRDB_CLS_FactoryUnknownMap = 1003;

        /// <summary>
        /// This is the character count of each adapter string buffer and the initial capacity of
        /// the path builders.
        /// </summary>
        public const int XRDB_PathLen = 512;

        /// <summary>
        /// Side of each square tile, in pixels.
        /// </summary>
        private const int PanDim = 140;
        /// <summary>
        /// This is the number of tiles created and the length of the textIndex arrays. Nodes past
        /// this count are not shown.
        /// </summary>
        private const int MaxJpg = 201;
        /// <summary>
        /// A vendor-picture node with an empty vendor name gets this marker. It is never loaded as
        /// a file; it selects the built-in picture, and it still takes part in the same-picture
        /// merge check.
        /// </summary>
        private const string Default_Jpg = "Default_jpg";

        /// <summary>
        /// These arrays run in parallel: index i in each belongs to tile i, and all of them are
        /// built together in InitializePanels.
        /// </summary>
        private Panel[] dGrayPanel;
        private Panel[] dOrangePanel;
        private Panel[] dJpgPanel;
        private TextBox[] dTextBox;

        /// <summary>
        /// DisplayBox and DisplayRestBox write this slot state, and IsSelected and Selected read
        /// it.
        /// </summary>
        private TextIndex textIndex;
        /// <summary>
        /// Source of the built-in "default_jpg" bitmap, used when a path is empty, is the marker,
        /// or fails to load.
        /// </summary>
        private System.ComponentModel.ComponentResourceManager resources;
        private System.ComponentModel.IContainer components;
        private FlowLayoutPanel flowLayoutPanel;

        /// <summary>
        /// Fixed inline buffer of XRDB_PathLen characters, terminator included, exchanged with the
        /// adapter. No CharSet is set, so it marshals as ANSI.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct EXD_UnicodeString
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = XRDB_PathLen)]
            public string mData;
        };

        /// <summary>
        /// Takes a filled factory-part name buffer and writes the selected library part name and a
        /// picture path into the other two buffers. The caller allocates all three buffers and
        /// frees them.
        /// </summary>
        [DllImport("XRobustAdapter.dll")]
        public static extern void XRDB_GetSelectedData(System.IntPtr aFactPartName, System.IntPtr aSelectedLibPart, System.IntPtr aJpgPath);

        /// <summary>
        /// InitializePanels sets a property on flowLayoutPanel, so it has to run after
        /// InitializeComponent has created that panel.
        /// </summary>
        public XRJpgScene()
        : base()
        {
            InitializeComponent();
            InitializePanels();
            resources = new System.ComponentModel.ComponentResourceManager(typeof(XRJpgScene));
        }

        /// <summary>
        /// Brings the tile panel above any sibling controls and makes it visible.
        /// </summary>
        public override void ShowScene()
        {
            flowLayoutPanel.BringToFront();
            flowLayoutPanel.Show();
        }



        /// <summary>
        /// Only removes the tiles from view. Slot flags and captions remain, so IsSelected still
        /// sees the last display.
        /// </summary>
        public void ClearScene()
        {
            flowLayoutPanel.Controls.Clear();
        }

        /// <summary>
        /// Creates every tile once; Display and DisplayRest reuse them by index instead of creating
        /// controls. In a 140-pixel tile the highlight panel (115 px at 10,10) frames the picture
        /// (105 px at 15,15). That leaves a 5-pixel border in the highlight color, and the caption
        /// sits at 20,125.
        /// </summary>
        protected void InitializePanels()
        {
            dGrayPanel = new Panel[MaxJpg];
            dOrangePanel = new Panel[MaxJpg];
            dJpgPanel = new Panel[MaxJpg];
            dTextBox = new TextBox[MaxJpg];
            textIndex.dIArray = new int[MaxJpg];
            textIndex.dItext = new string[MaxJpg];

            Point jpgLocation, frameLocation, captionLocation;
            int x = 15, y = 15;
            jpgLocation = new Point(x, y);
            x = y = 10;
            frameLocation = new Point(x, y);
            x = 23;
            y = 128;
            captionLocation = new Point(x - 3, y - 3);

            flowLayoutPanel.AutoScroll = true;
            // Every slot starts unused (-1) with an empty caption.
            for (int i = 0; i < MaxJpg; i++)
            {
                //initialize for Jpg
                textIndex.dIArray[i] = -1;
                textIndex.dItext[i] = "";

                dGrayPanel[i] = new Panel();
                dGrayPanel[i].BackColor = Color.Gray;
                dGrayPanel[i].Size = new Size(PanDim, PanDim);

                dJpgPanel[i] = new Panel();
                dJpgPanel[i].BackColor = Color.Gray;
                dJpgPanel[i].Location = jpgLocation;
                dJpgPanel[i].Size = new Size(105, 105);
                dJpgPanel[i].BackgroundImageLayout = ImageLayout.Zoom;

                dOrangePanel[i] = new Panel();
                dOrangePanel[i].BackColor = Color.Gray;
                dOrangePanel[i].Location = frameLocation;
                dOrangePanel[i].Size = new Size(115, 115);

                dTextBox[i] = new TextBox();
                dTextBox[i].BackColor = Color.Gray;
                dTextBox[i].Location = captionLocation;
                dTextBox[i].Size = new Size(93, 93);
                dTextBox[i].BorderStyle = BorderStyle.None;
                dTextBox[i].ForeColor = Color.Black;
                dTextBox[i].TextAlign = HorizontalAlignment.Center;
                ChangeFont("Times New Roman", 9, false, i);

                // The adding order plus the two BringToFront calls put the picture and the caption
                // above the highlight panel. The highlight panel is then visible only as the
                // border.
                dGrayPanel[i].Controls.Add(dOrangePanel[i]);
                dGrayPanel[i].Controls.Add(dJpgPanel[i]);
                dGrayPanel[i].Controls.Add(dTextBox[i]);

                dJpgPanel[i].BringToFront();
                dTextBox[i].BringToFront();
            }

        }

        /// <summary>
        /// Focuses the caption box of slot i, then gives it a new font. i must be below MaxJpg.
        /// </summary>
        public void ChangeFont(string aFontName, int aFontSize, bool aIsBold, int i)
        {
            dTextBox[i].Focus();
            System.Drawing.FontStyle style = (aIsBold) ? System.Drawing.FontStyle.Bold : System.Drawing.FontStyle.Regular;
            dTextBox[i].Font = new System.Drawing.Font(aFontName, aFontSize, style);
        }

        /// <summary>
        /// Returns the tile's highlight to the idle gray.
        /// </summary>
        public void CancelSelection(int index)
        {
            dOrangePanel[index].BackColor = Color.Gray;
        }

        /// <summary>
        /// Highlights the tiles among slots 0 to iCount-1 that match aNode. For each slot it resets
        /// that slot's highlight, then finds the tile that shows the slot's picture. Example: flags
        /// 0,1,1 give slots 1 and 2 lastVisible 0, so a match on either lights tile 0. Generic,
        /// package and helper nodes are matched through their descendants.
        /// </summary>
        public void IsSelected(int iCount, XRGTreeNode aNode)
        {
            int lastVisible;
            //check if it is the last visible box
            for (int i = 0; i < iCount; ++i)
            {
                // -1 means the slot draws on its own tile.
                lastVisible = -1;
                dOrangePanel[i].BackColor = Color.Gray;
                //found the first hidden box
                if (textIndex.dIArray[i] == 0 && textIndex.dIArray[i + 1] == 1)
                {
                    lastVisible = i;
                    dTextBox[lastVisible].Visible = false;
                }

                //found a hidden box
                if (textIndex.dIArray[i] == 1)
                {
                    // The walk goes back to the nearest slot whose flag is not 1.
                    int j = i;
                    //search to the first visible box
                    for (; textIndex.dIArray[j] == 1; --j) ;
                    lastVisible = j;
                }

                // Other nodes are matched directly with a white highlight. Group nodes go through
                // IsSelectedSons, which marks matches in black.
                if (aNode.Type != XRDB_CLS_GenNode && aNode.Type != XRDB_CLS_PkgNode && aNode.Type != XRDB_CLS_Helper)
                {
                    Selected(i, lastVisible, aNode, false);
                }
                else
                {
                    IsSelectedSons(i, lastVisible, aNode);
                }
            }
        }

        /// <summary>
        /// Matches the node and its descendants with the black highlight. A node with at most one
        /// child is matched itself, which covers a collapsed node holding only the empty child.
        /// Children with empty text are skipped.
        /// </summary>
        public void IsSelectedSons(int i, int lastVisible, XRGTreeNode aNode)
        {
            if (aNode.Nodes.Count <= 1)
            {
                Selected(i, lastVisible, aNode, true);
            }

            foreach (TreeNode tmpNode in aNode.Nodes)
            {
                if (tmpNode.Text != "")
                {
                    IsSelectedSons(i, lastVisible, (XRGTreeNode)tmpNode);
                }
            }
        }

        /// <summary>
        /// When slot i's caption matches aNode, colors the tile that shows slot i: lastVisible if
        /// the slot is merged, otherwise i. White marks a direct match and black marks a match
        /// found through a group node.
        /// </summary>
        public void Selected(int i, int lastVisible, XRGTreeNode aNode, bool isBlack)
        {

            // A collapsed factory part is matched by asking the adapter for its data by name. The
            // caption is compared with the selected library part it returns.
            if ((aNode.Type == XRDB_CLS_MapFPart) && (!aNode.IsExpanded))
            {
                EXD_UnicodeString FactPartName = new EXD_UnicodeString();
                FactPartName.mData = (aNode.Name);
                EXD_UnicodeString SelectedLibPart = new EXD_UnicodeString();
                EXD_UnicodeString JpgPath = new EXD_UnicodeString();
                // Each buffer is sized as one fixed struct. The name buffer is filled by
                // StructureToPtr, and the adapter fills the other two. Both are read back before
                // all three buffers are freed.
                IntPtr ptrFactPartName = Marshal.AllocHGlobal(Marshal.SizeOf(SelectedLibPart));
                IntPtr ptrSelectedLibPart = Marshal.AllocHGlobal(Marshal.SizeOf(SelectedLibPart));
                IntPtr ptrJpgPath = Marshal.AllocHGlobal(Marshal.SizeOf(JpgPath));
                Marshal.StructureToPtr(FactPartName, ptrFactPartName, true);
                XRDB_GetSelectedData(ptrFactPartName, ptrSelectedLibPart, ptrJpgPath);
                SelectedLibPart = (EXD_UnicodeString)Marshal.PtrToStructure(ptrSelectedLibPart, typeof(EXD_UnicodeString));
                JpgPath = (EXD_UnicodeString)Marshal.PtrToStructure(ptrJpgPath, typeof(EXD_UnicodeString));
                Marshal.FreeHGlobal(ptrFactPartName);
                Marshal.FreeHGlobal(ptrSelectedLibPart);
                Marshal.FreeHGlobal(ptrJpgPath);
                // On a match the method returns before the caption check below. On no match it
                // falls through and compares the node's own text.
                if (textIndex.dItext[i] == SelectedLibPart.mData)
                {
                    if (lastVisible == -1)
                    {
                        if (isBlack)
                        {
                            dOrangePanel[i].BackColor = Color.Black;
                        }
                        else
                        {
                            dOrangePanel[i].BackColor = Color.White;
                        }
                    }
                    else
                    {
                        if (isBlack)
                        {
                            dOrangePanel[lastVisible].BackColor = Color.Black;
                        }
                        else
                        {
                            dOrangePanel[lastVisible].BackColor = Color.White;
                        }
                    }
                    return;
                }
            }
            else if ((aNode.Type == XRDB_CLS_MapFPart) && (aNode.IsExpanded))
            {
                // An expanded factory part is matched through its children's text. This happens
                // only on the direct (white) path, and the tile is then colored black.
                foreach (XRGTreeNode CurrentNode in aNode.Nodes)
                {
                    if (!isBlack && textIndex.dItext[i] == CurrentNode.Text)
                    {
                        if (lastVisible != -1)
                        {
                            dOrangePanel[lastVisible].BackColor = Color.Black;
                        }
                        else
                        {
                            dOrangePanel[i].BackColor = Color.Black;
                        }
                        return;
                    }
                }
            }

            // On a white match the tile's caption is set to this slot's text and shown. This also
            // undoes any hiding done in IsSelected.
            if (textIndex.dItext[i] == aNode.Text)
            {
                if (lastVisible != -1)
                {
                    if (isBlack)
                    {
                        dOrangePanel[lastVisible].BackColor = Color.Black;
                    }
                    else
                    {
                        dOrangePanel[lastVisible].BackColor = Color.White;
                        dTextBox[lastVisible].Text = textIndex.dItext[i];
                        dTextBox[lastVisible].Visible = true;
                    }
                }
                else
                {
                    if (isBlack)
                    {
                        dOrangePanel[i].BackColor = Color.Black;
                    }
                    else
                    {
                        dOrangePanel[i].BackColor = Color.White;
                        dTextBox[i].Text = textIndex.dItext[i];
                        dTextBox[i].Visible = true;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the list starting at slot 0. An exception from DisplayBox is swallowed, and the
        /// loop moves on to the next node. When getPackageJpgPath is given, it maps a node's text
        /// to its picture path; otherwise ExtractJpg supplies the path from the ID.
        /// </summary>
        public virtual void Display(LinkedList<NodeItem> aList, Func<string, string> getPackageJpgPath)
        {
            if (aList == null)
            {
                return;  //only if some fails, but theoretically it is never null!!!!!!!!!
            }
            //cleanup
            flowLayoutPanel.Controls.Clear();
            // The slot after the last one keeps no merged state from an earlier, longer display;
            // DisplayRest fills it again when a rest follows.
            if (aList.Count < MaxJpg)
                textIndex.dIArray[aList.Count] = -1;
            var node = aList.First;
            for (int i = 0; i < aList.Count; i++)

            {
                try
                {
                    DisplayBox(i, node, getPackageJpgPath);
                }
                catch
                {
                }
                node = node.Next;
                if (node == null)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Continues filling from slot count with a second list. Paths for nodes other than vendor
        /// pictures always come from ExtractJpg. The grid is not cleared, so new tiles are appended
        /// after those already in the panel. Each failing node raises its own message box.
        /// </summary>
        public virtual void DisplayRest(int count, LinkedList<NodeItem> aRestList)
        {
            if (aRestList == null)
            {
                return;
            }
            var node = aRestList.First;
            // Upper bound is one below MaxJpg. This keeps the slot that IsSelected looks ahead to in
            // range.
            for (int i = count; i < MaxJpg - 1; ++i)
            {
                try
                {
                    DisplayRestBox(i, node);
                }
                catch
                {
                    MessageBox.Show("DisplayBox - failure");
                }
                node = node.Next;
                if (node == null)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Fills slot index from one node. When the path equals the previous node's file name,
        /// ignoring case, the slot is merged: it gets flag 1 and no tile, and the previous tile's
        /// caption is hidden. Consecutive nodes with one picture therefore share a tile. Otherwise
        /// the picture loads and the tile is appended.
        /// </summary>
        protected void DisplayBox(int index, LinkedListNode<NodeItem> node, Func<string, string> getPackageJpgPath)
        {
            // The picture this slot showed before is released; a slot that is shown gets a new one
            // below.
            if (dJpgPanel[index].BackgroundImage != null)
                dJpgPanel[index].BackgroundImage.Dispose();
            StringBuilder str = new StringBuilder(XRDB_PathLen);
            string nodeText = node.Value.GetNode().Text;
            int ID = node.Value.GetNode().ID;
            // For this ID the vendor name itself is used as the picture file path.
            int jpgLabelDummyID = -2;
            if (ID == jpgLabelDummyID)   //user Jpg - jpg defined by each VendorName
            {
                // A null VendorName throws here, and Display's catch then skips the node.
                if (node.Value.GetNode().VendorName.Length > 0)
                {
                    str.Insert(0, node.Value.GetNode().VendorName);
                }
                else
                {
                    //user Default - loaded from defined jpg vendor
                    str.Insert(0, Default_Jpg);
                }
                // A previous node exists here, so index is at least 1. Example: if node 3 resolves
                // to node 2's path, slot 3 keeps its caption text for selection but adds no tile,
                // and tile 2 hides its caption.
                if (node.Previous != null && node.Previous.Value.FileName.ToLower() == str.ToString().ToLower())
                {
                    textIndex.dIArray[index] = 1;
                    textIndex.dItext[index] = nodeText;
                    node.Value.FileName = str.ToString();
                    dTextBox[index - 1].Visible = false;
                    return;
                }
                else if (str.ToString() != Default_Jpg)
                {
                    dJpgPanel[index].Controls.Clear();
                    try
                    {
                        dJpgPanel[index].BackgroundImage = Image.FromFile(str.ToString());
                    }
                    catch  //when file is missing
                    {
                        // Any load failure, such as a missing file, falls back to the built-in
                        // picture.
                        dJpgPanel[index].BackgroundImage = (Bitmap)resources.GetObject("default_jpg");
                    }
                }
                else
                {
                    dJpgPanel[index].Controls.Clear();
                    dJpgPanel[index].BackgroundImage = (Bitmap)resources.GetObject("default_jpg");
                }
            }
            else
            {
                if (getPackageJpgPath != null)
                {
                    str.Append(getPackageJpgPath.Invoke(nodeText));
                }
                else
                {
                    ExtractJpg(ID, str);
                }
                if (node.Previous != null && node.Previous.Value.FileName.ToLower() == str.ToString().ToLower())
                {
                    textIndex.dIArray[index] = 1;
                    textIndex.dItext[index] = nodeText;
                    node.Value.FileName = str.ToString();
                    dTextBox[index - 1].Visible = false;
                    return;
                }
                else if (str.Length > 0)
                {
                    dJpgPanel[index].Controls.Clear();
                    try
                    {
                        dJpgPanel[index].BackgroundImage = Image.FromFile(str.ToString());
                    }
                    catch  //when file is missing
                    {
                        dJpgPanel[index].BackgroundImage = (Bitmap)resources.GetObject("default_jpg");
                    }
                }
                else
                {
                    dJpgPanel[index].Controls.Clear();
                    dJpgPanel[index].BackgroundImage = (Bitmap)resources.GetObject("default_jpg");
                }
            }

            // Reached only when the slot gets its own tile. The slot is marked shown, and the node
            // keeps its path for the next node's merge check.
            dTextBox[index].Controls.Clear();

            textIndex.dIArray[index] = 0;
            node.Value.FileName = str.ToString();
            textIndex.dItext[index] = nodeText;
            dTextBox[index].Text = nodeText;
            dTextBox[index].Visible = true;
            flowLayoutPanel.Controls.Add(dGrayPanel[index]);
        }

        /// <summary>
        /// Leaves str empty, which makes DisplayBox and DisplayRestBox show the built-in picture. A
        /// subclass appends a path for the given ID.
        /// </summary>
        protected virtual void ExtractJpg(int ID, StringBuilder str)
        {
            //abstract function implemented only by factory scene
        }

        /// <summary>
        /// Follows the same steps as DisplayBox, except that nodes with an ID other than -2 always
        /// take their path from ExtractJpg.
        /// </summary>
        protected void DisplayRestBox(int index, LinkedListNode<NodeItem> node)
        {
            if (dJpgPanel[index].BackgroundImage != null)
                dJpgPanel[index].BackgroundImage.Dispose();
            StringBuilder str = new StringBuilder(XRDB_PathLen);
            string nodeText = node.Value.GetNode().Text;
            int ID = node.Value.GetNode().ID;
            int jpgLabelDummyID = -2;
            if (ID == jpgLabelDummyID)   //user Jpg - jpg defined by each VendorName
            {
                if (node.Value.GetNode().VendorName.Length > 0)
                {
                    str.Insert(0, node.Value.GetNode().VendorName);
                }
                else
                {
                    //user Default - loaded from defined jpg vendor
                    str.Insert(0, Default_Jpg);
                }
                if (node.Previous != null && node.Previous.Value.FileName.ToLower() == str.ToString().ToLower())
                {
                    textIndex.dIArray[index] = 1;
                    textIndex.dItext[index] = nodeText;
                    node.Value.FileName = str.ToString();
                    dTextBox[index - 1].Visible = false;
                    return;
                }
                else if (str.ToString() != Default_Jpg)
                {
                    dJpgPanel[index].Controls.Clear();
                    try
                    {
                        dJpgPanel[index].BackgroundImage = Image.FromFile(str.ToString());
                    }
                    catch   //when file is missing
                    {
                        dJpgPanel[index].BackgroundImage = (Bitmap)resources.GetObject("default_jpg");
                    }
                }
                else
                {
                    dJpgPanel[index].Controls.Clear();
                    dJpgPanel[index].BackgroundImage = (Bitmap)resources.GetObject("default_jpg");
                }
            }
            else
            {
                ExtractJpg(ID, str);
                if (node.Previous != null && node.Previous.Value.FileName.ToLower() == str.ToString().ToLower())
                {
                    textIndex.dIArray[index] = 1;
                    textIndex.dItext[index] = nodeText;
                    node.Value.FileName = str.ToString();
                    dTextBox[index - 1].Visible = false;
                    return;
                }
                else if (str.Length > 0)
                {
                    dJpgPanel[index].Controls.Clear();
                    try
                    {
                        dJpgPanel[index].BackgroundImage = Image.FromFile(str.ToString());
                    }
                    catch  //when file is missing
                    {
                        dJpgPanel[index].BackgroundImage = (Bitmap)resources.GetObject("default_jpg");
                    }
                }
                else
                {
                    dJpgPanel[index].Controls.Clear();
                    dJpgPanel[index].BackgroundImage = (Bitmap)resources.GetObject("default_jpg");
                }
            }

            // As in DisplayBox, only a slot with its own tile gets here, so it is marked shown and
            // appended to the panel.
            dTextBox[index].Controls.Clear();

            textIndex.dIArray[index] = 0;
            node.Value.FileName = str.ToString();
            textIndex.dItext[index] = nodeText;
            dTextBox[index].Text = nodeText;
            dTextBox[index].Visible = true;
            flowLayoutPanel.Controls.Add(dGrayPanel[index]);
        }

        /// <summary>
        /// Per-slot arrays of length MaxJpg. dItext holds the text each slot is matched against.
        /// dIArray holds the flag: -1 unused, 0 shown, 1 merged into the previous tile.
        /// </summary>
        public struct TextIndex
        {
            public string[] dItext;
            public int[] dIArray;
        }
        /// <summary>
        /// Returns the live tile array itself, so changes through it act on the tiles that are
        /// shown.
        /// </summary>
        public Panel[] GrayPanel
        {
            get
            {
                return dGrayPanel;
            }
        }

        public Panel[] JpgPanel
        {
            get
            {
                return dJpgPanel;
            }
        }

        public Panel[] OrangePanel
        {
            get
            {
                return dOrangePanel;
            }
        }

        /// <summary>
        /// Replacing this array changes only which boxes the code writes captions to. The tiles
        /// still contain the original text boxes.
        /// </summary>
        public TextBox[] TextBox
        {
            get
            {
                return dTextBox;
            }

            set
            {
                this.dTextBox = value;
            }
        }

        /// <summary>
        /// Setting a new panel makes Display add tiles to it, but only the original panel is in
        /// this control's Controls.
        /// </summary>
        public FlowLayoutPanel FlowPanel
        {
            get
            {
                return flowLayoutPanel;
            }
            set
            {
                this.flowLayoutPanel = value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the scrolling panel that fills the control. InitializePanels creates the tiles
        /// later and Display adds them to it.
        /// </summary>
        protected void InitializeComponent()
        {
            this.flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // flowLayoutPanel
            // 
            this.flowLayoutPanel.AutoScroll = true;
            this.flowLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            this.flowLayoutPanel.Size = new System.Drawing.Size(843, 716);
            this.flowLayoutPanel.TabIndex = 0;
            // 
            // XRJpgScene
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel);
            this.Name = "XRBaseScene";
            this.Size = new System.Drawing.Size(843, 716);
            this.ResumeLayout(false);
        }
    }
}
