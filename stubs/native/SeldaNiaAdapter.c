/*
 * STAND-IN for SeldaNiaAdapter.dll: the manufacturer names of the library tree, read from the
 * part database of the XRobustAdapter stand-in (which it links to).
 */
#include <stdio.h>
#include <string.h>

#define XRDB_PathLen 512

const char *XRDB_VendorName(int aIndex, int *aNumOfParts);

static int gNext = 0;

static void Put(char *aBuf, const char *aName)
{
    snprintf(aBuf, XRDB_PathLen, "%s", aName ? aName : "");
}

void XRDB_GetFirstVendorName(int aID, char *aVendorName)
{
    gNext = 0;
    Put(aVendorName, XRDB_VendorName(gNext++, NULL));
}

void XRDB_GetNextVendorName(int aID, char *aVendorName)
{
    Put(aVendorName, XRDB_VendorName(gNext++, NULL));
}

int XRDB_GetVendorNumOfSons(int aID, const char *aVendorName)
{
    int i, n;
    const char *name;
    for (i = 0; (name = XRDB_VendorName(i, &n)) != NULL; i++)
        if (strcmp(name, aVendorName) == 0)
            return n;
    return 0;
}
