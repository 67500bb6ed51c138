/*
 * Numeric actors for shape shadow, reflection, glow and soft edge values; each returns a parameter
 * set for its base class to use. The six shadow actors start from ShadowDefaultData.GetSet(),
 * merge the frame's current effect set for GetParameterType() when the UI helper returns one, and
 * then write only the edited key. Reflection and glow actors build a fresh set holding one key and
 * wrap it in a 32795 set only when ActionId is 45768. Transparency and size percentages are
 * divided by 100; distance, blur, angle and skew pass through unchanged.
 */
using Talretec.Controls;
using Hsl.Define;
using HslAppModule;
using TalretecParameterSetModule;
using System;


namespace Hsl.Actor.Shape
{
    /// <summary>
    /// 形状投影透明度响应类
    /// </summary>
    class ShapeShadowTransparencyActor : HslNumberEditableActor
    {
        /// <summary>
        /// 获得需要编辑的参数类型，方便子类重载用于修改投影/反射/发光的数值
        /// </summary>
        protected virtual ParameterType GetParameterType()
        {
            // Overriding this in a subclass changes which current effect set is merged below; the
            // key that receives the value stays the same.
            return ParameterType.PARAM_SHADOW;
        }

        /// <summary>
        /// 获得参数集方法
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        protected override TalretecParameterSet OnGetParameterSet(double param)
        {
            // Returns null, building no set, when no frame is current, when the frame has no UI
            // helper, or when the default set is unavailable.
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return null;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return null;

            TalretecParameterSet dataParam = ShadowDefaultData.GetSet();
            if (dataParam == null)
                return null;

            // The merge happens before the edited key is written, so the new value replaces
            // whatever the merged set held at 40962.
            TalretecParameterSet paramSet = uiHelper.GetEffectSet(GetParameterType());
            if (paramSet != null)
            {
                dataParam.Merge(paramSet);
            }

            // Transparency is a percentage: 40 becomes 0.4f.
            dataParam.SetFloat(40962, 10, Convert.ToSingle(param / 100));

            return dataParam;
        }
    }

    /// <summary>
    /// 形状投影模糊响应类
    /// </summary>
    class ShapeShadowBlurActor : HslNumberEditableActor
    {
        /// <summary>
        /// 获得需要编辑的参数类型，方便子类重载用于修改投影/反射/发光的数值
        /// </summary>
        protected virtual ParameterType GetParameterType()
        {
            // Same role as in the transparency actor; each shadow actor declares its own copy of
            // this hook.
            return ParameterType.PARAM_SHADOW;
        }

        /// <summary>
        /// 获得参数集方法
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        protected override TalretecParameterSet OnGetParameterSet(double param)
        {
            // Same three null guards as the transparency actor.
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return null;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return null;

            // Starts from the default shadow set; when a current effect set exists, it is merged
            // in before the new value is written.
            TalretecParameterSet dataParam = ShadowDefaultData.GetSet();
            if (dataParam == null)
                return null;

            TalretecParameterSet paramSet = uiHelper.GetEffectSet(GetParameterType());
            if (paramSet != null)
            {
                dataParam.Merge(paramSet);
            }

            // Blur is stored unscaled: a Spin value of 5 writes 5f to 40964.
            dataParam.SetFloat(40964, 10, Convert.ToSingle(param));

            return dataParam;
        }
    }

    /// <summary>
    /// 形状投影大小响应类
    /// </summary>
    class ShapeShadowSizeActor : HslNumberEditableActor
    {
        /// <summary>
        /// 获得需要编辑的参数类型，方便子类重载用于修改投影/反射/发光的数值
        /// </summary>
        protected virtual ParameterType GetParameterType()
        {
            // Lets a subclass merge a different current effect set while keeping the size keys.
            return ParameterType.PARAM_SHADOW;
        }

        /// <summary>
        /// 获得参数集合方法
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        protected override TalretecParameterSet OnGetParameterSet(double param)
        {
            // Same null guards as the other shadow actors; any of them returns null.
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return null;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return null;

            TalretecParameterSet dataParam = ShadowDefaultData.GetSet();
            if (dataParam == null)
                return null;

            TalretecParameterSet paramSet = uiHelper.GetEffectSet(GetParameterType());
            if (paramSet != null)
            {
                dataParam.Merge(paramSet);
            }

            // One value sets both 40970 and 40971, keeping them equal: 80 writes 0.8f to each.
            dataParam.SetFloat(40970, 10, Convert.ToSingle(param / 100));
            dataParam.SetFloat(40971, 10, Convert.ToSingle(param / 100));

            return dataParam;
        }
    }

