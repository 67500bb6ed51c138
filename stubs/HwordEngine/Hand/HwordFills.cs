// Stand-in for the engine's fill state that the background and shape fill tabs read: the application's fill properties (empty until the program sets them) and the document's background fill; the UI helper's sets by kind (the selected object's, a picked preset's).
using System;
using System.Collections.Generic;
using TalretecParameterSetModule;

namespace HwordAppModule
{
    public partial class HwordAppProperty
    {
        /// <summary>
        /// The properties the program reads, by their FrameProperty names, before it has set them:
        /// the background's texture and picture paths are empty, the shape's texture index and the
        /// background's gradient and pattern choices are the first, the insert-clipart search has
        /// not run and the hyperlink dialog opens on its first tab.
        /// </summary>
        private static readonly Dictionary<string, object> Unset = new Dictionary<string, object>
        {
            { "PROPERTY_WORKSPACE_FILL_TEXTURE_PATH", string.Empty },
            { "PROPERTY_WORKSPACE_FILL_IMAGE_PATH", string.Empty },
            { "PROPERTY_PATTER_FIIL_INDEX", 0 },
            { "PROPERTY_WORKSPACE_FILL_GRADIENT_INDEX", 0 },
            { "PROPERTY_WORKSPACE_FILL_GRADIENT_TYPE", 0 },
            { "PROPERTY_WORKSPACE_FILL_GRADIENT_DIRECTION", 0 },
            { "PROPERTY_WORKSPACE_FILL_PATTERN_INDEX", 0 },
            { "PROPERTY_INIT_SEARCH_KEYWORD", false },
            { "PROPERTY_HYPERLINK_DLG_LASTTAB_INDEX", 0 },
        };

        /// <summary>
        /// The property's value: the last one set, else its empty value (null for a property
        /// without one).
        /// </summary>
        public object GetProperty(IComparable id)
        {
            object value = StandInState.Get<object>(this, "Property:" + id);
            object unset;
            return value != null || !Unset.TryGetValue(Convert.ToString(id), out unset) ? value : unset;
        }

        public void SetProperty(IComparable id, object value)
        {
            StandInState.Set(this, "Property:" + id, value);
        }
    }

    public partial class HwordUIHelper
    {
        /// <summary>
        /// The page background's fill action (Layout > Background) and the set it runs with.
        /// </summary>
        private const int BackgroundFillAction = 54417;
        private const int BackgroundFillSet = 114;

        /// <summary>
        /// The set of the given kind: the background fill is the set the background fill action
        /// last ran with on the frame's document (an empty set, no fill, before it ran; none without
        /// a document); the selected object's properties (the system set) are an empty set, as the
        /// stand-in's documents hold no objects; other kinds are what was stored for the control's
        /// group and item, else, for a preset picked by its place (item 0 or more), the preset's set
        /// with its group (item 0) and item (item 1), as a gallery pick hands them on.
        /// </summary>
        public TalretecParameterSet GetParameterSet(IComparable type, int group, int item)
        {
            if (type is ParameterType && (ParameterType)type == ParameterType.PARAMETER_TYPE_SYSTEM)
            {
                return new TalretecParameterSet(0);
            }
            if (type is ParameterType && (ParameterType)type == ParameterType.BackgroundFill)
            {
                HwordDocProxy document = Frame == null ? null : Frame.GetDocument();
                if (document == null)
                {
                    return null;
                }
                TalretecParameterSet fill = new TalretecParameterSet(BackgroundFillSet);
                new TalretecAction(BackgroundFillAction, BackgroundFillSet, document).GetDefault(fill);
                return fill;
            }
            TalretecParameterSet stored = StandInState.Get<TalretecParameterSet>(this, "ParameterSet:" + type + ":" + group + ":" + item);
            if (stored != null || item < 0)
            {
                return stored;
            }
            TalretecParameterSet preset = new TalretecParameterSet(0);
            preset.SetInt(0, group);
            preset.SetInt(1, item);
            return preset;
        }
    }
}
