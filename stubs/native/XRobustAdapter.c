/*
 * STAND-IN for XRobustAdapter.dll, the native back end (not part of this program): a small
 * working part database over the text files in %M3DLRoot%/PartDB (tab-separated, # comments):
 *   Library.dat          library parts: part number, vendor, electrical path, package,
 *                        status (- or obsolete), description, parameters (NAME=VALUE;...)
 *   Mapping/Mapping.dat  customer parts: customer part, manufacturer part, vendor, and * on the
 *                        selected one; a customer part alone on its line has no mapping yet
 *   Packages/<group>/<package>/   package folders: <package>.jpg, <package>.etd (NAME=VALUE lines)
 *   Pictures/<part>.jpg, <part>_D.jpg, <part>.hsf
 * The trees are served as EXD_DB_GuiNode records; a node keeps its id for the whole run.
 * Changes are written back to the files. Licence calls always refuse; no project is ever open.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <dirent.h>
#include <sys/stat.h>
#include <unistd.h>

#define XRDB_PathLen 512
#define XRDB_HugeStringLen 25600
#define MAX_PARTS 2000
#define MAX_CUSTS 2000
#define MAX_MAPS 16
#define MAX_KEYS 20000
#define MAX_NAMES 1000
#define MAX_CURSORS 32
#define MAX_PARAMS 64

enum { TV_Pkg = 1, TV_LibVendor = 2, TV_LibElectric = 3, TV_Mapping = 4, TV_MappingNoMap = 5, TV_MappingPartial = 6 };

/* node class codes, as XRBaseTab.XRDB_CLS_* */
enum
{
    CLS_LibLeaf = 203, CLS_GenNode = 204, CLS_PkgNode = 205, CLS_PkgLeaf = 206,
    CLS_MapFPart = 211, CLS_MapLibPart = 212, CLS_MapSelectedLibPart = 214,
    CLS_MapMissingLibPart = 215, CLS_MapSelMissLibPart = 216, CLS_MapUserLibPart = 217,
    CLS_MapSelUserLibPart = 218, CLS_MapObsoliteLibPart = 219, CLS_MapSelObsLibPart = 220,
    CLS_MapUserObsLibPart = 221, CLS_MapSelUserObsLibPart = 222,
    CLS_FactoryNoMap = 1001, CLS_FactoryPartialMap = 1002
};

/* EXRDB_RetVal and EXRDB_Import_RetVal */
enum { EXRDB_Ok = 0, EXRDB_AlreadyExists = 5, EXRDB_Error = -1 };
enum { EXRDBI_OK, EXRDBI_InputFileNotExist, EXRDBI_Part_Exist, EXRDBI_Fail_Convert, EXRDBI_Fail_NTBR };

typedef struct { char mName[XRDB_PathLen]; int mType; int mID; int mNumOfSons; } EXD_DB_GuiNode;
typedef struct { double Value; char Name[XRDB_PathLen]; char Unit[XRDB_PathLen]; } TXRG_Param;
typedef unsigned short wchar16;
typedef struct
{
    double mMass;
    wchar16 mModelName[XRDB_PathLen];
    wchar16 mModelPath[XRDB_PathLen];
    wchar16 mSimplifyModelPath[XRDB_PathLen];
} EXD_ImportPartData;
typedef struct { int matIndex; int matID; int ITHS; double massDensity; char packageName[100]; } EXD_PackageMaterial;

typedef struct { char pn[128], vendor[64], path[128], pkg[64], status[16], desc[256], params[1024]; } TPart;
typedef struct { char mfr[128], vendor[64]; } TMap;
typedef struct { char cp[128]; int nmap, sel; TMap map[MAX_MAPS]; } TCust;
typedef struct { int tree, parent; char vendor[128]; EXD_DB_GuiNode *kids; int n, pos; } TCursor;
typedef struct { char name[128], value[64]; } TParam;

static TPart gParts[MAX_PARTS];
static int gNParts;
static TCust gCusts[MAX_CUSTS];
static int gNCusts;
static char gRoot[XRDB_PathLen];
static int gLoaded;
static char *gKeys[MAX_KEYS];
static int gNKeys;
static TCursor gCursors[MAX_CURSORS];
static int gNextCursor;
static TParam gParams[MAX_PARAMS];
static int gNParams, gParamPos;
static char gLastFPPath[128], gLastLPPath[128];
static TPart gPendingUserPart;

const char *XRDB_VendorName(int aIndex, int *aNumOfParts);
/* what the last XRDB_ImportPart created, for XRDB_CleanImportPartProc */
static struct { char name[128]; int addedPart, createdDir; } gImport;

/* ---------------------------------------------------------------- files */

static const char *Root(void)
{
    const char *root = getenv("M3DLRoot");
    return root ? root : ".";
}

static void Put(char *aBuf, const char *aText)
{
    snprintf(aBuf, XRDB_PathLen, "%s", aText ? aText : "");
}

static void Copy(char *aTo, size_t aSize, const char *aFrom)
{
    snprintf(aTo, aSize, "%s", aFrom ? aFrom : "");
}