    /// <summary>
    /// 形状投影倾斜响应类
    /// </summary>
    class ShapeShadowSkewActor : HslNumberEditableActor
    {
        /// <summary>
        /// 获得需要编辑的参数类型，方便子类重载用于修改投影/反射/发光的数值
        /// </summary>
        protected virtual ParameterType GetParameterType()
        {
            // Same hook as the other shadow actors.
            return ParameterType.PARAM_SHADOW;
        }

        /// <summary>
        /// 获得参数集合方法
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        protected override TalretecParameterSet OnGetParameterSet(double param)
        {
            // Same frame, helper and default-set guards as above.
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return null;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return null;

            TalretecParameterSet dataParam = ShadowDefaultData.GetSet();
            if (dataParam == null)
                return null;

            TalretecParameterSet paramSet = uiHelper.GetEffectSet(GetParameterType());
            if (paramSet != null)
            {
                dataParam.Merge(paramSet);
            }

            // Skew is stored unscaled at 40968, after the merge, so it overrides the current
            // value.
            dataParam.SetFloat(40968, 10, Convert.ToSingle(param));

            return dataParam;
        }
    }

    /// <summary>
    /// 形状投影距离响应类
    /// </summary>
    class ShapeShadowDistanceActor : HslNumberEditableActor
    {
        /// <summary>
        /// 获得需要编辑的参数类型，方便子类重载用于修改投影/反射/发光的数值
        /// </summary>
        protected virtual ParameterType GetParameterType()
        {
            // Same hook as the other shadow actors.
            return ParameterType.PARAM_SHADOW;
        }

        /// <summary>
        /// 获得参数集合方法
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        protected override TalretecParameterSet OnGetParameterSet(double param)
        {
            // Same null guards; the default set is required, while the current effect set is
            // optional.
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return null;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return null;

            TalretecParameterSet dataParam = ShadowDefaultData.GetSet();
            if (dataParam == null)
                return null;

            TalretecParameterSet paramSet = uiHelper.GetEffectSet(GetParameterType());
            if (paramSet != null)
            {
                dataParam.Merge(paramSet);
            }

            // Distance is stored unscaled at 40966: 3 writes 3f.
            dataParam.SetFloat(40966, 10, Convert.ToSingle(param));

            return dataParam;
        }
    }

    /// <summary>
    /// 形状投影角度响应类
    /// </summary>
    class ShapeShadowAngleActor : HslNumberEditableActor
    {
        /// <summary>
        /// 获得需要编辑的参数类型，方便子类重载用于修改投影/反射/发光的数值
        /// </summary>
        protected virtual ParameterType GetParameterType()
        {
            return ParameterType.PARAM_SHADOW;
        }

        /// <summary>
        /// 获得参数集合方法
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        protected override TalretecParameterSet OnGetParameterSet(double param)
        {
            // Same null guards as the other shadow actors.
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return null;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return null;

            TalretecParameterSet dataParam = ShadowDefaultData.GetSet();
            if (dataParam == null)
                return null;

            TalretecParameterSet paramSet = uiHelper.GetEffectSet(GetParameterType());
            if (paramSet != null)
            {
                dataParam.Merge(paramSet);
            }

            // Angle is stored unscaled at 40965: 45 writes 45f.
            dataParam.SetFloat(40965, 10, Convert.ToSingle(param));

            return dataParam;
        }
    }

    /// <summary>
    /// 形状反射透明度响应类
    /// </summary>
    class ShapeReflectionTransparencyActor : HslNumberEditableActor
    {
        /// <summary>
        /// 获得参数集合方法
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        protected override TalretecParameterSet OnGetParameterSet(double param)
        {
            // Reflection actors start from a new 32793 set holding only the edited key, and they
            // do not merge current values as the shadow actors do.
            TalretecParameterSet bsAttr = new TalretecParameterSet(32793);
            bsAttr.SetFloat(40970, 10, Convert.ToSingle(param / 100));
            // For action 45768 the set is nested under key 40974 of a new 32795 set and the
            // wrapper is returned; the inner set is disposed once it has been stored.
            if (this.ActionId == 45768)
            {
                TalretecParameterSet adjust_palette = new TalretecParameterSet(32795);  //反射效果类型，首先生成效果的Set
                adjust_palette.SetItemSet(40974, bsAttr);                     //将Set放进效果Set
                bsAttr.Dispose();
                bsAttr = null;
                return adjust_palette;
            }
            // Any other action id gets the bare 32793 set.
            return bsAttr;
        }
    }

