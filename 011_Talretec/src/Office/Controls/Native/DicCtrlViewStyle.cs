using System;

namespace Talretec.Office.Controls.Native
{
    /// <summary>
    /// Parts of a dictionary entry the search result can show, as flags (the context menu of the
    /// result enables and checks one item per part).
    /// </summary>
    [Flags]
    public enum DicCtrlViewStyle
    {
        None = 0,
        ChangeType = 0x01,
        Meaning = 0x02,
        Idiom = 0x04,
        ExamSentence = 0x08,
        Derivative = 0x10,
        Reference = 0x20,
        All = ChangeType | Meaning | Idiom | ExamSentence | Derivative | Reference
    }
}
