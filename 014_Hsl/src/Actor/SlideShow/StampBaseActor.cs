/*
 * Places a stamp during the slide show. The abstract base writes a fixed size and the subclass's
 * stamp type into the incoming set, then hands it to HslActor. Five subclasses each return one
 * stamp type, and the erase actor is an empty HslActor.
 */
using Hsl.Define;

namespace Hsl.Actor.SlideShow
{
    abstract class ShowStampBaseActor : HslActor
    {
        /// <summary>
        /// The set is written to directly, so callers must pass a non-null set. The subtitle
        /// actors, by contrast, create a set when given null.
        /// </summary>
        protected override bool OnExecute(TalretecParameterSetModule.TalretecParameterSet set)
        {
            // Width and height both take STAMP_WIHE_HEIGHT, so they are always equal.
            set.SetInt((uint)HslDef.ParameterId.HSL_PARAM_SHOW_NOTE_STAMP_WIDTH, (uint)TalretecParameterSetModule.TalretecParameterSetType.HST_INT,(int)HslDef.StampWidthHeight.STAMP_WIHE_HEIGHT);
            set.SetInt((uint)HslDef.ParameterId.HSL_PARAM_SHOW_NOTE_STAMP_HEIGHT, (uint)TalretecParameterSetModule.TalretecParameterSetType.HST_INT,(int)HslDef.StampWidthHeight.STAMP_WIHE_HEIGHT);
            set.SetInt((uint)HslDef.ParameterId.HSL_PARAM_SHOW_NOTE_STAMP_TYPE, (uint)TalretecParameterSetModule.TalretecParameterSetType.HST_INT, (int)GetStampType());
            return base.OnExecute(set);
        }
        /// <summary>
        /// Each subclass supplies the single stamp type that goes into
        /// HSL_PARAM_SHOW_NOTE_STAMP_TYPE.
        /// </summary>
        protected abstract int GetStampType();
    }

    class ShowStampYesActor : ShowStampBaseActor
    {
        protected override int GetStampType()
        {
            return (int)HslDef.StampType.HSL_SHOW_STAMP_YES;
        }
    }


    class ShowStampNoActor : ShowStampBaseActor
    {
        protected override int GetStampType()
        {
            return (int)HslDef.StampType.HSL_SHOW_STAMP_NO;
        }
    }

    class ShowStampUpActor : ShowStampBaseActor
    {
        protected override int GetStampType()
        {
            return (int)HslDef.StampType.HSL_SHOW_STAMP_UP;
        }
    }

    class ShowStampDownActor : ShowStampBaseActor
    {
        protected override int GetStampType()
        {
            return (int)HslDef.StampType.HSL_SHOW_STAMP_DOWN;
        }
    }

    class ShowStampGoodActor : ShowStampBaseActor
    {
        protected override int GetStampType()
        {
            return (int)HslDef.StampType.HSL_SHOW_STAMP_GOOD;
        }
    }

    class EraseStampActor : HslActor
    {
    }


}
