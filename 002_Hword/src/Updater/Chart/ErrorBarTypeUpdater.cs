/*
 * Chooses the error type radio for the error bar dialog from item 40963 of the active frame's
 * error bar option set. The engine's value is rotated to the radio's position before it is
 * returned. A result of -1 means the frame, helper, set or item is missing.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using HwordAppModule;

namespace Hword.Updater.Chart
{
    internal class ErrorBarTypeUpdater : HwordSelectEditableUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return -1;

            HwordUIHelper helper = frame.FrameProxy.GetUIHelper();
            if (helper == null)
                return -1;

            TalretecParameterSet ps = helper.GetParameterSet(ParameterType.ParameterSet_ErrorBarOption);
            if (ps == null)
                return -1;

            if (ps.ItemExist(40963) == false)
            {
                ps.Dispose();
                ps = null;
                return -1;
            }

            HwordDefine.ErrorValueType errorValueType = (HwordDefine.ErrorValueType)ps.GetUInt(40963);

            // matching between engine enums and UI radio buttons
            switch (errorValueType)
            {
                // Each engine value is replaced by the member before it in case order, with Cust
                // wrapping round to StdErr. For example, FixedVal becomes Cust and StdErr becomes
                // StdDev.
                case HwordDefine.ErrorValueType.Cust:
                    errorValueType = HwordDefine.ErrorValueType.StdErr;
                    break;

                case HwordDefine.ErrorValueType.FixedVal:
                    errorValueType = HwordDefine.ErrorValueType.Cust;
                    break;
                case HwordDefine.ErrorValueType.Percentage:
                    errorValueType = HwordDefine.ErrorValueType.FixedVal;
                    break;
                case HwordDefine.ErrorValueType.StdDev:
                    errorValueType = HwordDefine.ErrorValueType.Percentage;
                    break;
                case HwordDefine.ErrorValueType.StdErr:
                    errorValueType = HwordDefine.ErrorValueType.StdDev;
                    break;
                // A value outside the five cases is returned as read.
                default:
                    break;
            }

            ps.Dispose();
            ps = null;

            // The returned index is the numeric value of the mapped member, not of the value the
            // engine stored.
            return (int)errorValueType;
        }
    }
}