/* aBuf gets %M3DLRoot%/PartDB/<aRel...> */
static void DbPath(char *aBuf, const char *aFormat, const char *a1, const char *a2, const char *a3)
{
    char rel[XRDB_PathLen];
    snprintf(rel, sizeof(rel), aFormat, a1, a2, a3);
    snprintf(aBuf, XRDB_PathLen, "%s/PartDB/%s", Root(), rel);
}

static int Exists(const char *aPath)
{
    struct stat st;
    return stat(aPath, &st) == 0;
}

/* Splits a tab-separated line in place; returns the number of fields. */
static int Split(char *aLine, char **aField, int aMax)
{
    int n = 0;
    aLine[strcspn(aLine, "\r\n")] = 0;
    while (n < aMax)
    {
        aField[n++] = aLine;
        aLine = strchr(aLine, '\t');
        if (!aLine)
            break;
        *aLine++ = 0;
    }
    return n;
}

static int FindPart(const char *aPn, const char *aVendor)
{
    int i;
    for (i = 0; i < gNParts; i++)
        if (strcmp(gParts[i].pn, aPn) == 0 && (!aVendor || !aVendor[0] || strcmp(gParts[i].vendor, aVendor) == 0))
            return i;
    return -1;
}

static int FindCust(const char *aCp)
{
    int i;
    for (i = 0; i < gNCusts; i++)
        if (strcmp(gCusts[i].cp, aCp) == 0)
            return i;
    return -1;
}

static int AddCust(const char *aCp)
{
    int i = FindCust(aCp);
    if (i < 0 && gNCusts < MAX_CUSTS)
    {
        i = gNCusts++;
        memset(&gCusts[i], 0, sizeof(TCust));
        Copy(gCusts[i].cp, sizeof(gCusts[i].cp), aCp);
    }
    return i;
}

static int FindMap(TCust *aCust, const char *aMfr, const char *aVendor)
{
    int j;
    for (j = 0; j < aCust->nmap; j++)
        if (strcmp(aCust->map[j].mfr, aMfr) == 0 && (!aVendor || !aVendor[0] || strcmp(aCust->map[j].vendor, aVendor) == 0))
            return j;
    return -1;
}

static void AddMap(TCust *aCust, const char *aMfr, const char *aVendor)
{
    if (aCust->nmap < MAX_MAPS && FindMap(aCust, aMfr, aVendor) < 0)
    {
        Copy(aCust->map[aCust->nmap].mfr, sizeof(aCust->map[0].mfr), aMfr);
        Copy(aCust->map[aCust->nmap].vendor, sizeof(aCust->map[0].vendor), aVendor);
        aCust->nmap++;
    }
}

/* Reads the files again when the installation root changed. */
static void Load(void)
{
    char path[XRDB_PathLen], line[2048], *f[8];
    FILE *file;
    int i;

    if (gLoaded && strcmp(gRoot, Root()) == 0)
        return;
    Copy(gRoot, sizeof(gRoot), Root());
    gLoaded = 1;
    gNParts = gNCusts = 0;

    DbPath(path, "Library.dat", 0, 0, 0);
    file = fopen(path, "r");
    while (file && gNParts < MAX_PARTS && fgets(line, sizeof(line), file))
    {
        TPart *p = &gParts[gNParts];
        memset(f, 0, sizeof(f));
        if (line[0] == '#' || Split(line, f, 7) < 4 || !f[0][0])
            continue;
        memset(p, 0, sizeof(TPart));
        Copy(p->pn, sizeof(p->pn), f[0]);
        Copy(p->vendor, sizeof(p->vendor), f[1]);
        Copy(p->path, sizeof(p->path), f[2]);
        Copy(p->pkg, sizeof(p->pkg), f[3]);
        Copy(p->status, sizeof(p->status), f[4] ? f[4] : "-");
        Copy(p->desc, sizeof(p->desc), f[5]);
        Copy(p->params, sizeof(p->params), f[6]);
        gNParts++;
    }
    if (file)
        fclose(file);

    DbPath(path, "Mapping/Mapping.dat", 0, 0, 0);
    file = fopen(path, "r");
    while (file && fgets(line, sizeof(line), file))
    {
        int n, c;
        if (line[0] == '#')
            continue;
        n = Split(line, f, 4);
        if (!f[0][0] || (c = AddCust(f[0])) < 0)
            continue;
        if (n >= 2 && f[1][0])
        {
            AddMap(&gCusts[c], f[1], n >= 3 ? f[2] : "");
            if (n >= 4 && strcmp(f[3], "*") == 0)
                gCusts[c].sel = gCusts[c].nmap - 1;
        }
    }
    if (file)
        fclose(file);
    for (i = 0; i < gNCusts; i++)
        if (gCusts[i].sel >= gCusts[i].nmap)
            gCusts[i].sel = 0;
}

static void SaveLibrary(void)
{
    char path[XRDB_PathLen];
    FILE *f;
    int i;
    DbPath(path, "Library.dat", 0, 0, 0);
    f = fopen(path, "w");
    if (!f)
        return;
    fprintf(f, "# part number\tvendor\telectrical path\tpackage\tstatus\tdescription\tparameters\n");
    for (i = 0; i < gNParts; i++)
        fprintf(f, "%s\t%s\t%s\t%s\t%s\t%s\t%s\n", gParts[i].pn, gParts[i].vendor, gParts[i].path,
                gParts[i].pkg, gParts[i].status, gParts[i].desc, gParts[i].params);
    fclose(f);
}

