/*
 * Drives a spin box that shows the selected object's width as a percentage of an original size,
 * read from the system parameter set. OnGetValue delegates to the public static GetValue, which
 * divides item 525 by item 512 of nested set 551 and multiplies by 100. It reports 100 when the
 * lock item 536 is not 1 or when set 551 is absent. OnUpdate calls the base update, then shows the
 * spin buttons only while item 536 equals 1. OnIsEnable disables the box when item 525 is missing
 * or zero.
 */
namespace Hword.Updater.Shape
{
    using Talretec.Controls.Widgets;
    using TalretecParameterSetModule;
    using System.Collections.Generic;
    using System.Linq;
    using TalretecOfficeModule;
    using HwordAppModule;

    /// <summary>
    /// 개체 너비 비율 Updater 입니다.
    /// </summary>
    class ObjectWidthRatioUpdater : HwordNumberEditableUpdater
    {
        /// <summary>
        /// 업데이트할 때 불리는 함수 입니다.
        /// </summary>
        /// <param name="widget">UI 컨트롤</param>
        /// <param name="flag">업데이트 플래그 입니다.</param>
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            base.OnUpdate(widget, flag);

            HwordUIHelper helper = HwordFrame.GetUIHelper();
            if (helper == null)
            {
                return;
            }

            TalretecParameterSet set = helper.GetParameterSet(ParameterType.PARAMETER_TYPE_SYSTEM, -1, -1);
            if (set.ItemExist(536))
            {
                int lockAspectRatio = set.GetUInt(536);
                bool isLockAspectRatio = lockAspectRatio == 1 ? true : false;
                // With item 536 missing, the spin's ButtonVisibility keeps whatever value it
                // already had.
                Spin spin = widget as Spin;
                if (isLockAspectRatio)
                {
                    spin.ButtonVisibility = true;
                }
                else
                {
                    spin.ButtonVisibility = false;
                }
            }

            set.Dispose();
            set = null;
        }

        /// <summary>
        /// 활성화 여부를 반환합니다.
        /// </summary>
        /// <returns>너비 값이 있고 0이 아니면 true를, 그렇지 않으면 false를 반환합니다.</returns>
        protected override bool OnIsEnable()
        {
            HwordUIHelper helper = HwordFrame.GetUIHelper();
            if (helper == null)
            {
                return false;
            }

            bool optionIsEnable = true;

            TalretecParameterSet set = helper.GetParameterSet(ParameterType.PARAMETER_TYPE_SYSTEM, -1, -1);
            if (set.ItemExist(525))
            {
                float pageWith = (float)set.GetFloat(525);
                if (pageWith == 0)
                {
                    optionIsEnable = false;
                }
            }
            else
            {
                optionIsEnable = false;
            }

            set.Dispose();
            set = null;
            return optionIsEnable;
        }

        /// <summary>
        /// 값을 반환합니다.
        /// </summary>
        /// <returns>값</returns>
        protected override KeyValuePair<bool, float> OnGetValue()
        {
            return GetValue();
        }

        /// <summary>
        /// 값을 반환합니다.
        /// </summary>
        /// <returns>값</returns>
        public static KeyValuePair<bool, float> GetValue()
        {
            // No path adds key true twice; doing so would make Add throw, so a new branch must
            // return right after its Add.
            Dictionary<bool, float> dictionaryValue = new Dictionary<bool, float>();
            dictionaryValue.Add(false, 0);

            HwordUIHelper helper = HwordFrame.GetUIHelper();
            if (helper == null)
            {
                return dictionaryValue.Last();
            }

            float pageWith = 0;
            TalretecParameterSet set = helper.GetParameterSet(ParameterType.PARAMETER_TYPE_SYSTEM, -1, -1);
            // A missing item 525 leaves pageWith at 0 and execution continues, so a present item
            // 512 then produces a ratio of 0.
            if (set.ItemExist(525))
            {
                pageWith = (float)set.GetFloat(525);
                if (pageWith == 0)
                {
                    set.Dispose();
                    set = null;
                    return dictionaryValue.Last();
                }
            }

            // Only a missing item 536 or a value of 1 reaches the division; any other value
            // returns (true, 100) straight away.
            if (set.ItemExist(536))
            {
                int lockAspectRatio = set.GetUInt(536);
                bool isLockAspectRatio = lockAspectRatio == 1 ? true : false;
                if (!isLockAspectRatio)
                {
                    set.Dispose();
                    set = null;

                    dictionaryValue.Add(true, 100);
                    return dictionaryValue.Last();
                }
            }

            float actSize = 0.0f;

            if (set.ItemExist(551))
            {
                TalretecParameterSet actSet = set.GetItemSet(551);
                if (actSet == null)
                {
                    set.Dispose();
                    set = null;

                    return dictionaryValue.Last();
                }

                // If set 551 lacks item 512, nothing true is added and the caller gets (false, 0).
                if (actSet.ItemExist(512))
                {
                    actSize = actSet.GetFloat(512);
                    // Example: pageWith 3000 and actSize 2000 give 3000 * 100 / 2000 = 150.
                    float ratio = (float)(pageWith * 100.0f / actSize);
                    dictionaryValue.Add(true, ratio);
                }

                actSet.Dispose();
                actSet = null;
            }
            else
            {
                // With no set 551 there is no original width, so 100 is reported as the ratio.
                dictionaryValue.Add(true, 100);
            }

            set.Dispose();
            set = null;

            return dictionaryValue.Last();
        }
    }
}
