/*
 * Animates a GridLength between From and To by linear interpolation on the clock's progress, so
 * grid rows or columns can be resized smoothly. The base values passed to GetCurrentValue are
 * ignored, and the result depends only on From, To and progress.
 */
using System.Windows;
using System.Windows.Media.Animation;

namespace Hsl.Layout.Animation
{
    internal class HslGridLengthAnimation : AnimationTimeline
    {
        public static readonly DependencyProperty FromProperty;
        public static readonly DependencyProperty ToProperty;

        public override System.Type TargetPropertyType
        {
            get { return typeof(System.Windows.GridLength); }
        }

        /// <summary>
        /// Freezable cloning and freezing create copies through this method.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new HslGridLengthAnimation();
        }

        static HslGridLengthAnimation()
        {
            // Both properties are registered without metadata, so each starts at the GridLength
            // default until it is set.
            FromProperty = DependencyProperty.Register(
            "From", typeof(GridLength), typeof(HslGridLengthAnimation));
            ToProperty = DependencyProperty.Register(
            "To", typeof(GridLength), typeof(HslGridLengthAnimation));
        }

        #region Properties
        public GridLength From
        {
            get
            {
                return (GridLength)GetValue(FromProperty);
            }
            set
            {
                SetValue(FromProperty, value);
            }
        }

        public GridLength To
        {
            get
            {
                return (GridLength)GetValue(ToProperty);
            }
            set
            {
                SetValue(ToProperty, value);
            }
        }
        #endregion

        public override object GetCurrentValue(
          object defaultOriginValue,
          object defaultDestinationValue,
          AnimationClock animationClock
        )
        {
            double fromVal = ((GridLength)GetValue(FromProperty)).Value;
            double toVal = ((GridLength)GetValue(ToProperty)).Value;

            if (fromVal > toVal)
            {
                // Both branches give the same value, From + p·(To − From); the branch only chooses
                // whose unit type is used. Example: From 200, To 50 at progress 0.25 gives
                // 0.75·150 + 50 = 162.5 in From's unit.
                return new GridLength((1 - animationClock.CurrentProgress.Value)
                  * (fromVal - toVal) + toVal, ((GridLength)GetValue(FromProperty)).GridUnitType);
            }
            else
            {
                // Example: From 50, To 200 at progress 0.25 gives 0.25·150 + 50 = 87.5 in To's
                // unit, so the larger end's unit wins and ties take To's.
                return new GridLength(animationClock.CurrentProgress.Value
                  * (toVal - fromVal) + fromVal, ((GridLength)GetValue(ToProperty)).GridUnitType);
            }
        }
    }
}
