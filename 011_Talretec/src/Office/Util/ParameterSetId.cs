namespace Talretec.Office.Util
{
    /// <summary>
    /// Ids of the 3-D property sets the engine hands the shape updaters (their items are
    /// <see cref="ParameterNameId"/>); an updater checks a set's GetSetID() against them before
    /// reading it.
    /// </summary>
    public enum ParameterSetId
    {
        /// <summary>The scene: camera (CameraFOV), light rig (LightRigAngle) and the 3-D rotation.</summary>
        Scene3Dset = 0x6100,

        /// <summary>The shape's 3-D form: bevels, depth and its colour (ExtrusionColorDestination1).</summary>
        Sp3Dset = 0x6101,

        /// <summary>A top or bottom bevel (Width, Height).</summary>
        Topbottomset = 0x6102
    }
}
