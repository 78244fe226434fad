/*
 * Reads the current display mode of the primary or secondary monitor through user32. Each public
 * helper first finds a device name by enumerating display adapters with EnumDisplayDevices and
 * testing their state flags. It then passes that name to GetDevmode, which fills a DEVMODE with
 * EnumDisplaySettings. Both structs are marshalled field by field, so their layouts must match the
 * native ones.
 */
using System;
using System.Runtime.InteropServices;

namespace GALVEFEN.Scripts.Utilities.DisplayProperties
{
    internal class Utilities
    {
        internal static DEVMODE GetPrimaryDevMode()
        {
            return NativeMethods.GetDevmode(NativeMethods.GetPrimaryDeviceName());
        }

        internal static DEVMODE GetSecondaryDevMode()
        {
            return
                NativeMethods.GetDevmode(NativeMethods.GetSecondaryDeviceName());
        }

        internal class NativeMethods
        {
            /// <summary>
            /// Both imports marshal strings as ANSI, since EnumDisplayDevices takes the default
            /// CharSet. Every ByValTStr field is therefore single-byte, and Marshal.SizeOf on the
            /// structs gives matching sizes.
            /// </summary>
            [DllImport("user32.dll", CharSet = CharSet.Ansi)]
            private static extern int EnumDisplaySettings(string lpszDeviceName, int iModeNum, ref DEVMODE lpDevMode);

            [DllImport("user32.dll")]
            private static extern bool EnumDisplayDevices(IntPtr lpDevice, int iDevNum,
                                                          ref DISPLAY_DEVICE lpDisplayDevice, int dwFlags);

            internal static DEVMODE GetDevmode(string devName)
            {
                DEVMODE dm = new DEVMODE();
                // The API reads dmSize to learn how much of the structure it may fill, so it must
                // be set before the call.
                dm.dmSize = (Int16)Marshal.SizeOf(typeof(DEVMODE));
                // Mode number -1 asks for the current settings rather than an entry from the mode
                // list. A zero return is turned into an exception.
                if (EnumDisplaySettings(devName, -1, ref dm) == 0)
                    throw new InvalidOperationException("The display mode of " + devName + " could not be read");
                return dm;
            }

            internal static string GetPrimaryDeviceName()
            {
                DISPLAY_DEVICE d = new DISPLAY_DEVICE(0);
                int iDevNum = 0;
                bool run;

                do
                {
                    // A null device pointer enumerates adapters by index from 0. The loop ends
                    // when the call returns false, past the last adapter.
                    run = EnumDisplayDevices(IntPtr.Zero, iDevNum, ref d, 0);
                    if (run && ((d.StateFlags & Constants.DISPLAY_DEVICE_PRIMARY_DEVICE) != 0) && ((d.StateFlags & Constants.DISPLAY_DEVICE_ATTACHED_TO_DESKTOP) != 0))
                    {
                        return d.DeviceName.Trim();
                    }
                    iDevNum++;
                } while (run);

                // When no adapter matches, "#error#" is returned instead of null, and GetDevmode
                // receives it as a device name.
                return ("#error#");
            }

            internal static string GetSecondaryDeviceName()
            {
                DISPLAY_DEVICE d = new DISPLAY_DEVICE(0);
                int iDevNum = 0;
                bool run;

                do
                {
                    run = EnumDisplayDevices(IntPtr.Zero, iDevNum, ref d, 0);
                    // Requires an adapter that is attached but not primary, so with several extra
                    // monitors only the first one enumerated is returned.
                    if (run && ((d.StateFlags & Constants.DISPLAY_DEVICE_PRIMARY_DEVICE) == 0) && ((d.StateFlags & Constants.DISPLAY_DEVICE_ATTACHED_TO_DESKTOP) != 0))
                    {
                        return d.DeviceName.Trim();
                    }
                    iDevNum++;
                } while (run);

                return ("#error#");
            }
        }

        /// <summary>
        /// Field order and widths follow the native DEVMODE, using the display-specific position,
        /// orientation and fixed-output fields in place of the printer ones.
        /// </summary>
        internal struct DEVMODE
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            internal string dmDeviceName;
            internal Int16 dmSpecVersion;
            internal Int16 dmDriverVersion;
            internal Int16 dmSize;
            internal Int16 dmDriverExtra;
            internal int dmFields;
            internal int dmPositionX;
            internal int dmPositionY;
            internal int dmDisplayOrientation;
            internal int dmDisplayFixedOutput;
            internal Int16 dmColor;
            internal Int16 dmDuplex;
            internal Int16 dmYResolution;
            internal Int16 dmTTOption;
            internal Int16 dmCollate;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            internal string dmFormName;
            internal Int16 dmLogPixels;
            internal Int16 dmBitsPerPel;
            internal int dmPelsWidth;
            internal int dmPelsHeight;
            internal int dmDisplayFlags;
            internal int dmDisplayFrequency;
            internal int dmICMMethod;
            internal int dmICMIntent;
            internal int dmMediaType;
            internal int dmDitherType;
            internal int dmReserved1;
            internal int dmReserved2;
            internal int dmPanningWidth;
            internal int dmPanningHeight;
        }

        internal struct DISPLAY_DEVICE
        {
            internal int cb;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            internal string DeviceName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            internal string DeviceString;
            internal int StateFlags;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            internal string DeviceID;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            internal string DeviceKey;

            internal DISPLAY_DEVICE(int flags)
            {
                // Every field is assigned before Marshal.SizeOf(this), because C# forbids using
                // this in a struct constructor until all fields are set. cb then holds the
                // marshalled size that the API checks.
                cb = 0;
                StateFlags = flags;
                DeviceName = new string(' ', 32);
                DeviceString = new string(' ', 128);
                DeviceID = new string(' ', 128);
                DeviceKey = new string(' ', 128);
                cb = Marshal.SizeOf(this);
            }
        }
    }
}
