/*
 * Validates and builds crop values for a picture and applies uniform crop steps. The four side
 * actors read the current transformation set from the frame's property cache. Each takes the width
 * or height and the crop already stored for the opposite side, and returns a one-entry set for its
 * own side only if the two crops together fit; otherwise it returns null. Left and right check
 * each other through keys 40972 and 40974 against the width key; top and bottom use 40973 and
 * 40975 against the height key. The two all-sides actors add a fixed step to every crop key
 * present and execute the action themselves.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hsl.Actor.Shape
{
    #region LeftCrop
    class PictureCropLeftActor : HslNumberEditableActor
    {
        /// <summary>
        /// A missing opposite-side entry counts as zero. Example: width 100 with right crop 30
        /// accepts a left value of 70, because the sum of 100 is not greater than 100. It rejects
        /// 80 (sum 110) by returning null.
        /// </summary>
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(double value)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return null;
            
            TalretecParameterSetModule.TalretecParameterSet transSet = frame.PropertyCache.GetTransformationSet();
            if (transSet == null)
                return null;
            
            float width = transSet.GetFloat(40970);
            float rightTriming = 0.0f;
            if (transSet.ItemExist(40974)) {
                rightTriming = transSet.GetFloat(40974);
            }
            float triming = Convert.ToSingle(value);
            TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
            if (triming + rightTriming > width) {
                transSet = null;
                return null;
            }
            set.SetFloat(40972, 10, triming);
            transSet = null;
            
            return set;
        }
    }
    #endregion

    #region TopCrop
    class PictureCropTopActor : HslNumberEditableActor
    {
        /// <summary>
        /// The same rule applies on the vertical axis. With height 200 and bottom crop 50, a top
        /// value of 150 is accepted and 150.5 is rejected.
        /// </summary>
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(double value)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return null;
            
            TalretecParameterSetModule.TalretecParameterSet transSet = frame.PropertyCache.GetTransformationSet();
            if (transSet == null)
                return null;
            
            float height = transSet.GetFloat(40971);
            float bottomTriming = 0.0f;
            if (transSet.ItemExist(40975)) {
                bottomTriming = transSet.GetFloat(40975);
            }
            float triming = Convert.ToSingle(value);
            TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
            if (triming + bottomTriming > height) {
                transSet = null;
                return null;
            }
            set.SetFloat(40973, 10, triming);
            transSet = null;
            
            return set;
        }
    }
    #endregion

    #region RightCrop
    class PictureCropRightActor : HslNumberEditableActor
    {
        /// <summary>
        /// Mirrors the left actor: the new value is checked against the crop stored under 40972,
        /// and a sum exactly equal to the width is still allowed.
        /// </summary>
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(double value)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return null;
            
            TalretecParameterSetModule.TalretecParameterSet transSet = frame.PropertyCache.GetTransformationSet();
            if (transSet == null)
                return null;
            
            float width = transSet.GetFloat(40970);
            float leftTriming = 0.0f;
            if (transSet.ItemExist(40972)) {
                leftTriming = transSet.GetFloat(40972);
            }
            float triming = Convert.ToSingle(value);
            TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
            if (triming + leftTriming > width) {
                transSet = null;
                return null;
            }
            set.SetFloat(40974, 10, triming);
            transSet = null;
            
            return set;
        }
    }
    #endregion

    #region BottomCrop
    class PictureCropBottomActor : HslNumberEditableActor
    {
        /// <summary>
        /// The crop stored under 40973 plus the new value must not exceed the height. For height 80
        /// with no top entry, any value up to 80 passes.
        /// </summary>
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(double value)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return null;
            
            TalretecParameterSetModule.TalretecParameterSet transSet = frame.PropertyCache.GetTransformationSet();
            if (transSet == null)
                return null;
            
            float height = transSet.GetFloat(40971);
            float topTriming = 0.0f;
            if (transSet.ItemExist(40973)) {
                topTriming = transSet.GetFloat(40973);
            }
            TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
            float triming = Convert.ToSingle(value);
            if (topTriming + triming > height) {
                transSet = null;
                return null;
            }
            set.SetFloat(40975, 10, triming);
            transSet = null;
            
            return set;
        }
    }
    #endregion

    class PictureCropAllDecreaseActor : HslFrameActor
	{
		/// <summary>
		/// Returns false without executing unless there is a Button sender, a current frame and a
		/// transformation set. Each of the four crop keys that exists is lowered by 36000, so 50000
		/// becomes 14000. Absent keys stay out of the set, and the set is disposed after the action
		/// runs.
		/// </summary>
		protected override bool OnRun(RunEventArgs args)
		{
            Button button = args.Sender as Button;
            if (button == null)
                return false;
            
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            TalretecParameterSetModule.TalretecParameterSet transSet = frame.PropertyCache.GetTransformationSet();
            if (transSet == null)
                return false;
            
            float height = transSet.GetFloat(40971);
            float width = transSet.GetFloat(40970);
            // The two step constants are equal, so every present crop key changes by the same
            // amount.
            float DecreaseLRTopBottom = -36000.0f;
            float DecreaseTBTopBottom = -36000.0f;
            TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
            if (transSet.ItemExist(40972)) {
                float newRight = transSet.GetFloat(40972);
                newRight += DecreaseLRTopBottom;
                set.SetFloat(40972, 10, newRight);
            }
            if (transSet.ItemExist(40973)) {
                float newBottom = transSet.GetFloat(40973);
                newBottom += DecreaseTBTopBottom;
                set.SetFloat(40973, 10, newBottom);
            }
            if (transSet.ItemExist(40974)) {
                float newLeft = transSet.GetFloat(40974);
                newLeft += DecreaseLRTopBottom;
                set.SetFloat(40974, 10, newLeft);
            }
            if (transSet.ItemExist(40975)) {
                float newTop = transSet.GetFloat(40975);
                newTop += DecreaseTBTopBottom;
                set.SetFloat(40975, 10, newTop);
            }
            
            bool bResult = frame.ExecuteSetAction(ActionId, set);
            transSet = null;
            set.Dispose();
            set = null;
            return bResult;
		}
	}

    class PictureCropAllIncreaseActor : HslFrameActor
	{
		/// <summary>
		/// Works like the decrease actor but adds 36000 to each present crop key, so 14000 becomes
		/// 50000. If no crop key exists, an empty set still goes to ExecuteSetAction and its result
		/// is returned.
		/// </summary>
		protected override bool OnRun(RunEventArgs args)
		{
            Button button = args.Sender as Button;
            if (button == null)
                return false;
            
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            TalretecParameterSetModule.TalretecParameterSet transSet = frame.PropertyCache.GetTransformationSet();
            if (transSet == null)
                return false;
            
            float height = transSet.GetFloat(40971);
            float width = transSet.GetFloat(40970);
            float increaseLRTopBottom = 36000.0f;
            float increaseTBTopBottom = 36000.0f;
            TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
            if (transSet.ItemExist(40972)) {
                float newRight = transSet.GetFloat(40972);
                newRight += increaseLRTopBottom;
                set.SetFloat(40972, 10, newRight);
            }
            if (transSet.ItemExist(40973)) {
                float newBottom = transSet.GetFloat(40973);
                newBottom += increaseTBTopBottom;
                set.SetFloat(40973, 10, newBottom);
            }
            if (transSet.ItemExist(40974)) {
                float newLeft = transSet.GetFloat(40974);
                newLeft += increaseLRTopBottom;
                set.SetFloat(40974, 10, newLeft);
            }
            if (transSet.ItemExist(40975)) {
                float newTop = transSet.GetFloat(40975);
                newTop += increaseTBTopBottom;
                set.SetFloat(40975, 10, newTop);
            }
            
            bool bResult = frame.ExecuteSetAction(ActionId, set);
            transSet = null;
            set.Dispose();
            set = null;
            return bResult;
		}
	}
}
