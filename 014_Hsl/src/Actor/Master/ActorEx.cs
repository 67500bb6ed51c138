/*
 * Actor classes for master, handout and note layout commands. Most of them add only a
 * parameterless constructor, so all of their behavior comes from HslActor. The three dialog actors
 * map dialog item indexes to engine items in the 16386 to 16392 range as ints in both directions.
 * Their mappings overlap: both master dialogs begin with 16388 and 16386 and end with 16389 and
 * 16387, and the slide note master dialog puts 16390 and 16391 in between, which are also the
 * first two items of the note layout dialog.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using TalretecOfficeModule;
using TalretecParameterSetModule;

namespace Hsl.Actor.Master
{
    /// <summary>
    /// Defines no overrides; the constructor only calls HslActor's.
    /// </summary>
    class ToggleBodyActor : HslActor
    {
        public ToggleBodyActor() : base() { }
    }

    /// <summary>
    /// The handout and note direction actors, like the slide count actors below, differ only in
    /// their class names.
    /// </summary>
    class HandoutDirectionVertActor : HslActor
    {
        public HandoutDirectionVertActor() : base() { }
    }

    class HandoutDirectionHorizActor : HslActor
    {
        public HandoutDirectionHorizActor() : base() { }
    }

    class NoteDirectionVertActor : HslActor
    {
        public NoteDirectionVertActor() : base() { }
    }

    class NoteDirectionHorizActor : HslActor
    {
        public NoteDirectionHorizActor() : base() { }
    }

    /// <summary>
    /// Each slide count actor has the same empty body.
    /// </summary>
    class SlideCount1Actor : HslActor
    {
        public SlideCount1Actor() : base() { }
    }

    class SlideCount2Actor : HslActor
    {
        public SlideCount2Actor() : base() { }
    }
    class SlideCount3Actor : HslActor
    {
        public SlideCount3Actor() : base() { }
    }
    class SlideCount4Actor : HslActor
    {
        public SlideCount4Actor() : base() { }
    }

    class SlideCount6Actor : HslActor
    {
        public SlideCount6Actor() : base() { }
    }
    class SlideCount9Actor : HslActor
    {
        public SlideCount9Actor() : base() { }
    }
    class SlideCountOutlineActor : HslActor
    {
        public SlideCountOutlineActor() : base() { }
    }

    /// <summary>
    /// The dialog index order differs from the engine id order: index 0 maps to 16388, while 16386
    /// is index 1.
    /// </summary>
    class HandoutMasterLayoutDlgActor : HslDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            ParameterSetConverter parameterSetConverter = new ParameterSetConverter(0, SetId);

            parameterSetConverter.Add(0, ConvertType.IntValue, 16388, ConvertType.IntValue, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToBoth);

            parameterSetConverter.Add(1, ConvertType.IntValue, 16386, ConvertType.IntValue, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToBoth);

            parameterSetConverter.Add(2, ConvertType.IntValue, 16389, ConvertType.IntValue, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToBoth);

            parameterSetConverter.Add(3, ConvertType.IntValue, 16387, ConvertType.IntValue, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToBoth);
            return parameterSetConverter;
        }
        /// <summary>
        /// Only calls the base constructor; the mapping above is this class's only behavior.
        /// </summary>
        public HandoutMasterLayoutDlgActor() : base() { }
    }

    /// <summary>
    /// Maps six dialog items; the first two match the handout dialog.
    /// </summary>
    class SlideNoteMasterLayoutDlgActor : HslDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            ParameterSetConverter parameterSetConverter = new ParameterSetConverter(0, SetId);

            parameterSetConverter.Add(0, ConvertType.IntValue, 16388, ConvertType.IntValue, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToBoth);

            parameterSetConverter.Add(1, ConvertType.IntValue, 16386, ConvertType.IntValue, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToBoth);

            // 16390 and 16391 are placed at indexes 2 and 3, which shifts 16389 and 16387 to
            // indexes 4 and 5, so past index 1 the dialog indexes do not match the handout layout
            // dialog.
            parameterSetConverter.Add(2, ConvertType.IntValue, 16390, ConvertType.IntValue, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToBoth);

            parameterSetConverter.Add(3, ConvertType.IntValue, 16391, ConvertType.IntValue, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToBoth);

            parameterSetConverter.Add(4, ConvertType.IntValue, 16389, ConvertType.IntValue, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToBoth);

            parameterSetConverter.Add(5, ConvertType.IntValue, 16387, ConvertType.IntValue, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToBoth);

            return parameterSetConverter;
        }
        public SlideNoteMasterLayoutDlgActor() : base() { }

    }

    /// <summary>
    /// Maps three dialog items to the consecutive engine ids 16390, 16391 and 16392.
    /// </summary>
    class SlideNoteLayoutDlgActor : HslDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            ParameterSetConverter parameterSetConverter = new ParameterSetConverter(0, SetId);

            parameterSetConverter.Add(0, ConvertType.IntValue, 16390, ConvertType.IntValue, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToBoth);

            parameterSetConverter.Add(1, ConvertType.IntValue, 16391, ConvertType.IntValue, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToBoth);

            parameterSetConverter.Add(2, ConvertType.IntValue, 16392, ConvertType.IntValue, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToBoth);

            return parameterSetConverter;
        }
        /// <summary>
        /// Only calls the base constructor; no other members are defined.
        /// </summary>
        public SlideNoteLayoutDlgActor() : base() { }
    }
}
