/*
 * Runs the gradient-type choices for the page background rather than for a shape's pen. OnExecute
 * nests the brush set under key 40962 of a 32804 set and adds 1 under key 40969 when the widget is
 * IDC_Gradient_Title. It then wraps that set under key 28672 and executes this actor's action on
 * the current frame. For that title widget, OnGetGradationType answers as if IDC_Gradient_Path had
 * been chosen, so both widgets report the same gradation type.
 */
using System.Windows;
using System.Windows.Controls;

using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

using TalretecParameterSetModule;

using Hsl.Define;
using HslAppModule;

using Hsl.Actor.Shape;

namespace Hsl.Actor.Background
{
    // 그라데이션 종류를 이루는 위젯들의 액터들의 베이스 클래스 입니다.
    // 페이지 - 그라데이션 - 종류
    class BackgroundFillGradientTypeActor : GradientTypeActor
    {
        public BackgroundFillGradientTypeActor()
        {
            this.isPen = false;
            this.parameterType = ParameterType.HSL_DS_FILL_GRADATION_TYPE;
        }

        protected override bool OnExecute(TalretecParameterSet brushSet, bool isPen, string widgetID)
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            var inParam = new TalretecParameterSet(this.SetId);

            var runParam = new TalretecParameterSet(32804);
            runParam.SetItemSet(40962, brushSet);
            if(IsShadeToTitle(widgetID))
                runParam.SetUInt(40969, 6, 1); 

            inParam.SetItemSet(28672, runParam);
            var success = frame.ExecuteSetAction(this.ActionId, inParam);

            // Both wrapper sets are disposed after the action runs, whatever its result. The
            // brushSet passed in is not disposed here.
            if (runParam != null)
            {
                runParam.Dispose();
                runParam = null;
            }

            if (inParam != null)
            {
                inParam.Dispose();
                inParam = null;
            }

            return success;
        }

        protected override GradationType OnGetGradationType(string id)
        {
            if (IsShadeToTitle(id))
            {
                id = "IDC_Gradient_Path";
            }

            return base.OnGetGradationType(id);
        }

        // 채우기 타이틀 > 그레디언트 그레디언트 CASE
        private bool IsShadeToTitle(string id)
        { 
            if (string.IsNullOrEmpty(id))
            {
                return false;
            }

            if (id == "IDC_Gradient_Title")
            {
                return true;
            }

            return false;
        }
    }
}