static void SaveMapping(void)
{
    char path[XRDB_PathLen];
    FILE *f;
    int i, j;
    DbPath(path, "Mapping/Mapping.dat", 0, 0, 0);
    f = fopen(path, "w");
    if (!f)
        return;
    fprintf(f, "# customer part\tmanufacturer part\tvendor\tselected\n");
    for (i = 0; i < gNCusts; i++)
    {
        if (gCusts[i].nmap == 0)
            fprintf(f, "%s\n", gCusts[i].cp);
        for (j = 0; j < gCusts[i].nmap; j++)
            fprintf(f, "%s\t%s\t%s%s\n", gCusts[i].cp, gCusts[i].map[j].mfr, gCusts[i].map[j].vendor,
                    j == gCusts[i].sel ? "\t*" : "");
    }
    fclose(f);
}

/* ---------------------------------------------------------------- classification */

static int PartOfMap(const TMap *aMap)
{
    return FindPart(aMap->mfr, aMap->vendor);
}

/* A customer part's electrical path is that of its first manufacturer part in the library. */
static const char *CustPath(const TCust *aCust)
{
    int j, p;
    for (j = 0; j < aCust->nmap; j++)
        if ((p = PartOfMap(&aCust->map[j])) >= 0)
            return gParts[p].path;
    return "";
}

static int CustType(const TCust *aCust)
{
    int j;
    if (aCust->nmap == 0)
        return CLS_FactoryNoMap;
    for (j = 0; j < aCust->nmap; j++)
        if (PartOfMap(&aCust->map[j]) < 0)
            return CLS_FactoryPartialMap;
    return CLS_MapFPart;
}

static int MapType(const TCust *aCust, int aIndex)
{
    int p = PartOfMap(&aCust->map[aIndex]);
    int sel = (aIndex == aCust->sel);
    int user, obs;
    if (p < 0)
        return sel ? CLS_MapSelMissLibPart : CLS_MapMissingLibPart;
    user = strcmp(gParts[p].vendor, "User") == 0;
    obs = strcmp(gParts[p].status, "obsolete") == 0;
    if (user && obs)
        return sel ? CLS_MapSelUserObsLibPart : CLS_MapUserObsLibPart;
    if (user)
        return sel ? CLS_MapSelUserLibPart : CLS_MapUserLibPart;
    if (obs)
        return sel ? CLS_MapSelObsLibPart : CLS_MapObsoliteLibPart;
    return sel ? CLS_MapSelectedLibPart : CLS_MapLibPart;
}

/* ---------------------------------------------------------------- node ids */

/* The id of a node key (kind, then tab-separated names); never 0, -1 or -2. */
static int Id(const char *aKind, const char *a1, const char *a2, const char *a3)
{
    char key[512];
    int i;
    snprintf(key, sizeof(key), "%s\t%s\t%s\t%s", aKind, a1 ? a1 : "", a2 ? a2 : "", a3 ? a3 : "");
    for (i = 0; i < gNKeys; i++)
        if (strcmp(gKeys[i], key) == 0)
            return i + 1;
    if (gNKeys == MAX_KEYS)
        return MAX_KEYS + 1;
    gKeys[gNKeys] = strdup(key);
    return ++gNKeys;
}

/* Splits a node key into its kind and names (f[0] kind, f[1..3] names). */
static int Key(int aID, char *aBuf, char **aField)
{
    if (aID < 1 || aID > gNKeys)
        return 0;
    snprintf(aBuf, 512, "%s", gKeys[aID - 1]);
    return Split(aBuf, aField, 4) == 4;
}

/* The library part a node stands for (a library leaf or a mapped manufacturer part), or -1. */
static int PartOfNode(int aID)
{
    char buf[512], *f[4];
    if (!Key(aID, buf, f))
        return -1;
    if (strcmp(f[0], "L") == 0)
        return FindPart(f[1], f[2]);
    if (strcmp(f[0], "M") == 0)
        return FindPart(f[2], f[3]);
    return -1;
}

/* ---------------------------------------------------------------- trees */

static int CompareNames(const void *a, const void *b)
{
    return strcmp((const char *)a, (const char *)b);
}

/* Sorted distinct names: electrical paths of parts (0), of customer parts (1), vendors (2). */
static int Names(int aWhich, char aNames[][128])
{
    int i, j, n = 0;
    int count = aWhich == 1 ? gNCusts : gNParts;
    for (i = 0; i < count && n < MAX_NAMES; i++)
    {
        const char *name = aWhich == 0 ? gParts[i].path : aWhich == 1 ? CustPath(&gCusts[i]) : gParts[i].vendor;
        if (!name[0])
            continue;
        for (j = 0; j < n && strcmp(aNames[j], name) != 0; j++)
            ;
        if (j == n)
            Copy(aNames[n++], 128, name);
    }
    qsort(aNames, n, 128, CompareNames);
    return n;
}

