// Stand-in for the Canon camera SDK wrapper (EOSDigital): the SDK's types that the kiosk app
// names. Only the members that its callers and its settings name are here; the numbers are the
// stand-in's own.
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
        Camera = 1,
        Host = 2,
        Both = 3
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
        OneShot,
        AIServo,
        AIFocus,
        Manual
    }

    public enum EvfAFMode
    {
        Quick,
        Live,
        LiveFace
    }

    public enum PictureStyle
    {
        Standard,
        Portrait,
        Landscape,
        Neutral,
        Faithful,
        Monochrome
    }

    public enum ImageQuality
    {
        LargeJpeg,
        MiddleJpeg,
        Small1Jpeg,
        Small2Jpeg
    }

    public enum WhiteBalance
    {
        Auto,
        Daylight,
        Cloudy,
        Tungsten,
        Fluorescent,
        Flash
    }

    public struct PictureStyleDesc
    {
        public int Contrast;
        public int Sharpness;
        public int Saturation;
        public int ColorTone;
    }
}
