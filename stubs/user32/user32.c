/*
 * Stand-in for user32.dll's display calls, EnumDisplayDevices and EnumDisplaySettings (ANSI), off
 * Windows: Mono loads it as libuser32.so for the DllImport of "user32.dll" in
 * src/TestUtilities/Display/Utilities.cs, whose DISPLAY_DEVICE and DEVMODE layouts it follows.
 * The displays come from the USER32_DISPLAYS environment variable, such as
 * "1920x1080x32@60,1280x1024x16@75/1": width x height x bits per pixel @ refresh rate, then an
 * optional / orientation (0 to 3). The first is the primary; all are attached to the desktop.
 * Device n (from 1) is named \\.\DISPLAYn.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define DISPLAY_DEVICE_ATTACHED_TO_DESKTOP 0x1
#define DISPLAY_DEVICE_PRIMARY_DEVICE 0x4

typedef struct {
    int cb;
    char DeviceName[32];
    char DeviceString[128];
    int StateFlags;
    char DeviceID[128];
    char DeviceKey[128];
} DISPLAY_DEVICE;

typedef struct {
    char dmDeviceName[32];
    short dmSpecVersion, dmDriverVersion, dmSize, dmDriverExtra;
    int dmFields, dmPositionX, dmPositionY, dmDisplayOrientation, dmDisplayFixedOutput;
    short dmColor, dmDuplex, dmYResolution, dmTTOption, dmCollate;
    char dmFormName[32];
    short dmLogPixels, dmBitsPerPel;
    int dmPelsWidth, dmPelsHeight, dmDisplayFlags, dmDisplayFrequency;
    int dmICMMethod, dmICMIntent, dmMediaType, dmDitherType, dmReserved1, dmReserved2;
    int dmPanningWidth, dmPanningHeight;
} DEVMODE;

/* Reads display number index (from 0) of USER32_DISPLAYS into mode; returns 0 when there is none. */
static int get_display(int index, DEVMODE *mode)
{
    const char *entry = getenv("USER32_DISPLAYS");
    int width, height, bits, frequency, orientation = 0;

    for (int i = 0; entry != NULL && *entry != '\0'; i++) {
        if (i == index) {
            if (sscanf(entry, "%dx%dx%d@%d/%d", &width, &height, &bits, &frequency, &orientation) < 4)
                return 0;
            mode->dmPelsWidth = width;
            mode->dmPelsHeight = height;
            mode->dmBitsPerPel = (short)bits;
            mode->dmDisplayFrequency = frequency;
            mode->dmDisplayOrientation = orientation;
            return 1;
        }
        entry = strchr(entry, ',');
        if (entry != NULL)
            entry++;
    }
    return 0;
}

int EnumDisplayDevices(const char *device, int devNum, DISPLAY_DEVICE *displayDevice, int flags)
{
    DEVMODE mode;

    if (device != NULL || devNum < 0 || !get_display(devNum, &mode))
        return 0;
    snprintf(displayDevice->DeviceName, sizeof displayDevice->DeviceName, "\\\\.\\DISPLAY%d", devNum + 1);
    displayDevice->StateFlags = DISPLAY_DEVICE_ATTACHED_TO_DESKTOP | (devNum == 0 ? DISPLAY_DEVICE_PRIMARY_DEVICE : 0);
    return 1;
}

/* Mode -1 (ENUM_CURRENT_SETTINGS) and mode 0 are the display's one mode; dmSize must hold the size of DEVMODE. */
int EnumDisplaySettings(const char *deviceName, int modeNum, DEVMODE *devMode)
{
    int number;
    char rest;
    DEVMODE mode = *devMode;

    if (deviceName == NULL || devMode->dmSize != sizeof(DEVMODE) || modeNum > 0 || sscanf(deviceName, "\\\\.\\DISPLAY%d%c", &number, &rest) != 1 || !get_display(number - 1, &mode))
        return 0;
    *devMode = mode;
    return 1;
}
