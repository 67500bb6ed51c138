/*
 * Scales an object's width to a percentage typed into a number control. When the lock and keep
 * flags are set, it also moves the height by the same percentage step. OnRun drops preview
 * commands and otherwise defers to the base number actor.
 */
using Talretec.Controls;
using HwordAppModule;
using Talretec.Controls.Xaml;
using Talretec.Controls.Widgets;
using TalretecOfficeModule;
using Talretec.Foundation.Interface;
using ParameterSet = TalretecParameterSetModule.TalretecParameterSet;

namespace Hword.Actor.Shape
{
    internal class ObjectWidthRatioActor : HwordNumberEditableActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (CommandTypeUtil.IsPrevious(args.CommandType))
            {
                return false;
            }

            return base.OnRun(args);
        }

        protected override ParameterSet OnGetParameterSet(double value)
        {
            // The input is a percentage, so 50 halves the reference width.
            float inputValue = (float)value;

            HwordUIHelper helper = HwordFrame.GetUIHelper();
            ParameterSet sizeSet = helper.GetParameterSet(ParameterType.TYPE_SIZE_ROATE, -1, -1);

            bool lockFlage = false;
            // The lock flag is true only when the lock entry exists and equals 1.
            if (sizeSet.ItemExist(talretecSizeParameterSet.PARA_LOCK))
            {
                int lockVal = sizeSet.GetUInt(talretecSizeParameterSet.PARA_LOCK);
                lockFlage = (lockVal == 1) ? true : false;
            }

            // The result set uses the base actor's SetId and starts empty; if there is no saved
            // size set, it is returned empty.
            ParameterSet ps = new ParameterSet(SetId);
            bool parasetExist = sizeSet.ItemExist(talretecSizeParameterSet.PARA_SAVESIZE);
            if (lockFlage && parasetExist)
            {
                ParameterSet saveSizeParaset = sizeSet.GetItemSet(talretecSizeParameterSet.PARA_SAVESIZE);
                if (saveSizeParaset == null)
                {
                    return ps;
                }

                if (saveSizeParaset.ItemExist(talretecSizeParameterSet.PARA_XINIT))
                {
                    bool keepSacle = sizeSet.GetInt(talretecSizeParameterSet.PARA_KEEP) == 1 ? true : false;
                    float xinit = saveSizeParaset.GetFloat(talretecSizeParameterSet.PARA_XINIT);
                    //原先存的大小胡长宽比
                    if (keepSacle)
                    {
                        float x = sizeSet.GetFloat(talretecSizeParameterSet.PARA_SIZEX);
                        float y = sizeSet.GetFloat(talretecSizeParameterSet.PARA_SIZEY);

                        // Both proportions are percentages of the saved initial size. With saved
                        // width 200, saved height 100, current width 100 and current height 50,
                        // both come to 50.
                        float initProportion = x * 100f / xinit;
                        float proportion = y * 100f / saveSizeParaset.GetFloat(talretecSizeParameterSet.PARA_YINIT);

                        // Height moves by the same step as the width percentage: an input of 80
                        // gives 50 + (80 - 50) = 80, so height becomes 100 * 80 * 0.01 = 80.
                        float diff = proportion + (inputValue - initProportion);
                        float tem = saveSizeParaset.GetFloat(talretecSizeParameterSet.PARA_YINIT);
                        tem = tem * diff * 0.01f;
                        ps.SetFloat(talretecSizeParameterSet.PARA_SIZEY, 10, tem);
                    }

                    // Width comes from the saved initial width, not the current one, so 200 at 80
                    // percent gives 160.
                    xinit = xinit * inputValue * 0.01f;
                    ps.SetFloat(talretecSizeParameterSet.PARA_SIZEX, 10, xinit);
                }
            }
            else if (sizeSet.ItemExist(talretecSizeParameterSet.PARA_SIZEX))
            {
                // Without the lock, width scales from the current width and height is left out, so
                // 200 at 50 percent gives 100.
                float x = sizeSet.GetFloat(talretecSizeParameterSet.PARA_SIZEX);
                x = x * inputValue * 0.01f;
                ps.SetFloat(talretecSizeParameterSet.PARA_SIZEX, 10, x);
            }
            return ps;
        }
        #region 构造函数
        public ObjectWidthRatioActor() { }
        #endregion
    }
}