static int SubDirs(const char *aDir, char aNames[][128])
{
    DIR *dir = opendir(aDir);
    struct dirent *e;
    struct stat st;
    int n = 0;
    char path[2 * XRDB_PathLen];
    while (dir && (e = readdir(dir)) != NULL && n < MAX_NAMES)
    {
        snprintf(path, sizeof(path), "%s/%s", aDir, e->d_name);
        if (e->d_name[0] != '.' && strcmp(e->d_name, "SAT") != 0 && stat(path, &st) == 0 && S_ISDIR(st.st_mode))
            Copy(aNames[n++], 128, e->d_name);
    }
    if (dir)
        closedir(dir);
    qsort(aNames, n, 128, CompareNames);
    return n;
}

static void SetNode(EXD_DB_GuiNode *aNode, const char *aName, int aType, int aID, int aNumOfSons)
{
    Put(aNode->mName, aName);
    aNode->mType = aType;
    aNode->mID = aID;
    aNode->mNumOfSons = aNumOfSons;
}

static int CountParts(int aByVendor, const char *aName)
{
    int i, n = 0;
    for (i = 0; i < gNParts; i++)
        if (strcmp(aByVendor ? gParts[i].vendor : gParts[i].path, aName) == 0)
            n++;
    return n;
}

/* The sons of node aID in tree aTree, into aKids (at most MAX_NAMES). */
static int Sons(int aTree, int aID, const char *aVendor, EXD_DB_GuiNode *aKids)
{
    static char names[MAX_NAMES][128], sub[MAX_NAMES][128];
    char buf[512], *f[4], dir[XRDB_PathLen];
    int i, j, n = 0, count, c;

    Load();
    if (aTree == TV_LibVendor)
    {
        for (i = 0; aVendor && aVendor[0] && i < gNParts && n < MAX_NAMES; i++)
            if (strcmp(gParts[i].vendor, aVendor) == 0)
                SetNode(&aKids[n++], gParts[i].pn, CLS_LibLeaf, Id("L", gParts[i].pn, gParts[i].vendor, 0), 0);
        return n;
    }
    if (aID == 0)
    {
        switch (aTree)
        {
        case TV_Mapping:
            count = Names(1, names);
            for (i = 0; i < count; i++)
            {
                for (c = 0, j = 0; j < gNCusts; j++)
                    c += strcmp(CustPath(&gCusts[j]), names[i]) == 0;
                SetNode(&aKids[n++], names[i], CLS_GenNode, Id("G", names[i], 0, 0), c);
            }
            return n;
        case TV_MappingNoMap:
        case TV_MappingPartial:
            for (i = 0; i < gNCusts && n < MAX_NAMES; i++)
                if (CustType(&gCusts[i]) == (aTree == TV_MappingNoMap ? CLS_FactoryNoMap : CLS_FactoryPartialMap))
                    SetNode(&aKids[n++], gCusts[i].cp, CustType(&gCusts[i]), Id("C", gCusts[i].cp, 0, 0), gCusts[i].nmap);
            return n;
        case TV_LibElectric:
            count = Names(0, names);
            for (i = 0; i < count; i++)
                SetNode(&aKids[n++], names[i], CLS_GenNode, Id("E", names[i], 0, 0), CountParts(0, names[i]));
            return n;
        case TV_Pkg:
            DbPath(dir, "Packages", 0, 0, 0);
            count = SubDirs(dir, names);
            for (i = 0; i < count; i++)
            {
                DbPath(buf, "Packages/%s", names[i], 0, 0);
                SetNode(&aKids[n++], names[i], CLS_PkgNode, Id("P", names[i], 0, 0), SubDirs(buf, sub));
            }
            return n;
        }
        return 0;
    }
    if (!Key(aID, buf, f))
        return 0;
    if (strcmp(f[0], "G") == 0)
    {
        for (i = 0; i < gNCusts && n < MAX_NAMES; i++)
            if (strcmp(CustPath(&gCusts[i]), f[1]) == 0)
                SetNode(&aKids[n++], gCusts[i].cp, CustType(&gCusts[i]), Id("C", gCusts[i].cp, 0, 0), gCusts[i].nmap);
    }
    else if (strcmp(f[0], "C") == 0 && (c = FindCust(f[1])) >= 0)
    {
        for (j = 0; j < gCusts[c].nmap; j++)
            SetNode(&aKids[n++], gCusts[c].map[j].mfr, MapType(&gCusts[c], j),
                    Id("M", gCusts[c].cp, gCusts[c].map[j].mfr, gCusts[c].map[j].vendor), 0);
    }
    else if (strcmp(f[0], "E") == 0)
    {
        for (i = 0; i < gNParts && n < MAX_NAMES; i++)
            if (strcmp(gParts[i].path, f[1]) == 0)
                SetNode(&aKids[n++], gParts[i].pn, CLS_LibLeaf, Id("L", gParts[i].pn, gParts[i].vendor, 0), 0);
    }
    else if (strcmp(f[0], "P") == 0)
    {
        DbPath(dir, "Packages/%s", f[1], 0, 0);
        count = SubDirs(dir, names);
        for (i = 0; i < count; i++)
            SetNode(&aKids[n++], names[i], CLS_PkgLeaf, Id("K", f[1], names[i], 0), 0);
    }
    return n;
}

