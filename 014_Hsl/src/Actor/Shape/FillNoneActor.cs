/*
 * Provides the outline counterparts of the shape fill actors. A successful empty command clears
 * the shared outline-color property. The color button and the color list are bound to that same
 * property.
 */
using TalretecParameterSetModule;
using HslAppModule;
using Hsl.Define;

namespace Hsl.Actor.Shape
{
    class OutlineEmptyActor : HslActor
    {
        protected override bool OnExecute(TalretecParameterSet set)
        {
            bool retValue = base.OnExecute(set);
            if (retValue)
            {
                HslApp.Instance.AppProperty.SetProperty(HslDef.HslFrameProperty.HSL_PROPERTY_OUTLINE_COLOR, null);
            }
            return retValue;
        }
    }

    class OutlineColorActor : HslColorButtonActor
    {
        /// <summary>
        /// OutlineEmpty is the same actor id that LineTabActor runs for its first tab.
        /// </summary>
        public OutlineColorActor() : base(HslDef.HslFrameProperty.HSL_PROPERTY_OUTLINE_COLOR, "OutlineEmpty")
        {
        }
    }

    class OutlineColorListActor : HslColorPickerActor
    {
        public OutlineColorListActor() : base(HslDef.HslFrameProperty.HSL_PROPERTY_OUTLINE_COLOR)
        {
        }

    }
}
