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

        /// <summary>The colour of the extrusion (the depth) of a 3-D shape (a colour set).</summary>
        ExtrusionColorDestination1 = 0x600A,

        /// <summary>The 3-D rotation of a shape about the x, y and z axes, in degrees (floats).</summary>
        Effect3DRotationX = 0x600B,
        Effect3DRotationY = 0x600C,
        Effect3DRotationZ = 0x600D
    }
}