EXD_DB_GuiNode *XRDB_GetRoot(int aTree)
{
    static const char *names[] = { "", "Package Types", "Manufacturers", "3D Library", "Customer Parts",
                                   "No Mapping", "Partial Mapping" };
    static EXD_DB_GuiNode root, kids[MAX_NAMES];
    int sons;

    Load();
    if (aTree == TV_LibVendor)
        for (sons = 0; XRDB_VendorName(sons, NULL); sons++)
            ;
    else
        sons = Sons(aTree, 0, NULL, kids);
    SetNode(&root, (aTree >= 1 && aTree <= 6) ? names[aTree] : "", CLS_GenNode, 0, sons);
    return &root;
}

/* Iteration state is kept per tree, parent and vendor. */
static TCursor *Cursor(int aTree, int aID, const char *aVendor, int aCreate)
{
    int i;
    TCursor *c;
    const char *vendor = aVendor ? aVendor : "";
    for (i = 0; i < MAX_CURSORS; i++)
    {
        c = &gCursors[i];
        if (c->kids && c->tree == aTree && c->parent == aID && strcmp(c->vendor, vendor) == 0)
            return c;
    }
    if (!aCreate)
        return NULL;
    c = &gCursors[gNextCursor];
    gNextCursor = (gNextCursor + 1) % MAX_CURSORS;
    free(c->kids);
    c->kids = malloc(MAX_NAMES * sizeof(EXD_DB_GuiNode));
    c->tree = aTree;
    c->parent = aID;
    Copy(c->vendor, sizeof(c->vendor), vendor);
    return c;
}

EXD_DB_GuiNode *XRDB_GetFirstSon(int aTree, int aID, const char *aVendorName)
{
    TCursor *c = Cursor(aTree, aID, aVendorName, 1);
    c->n = Sons(aTree, aID, aVendorName, c->kids);
    c->pos = 0;
    return c->n > 0 ? &c->kids[0] : NULL;
}

EXD_DB_GuiNode *XRDB_GetNextSon(int aTree, int aID, const char *aVendorName)
{
    TCursor *c = Cursor(aTree, aID, aVendorName, 0);
    if (!c || c->pos + 1 >= c->n)
        return NULL;
    return &c->kids[++c->pos];
}

/* Nodes are kept by name; there is nothing to release. */
void XRDB_RemoveNode(int aTree, int aID)
{
}

void XRDB_GetLeafVendorName(int aID, char *aVendorName)
{
    int p;
    Load();
    p = PartOfNode(aID);
    Put(aVendorName, p >= 0 ? gParts[p].vendor : "");
}

/* Vendors of the library, sorted, always with "User"; for the SeldaNiaAdapter stand-in. */
const char *XRDB_VendorName(int aIndex, int *aNumOfParts)
{
    static char names[MAX_NAMES][128];
    int n;
    Load();
    n = Names(2, names);
    if (CountParts(1, "User") == 0 && n < MAX_NAMES)
        Copy(names[n++], 128, "User");
    if (aIndex < 0 || aIndex >= n)
        return NULL;
    if (aNumOfParts)
        *aNumOfParts = CountParts(1, names[aIndex]);
    return names[aIndex];
}

/* ---------------------------------------------------------------- details and pictures */

static void PictureOf(const char *aPn, char *aBuf)
{
    char path[XRDB_PathLen];
    DbPath(path, "Pictures/%s.jpg", aPn, 0, 0);
    Put(aBuf, Exists(path) ? path : "");
}

void XRDB_GetJpg(int aTree, int aID, char *aJpgPath)
{
    char buf[512], *f[4], path[XRDB_PathLen];
    int p;
    Load();
    p = PartOfNode(aID);
    if (p >= 0)
    {
        PictureOf(gParts[p].pn, aJpgPath);
        return;
    }
    Put(aJpgPath, "");
    if (Key(aID, buf, f) && strcmp(f[0], "K") == 0)
    {
        DbPath(path, "Packages/%s/%s/%s.jpg", f[1], f[2], f[2]);
        if (Exists(path))
            Put(aJpgPath, path);
    }
}

void XRDB_GetDetails(int aTree, int aID, char *aData)
{
    char buf[512], *f[4];
    int p;
    Load();
    p = PartOfNode(aID);
    aData[0] = 0;
    if (p >= 0)
    {
        TPart *part = &gParts[p];
        snprintf(aData, XRDB_HugeStringLen,
                 "Manufacturer Part Number: %s\nManufacturer: %s\nElectrical path: %s\nPackage: %s\n%s%s\n",
                 part->pn, part->vendor, part->path, part->pkg,
                 strcmp(part->status, "obsolete") == 0 ? "Obsolete\n" : "", part->desc);
    }
    else if (Key(aID, buf, f) && strcmp(f[0], "M") == 0)
    {
        snprintf(aData, XRDB_HugeStringLen,
                 "Manufacturer Part Number: %s\nManufacturer: %s\nNot found in the 3D Library\n", f[2], f[3]);
    }
}

void XRDB_GetSelectedData(const char *aFactPartName, char *aSelectedLibPart, char *aJpgPath)
{
    int c;
    Load();
    c = FindCust(aFactPartName);
    Put(aSelectedLibPart, "");
    Put(aJpgPath, "");
    if (c >= 0 && gCusts[c].nmap > 0)
    {
        Put(aSelectedLibPart, gCusts[c].map[gCusts[c].sel].mfr);
        PictureOf(gCusts[c].map[gCusts[c].sel].mfr, aJpgPath);
    }
}

