/*
 * One actor serves the bevel, extrusion and light angle Spins. Each call rebuilds a full set of
 * those values, writing the edited one and filling the others from the frame's UI helper. OnRun
 * stores the sender Spin and Command in static fields, and OnGetParameterSet then reads the
 * Command's name to decide which key takes the new value, so OnRun must run first. The static
 * fields are shared by every subclass instance and hold the latest call's values. The subclasses
 * add nothing and differ only by type; the extrusion color actor derives from HslColorPickerActor
 * instead.
 */
using Talretec.Controls;
using Hsl.Define;
using HslAppModule;
using TalretecParameterSetModule;
using System;
using Talretec.Controls.Widgets;

namespace Hsl.Actor.Shape
{
    /// <summary>
    /// 形状材料/深度/轮廓宽/角度响应类
    /// 数字组件（Spin）修改后会立即执行的特殊命令
    /// 都需要用到相等的方向表面高度,不需要的就用获取的最新数值设置
    /// </summary>
    class Shape3DNumberEditableCommonActor : HslNumberEditableActor
    {
        /// <summary>
        /// Written by OnRun and read by OnGetParameterSet; because the fields are static, every
        /// subclass shares the last sender and command.
        /// </summary>
        protected static Spin spin;
        protected static Command command;
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;

            spin = args.Sender as Spin;
            command = args.Command;

            // It stops only when both are missing; a Command alone is enough to continue.
            if (spin == null && command == null)
            {
                return false;
            }

            // When CommandTypeUtil.IsPrevious is true for the command type, nothing runs and false
            // is returned.
            if (CommandTypeUtil.IsPrevious(args.CommandType))
            {
                return false;
            }

            return base.OnRun(args);
        }

        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return null;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return null;

            TalretecParameterSet bsAttr = new TalretecParameterSet(this.SetId);

            TalretecParameterSet part_bevel_0 = null;
            TalretecParameterSet part_bevel_1 = null;
            TalretecParameterSet part_sp3d = null;

            // A top bevel edit copies type 40961 from the current top bevel set and keeps the
            // untouched dimension. Editing the width to 6 writes 6 at 40963 and copies the current
            // height to 40962.
            if (command != null && (command.Name == "ShapeBevelTopWidth" || command.Name == "ShapeBevelTopHeight"))
            {
                part_bevel_0 = uiHelper.GetBevelSet(ParameterType.PARAM_BEVEL_TOP);
                if (part_bevel_0 == null)
                    return null;
                int nType = part_bevel_0.GetUInt(40961);
                bsAttr.SetUInt(40961, 6, nType);

                if (command.Name == "ShapeBevelTopWidth")
                {
                    float fHeight = part_bevel_0.GetFloat(40962);
                    bsAttr.SetFloat(40963, 10, Convert.ToSingle(value));
                    bsAttr.SetFloat(40962, 10, Convert.ToSingle(fHeight));
                }
                else if (command.Name == "ShapeBevelTopHeight")
                {
                    float fWidth = part_bevel_0.GetFloat(40963);
                    bsAttr.SetFloat(40963, 10, Convert.ToSingle(fWidth));
                    bsAttr.SetFloat(40962, 10, Convert.ToSingle(value));
                }
            }

            // The bottom bevel branch writes the same keys as the top one, so the bevel keys
            // describe only the bevel the command names; any other command leaves them unset.
            if (command != null && (command.Name == "ShapeBevelBottomWidth" || command.Name == "ShapeBevelBottomHeight"))
            {
                part_bevel_1 = uiHelper.GetBevelSet(ParameterType.PARAM_BEVEL_BOTTOM);
                if (part_bevel_1 == null) return null;
                int nType1 = part_bevel_1.GetUInt(40961);
                bsAttr.SetUInt(40961, 6, nType1);

                if (command.Name == "ShapeBevelBottomWidth")
                {
                    float fHeight1 = part_bevel_1.GetFloat(40962);
                    bsAttr.SetFloat(40963, 10, Convert.ToSingle(value));
                    bsAttr.SetFloat(40962, 10, Convert.ToSingle(fHeight1));

                }
                else if (command.Name == "ShapeBevelBottomHeight")
                {
                    float fWidth1 = part_bevel_1.GetFloat(40963);
                    bsAttr.SetFloat(40963, 10, Convert.ToSingle(fWidth1));
                    bsAttr.SetFloat(40962, 10, Convert.ToSingle(value));
                }
            }

            // Extrusion height at 40964 is always written: the new value for ShapeExtrusionHeight,
            // otherwise the current value from the 3D format set. Null is returned if that set is
            // missing.
            if (command != null && command.Name == "ShapeExtrusionHeight")
            {
                bsAttr.SetFloat(40964, 10, Convert.ToSingle(value));

            }
            else
            {
                part_sp3d = uiHelper.GetSp3DSet(ParameterType.PARAM_3DFORMAT);
                if (part_sp3d == null) return null;
                float fExHeight1 = part_sp3d.GetFloat(40964);
                bsAttr.SetFloat(40964, 10, Convert.ToSingle(fExHeight1));
            }




            // The light angle at 40967 follows the same pattern, so every returned set carries
            // both 40964 and 40967.
            if (command != null && command.Name == "ShapeEffect3DLightAngle")
            {
                bsAttr.SetFloat(40967, 10, Convert.ToSingle(value));

            }
            else
            {

                TalretecParameterSet part_scene3d = uiHelper.GetScene3DSet(ParameterType.PARAM_S3D_ALL);
                if (part_scene3d == null) return null;
                float fLightAngle = part_scene3d.GetFloat(40967);
                bsAttr.SetFloat(40967, 10, Convert.ToSingle(fLightAngle));
            }


            part_bevel_0 = null;
            part_bevel_1 = null;
            part_sp3d = null;

            return bsAttr;
        }
    }

    /// <summary>
    /// 形状顶部棱台宽响应类
    /// </summary>
    class ShapeBevelTopWidthActor : Shape3DNumberEditableCommonActor
    {

    }

    /// <summary>
    /// 形状顶部棱台高响应类
    /// </summary>
    class ShapeBevelTopHeightActor : Shape3DNumberEditableCommonActor
    {
    }

    /// <summary>
    /// 形状底部棱台宽响应类
    /// </summary>
    class ShapeBevelBottomWidthActor : Shape3DNumberEditableCommonActor
    {
    }

    /// <summary>
    /// 形状底部棱台高响应类
    /// </summary>
    class ShapeBevelBottomHeightActor : Shape3DNumberEditableCommonActor
    {
    }

    /// <summary>
    /// 形状深度响应类
    /// </summary>
    class ShapeExtrusionHeightActor : Shape3DNumberEditableCommonActor
    {
    }

    /// <summary>
    /// 形状深度颜色响应类
    /// </summary>
    internal class ShapeExtrusionColorListActor : HslColorPickerActor
    {
        /// <summary>
        /// Passes HSL_PROPERTY_NONE to the base color picker actor and adds no other behaviour.
        /// </summary>
        public ShapeExtrusionColorListActor()
            : base(HslDef.HslFrameProperty.HSL_PROPERTY_NONE)
        {
        }
    }


    /// <summary>
    /// 光源角度响应类
    /// </summary>
    class ShapeEffect3DLightAngleActor : Shape3DNumberEditableCommonActor
    {
    }
}