    /// <summary>
    /// 形状反射大小响应类
    /// </summary>
    class ShapeReflectionSizeActor : HslNumberEditableActor
    {
        /// <summary>
        /// 获得参数集合方法
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        protected override TalretecParameterSet OnGetParameterSet(double param)
        {
            TalretecParameterSet bsAttr = new TalretecParameterSet(32793);
            // Size is a percentage at 40973: 50 writes 0.5f.
            bsAttr.SetFloat(40973, 10, Convert.ToSingle(param / 100));
            // Same 45768 check as the transparency actor; whether the result is wrapped depends
            // only on ActionId, not on the value.
            if (this.ActionId == 45768)
            {
                TalretecParameterSet adjust_palette = new TalretecParameterSet(32795);
                adjust_palette.SetItemSet(40974, bsAttr);
                bsAttr.Dispose();
                bsAttr = null;
                return adjust_palette;
            }

            return bsAttr;
        }
    }

    /// <summary>
    /// 形状反射距离响应类
    /// </summary>
    class ShapeReflectionDistanceActor : HslNumberEditableActor
    {
        /// <summary>
        /// 获得参数集合方法
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        protected override TalretecParameterSet OnGetParameterSet(double param)
        {
            TalretecParameterSet bsAttr = new TalretecParameterSet(32793);
            // Distance is written unscaled at 40964.
            bsAttr.SetFloat(40964, 10, Convert.ToSingle(param));
            // Wrapped under 40974 only for action 45768, as in the other reflection actors.
            if (this.ActionId == 45768)
            {
                TalretecParameterSet adjust_palette = new TalretecParameterSet(32795);
                adjust_palette.SetItemSet(40974, bsAttr);
                bsAttr.Dispose();
                bsAttr = null;
                return adjust_palette;
            }
            return bsAttr;
        }
    }

    /// <summary>
    /// 形状反射模糊响应类
    /// </summary>
    class ShapeReflectionBlurActor : HslNumberEditableActor
    {
        /// <summary>
        /// 获得参数集合方法
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>

        protected override TalretecParameterSet OnGetParameterSet(double param)
        {
            TalretecParameterSet bsAttr = new TalretecParameterSet(32793);
            // Blur is written unscaled at 40962, inside a 32793 set.
            bsAttr.SetFloat(40962, 10, Convert.ToSingle(param));
            // Same 45768 wrapping rule as the other reflection actors.
            if (this.ActionId == 45768)
            {
                TalretecParameterSet adjust_palette = new TalretecParameterSet(32795);
                adjust_palette.SetItemSet(40974, bsAttr);
                bsAttr.Dispose();
                bsAttr = null;
                return adjust_palette;
            }
            return bsAttr;
        }
    }

    /// <summary>
    /// 形状发光透明度响应类
    /// </summary>
    class ShapeGlowTransparencyActor : HslNumberEditableActor
    {

        /// <summary>
        /// 获得参数集合方法
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        protected override TalretecParameterSet OnGetParameterSet(double param)
        {
            // Glow actors use a 32791 set and nest it under key 40972 of the wrapper, not under
            // 40974 as the reflection actors do.
            TalretecParameterSet bsAttr = new TalretecParameterSet(32791);

            // Transparency is a percentage: 20 writes 0.2f.
            bsAttr.SetFloat(40962, 10, Convert.ToSingle(param / 100));

            if (this.ActionId == 45768)
            {
                TalretecParameterSet adjust_palette = new TalretecParameterSet(32795);
                adjust_palette.SetItemSet(40972, bsAttr);
                bsAttr.Dispose();
                bsAttr = null;
                return adjust_palette;
            }

            // For any other action id the bare 32791 set is returned.
            return bsAttr;
        }
    }

    /// <summary>
    /// 形状发光大小响应类
    /// </summary>
    class ShapeGlowSizeActor : HslNumberEditableActor
    {
        /// <summary>
        /// 获得参数集合方法
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        protected override TalretecParameterSet OnGetParameterSet(double param)
        {
            TalretecParameterSet bsAttr = new TalretecParameterSet(32791);
            // Size is written unscaled at 40963.
            bsAttr.SetFloat(40963, 10, Convert.ToSingle(param));

            // Wrapped only for action 45768, as in the glow transparency actor.
            if (this.ActionId == 45768)
            {
                TalretecParameterSet adjust_palette = new TalretecParameterSet(32795);
                adjust_palette.SetItemSet(40972, bsAttr);
                bsAttr.Dispose();
                bsAttr = null;
                return adjust_palette;
            }

            return bsAttr;
        }
    }

    /// <summary>
    /// 柔化边缘大小响应类
    /// </summary>
    class ShapeSoftEdgeSizeActor : HslNumberEditableActor
    {
        /// <summary>
        /// 获得参数集合方法
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        protected override TalretecParameterSet OnGetParameterSet(double param)
        {
            // Soft edge size goes unscaled to key 40961 of a SetId set, and no wrapping depends on
            // ActionId.
            TalretecParameterSet bfmt = new TalretecParameterSet(this.SetId);
            bfmt.SetFloat(40961, 10, Convert.ToSingle(param));
            return bfmt;
        }
    }
}