void XRDB_GetFactPath(const char *aFactPartName, char *aElectricPath)
{
    int c;
    Load();
    c = FindCust(aFactPartName);
    Put(aElectricPath, c >= 0 ? CustPath(&gCusts[c]) : "");
}

/* The database folder, handed back to XRDB_FillDetailsParameters. */
void XRDB_GetPTDPath(char *aPTDPath)
{
    char path[XRDB_PathLen];
    DbPath(path, "", 0, 0, 0);
    Put(aPTDPath, path);
}

static void AddParam(const char *aName, const char *aValue)
{
    if (gNParams < MAX_PARAMS && aName[0])
    {
        Copy(gParams[gNParams].name, sizeof(gParams[0].name), aName);
        Copy(gParams[gNParams].value, sizeof(gParams[0].value), aValue);
        gNParams++;
    }
}

/* Parameters of a library part, else of a package (its <package>.etd). */
void XRDB_FillDetailsParameters(const char *aPTDPath, const char *aName)
{
    char list[1024], *item, *eq, dir[XRDB_PathLen], path[XRDB_PathLen], line[256];
    static char groups[MAX_NAMES][128];
    int p, g, count;
    FILE *f = NULL;

    Load();
    gNParams = gParamPos = 0;
    p = FindPart(aName, NULL);
    if (p >= 0)
    {
        Copy(list, sizeof(list), gParts[p].params);
        for (item = strtok(list, ";"); item; item = strtok(NULL, ";"))
            if ((eq = strchr(item, '=')) != NULL)
            {
                *eq = 0;
                AddParam(item, eq + 1);
            }
        return;
    }
    DbPath(dir, "Packages", 0, 0, 0);
    count = SubDirs(dir, groups);
    for (g = 0; g < count && !f; g++)
    {
        DbPath(path, "Packages/%s/%s/%s.etd", groups[g], aName, aName);
        f = fopen(path, "r");
    }
    while (f && fgets(line, sizeof(line), f))
    {
        line[strcspn(line, "\r\n")] = 0;
        if ((eq = strchr(line, '=')) != NULL && line[0] != '#')
        {
            *eq = 0;
            AddParam(line, eq + 1);
        }
    }
    if (f)
        fclose(f);
}

int XRDB_GetNumOfParameters(void)
{
    return gNParams;
}

void XRDB_GetNextParameter(char *aParamName, char *aValue)
{
    Put(aParamName, gParamPos < gNParams ? gParams[gParamPos].name : "");
    Put(aValue, gParamPos < gNParams ? gParams[gParamPos].value : "");
    gParamPos++;
}

/* ---------------------------------------------------------------- mapping */

int XRM_IsMappingExist(void)
{
    Load();
    return gNCusts > 0;
}

/* Library parts made by the user. */
void XRDB_GetNumberOfParts(int *aNum)
{
    Load();
    *aNum = CountParts(1, "User");
}

int XRDB_IsLPExists(const char *aLPNumber, const char *aVendorName)
{
    Load();
    return FindPart(aLPNumber, aVendorName) >= 0;
}

int XRDB_IsFPExists(const char *aCustomerPartNum)
{
    Load();
    return FindCust(aCustomerPartNum) >= 0;
}

int XRDB_AddFactoryPart(const char *aCustomerPartNum)
{
    Load();
    if (!aCustomerPartNum || !aCustomerPartNum[0])
        return EXRDB_Error;
    if (FindCust(aCustomerPartNum) >= 0)
        return EXRDB_AlreadyExists;
    if (AddCust(aCustomerPartNum) < 0)
        return EXRDB_Error;
    SaveMapping();
    return EXRDB_Ok;
}

/* Maps a library part to a customer part; both must lie on the same electrical path. */
int XRDB_AddMapping(const char *aCustomerPartNum, const char *aManufacturerPartNum, const char *aVendorName)
{
    int c, p;
    const char *path;
    Load();
    p = FindPart(aManufacturerPartNum, aVendorName);
    if (p < 0 || !aCustomerPartNum || !aCustomerPartNum[0])
        return EXRDB_Error;
    c = AddCust(aCustomerPartNum);
    if (c < 0)
        return EXRDB_Error;
    if (FindMap(&gCusts[c], gParts[p].pn, gParts[p].vendor) >= 0)
        return EXRDB_AlreadyExists;
    path = CustPath(&gCusts[c]);
    if ((path[0] && strcmp(path, gParts[p].path) != 0) || gCusts[c].nmap == MAX_MAPS)
        return EXRDB_Error;
    AddMap(&gCusts[c], gParts[p].pn, gParts[p].vendor);
    Copy(gLastFPPath, sizeof(gLastFPPath), gParts[p].path);
    SaveMapping();
    return EXRDB_Ok;
}

void XRDB_GetFPElectricalPath(char *aPath)
{
    Put(aPath, gLastFPPath);
}

void XRDB_SelectLibPartForFactory(const char *aFPart, const char *aLibPart)
{
    int c, j;
    Load();
    c = FindCust(aFPart);
    if (c >= 0 && (j = FindMap(&gCusts[c], aLibPart, NULL)) >= 0)
        gCusts[c].sel = j;
}

/* The selection changes are kept until this call writes them. */
void XRDB_SaveMapChanges(void)
{
    Load();
    SaveMapping();
}

