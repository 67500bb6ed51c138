/*
 * Enables an error amount text box only while the error bar option set's error type equals the
 * type its subclass was built with. The base class holds that type. Each subclass sets it in its
 * constructor: fixed value, percentage or standard deviation.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using HwordAppModule;

namespace Hword.Updater.Chart
{
    internal class ErrorBarErrorAmountUpdater : HwordUpdater
    {
        /// <summary>
        /// Compared by its numeric value with item 40963. In the listed order, Cust is 0, FixedVal
        /// 1, Percentage 2, StdDev 3 and StdErr 4.
        /// </summary>
        protected ErrorValueType errorValueType;

        protected ErrorBarErrorAmountUpdater(ErrorValueType type)
        {
            errorValueType = type;
        }

        protected override void OnUpdate(Widget widget, int flag)
        {
            ITalretecTextEditable txtErrorAmount = widget as ITalretecTextEditable;

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return;

            HwordUIHelper helper = frame.FrameProxy.GetUIHelper();
            if (helper == null)
                return;

            TalretecParameterSet ps = helper.GetParameterSet(ParameterType.ParameterSet_ErrorBarOption);
            if (ps == null)
                return;

            int errorType = ps.GetUInt(40963);
            // Example: the percent box is built with Percentage, which is 2. It is enabled only
            // when the set reports 2 and disabled for any other type.
            if (errorType != (int)errorValueType)
            {
                txtErrorAmount.IsEnabled = false;
                ps.Dispose();
                ps = null;
                return;
            }

            txtErrorAmount.IsEnabled = true;

            ps.Dispose();
            ps = null;
        }

        protected enum ErrorValueType
        {
            Cust,
            FixedVal,
            Percentage,
            StdDev,
            StdErr,
        }
    }

    internal class ErrorBarTypeFixedValueUpdater : ErrorBarErrorAmountUpdater
    {
        public ErrorBarTypeFixedValueUpdater() :
            base(ErrorValueType.FixedVal)
        {
        }
    }

    internal class ErrorBarTypePercentUpdater : ErrorBarErrorAmountUpdater
    {
        public ErrorBarTypePercentUpdater() :
            base(ErrorValueType.Percentage)
        {
        }
    }

    internal class ErrorBarTypeStandardDeviationUpdater : ErrorBarErrorAmountUpdater
    {
        public ErrorBarTypeStandardDeviationUpdater() :
            base(ErrorValueType.StdDev)
        {
        }
    }
}
