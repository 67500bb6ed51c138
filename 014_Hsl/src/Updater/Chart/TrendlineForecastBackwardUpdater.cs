/*
 * Holds updaters for the trendline option controls that depend on the trendline parameter set.
 * Each one gets that set through the current frame's UI helper and reads the trendline type from
 * the DIR item. For certain types it disables its control; otherwise it enables the control and
 * loads the stored value. Every path that obtained a set disposes it before returning. The outer
 * class handles the backward forecast box, and the nested private classes handle the intercept
 * check, the intercept value box, and the equation and R-squared checks.
 */
using Talretec.Controls.Views;
using Talretec.Foundation.UI;
using HslAppModule;
using Talretec.Controls.Widgets;
using System;
using Talretec.Foundation.Interface;
using System.Globalization;
namespace Hsl.Updater.Chart
{
	internal class TrendlineForecastBackwardUpdater : HslUpdater
	{
		protected override void OnUpdate(Widget widget, int flag)
		{
			ITalretecTextEditable textEditable = widget as ITalretecTextEditable;

			HslFrame frmFrame = HslApp.Instance.Current;
			if (frmFrame == null)
				return;

			HslAppModule.HslUIHelper uiHelper = frmFrame.GetUIHelper();
			if (uiHelper == null)
				return;

			//-----TrendLine ParameterSet GET
			TalretecParameterSetModule.TalretecParameterSet trendLinePS = uiHelper.GetChartSet((ParameterType)Math.Abs((int)ParameterType.PT_Chart_TrendLine));
			if (trendLinePS == null)
				return;

			// For a moving-average trendline, the backward box is disabled and its text is left as
			// it was.
			if (trendLinePS.GetUInt((int)ChartErrybarIndex.CHART_ERRYBAR_DIR) == (int)TrendLineType.TrendLineType_movingAverage)
			{
				textEditable.IsEnabled = false;
				trendLinePS.Dispose();
				trendLinePS = null;
				return;
			}
			else
			{
				textEditable.IsEnabled = true;
				// With no stored BACKNOTED value, the box is enabled but keeps its current text.
				if (trendLinePS.ItemExist((int)ChartErrybarIndex.CHART_ERRYBAR_BACKNOTED))
				{
					double backwardPeriods = trendLinePS.GetDouble((int)ChartErrybarIndex.CHART_ERRYBAR_BACKNOTED);
					string point = "";
					// Whole numbers get the culture's decimal separator and a 0 appended, so they
					// always show one decimal place. For example, 2 becomes "2.0" (or "2,0"),
					// while 1.5 shows as "1.5" unchanged.
					if (backwardPeriods % 1 == 0)
					{
						point = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + "0";
					}

					textEditable.Text = backwardPeriods.ToString() + point;
				}
			}

			trendLinePS.Dispose();
			trendLinePS = null;
		}

		/// <summary>
		/// Sets the set-intercept check from USEINTERCEPT. It enables the check only for trendline
		/// types other than polynomial, moving average, power and logarithm.
		/// </summary>
		private class TrendlineInterceptUpdater : HslUpdater
		{
			protected override void OnUpdate(Widget widget, int flag)
			{
				Check check = widget as Check;
				if (check == null)
					return;

				HslFrame frmFrame = HslApp.Instance.Current;
				if (frmFrame == null)
					return;

				HslAppModule.HslUIHelper uiHelper = frmFrame.GetUIHelper();
				if (uiHelper == null)
					return;

				//-----TrendLine ParameterSet GET
				TalretecParameterSetModule.TalretecParameterSet trendLinePS = uiHelper.GetChartSet((ParameterType)Math.Abs((int)ParameterType.PT_Chart_TrendLine));
				if (trendLinePS == null)
					return;

				int trendlineType = trendLinePS.GetUInt((int)ChartErrybarIndex.CHART_ERRYBAR_DIR);
				// The checked state is applied before the type test, so it reflects the stored
				// flag even when the check ends up disabled.
				bool useInterceptState = trendLinePS.GetUInt((int)ChartErrybarIndex.CHART_ERRYBAR_USEINTERCEPT) == (int)TrendLineUseInterceptState.TrendLineUseInterceptState_Use ? true : false;
				check.IsChecked = useInterceptState;
				if (trendlineType == (int)TrendLineType.TrendLineType_polynomial ||
					trendlineType == (int)TrendLineType.TrendLineType_movingAverage ||
					trendlineType == (int)TrendLineType.TrendLineType_power ||
					trendlineType == (int)TrendLineType.TrendLineType_logarithm)
				{
					check.IsEnabled = false;
					trendLinePS.Dispose();
					trendLinePS = null;
					return;
				}
				else
				{
					check.IsEnabled = true;
				}

				trendLinePS.Dispose();
				trendLinePS = null;
			}
		}

