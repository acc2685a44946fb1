/*
 * STAND-IN for XDConfig.dll, the configuration library (not part of this program).
 * Reads the settings file %M3DLRoot%/XDConfig.dat: one parameter a line, tab-separated
 *   name  section  display name  type  value  min  max  precision  enum values
 * (type: string, double, int, enum, path, bool). "%M3DLRoot%" in a value stands for the
 * installation root. The Options dialog reads and writes this table; the XRG_Get* values
 * come from it. Paths are handed out with '\' as the program joins and splits them.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define XRDB_PathLen 512
#define MAX_PARAMS 64

typedef enum { eStringType, eDoubleType, eIntType, eEnumType, ePathType, eBooleanType } EXD_ConfigParameterType;

/* Layout of XRGOptions.TXR_ConfigParameterDescription */
typedef struct
{
    const char *mName;
    const char *mSectionName;
    const char *mDisplayName;
    const char *mStringValue;
    const char *mEnumValues;
    int mType;
    double mValue;
    double mMinValue;
    double mMaxValue;
    int mPrecision;
} TXR_ConfigParameterDescription;

typedef struct
{
    char mName[64], mSection[64], mDisplay[128], mString[XRDB_PathLen], mEnum[256];
} TParamText;

static const char *gTypeNames[] = { "string", "double", "int", "enum", "path", "bool" };
static TXR_ConfigParameterDescription gDesc[MAX_PARAMS];
static TParamText gText[MAX_PARAMS];
static int gNParams = 0;
static char gRoot[XRDB_PathLen] = "";
static int gLoaded = 0;

static const char *Root(void)
{
    const char *root = getenv("M3DLRoot");
    return root ? root : ".";
}

static void FilePath(char *aPath)
{
    snprintf(aPath, XRDB_PathLen, "%s/XDConfig.dat", Root());
}

static void Copy(char *aTo, size_t aSize, const char *aFrom)
{
    snprintf(aTo, aSize, "%s", aFrom ? aFrom : "");
}

/* Reads the settings file again when the installation root changed. */
static void Load(void)
{
    char path[XRDB_PathLen], line[2048];
    FILE *f;

    if (gLoaded && strcmp(gRoot, Root()) == 0)
        return;
    Copy(gRoot, sizeof(gRoot), Root());
    gLoaded = 1;
    gNParams = 0;
    FilePath(path);
    f = fopen(path, "r");
    if (!f)
        return;
    while (gNParams < MAX_PARAMS && fgets(line, sizeof(line), f))
    {
        char *field[9] = { 0 };
        int n = 0, t;
        char *p = line;
        TXR_ConfigParameterDescription *d = &gDesc[gNParams];
        TParamText *txt = &gText[gNParams];

        line[strcspn(line, "\r\n")] = 0;
        if (line[0] == '#' || line[0] == 0)
            continue;
        while (n < 9)
        {
            field[n++] = p;
            p = strchr(p, '\t');
            if (!p)
                break;
            *p++ = 0;
        }
        if (n < 8)
            continue;
        Copy(txt->mName, sizeof(txt->mName), field[0]);
        Copy(txt->mSection, sizeof(txt->mSection), field[1]);
        Copy(txt->mDisplay, sizeof(txt->mDisplay), field[2]);
        Copy(txt->mEnum, sizeof(txt->mEnum), field[8]);
        d->mType = eStringType;
        for (t = 0; t < 6; t++)
            if (strcmp(field[3], gTypeNames[t]) == 0)
                d->mType = t;
        if (d->mType == eDoubleType || d->mType == eIntType || d->mType == eBooleanType)
        {
            d->mValue = atof(field[4]);
            txt->mString[0] = 0;
        }
        else
        {
            d->mValue = 0;
            Copy(txt->mString, sizeof(txt->mString), field[4]);
        }
        d->mMinValue = atof(field[5]);
        d->mMaxValue = atof(field[6]);
        d->mPrecision = atoi(field[7]);
        d->mName = txt->mName;
        d->mSectionName = txt->mSection;
        d->mDisplayName = txt->mDisplay;
        d->mStringValue = txt->mString;
        d->mEnumValues = txt->mEnum;
        gNParams++;
    }
    fclose(f);
}