/* Merges a mapping file (customer part, manufacturer part, vendor a line); "" keeps the mapping
   as it stands. */
void XRDB_UpdateMapping(const char *aFileName)
{
    char path[XRDB_PathLen], line[1024], *w[3];
    FILE *f;
    int n, c;

    Load();
    if (!aFileName || !aFileName[0])
        return;
    Put(path, aFileName);
    for (n = 0; path[n]; n++)
        if (path[n] == '\\')
            path[n] = '/';
    f = fopen(path, "r");
    while (f && fgets(line, sizeof(line), f))
    {
        if (line[0] == '#')
            continue;
        w[0] = strtok(line, " \t\r\n");
        w[1] = w[0] ? strtok(NULL, " \t\r\n") : NULL;
        w[2] = w[1] ? strtok(NULL, " \t\r\n") : NULL;
        if (!w[0] || (c = AddCust(w[0])) < 0)
            continue;
        if (w[1])
            AddMap(&gCusts[c], w[1], w[2] ? w[2] : "");
    }
    if (f)
        fclose(f);
    SaveMapping();
}

void XRDB_ClearMapping(void)
{
    Load();
    gNCusts = 0;
    SaveMapping();
}

/* ---------------------------------------------------------------- user and imported parts */

void XRDB_MakeUserPart(int aNumberOfParams, const TXRG_Param *aParams, const char *aPartName,
                       const char *aPackageName, int aImport)
{
    int i;
    size_t len = 0;
    memset(&gPendingUserPart, 0, sizeof(TPart));
    Copy(gPendingUserPart.pn, sizeof(gPendingUserPart.pn), aPartName);
    Copy(gPendingUserPart.vendor, sizeof(gPendingUserPart.vendor), "User");
    Copy(gPendingUserPart.path, sizeof(gPendingUserPart.path), "User Parts");
    Copy(gPendingUserPart.pkg, sizeof(gPendingUserPart.pkg), aPackageName);
    Copy(gPendingUserPart.status, sizeof(gPendingUserPart.status), "-");
    snprintf(gPendingUserPart.desc, sizeof(gPendingUserPart.desc), "User part on package %s", aPackageName);
    for (i = 0; i < aNumberOfParams && len < sizeof(gPendingUserPart.params); i++)
        len += snprintf(gPendingUserPart.params + len, sizeof(gPendingUserPart.params) - len, "%s%s=%g",
                        i ? ";" : "", aParams[i].Name, aParams[i].Value);
}

int XRDB_AddUserPart(const char *aUSNumber, int aImport)
{
    Load();
    if (strcmp(gPendingUserPart.pn, aUSNumber) != 0 || !aUSNumber[0])
        return EXRDB_Error;
    if (FindPart(aUSNumber, NULL) >= 0)
        return EXRDB_AlreadyExists;
    if (gNParts == MAX_PARTS)
        return EXRDB_Error;
    gParts[gNParts++] = gPendingUserPart;
    Copy(gLastLPPath, sizeof(gLastLPPath), gPendingUserPart.path);
    SaveLibrary();
    return EXRDB_Ok;
}

void XRDB_GetLPElectricalPath(char *aPath)
{
    Put(aPath, gLastLPPath);
}

static void FromUtf16(const wchar16 *aFrom, char *aTo)
{
    size_t n = 0;
    for (; *aFrom && n + 4 < XRDB_PathLen; aFrom++)
    {
        unsigned c = *aFrom;
        if (c < 0x80)
            aTo[n++] = (char)c;
        else if (c < 0x800)
        {
            aTo[n++] = (char)(0xC0 | (c >> 6));
            aTo[n++] = (char)(0x80 | (c & 0x3F));
        }
        else
        {
            aTo[n++] = (char)(0xE0 | (c >> 12));
            aTo[n++] = (char)(0x80 | ((c >> 6) & 0x3F));
            aTo[n++] = (char)(0x80 | (c & 0x3F));
        }
    }
    aTo[n] = 0;
    for (n = 0; aTo[n]; n++)
        if (aTo[n] == '\\')
            aTo[n] = '/';
}

static int CopyFile(const char *aFrom, const char *aTo)
{
    char buf[8192];
    size_t n;
    FILE *in = fopen(aFrom, "rb"), *out = in ? fopen(aTo, "wb") : NULL;
    while (out && (n = fread(buf, 1, sizeof(buf), in)) > 0)
        fwrite(buf, 1, n, out);
    if (in)
        fclose(in);
    if (out)
        fclose(out);
    return out != NULL;
}

static void ImportDir(const char *aName, char *aDir)
{
    DbPath(aDir, "Packages/Imported/%s", aName, 0, 0);
}

/* Copies a STEP model (and its _NTBR variant) into Packages/Imported/<name>/ and records the
   part, electrical path "Imported", vendor "User", package <name>. */
