namespace GALVEFEN.Scripts.Utilities.DisplayProperties
{
    /// <summary>
    /// State flags of a display device (DISPLAY_DEVICE.StateFlags)
    /// </summary>
    internal class Constants
    {
        internal const int DISPLAY_DEVICE_ATTACHED_TO_DESKTOP = 0x1;
        internal const int DISPLAY_DEVICE_PRIMARY_DEVICE = 0x4;
    }
}