		/// <summary>
		/// Shows the stored intercept when USEINTERCEPT is on. When it is off, it shows "0.0" and
		/// disables the box. The type test then runs afterwards and may disable the box again.
		/// </summary>
		private class TrendlineInterceptValueUpdater : HslUpdater
		{
			protected override void OnUpdate(Widget widget, int flag)
			{
				ITalretecTextEditable textEdit = widget as ITalretecTextEditable;
				if (textEdit == null)
					return;

				HslFrame frmFrame = HslApp.Instance.Current;
				if (frmFrame == null)
					return;

				HslAppModule.HslUIHelper uiHelper = frmFrame.GetUIHelper();
				if (uiHelper == null)
					return;

				//-----TrendLine ParameterSet GET
				TalretecParameterSetModule.TalretecParameterSet trendLinePS = uiHelper.GetChartSet((ParameterType)Math.Abs((int)ParameterType.PT_Chart_TrendLine));
				if (trendLinePS == null)
					return;

				int trendlineType = trendLinePS.GetUInt((int)ChartErrybarIndex.CHART_ERRYBAR_DIR);
				if (trendLinePS.GetUInt((int)ChartErrybarIndex.CHART_ERRYBAR_USEINTERCEPT) == (int)TrendLineUseInterceptState.TrendLineUseInterceptState_Use)
				{
					double intercept = trendLinePS.GetDouble((int)ChartErrybarIndex.CHART_ERRYBAR_INTERCEPT);
					// The format keeps at least one and at most four decimals: 3 shows as "3.0"
					// and 1.234567 as "1.2346", with the current culture's separator.
					textEdit.Text = String.Format("{0:0.0###}", intercept);
					textEdit.IsEnabled = true;
				}
				else
				{
					textEdit.Text = "0.0";
					textEdit.IsEnabled = false;
				}

				// This test runs after the enable above, so for these four types the box always
				// ends up disabled, whatever USEINTERCEPT holds.
				if (trendlineType == (int)TrendLineType.TrendLineType_polynomial ||
					trendlineType == (int)TrendLineType.TrendLineType_movingAverage ||
					trendlineType == (int)TrendLineType.TrendLineType_power ||
					trendlineType == (int)TrendLineType.TrendLineType_logarithm)
				{
					textEdit.IsEnabled = false;
				}
				trendLinePS.Dispose();
				trendLinePS = null;
			}
		}

		/// <summary>
		/// Drives the display-equation check. For moving average it is disabled and its checked
		/// state is left untouched. For other types it is enabled and checked only when
		/// SHOWEQUATION equals TrendLine_showEquation_Show.
		/// </summary>
		private class TrendlineDisplayEquationUpdater : HslUpdater
		{
			protected override void OnUpdate(Widget widget, int flag)
			{
				Check check = widget as Check;
				if (check == null)
					return;

				HslFrame frmFrame = HslApp.Instance.Current;
				if (frmFrame == null)
					return;

				HslAppModule.HslUIHelper uiHelper = frmFrame.GetUIHelper();
				if (uiHelper == null)
					return;

				//-----TrendLine ParameterSet GET
				TalretecParameterSetModule.TalretecParameterSet trendLinePS = uiHelper.GetChartSet((ParameterType)Math.Abs((int)ParameterType.PT_Chart_TrendLine));
				if (trendLinePS == null)
					return;

				if (trendLinePS.GetUInt((int)ChartErrybarIndex.CHART_ERRYBAR_DIR) == (int)TrendLineType.TrendLineType_movingAverage)
				{
					check.IsEnabled = false;
					trendLinePS.Dispose();
					trendLinePS = null;
					return;
				}
				else
				{
					check.IsEnabled = true;
					check.IsChecked = trendLinePS.GetUInt((int)ChartErrybarIndex.CHART_ERRYBAR_SHOWEQUATION) == (int) TrendLineShowEquationState.TrendLine_showEquation_Show ? true : false;
				}

				trendLinePS.Dispose();
				trendLinePS = null;
			}
		}

		/// <summary>
		/// Drives the R-squared check in the same way as the equation check. It is disabled for
		/// moving average with its state untouched. Otherwise it is enabled and checked only when
		/// SHOWSQURE equals TrendLine_showMatching_Show.
		/// </summary>
		private class TrendlineDisplayRSquaredUpdater : HslUpdater
		{
			protected override void OnUpdate(Widget widget, int flag)
			{
				Check check = widget as Check;
				if (check == null)
					return;

				HslFrame frmFrame = HslApp.Instance.Current;
				if (frmFrame == null)
					return;

				HslAppModule.HslUIHelper uiHelper = frmFrame.GetUIHelper();
				if (uiHelper == null)
					return;

				//-----TrendLine ParameterSet GET
				TalretecParameterSetModule.TalretecParameterSet trendLinePS = uiHelper.GetChartSet((ParameterType)Math.Abs((int)ParameterType.PT_Chart_TrendLine));
				if (trendLinePS == null)
					return;


				if (trendLinePS.GetUInt((int)ChartErrybarIndex.CHART_ERRYBAR_DIR) == (int)TrendLineType.TrendLineType_movingAverage)
				{
					check.IsEnabled = false;
					trendLinePS.Dispose();
					trendLinePS = null;
					return;
				}
				else
				{
					check.IsEnabled = true;
					check.IsChecked = trendLinePS.GetUInt((int)ChartErrybarIndex.CHART_ERRYBAR_SHOWSQURE) == (int)TrendLineShowMatchingState.TrendLine_showMatching_Show ? true : false;
				}

				trendLinePS.Dispose();
				trendLinePS = null;
			}
		}
	}
}
