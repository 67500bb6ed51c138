/*
 * Reuses the shape gradient-direction list for the slide background by switching its parameter
 * type to the background gradient type and re-nesting the set it looks up. For the chosen group
 * and item, it fetches that item's set from the UI helper and places it under key 40962 of a new
 * 32804 set. That set is then wrapped under key 28672 of a set built with this actor's SetId.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

using TalretecParameterSetModule;

using Hsl.Define;
using HslAppModule;
using Hsl.Actor.Shape;

namespace Hsl.Actor.Background
{
    /// <summary>
    /// <para>슬라이드 배경의 그라디어언트 항목 중 방향을 지정할 수 있는 리스트 박스를 표현하는 액터 입니다.</para>
    /// </summary>
    class BackgroundFillGradientDirectionActor : Hsl.Actor.Shape.FillGradationListActor
    {
        public BackgroundFillGradientDirectionActor()
        {
            this.ParameterType = ParameterType.HSL_DS_FILL_GRADATION_TYPE;
        }

        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
                return null;

            HslUIHelper slHncslUIHelper = frame.GetUIHelper();
            if (slHncslUIHelper == null)
                return null;

            // Returns null, so no action parameters exist, when there is no current frame, no UI
            // helper, or no set for these indices.
            TalretecParameterSet param = slHncslUIHelper.GetParameterSet(this.ParameterType, groupIndex, itemIndex);
            if (param == null)
                return null;

            TalretecParameterSet inparam = new TalretecParameterSet(this.SetId);
            TalretecParameterSet runParam = new TalretecParameterSet(32804);
            runParam.SetItemSet(40962, param);
            inparam.SetItemSet(28672, runParam);
            return inparam;
        }
    }
}
