namespace Hcl.Define
{
    /// <summary>
    /// The spreadsheet's definitions.
    /// </summary>
    public static class HclDef
    {
        /// <summary>
        /// How a new workbook's window is shown (HclFileManager.NewDocument).
        /// </summary>
        public enum FrameMode
        {
            /// <summary>A plain start: the window is shown.</summary>
            Frame,
            /// <summary>Started by a shell verb (new from template, server registration): the window is shown.</summary>
            Shell,
            /// <summary>Started for automation or embedding: the window stays hidden until the client shows it.</summary>
            Automated
        }

        /// <summary>
        /// What happens to a frame's workbook when the frame closes (HclFrame.CloseFrame).
        /// </summary>
        public enum FrameSaveOption
        {
            /// <summary>The workbook is dropped without asking.</summary>
            NoSave
        }
    }
}
