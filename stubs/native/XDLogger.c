/*
 * STAND-IN for XDLogger.dll, the logging library (not part of this program).
 * XDL_Init opens <work area>/<LogFileName> from the settings (XDConfig stand-in) and appends
 * one line per XDL_Log call, unless the log level is None.
 */
#include <stdio.h>
#include <string.h>
#include <time.h>

#define XRDB_PathLen 512

void XRG_GetXRWorkArea(char *aWorkArea);
void XRG_GetLogFileName(char *aBuf);
int XRG_GetLogLevel(void);
int XRG_GetLogTimeStamp(void);

static FILE *gLog = NULL;
static int gLevel = 1;

/* The program joins paths with '\'. */
static void UnixPath(char *aPath)
{
    for (; *aPath; aPath++)
        if (*aPath == '\\')
            *aPath = '/';
}

void XDL_Init(void)
{
    char dir[XRDB_PathLen], name[XRDB_PathLen], path[2 * XRDB_PathLen + 1];

    if (gLog)
        fclose(gLog);
    XRG_GetXRWorkArea(dir);
    XRG_GetLogFileName(name);
    snprintf(path, sizeof(path), "%s/%s", dir, name[0] ? name : "XRGUI.log");
    UnixPath(path);
    gLevel = XRG_GetLogLevel();
    gLog = gLevel ? fopen(path, "a") : NULL;
}

void XDL_SetLevel(int aLevel)
{
    gLevel = aLevel;
}

void XDL_Log(const char *aMessage)
{
    if (!gLog || gLevel == 0 || !aMessage)
        return;
    if (XRG_GetLogTimeStamp())
    {
        char stamp[32];
        time_t now = time(NULL);
        strftime(stamp, sizeof(stamp), "%Y-%m-%d %H:%M:%S ", localtime(&now));
        fputs(stamp, gLog);
    }
    fprintf(gLog, "%s\n", aMessage);
    fflush(gLog);
}

void XDL_Destroy(void)
{
    if (gLog)
        fclose(gLog);
    gLog = NULL;
}
