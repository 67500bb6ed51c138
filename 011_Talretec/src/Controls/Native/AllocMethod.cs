namespace Talretec.Controls.Native
{
    /// <summary>
    /// Allocator that owns a native memory block.
    /// </summary>
    public enum AllocMethod
    {
        HGlobal,
        CoTaskMem
    }
}
