/*
 * Reports the secondary display's current mode through static properties; each getter calls
 * Utilities.GetSecondaryDevMode anew and reads one field, so nothing is cached between reads.
 */
using GALVEFEN.Scripts.Utilities.DisplayProperties;

public class SecondaryDisplay
{
    public static int ScreenWidth
    {
        get
        {
            return Utilities.GetSecondaryDevMode().dmPelsWidth;
        }
    }

    public static int ScreenHeight
    {
        get
        {
            return Utilities.GetSecondaryDevMode().dmPelsHeight;
        }
    }

    public static int BitsPerPixel
    {
        get
        {
            return Utilities.GetSecondaryDevMode().dmBitsPerPel;
        }
    }

    public static int RefreshRate
    {
        get
        {
            return Utilities.GetSecondaryDevMode().dmDisplayFrequency;
        }
    }

    public static int Rotation
    {
        get
        {
            // The orientation field counts quarter turns, so a value of 3 yields 270 degrees.
            return Utilities.GetSecondaryDevMode().dmDisplayOrientation * 90;
        }
    }
}
