/*
 * Tree node that carries a database class code, an ID, a child count and a cached vendor name
 * alongside its text. The constructor picks the icon from the class code. When children are
 * expected, it adds an empty child so the tree shows an expand mark before the real children are
 * loaded. Clone rebuilds a node from these fields. VendorName is resolved lazily by walking up to
 * the nearest helper ancestor.
 */
using System;
using System.Windows.Forms;

namespace XRGUI
{

    public class XRGTreeNode : TreeNode
    {
        /// <summary>
        /// These class codes are compared against Type by the constructor's icon switch and by
        /// VendorName. The same values are repeated in XRJpgScene, which compares node types
        /// against its own copies.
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
        public const int XRDB_CLS_GeometricLeaf = 209;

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

        private string mName;//current tag name
        private int mType;
        private int mID;
        /// <summary>
        /// This is the child count given at construction. Only a value above zero adds the empty
        /// child, and Clone passes the count on so the copy gets one too.
        /// </summary>
        private int mNumOfSons;
        /// <summary>
        /// Null means not yet resolved. VendorName fills it on first read unless a value was set.
        /// </summary>
        private string mVendorName;


        /// <summary>
        /// Example: aNumOfSons 3 gives one child with key "Dummy" and empty text. Code that walks
        /// the children skips it by that empty text, as IsSelectedSons does.
        /// </summary>
        public XRGTreeNode(string aName, int aType, int aID, int aNumOfSons)
        : base(aName)
        {
            this.mName = aName;
            this.mType = aType;
            this.mID = aID;
            this.mNumOfSons = aNumOfSons;
            this.mVendorName = null;

            // A zero or negative count adds no child.
            if (mNumOfSons > 0)
            {
                //Add Dummy node for possible sons to trigger their expanding
                Nodes.Add("Dummy", "");
            }

            // Codes without a case, such as XRDB_CLS_MapUserObsLibPart and
            // XRDB_CLS_MapSelUserObsLibPart, get empty.bmp.
            switch (aType)
            {
                case XRDB_CLS_PkgLeaf:
                    ImageKey = "PkgLeaf.bmp";
                    break;
                case XRDB_CLS_LibLeaf:
                    ImageKey = "Series.bmp";
                    break;
                case XRDB_CLS_MapFPart:
                    ImageKey = "FactoryPart.bmp";
                    break;
                case XRDB_CLS_MapLibPart:
                    ImageKey = "LibPart.bmp";
                    break;
                case XRDB_CLS_MapSelectedLibPart:
                    ImageKey = "SelectedLibPart.bmp";
                    break;
                case XRDB_CLS_MapMissingLibPart:
                // Missing and obsolete parts share one icon. Their selected forms share the next
                // one.
                case XRDB_CLS_MapObsoliteLibPart:
                    ImageKey = "UnknownLibPart.bmp";
                    break;
                case XRDB_CLS_MapSelMissLibPart:
                case XRDB_CLS_MapSelObsLibPart:
                    ImageKey = "SelectedUnknownLibPart.bmp";
                    break;
                case XRDB_CLS_MapUserLibPart:
                    ImageKey = "UserLibPart.bmp";
                    break;
                case XRDB_CLS_MapSelUserLibPart:
                    ImageKey = "SelectedUserLibPart.bmp";
                    break;
                case XRDB_CLS_FactoryNoMap:
                    ImageKey = "MissingFactoryPart.bmp";
                    break;
                case XRDB_CLS_FactoryPartialMap:
                    ImageKey = "PartialFactoryPart.bmp";
                    break;
                case XRDB_CLS_FactoryUnknownMap:
                    ImageKey = "UnknownFactoryPart.bmp";
                    break;
                case XRDB_CLS_FactoryRefDes:
                    ImageKey = "Refdes.bmp";
                    break;
                // The failure codes map in reverse: Failed1 gets Refdes4.bmp and Failed4 gets
                // Refdes1.bmp.
                case XRDB_CLS_Failed1RefDes:
                    ImageKey = "Refdes4.bmp";
                    break;
                case XRDB_CLS_Failed2RefDes:
                    ImageKey = "Refdes3.bmp";
                    break;
                case XRDB_CLS_Failed3RefDes:
                    ImageKey = "Refdes2.bmp";
                    break;
                case XRDB_CLS_Failed4RefDes:
                    ImageKey = "Refdes1.bmp";
                    break;
                case XRDB_CLS_Helper:
                    // A helper named "User" or "User Parts" gets the user icon. Any other helper
                    // name is shown as a vendor.
                    if ((mName != "User") && (mName != "User Parts"))
                    {
                        ImageKey = "Vendor.bmp";
                    }
                    else
                    {
                        ImageKey = "User.bmp";
                    }
                    break;
                default:
                    ImageKey = "empty.bmp";
                    break;
            }
            // The same key is used when the node is selected, so the icon does not change on
            // selection.
            SelectedImageKey = ImageKey;
        }

