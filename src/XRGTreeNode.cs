using System;
using System.Windows.Forms;

namespace XRGUI
{

    /// <summary>
    /// Tree node carrying the adapter's class code (Type), record ID and child count. The class
    /// code picks the icon.
    /// </summary>
    public class XRGTreeNode : TreeNode
    {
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
        private int mNumOfSons;
        private string mVendorName;


        public XRGTreeNode(string aName, int aType, int aID, int aNumOfSons)
        : base(aName)
        {
            this.mName = aName;
            this.mType = aType;
            this.mID = aID;
            this.mNumOfSons = aNumOfSons;
            this.mVendorName = null;

            // Children are loaded lazily. This empty-text placeholder makes the expand arrow show.
            // XRJpgScene skips children with empty Text as this placeholder.
            if (mNumOfSons > 0)
            {
                //Add Dummy node for possible sons to trigger their expanding
                Nodes.Add("Dummy", "");
            }

            // The cases are the literal values of the XRDB_CLS_ constants above and must stay in
            // step with them. Codes without a case, such as 221 and 222, get empty.bmp.
            switch (aType)
            {
                case 206:
                    ImageKey = "PkgLeaf.bmp";
                    break;
                case 203:
                    ImageKey = "Series.bmp";
                    break;
                case 211:
                    ImageKey = "FactoryPart.bmp";
                    break;
                case 212:
                    ImageKey = "LibPart.bmp";
                    break;
                case 214:
                    ImageKey = "SelectedLibPart.bmp";
                    break;
                case 215:
                // Missing (215) and obsolete (219) parts share one icon. Their selected forms, 216
                // and 220, share the next one.
                case 219:
                    ImageKey = "UnknownLibPart.bmp";
                    break;
                case 216:
                case 220:
                    ImageKey = "SelectedUnknownLibPart.bmp";
                    break;
                case 217:
                    ImageKey = "UserLibPart.bmp";
                    break;
                case 218:
                    ImageKey = "SelectedUserLibPart.bmp";
                    break;
                case 1001:
                    ImageKey = "MissingFactoryPart.bmp";
                    break;
                case 1002:
                    ImageKey = "PartialFactoryPart.bmp";
                    break;
                case 1003:
                    ImageKey = "UnknownFactoryPart.bmp";
                    break;
                case 230:
                    ImageKey = "Refdes.bmp";
                    break;
                // The failure codes map in reverse: 231 gets Refdes4.bmp and 234 gets Refdes1.bmp.
                case 231:
                    ImageKey = "Refdes4.bmp";
                    break;
                case 232:
                    ImageKey = "Refdes3.bmp";
                    break;
                case 233:
                    ImageKey = "Refdes2.bmp";
                    break;
                case 234:
                    ImageKey = "Refdes1.bmp";
                    break;
                case 300:
                    // Helper nodes named "User" or "User Parts" get the user icon. Any other name
                    // is treated as a vendor.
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
            // Same key for both states, so the icon does not change when the node is selected.
            SelectedImageKey = ImageKey;
        }

        /// <summary>
        /// Builds the copy through the constructor, so it gets a fresh placeholder when NumOfSons
        /// &gt; 0 rather than this node's children. The image key is copied afterwards, so a key
        /// changed after construction carries over.
        /// </summary>
        public override object Clone()
        {
            var newImage = new XRGTreeNode(mName, mType, mID, mNumOfSons);
            if (IsExpanded)
            {
                newImage.Expand();
            }

            newImage.mVendorName = mVendorName;
            newImage.ImageKey = newImage.SelectedImageKey = this.ImageKey;
            return newImage;
        }

        public string VendorName
        {
            get
            {
                // Once found, the name is cached and not recomputed unless the setter replaces it.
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
                    // Walks up to the nearest ancestor with class code 300 (Helper). Every
                    // ancestor must be an XRGTreeNode and such an ancestor must exist, or the cast
                    // or the null parent throws.
                    XRGTreeNode tmpNode = (XRGTreeNode)Parent;
                    while (tmpNode.Type != XRDB_CLS_Helper)
                    {
                        tmpNode = (XRGTreeNode)tmpNode.Parent;
                    }
                    mVendorName = tmpNode.Name;
                    // Reduced to "User", one of the two names the constructor gives the user icon.
                    if (mVendorName == "User Parts")
                    {
                        mVendorName = "User";
                    }
                    return mVendorName;
                }
            }

            set
            {
                mVendorName = value;
            }
        }

        /// <summary>
        /// Hides TreeNode.Name. It reads and writes only the tag name, not the node's Text or its
        /// key in the parent collection.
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
