// Stand-in for the Canon camera SDK wrapper (EOSDigital): the SDK's types that the kiosk app
// names. Only the members that its callers and its default settings name are here; the numbers
// are the stand-in's own.
namespace EOSDigital.SDK
{
    public enum PropertyID
    {
        SaveTo,
        ISO,
        Av,
        AEModeSelect,
        MeteringMode,
        ExposureCompensation,
        AFMode,
        Evf_AFMode,
        PictureStyle,
        PictureStyleDesc,
        ImageQuality,
        WhiteBalance
    }

    public enum SaveTo
    {
        Host = 2
    }

    public enum StateEventID
    {
        Shutdown
    }

    public enum ErrorCode
    {
        OK
    }

    public enum CameraCommand
    {
        PressShutterButton
    }

    public enum AFMode
    {
        AIFocus
    }

    public enum EvfAFMode
    {
        Quick
    }

    public enum PictureStyle
    {
        Standard
    }

    public enum ImageQuality
    {
        Small2Jpeg
    }

    public enum WhiteBalance
    {
        Auto
    }

    public struct PictureStyleDesc
    {
        public int Contrast;
        public int Sharpness;
        public int Saturation;
        public int ColorTone;
    }
}
