namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// Colour transform kinds; values run 0, 1, 2 in this order (RecentManager rebuilds them from Enum.GetNames positions).
    /// </summary>
    public enum ColorEffectType
    {
        Alpha,
        AlphaMod,
        AlphaOff,
        Red,
        RedMod,
        RedOff,
        Green,
        GreenMod,
        GreenOff,
        Blue,
        BlueMod,
        BlueOff,
        Hue,
        HueMod,
        HueOff,
        Sat,
        SatMod,
        SatOff,
        Lum,
        LumMod,
        LumOff,
        Shade,
        Tint,
        Gray,
        Comp,
        Gamma,
        InvGamma,
        Inv,

        // No effect: removing it from a colour removes nothing.
        None
    }
}
