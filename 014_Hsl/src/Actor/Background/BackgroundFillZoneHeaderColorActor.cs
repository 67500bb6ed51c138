/*
 * Applies a color as the background fill through an action created directly, instead of through
 * ExecuteSetAction. OnRun creates the action for ActionId and loads its defaults into a set of the
 * action's own set id. It converts the color from OnGetColorInfo with OnToParameterSet and nests
 * it inside brush sets before executing. Subclasses choose where the color comes from by
 * overriding OnGetColorInfo.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;

using Hsl.Define;

namespace Hsl.Actor.Background
{
    // 페이지 배경 채우기 바의 색
    class BackgroundFillZoneHeaderColorActor : HslColorButtonActor
    {
        public BackgroundFillZoneHeaderColorActor() : base(HslDef.HslFrameProperty.HSL_PROPERTY_NONE, "")
        {
        }

        protected override bool OnRun(RunEventArgs args)
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            TalretecAction action = frame.CreateAction(this.ActionId);
            if (action == null)
                return false;

            HslAppModule.HslActionManager mgr = HslAppModule.HslActionManager.GetInstance();
            // Stops before any set is built when the action manager reports no parameters for this
            // action id.
            if (!mgr.HasParam(this.ActionId))
                return false;

            TalretecParameterSet param = new TalretecParameterSet(action.GetSetId());
            if (!action.GetDefault(param))
            {
                if (param != null)
                    param.Dispose();
                return false;
            }

            Talretec.Controls.Widgets.ColorInfo colorSync = OnGetColorInfo(args.Sender);
            if (colorSync == null)
            {
                action.Dispose();
                return false;
            }

            TalretecParameterSet childParam = OnToParameterSet(colorSync);

            if (childParam == null)
            {
                if (param != null)
                    param.Dispose();
                action.Dispose();
                return false;
            }

            TalretecParameterSet PropertyParamitem = null;
            // An existing 28672 item from the defaults is reused and filled in. Otherwise a new
            // 32804 set is attached under that key first.
            if (param.ItemExist(28672))
            {
                PropertyParamitem = param.GetItemSet(28672);
            }
            else
            {
                PropertyParamitem = new TalretecParameterSet(32804);
                param.SetItemSet(28672, PropertyParamitem);
            }

            TalretecParameterSet brushsetitem = new TalretecParameterSet(32788);
            TalretecParameterSet brushtypeitem = new TalretecParameterSet(32783);
            brushtypeitem.SetItemSet(40962, childParam);
            brushsetitem.SetItemSet(40963, brushtypeitem);
            // The color set sits under key 40962 of a 32783 set, which sits under key 40963 of
            // this 32788 set marked 1 under key 40962.
            brushsetitem.SetUInt(40962, 6, 1);
            PropertyParamitem.SetItemSet(40962, brushsetitem);

            bool ret = action.Execute(param);
            param.Dispose();
            action.Dispose();

            return ret;
        }
    }
}