        /// <summary>
        /// The copy is built through the constructor, so it gets a fresh empty child instead of
        /// this node's real children. Child nodes are not copied.
        /// </summary>
        public override object Clone()
        {
            var copy = new XRGTreeNode(mName, mType, mID, mNumOfSons);
            if (IsExpanded)
            {
                copy.Expand();
            }

            copy.mVendorName = mVendorName;
            // This replaces the icon the constructor picked with this node's current one, which
            // covers an ImageKey changed after construction.
            copy.ImageKey = copy.SelectedImageKey = this.ImageKey;
            return copy;
        }

        /// <summary>
        /// Returns the cached name if there is one. Otherwise a root node yields null, and any
        /// other node resolves its nearest helper ancestor's Name and caches it, with "User Parts"
        /// folded to "User". Example: a part under helper "User Parts" returns "User" and keeps it
        /// for later reads.
        /// </summary>
        public string VendorName
        {
            get
            {
                if (mVendorName != null)
                {
                    return mVendorName;
                }
                else if (Parent == null)
                {
                    return null;
                }
                else
                {
                    // Walks up to the nearest ancestor of class XRDB_CLS_Helper. Every
                    // ancestor must be an XRGTreeNode and such an ancestor must exist, or the cast
                    // or the null parent throws.
                    XRGTreeNode tmpNode = (XRGTreeNode)Parent;
                    while (tmpNode.Type != XRDB_CLS_Helper)
                    {
                        tmpNode = (XRGTreeNode)tmpNode.Parent;
                    }
                    // This uses the ancestor's Name property, backed by mName, and not its Text.
                    mVendorName = tmpNode.Name;
                    if (mVendorName == "User Parts")
                    {
                        mVendorName = "User";
                    }
                    return mVendorName;
                }
            }

            // Setting null clears the cache, so the next read walks the tree again.
            set
            {
                mVendorName = value;
            }
        }

        /// <summary>
        /// This hides TreeNode.Name. Code that holds the node as a TreeNode reads the base Name,
        /// not mName.
        /// </summary>
        public string Name
        {
            get
            {
                return (this.mName);
            }

            set
            {
                this.mName = value;
            }
        }

        /// <summary>
        /// Changing Type does not update the icon, which is chosen only in the constructor.
        /// </summary>
        public int Type
        {
            get
            {
                return (this.mType);
            }

            set
            {
                this.mType = value;
            }
        }

        /// <summary>
        /// In XRJpgScene an ID of -2 means the vendor name is used as the picture path. Any other
        /// ID goes to ExtractJpg.
        /// </summary>
        public int ID
        {
            get
            {
                return (this.mID);
            }

            set
            {
                this.mID = value;
            }
        }

        /// <summary>
        /// Setting this later neither adds nor removes the empty child.
        /// </summary>
        public int NumOfSons
        {
            get
            {
                return (this.mNumOfSons);
            }

            set
            {
                this.mNumOfSons = value;
            }
        }
    }
}
