namespace Talretec.Office.Util
{
    /// <summary>
    /// Item ids of the picture and 3-D property sets the engine hands the shape updaters.
    /// </summary>
    public enum ParameterNameId
    {
        Width = 0x6001,
        Height = 0x6002,
        Effect = 0x6003,
        ImageBrightnessContrast = 0x6004,
        Brightness = 0x6005,
        Contrast = 0x6006,
        DuotoneColor = 0x6007,
        CameraFOV = 0x6008,
        LightRigAngle = 0x6009,
        ExtrusionColorDestination = 0x600A
    }
}