int XRDB_ImportPart(const EXD_ImportPartData *aData, int aOverridePart)
{
    char name[XRDB_PathLen], model[XRDB_PathLen], ntbr[XRDB_PathLen], dir[XRDB_PathLen], path[2 * XRDB_PathLen];
    char header[16] = "";
    FILE *f;
    TPart part;
    int p;

    Load();
    FromUtf16(aData->mModelName, name);
    FromUtf16(aData->mModelPath, model);
    FromUtf16(aData->mSimplifyModelPath, ntbr);
    memset(&gImport, 0, sizeof(gImport));
    Copy(gImport.name, sizeof(gImport.name), name);

    if (!name[0] || !Exists(model))
        return EXRDBI_InputFileNotExist;
    if ((f = fopen(model, "r")) != NULL)
    {
        if (!fgets(header, sizeof(header), f))
            header[0] = 0;
        fclose(f);
    }
    if (strncmp(header, "ISO-10303-21", 12) != 0)
        return EXRDBI_Fail_Convert;
    p = FindPart(name, NULL);
    if (p >= 0 && !aOverridePart)
        return EXRDBI_Part_Exist;

    DbPath(dir, "Packages/Imported", 0, 0, 0);
    mkdir(dir, 0777);
    ImportDir(name, dir);
    gImport.createdDir = mkdir(dir, 0777) == 0;
    snprintf(path, sizeof(path), "%s/%s.stp", dir, name);
    if (!CopyFile(model, path))
        return EXRDBI_Fail_Convert;
    if (ntbr[0] && strcmp(ntbr, model) != 0)
    {
        snprintf(path, sizeof(path), "%s/%s_NTBR.stp", dir, name);
        if (!Exists(ntbr) || !CopyFile(ntbr, path))
            return EXRDBI_Fail_NTBR;
    }

    memset(&part, 0, sizeof(part));
    Copy(part.pn, sizeof(part.pn), name);
    Copy(part.vendor, sizeof(part.vendor), "User");
    Copy(part.path, sizeof(part.path), "Imported");
    Copy(part.pkg, sizeof(part.pkg), name);
    Copy(part.status, sizeof(part.status), "-");
    Copy(part.desc, sizeof(part.desc), "Imported part");
    snprintf(part.params, sizeof(part.params), "MASS=%g", aData->mMass);
    if (p < 0)
    {
        if (gNParts == MAX_PARTS)
            return EXRDBI_Fail_Convert;
        p = gNParts++;
        gImport.addedPart = 1;
    }
    gParts[p] = part;
    SaveLibrary();
    return EXRDBI_OK;
}

/* Removes what the last import of this part created. */
void XRDB_CleanImportPartProc(const wchar16 *aPackageName)
{
    char name[XRDB_PathLen], dir[XRDB_PathLen], path[2 * XRDB_PathLen];
    int p;
    FromUtf16(aPackageName, name);
    if (strcmp(name, gImport.name) != 0)
        return;
    if (gImport.addedPart && (p = FindPart(name, NULL)) >= 0)
    {
        gParts[p] = gParts[--gNParts];
        SaveLibrary();
    }
    if (gImport.createdDir)
    {
        ImportDir(name, dir);
        snprintf(path, sizeof(path), "%s/%s.stp", dir, name);
        unlink(path);
        snprintf(path, sizeof(path), "%s/%s_NTBR.stp", dir, name);
        unlink(path);
        rmdir(dir);
    }
    memset(&gImport, 0, sizeof(gImport));
}

int XRDB_GetDefaultMass(void)
{
    return 1;
}

/* One line per package in Material/PackageMaterial.dat: package, material index, density, mount. */
int XRM_WritePackageMaterial(const EXD_PackageMaterial *aMaterial)
{
    char path[XRDB_PathLen], tmp[XRDB_PathLen + 4], line[512], name[128];
    FILE *in, *out;
    DbPath(path, "Material/PackageMaterial.dat", 0, 0, 0);
    snprintf(tmp, sizeof(tmp), "%s.new", path);
    out = fopen(tmp, "w");
    if (!out)
        return 0;
    in = fopen(path, "r");
    while (in && fgets(line, sizeof(line), in))
        if (sscanf(line, "%127s", name) != 1 || strcmp(name, aMaterial->packageName) != 0)
            fputs(line, out);
    if (in)
        fclose(in);
    fprintf(out, "%s\t%d\t%g\t%s\n", aMaterial->packageName, aMaterial->matIndex, aMaterial->massDensity,
            aMaterial->ITHS ? "THT" : "SMT");
    fclose(out);
    return rename(tmp, path) == 0;
}

void XRM_InitMaterialFiles(void)
{
}

void XRM_SetMaterialArr(const void *aConductive, const void *aDielectric, const void *aPackage,
                        int aCondLen, int aDielecLen, int aPackageLen)
{
}

/* ---------------------------------------------------------------- licence and project */

/* The licence server always refuses. */
void XRM_GetLicenseStatus(const void *aName, int *aID, int *aStatus, int *aExpDays)
{
    *aID = 0;
    *aStatus = -1;
    *aExpDays = 0;
}

void XRM_CheckACGLicExistence(int *aACGValidLic)
{
    *aACGValidLic = 0;
}

int XRM_CheckOutACGLicense(void)
{
    return -1;
}

void XRM_CheckInACGLicense(void)
{
}

/* No project is open: EXRM_NewProject, nothing to save (EXR_NoProject) or close. */
int XRM_GetState(void) { return 0; }
int XRM_SaveProject(void) { return 6; }
void XRM_CloseProject(void) { }
int XRM_IsEmptyProject(void) { return 1; }
