/*
 * Handles the shape width and height spins. When the aspect ratio is locked, a new value is
 * refused if scaling the other side would pass that spin's maximum. Each actor finds its partner
 * spin by id under the sender's parent and checks the value with ShapeWidthValueRestrict. It then
 * lets the base actor run and refreshes the partner. The remaining actors take all their behavior
 * from HslActor.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HslAppModule;
using System.Linq;

namespace Hsl.Actor.Shape
{
    class ShapeWidthValueRestrict
    {
        /// <summary>
        /// Returns true when the lock is off or unknown, including when there is no nvPr set. With
        /// the lock on, size is read with 45494 when the height spin changed, else with 45493.
        /// Example: a width spin of 300 over a stored 100 gives a ratio of 3, so a height of 50
        /// would become 150, and a height Max of 100 refuses the change.
        /// </summary>
        public static bool IsActionValue(Spin current,Spin other)
        {
            var app = HslApp.Instance.Current;
            if (app == null)
                return false;
            var uiHelper = app.GetUIHelper();
            if (uiHelper == null)
                return false;
            bool? lockAspectRatio = null;  //是否按比例缩放
            var nvPrSet = uiHelper.GetNvPrSet();
            if (nvPrSet != null)
            {
                lockAspectRatio = Talretec.Office.Util.NvPrUtil.GetCheck(nvPrSet, 40963);
            }
            if (lockAspectRatio == true)
            {
                double size = 0;
                double handle;
                if (current.Id == "IDC_ShapeHeight")
                {
                    //更改高
                    var temp = uiHelper.GetValue(45494);
                    size = temp.Value;
                }
                else
                {
                    //更改宽
                    size = uiHelper.GetValue(45493).Value;
                }
                // A zero or negative size is replaced by 1, so the division below never divides by
                // zero.
                if (size <= 0)
                    size = 1d;
                handle = current.Value / size;

                if (other.Value * handle > other.Max)
                {
                    // On refusal the current spin is updated with -1 before false is returned.
                    current.Update(-1);
                    return false;
                }
            }
            return true;
        }
    }
    
    class ShapeWidthActor : HslNumberEditableActor
    {
        /// <summary>
        /// The height spin is looked up from the sender's parent; every run makes a new actor, so
        /// nothing carries over.
        /// </summary>
        Talretec.Foundation.Interface.ITalretecView ShapeHeightWidget;
        /// <summary>
        /// The partner spin is looked up only while the field is still null. A refused value, a
        /// failed base run or a Previous_Drag command each return false. Only a completed run
        /// refreshes the height spin with Update(2).
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            var spin = args.Sender as Talretec.Controls.Widgets.Spin;
            if (spin != null && ShapeHeightWidget == null && spin.Parent != null)
            {
                ShapeHeightWidget = spin.Parent.Find("IDC_ShapeHeight",true);
            }
            var heightSpin = ShapeHeightWidget as Talretec.Controls.Widgets.Spin;
            if (heightSpin == null)
                return false;

            if (!ShapeWidthValueRestrict.IsActionValue(spin,heightSpin))
            {
                // The width spin also gets Update(2) here, after the Update(-1) already done
                // inside the check.
                spin.Update(2);
                return false;
            }
            if (!base.OnRun(args))
                return false;
            //为了去除document处已经设置了的属性值
             if(args.CommandType == CommandType.Previous_Drag)
                return false;
            if (ShapeHeightWidget != null)
            {
                ShapeHeightWidget.Update(2);
            }
            return true;
        }
        /// <summary>
        /// Writes the width as a float into item 16384 of a new SetId set; the height actor uses
        /// item 16385.
        /// </summary>
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSetModule.TalretecParameterSet itemSet = new TalretecParameterSetModule.TalretecParameterSet(SetId);
            itemSet.SetFloat(16384, 10U, (float)value);
            return itemSet;
        }
    }
    class ShapeHeightActor : HslNumberEditableActor
    {
        /// <summary>
        /// This mirrors the width actor: the width spin is found from the sender's parent and used
        /// for the ratio check and the refresh.
        /// </summary>
        Talretec.Foundation.Interface.ITalretecView ShapeWidthWidget;
        /// <summary>
        /// Same flow as ShapeWidthActor with the two spins' roles swapped: the width spin is the
        /// partner that is checked and then refreshed.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            var spin = args.Sender as Talretec.Controls.Widgets.Spin;
            if (spin != null && ShapeWidthWidget == null && spin.Parent != null)
            {
                ShapeWidthWidget = spin.Parent.Find("IDC_ShapeWidth", true);
            }
            var widthSpin = ShapeWidthWidget as Talretec.Controls.Widgets.Spin;
            if (widthSpin == null)
                return false;

            if (!ShapeWidthValueRestrict.IsActionValue(spin, widthSpin))
            {
                spin.Update(2);
                return false;
            }
            if (!base.OnRun(args))
                return false;
            //为了去除document处已经设置了的属性值
            if (args.CommandType == CommandType.Previous_Drag)
                return false;
            if (ShapeWidthWidget != null)
            {
                ShapeWidthWidget.Update(2);
            }
            return true;
        }
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSetModule.TalretecParameterSet itemSet = new TalretecParameterSetModule.TalretecParameterSet(SetId);
            itemSet.SetFloat(16385, 10U, (float)value);
            return itemSet;
        }
    }
    class LockAspectRatioActor : HslActor
    {

    }
    class OriginalSizeActor : HslActor
    {

    }
    class GroupActor:HslActor
    {

    }
    class UngroupActor:HslActor
    {

    }
    class OrderFirstActor:HslActor
    {

    }
    class OrderFrontActor:HslActor
    {

    }
    class OrderLastActor:HslActor
    {

    }
    class OrderBackActor:HslActor
    {

    }

    class AlignLeftActor:HslActor
    {

    }

    class AlignCenterActor : HslActor
    {

    }
    class AlignRightActor:HslActor
    {

    }

    class AlignTopActor:HslActor
    {

    }
}