static void Save(void)
{
    char path[XRDB_PathLen];
    int i;
    FILE *f;

    FilePath(path);
    f = fopen(path, "w");
    if (!f)
        return;
    fprintf(f, "# name\tsection\tdisplay name\ttype\tvalue\tmin\tmax\tprecision\tenum values\n");
    for (i = 0; i < gNParams; i++)
    {
        TXR_ConfigParameterDescription *d = &gDesc[i];
        fprintf(f, "%s\t%s\t%s\t%s\t", d->mName, d->mSectionName, d->mDisplayName, gTypeNames[d->mType]);
        if (d->mType == eDoubleType || d->mType == eIntType || d->mType == eBooleanType)
            fprintf(f, "%g", d->mValue);
        else
            fprintf(f, "%s", d->mStringValue);
        fprintf(f, "\t%g\t%g\t%d\t%s\n", d->mMinValue, d->mMaxValue, d->mPrecision, d->mEnumValues);
    }
    fclose(f);
}

static TXR_ConfigParameterDescription *Find(const char *aName)
{
    int i;
    Load();
    for (i = 0; i < gNParams; i++)
        if (strcmp(gDesc[i].mName, aName) == 0)
            return &gDesc[i];
    return NULL;
}

static double Number(const char *aName, double aDefault)
{
    TXR_ConfigParameterDescription *d = Find(aName);
    return d ? d->mValue : aDefault;
}

/* The string value with %M3DLRoot% replaced by the installation root. */
static void String(const char *aName, char *aBuf)
{
    TXR_ConfigParameterDescription *d = Find(aName);
    const char *value = d ? d->mStringValue : "";
    const char *token = "%M3DLRoot%";
    const char *at = strstr(value, token);

    if (at)
        snprintf(aBuf, XRDB_PathLen, "%.*s%s%s", (int)(at - value), value, Root(), at + strlen(token));
    else
        Copy(aBuf, XRDB_PathLen, value);
}

int XRG_GetNConfigurationParameters(void)
{
    Load();
    return gNParams;
}

TXR_ConfigParameterDescription *XRG_GetConfigurationParameterDescription(int aIndex)
{
    Load();
    return (aIndex >= 0 && aIndex < gNParams) ? &gDesc[aIndex] : NULL;
}

void XRG_SetConfigurationParameterValue(const char *aName, const char *aValue, double aNumber, int aSaveToFile)
{
    TXR_ConfigParameterDescription *d = Find(aName);
    if (d)
    {
        d->mValue = aNumber;
        Copy(gText[d - gDesc].mString, XRDB_PathLen, aValue);
    }
    if (aSaveToFile)
        Save();
}

void XRG_GetXRWorkArea(char *aWorkArea) { String("WorkArea", aWorkArea); }
void XRG_GetXRMaterialDB(char *aMatDB) { String("MaterialDB", aMatDB); }
void XRG_GetXRTemplatesDir(char *aTemplatesDir) { String("TemplatesDir", aTemplatesDir); }
double XRG_GetTabFont(void) { return Number("TabFont", 9); }
double XRG_GetMsgAreaTabFont(void) { return Number("MsgAreaFont", 10); }

void XRG_GetMessageWindowSize(int *aHeight)
{
    *aHeight = (int)Number("MessageWindowHeight", 0);
}

void XRG_GetIconsSize(double *aWidth, double *aHeight)
{
    *aWidth = Number("IconWidth", *aWidth);
    *aHeight = Number("IconHeight", *aHeight);
}

/* For the logger stand-in: the level's position in its enum list (None;All;...). */
int XRG_GetLogLevel(void)
{
    static const int levels[] = { 0, 1, 2, 8, 9 };
    TXR_ConfigParameterDescription *d = Find("LogLevel");
    const char *list = d ? d->mEnumValues : "";
    int i = 0;
    size_t len = d ? strlen(d->mStringValue) : 0;

    while (d && *list && i < 5)
    {
        if (strncmp(list, d->mStringValue, len) == 0 && (list[len] == ';' || list[len] == 0))
            return levels[i];
        list = strchr(list, ';');
        if (!list)
            break;
        list++;
        i++;
    }
    return 1;
}

void XRG_GetLogFileName(char *aBuf) { String("LogFileName", aBuf); }
int XRG_GetLogTimeStamp(void) { return (int)Number("LogTimeStamp", 0); }
