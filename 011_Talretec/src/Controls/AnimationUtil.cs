/*
 * Static helpers that start WPF property animations directly on an element: opacity fades, a
 * vertical slide made by animating the top margin between minus the element's height and zero, and
 * a rotation about the element's centre. Down and Up measure the height and pass it to Margin,
 * which builds the ThicknessAnimation, wires the optional completion callback and returns the
 * timeline. Each call uses the default BeginAnimation handoff, so it replaces any animation
 * already running on the same property.
 */
using System;
using System.Windows;
using System.Windows.Media; //Transform
using System.Windows.Media.Animation;

namespace Talretec.Controls
{
	public sealed class AnimationUtil
	{
		/// <summary>
		/// Animates Opacity from its current value to 0, so a half-faded element carries on from
		/// where it is, for example from 0.6 down to 0 over the duration.
		/// </summary>
		public static void FadeOut(
			FrameworkElement target,
			Duration duration,
			EventHandler completed = null)
		{
			DoubleAnimation animation = new DoubleAnimation();
			animation.Duration = duration;
			animation.From = target.Opacity;
			animation.To = 0.0;

			// The callback gets the target element as sender rather than the animation clock, so a
			// handler can act on the element that faded.
			if (completed != null) {
				animation.Completed +=
					delegate (object s, EventArgs e) {
						completed(target, e);
					};
			}

			target.BeginAnimation(UIElement.OpacityProperty, animation);
		}

		/// <summary>
		/// Always starts at 0 whatever the current opacity, so an element already at full opacity
		/// drops to 0 and fades back up to 1.
		/// </summary>
		public static void FadeIn(FrameworkElement target, Duration duration)
		{
			DoubleAnimation animation = new DoubleAnimation();
			animation.Duration = duration;
			animation.From = 0.0;
			animation.To = 1.0;
			target.BeginAnimation(UIElement.OpacityProperty, animation);
		}

		public static Timeline Down(FrameworkElement target, Duration duration, EventHandler completed = null)
		{
			// ActualHeight is 0 until the element has been laid out; measuring with unlimited
			// space gives its natural height instead.
			double height = target.ActualHeight;
			if (height == 0) {
				target.Measure(new System.Windows.Size(double.PositiveInfinity, double.PositiveInfinity));
				height = target.DesiredSize.Height;
			}

			// Slides in from above: the top margin goes from -height to 0, for example from -120
			// to 0 for a 120-pixel element.
			return Margin(target, duration, new Thickness(0, -height, 0, 0), new Thickness(0, 0, 0, 0), completed);
		}

		public static Timeline Up(FrameworkElement target, Duration duration, EventHandler completed = null)
		{
			double height = target.ActualHeight;
			if (height == 0) {
				target.Measure(new System.Windows.Size(double.PositiveInfinity, double.PositiveInfinity));
				height = target.DesiredSize.Height;
			}

			// The reverse of Down: the top margin goes from 0 to -height, moving the element up by
			// its own height.
			return Margin(target, duration, new Thickness(0, 0, 0, 0), new Thickness(0, -height, 0, 0), completed);
		}

		/// <summary>
		/// Animates the whole Margin, so any left, right or bottom margin the element had is
		/// replaced by these values, all zero except the top, during the animation and after it
		/// ends.
		/// </summary>
		private static Timeline Margin(
			FrameworkElement target,
			Duration duration,
			Thickness from,
			Thickness to,
			EventHandler completed = null,
			IEasingFunction easing = null)
		{
			ThicknessAnimation animation = new ThicknessAnimation();
			animation.Duration = duration;
			animation.From = from;
			animation.To = to;

			if (easing != null) {
				animation.EasingFunction = easing;
			}

			if (completed != null) {
				animation.Completed +=
					delegate (object s, EventArgs e) {
						completed(target, e);
					};
			}

			target.BeginAnimation(FrameworkElement.MarginProperty, animation);

			// The animation is already running when it is returned; callers get it so they can
			// keep or inspect the timeline.
			return animation;
		}

		/// <summary>
		/// Any RenderTransform that is not a RotateTransform, such as a scale or a group, is
		/// replaced by a new RotateTransform before the angle is animated.
		/// </summary>
		public static void Rotate(FrameworkElement target, Duration duration, double fromDegree, double toDegree)
		{
			if (!(target.RenderTransform is RotateTransform)) {
				target.RenderTransform = new RotateTransform();
			}

			RotateTransform rotateTransform = target.RenderTransform as RotateTransform;
			// The pivot comes from the current actual size, so a 40x20 element turns about
			// (20,10), while an element that has not been laid out turns about (0,0).
			rotateTransform.CenterX = target.ActualWidth / 2;
			rotateTransform.CenterY = target.ActualHeight / 2;

			DoubleAnimation animation = new DoubleAnimation();
			animation.Duration = duration;
			animation.From = fromDegree;
			animation.To = toDegree;
			rotateTransform.BeginAnimation(RotateTransform.AngleProperty, animation);
		}
	}
}
