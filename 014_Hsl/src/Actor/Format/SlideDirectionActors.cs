/*
 * Provides slide orientation actors that swap the current slide's width and height. The vertical
 * actor accepts only a slide wider than it is tall, and the horizontal one only a slide taller
 * than it is wide. The swapped size is stored in the base size properties before the base default
 * is built. A missing frame or marker, or a failed size read, makes the default fail.
 */
using TalretecParameterSetModule;
using HslAppModule;
using Hsl.Define;

namespace Hsl.Actor.Format
{
    class SlideDirectionVertActor : SlideSizeBaseActor
    {
        protected bool IsVert
        {
            get;
            set;
        }

        public SlideDirectionVertActor()
        {
            this.IsVert = true;
        }

        protected override bool OnGetDefault(ref TalretecParameterSet set)
        {
            Hsl.HslFrame hslFrame = Hsl.HslApp.Instance.Current;
            if (hslFrame == null)
            {
                return false;
            }

            HslAppModule.HslMarker xMarker = hslFrame.GetMarker();
            if (xMarker == null)
            {
                return false;
            }

            TalretecParameterSet xSlideSize = new TalretecParameterSet(12368);
            if (!xMarker.GetSlideSize(xSlideSize))
            {
                return false;
            }

            int type = xSlideSize.GetUInt(28672);
            int width = xSlideSize.GetUInt(28673);
            int height = xSlideSize.GetUInt(28674);

            xSlideSize.Dispose();

            // A square slide is rejected by both actors. For example, width 1000 and height 750
            // passes the vertical check and becomes SizeWidth 750, SizeHeight 1000.
            if (this.IsVert)
            {
                if (width <= height)
                {
                    return false;
                }
            }
            else
            {
                if (width >= height)
                {
                    return false;
                }
            }

            this.SizeType = type;
            this.SizeWidth = height;
            this.SizeHeight = width;

            if (!base.OnGetDefault(ref set))
            {
                return false;
            }

            return true;
        }
    }

    class SlideDirectionHorizActor : SlideDirectionVertActor
    {
        public SlideDirectionHorizActor()
        {
            this.IsVert = false;
        }
    }
}
