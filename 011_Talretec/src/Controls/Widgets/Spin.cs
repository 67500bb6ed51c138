/*
 * Wraps a lazily created SpinImpl control as a numeric spin widget. Most property setters forward
 * to the impl while IsEventLock is raised, so impl events caused by those programmatic changes are
 * not passed on to subscribers and run no commands. Impl events come back through the impl_*
 * handlers. These turn up/down repeats and text commits into commands run by the engine's
 * ActorManager, copy the value to a preceding Slider, refresh compatibility tooltips and raise the
 * public events. CheckErrorToolTip compares the edit text with Min and Max after converting both
 * through UnitTypeConverter, and shows a ToolTip with a localized message; clicking that tooltip
 * puts the last valid value back. The repeatStarted flag is set during an up/down repeat and
 * cleared on release or focus loss; while it is set, the Cur setter ignores outside writes.
 */
namespace Talretec.Controls.Widgets
{
    using Talretec.Controls.Manager;
    using Talretec.Controls.Native;
    using Talretec.Controls.Panels;
    using Talretec.Controls.Views;
    using Talretec.Foundation.Interface;
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Threading;
    using Talretec.Util;
    using Image = Talretec.Controls.Image;

    /// <summary>
    /// Class for the Spin widget.
    /// </summary>
    public sealed class Spin : Widget,
                        global::Talretec.Foundation.Interface.ITalretecNumberEditable,
                        global::Talretec.Foundation.Interface.ITalretecNumberable,
                        global::Talretec.Foundation.Interface.ITalretecCommanding,
                        ITalretecRangeable,
                        IValidateValue,
                        IContextMenuable
    {
        /// <summary>
        /// 実装のインスタンス
        /// </summary>
        private SpinImpl impl;

        /// <summary>
        /// フレームワークがリピート状態か
        /// 外部アプリがセットした値はリピート状態にしない
        /// </summary>
        private bool repeatStarted;

        /// <summary>
        /// 数値が不正だったときに表示するエラーツールチップ
        /// </summary>
        private ToolTip errorToolTip;

        /// <summary>
        /// コンテキストメニューが開いた時の状態を意味するインスタンス
        /// </summary>
        private Views.ContextMenu menu;

        /// <summary>
        /// Indicates whether this widget was disposed.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Gets or sets the caption.
        /// </summary>
        /// <value>The caption.</value>
        public string Caption
        {
            // GetImpl builds the impl and its error tooltip on first use, so reading or writing
            // any forwarded property creates them.
            get { return GetImpl().Caption; }

            set
            {
                // The lock is held only for the impl call. Events the impl raises while it is held
                // are dropped by the impl_* handlers, and OnCommanding runs no ActorManager
                // command.
                this.IsEventLock = true;
                GetImpl().Caption = value;
                this.IsEventLock = false;
            }
        }

        /// <summary>
        /// Gets or sets the type of the container.
        /// </summary>
        /// <value>The type of the container.</value>
        public ContainerType ContainerType
        {
            get { return GetImpl().ContainerType; }

            set
            {
                this.IsEventLock = true;
                GetImpl().ContainerType = value;
                this.IsEventLock = false;
            }
        }

        public bool EditVisibility
        {
            get { return GetImpl().EditVisibility; }

            set
            {
                this.IsEventLock = true;
                GetImpl().EditVisibility = value;
                if (!value)
                {
                    // Once the edit box is hidden, the impl width is set to NaN, which WPF treats
                    // as automatic sizing, so a width fitted to the text box no longer applies.
                    GetImpl().Width = double.NaN;
                }

                this.IsEventLock = false;
            }
        }

        public double Min
        {
            get { return GetImpl().Min; }

            set
            {
                this.IsEventLock = true;
                GetImpl().Min = value;
                this.IsEventLock = false;
            }
        }

        public double Max
        {
            get { return GetImpl().Max; }

            set
            {
                this.IsEventLock = true;
                GetImpl().Max = value;
                this.IsEventLock = false;
            }
        }

        public double Cur
        {
            get
            {
                // Once the impl has measured, a current Value that fails IsValid is hidden behind
                // OldValue. For example, with Min 0, Max 100, a typed 150 and OldValue 40, the
                // getter returns 40. The raw value is returned only when OldValue is NaN.
                if (GetImpl().IsMeasureValid && !GetImpl().IsValid(GetImpl().Value, true))
                {
                    // double.Equals treats NaN as equal to NaN, unlike ==, so this test really
                    // detects an unset OldValue.
                    if (!GetImpl().OldValue.Equals(double.NaN))
                    {
                        return GetImpl().OldValue;
                    }
                }

                return GetImpl().Value;
            }

            set
            {
                this.IsEventLock = true;
                // While a framework-driven repeat is running, writes from outside are dropped
                // entirely, so they cannot fight the stepping buttons.
                if (!this.repeatStarted)
                {
                    // Assigning the value the control already shows while it is in the don't-care
                    // state only clears that state. Any other case writes the new Value.
                    if (GetImpl().Value == value && GetImpl().IsDontCare)
                    {
                        GetImpl().IsDontCare = false;
                    }
                    else
                    {
                        GetImpl().Value = value;
                    }

                    // CurValue is updated in both branches, so it tracks the last value written
                    // from outside even when only the don't-care flag changed.
                    GetImpl().CurValue = value;

                    // A value written from outside that passes validation closes any error tooltip
                    // left open from earlier typing.
                    if (GetImpl().IsValid(value, true) && this.errorToolTip != null)
                    {
                        this.errorToolTip.IsOpen = false;
                    }
                }

                this.IsEventLock = false;
            }
        }

        public double Increase
        {
            get { return GetImpl().Increase; }

            set
            {
                this.IsEventLock = true;
                GetImpl().Increase = value;
                this.IsEventLock = false;
            }
        }

        public int Precision
        {
            get { return GetImpl().Precision; }

            set
            {
                this.IsEventLock = true;
                GetImpl().Precision = value;
                this.IsEventLock = false;
            }
        }

        public UnitType Unit
        {
            get { return GetImpl().Unit; }
            set
            {
                this.IsEventLock = true;
                GetImpl().Unit = value;
                this.IsEventLock = false;
            }
        }

        public bool OnlyInteger
        {
            get { return GetImpl().OnlyInteger; }
            set
            {
                this.IsEventLock = true;
                GetImpl().OnlyInteger = value;
                this.IsEventLock = false;
            }
        }

        /// <summary>
        /// Maps a length unit to the engine's default unit, which lets spins follow an
        /// application-wide unit setting. With a null Engine the input unit is returned unchanged.
        /// For example, with Inch, Engine.DefaultUnit Milimeter and ConvertDefaultUnit true, the
        /// result is Milimeter; Time or None come back unchanged.
        /// </summary>
        public UnitType DefaultUnit(UnitType unit)
        {
            if (this.Engine == null)
            {
                return unit;
            }

            UnitType defaultUnit = this.Engine.DefaultUnit;

            // None以外（初期値）ならばデフォルト単位判定に切り替える
            const int None = 0;
            // A default unit of zero means none has been chosen, so no remapping happens.
            // ConvertDefaultUnit lets a single spin opt out.
            if (((int)defaultUnit != None) &&
                this.ConvertDefaultUnit)
            {
                switch (unit)
                {
                    case UnitType.Milimeter:
                    case UnitType.Centimeter:
                    case UnitType.Inch:
                    case UnitType.Pica:
                    case UnitType.Pixel:
                    case UnitType.Point:
                    case UnitType.Geup:
                        // 特殊なSpinは除外 デフォルト単位に切り替わらない
                        // スピンそのものがデフォルト単位の場合は切り替わる
                        return defaultUnit;

                    // Units outside the listed length units, such as Time or None, are never
                    // replaced by the default unit.
                    default:
                        break;
                }
            }

            return unit;
        }

        public double BaseUnit
        {
            get { return GetImpl().BaseUnit; }
            set
            {
                this.IsEventLock = true;
                GetImpl().BaseUnit = value;
                this.IsEventLock = false;
            }
        }

        public bool HasUnitCh
        {
            get { return GetImpl().HasUnitCh; }
            set
            {
                this.IsEventLock = true;
                GetImpl().HasUnitCh = value;
                this.IsEventLock = false;
            }
        }

        public bool HasUnitTwip
        {
            get { return GetImpl().HasUnitTwip; }
            set
            {
                this.IsEventLock = true;
                GetImpl().HasUnitTwip = value;
                this.IsEventLock = false;
            }
        }

        public bool HasUnitLine
        {
            get { return GetImpl().HasUnitLine; }
            set
            {
                this.IsEventLock = true;
                GetImpl().HasUnitLine = value;
                this.IsEventLock = false;
            }
        }

        public int Ratio
        {
            get { return GetImpl().Ratio; }
            set
            {
                this.IsEventLock = true;
                GetImpl().Ratio = value;
                this.IsEventLock = false;
            }
        }

        /// <summary>
        /// OldValue is the fallback that the Cur getter returns while the edit text is invalid.
        /// </summary>
        public double OldValue
        {
            get { return GetImpl().OldValue; }
        }

        public bool IsFixedUnit
        {
            get { return GetImpl().IsFixedUnit; }
            set
            {
                this.IsEventLock = true;
                GetImpl().IsFixedUnit = value;
                this.IsEventLock = false;
            }
        }

        public bool VisibleStateText
        {
            get { return GetImpl().VisibleStateText; }
            set
            {
                this.IsEventLock = true;
                GetImpl().VisibleStateText = value;
                if (value)
                {
                    // Showing the state text also clears IsHideStateText, which FocusCurrentItem
                    // sets when validation fails, so the text becomes visible again.
                    GetImpl().IsHideStateText = false;
                }

                this.IsEventLock = false;
            }
        }

        public string StateText
        {
            get { return GetImpl().StateText; }
            set
            {
                this.IsEventLock = true;
                GetImpl().StateText = value;
                this.IsEventLock = false;
            }
        }

        public bool? IsRoundOff
        {
            get { return GetImpl().IsRoundOff; }
            set
            {
                this.IsEventLock = true;
                GetImpl().IsRoundOff = value;
                this.IsEventLock = false;
            }
        }

        /// <summary>
        /// デフォルト単位に切り替えるかどうか
        /// </summary>
        public bool ConvertDefaultUnit
        {
            // Init sets this to true. DefaultUnit and engine_PropertyChanged both read it before
            // remapping the unit.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the label image.
        /// </summary>
        /// <value>The label image.</value>
        public Image LabelImage
        {
            get { return GetImpl().LabelImage; }

            set
            {
                GetImpl().LabelImage = value;

                // Only an explicit width grows; an automatic (NaN) width sizes itself. Each
                // non-null assignment adds the image width plus the skin margins again. For
                // example, width 120, image width 16 and margins 4 and 4 give 144.
                if (!double.IsNaN(this.Width) && value != null)
                {
                    // The skin dictionary entry must be a boxed Thickness, or this cast throws.
                    Thickness margin = (Thickness)this.Engine.SkinManager.Dic["_Spin.Image.Margin"];
                    this.Width = this.Width + (this.LabelImage.Width + margin.Left + margin.Right);
                }
            }
        }

        /// <summary>
        /// Unlike most setters here, this and ButtonVisibility take no event lock, so impl events
        /// raised while setting them are forwarded normally.
        /// </summary>
        public bool IsShapePrecision
        {
            get { return GetImpl().IsShapePrecision; }
            set { GetImpl().IsShapePrecision = value; }
        }

        public bool ButtonVisibility
        {
            get { return GetImpl().ButtonVisibility; }
            set { GetImpl().ButtonVisibility = value; }
        }

        public string CurText
        {
            // CurText is the impl's live edit text. The Text property further down is a separate
            // stored string that is not linked to the impl.
            get { return GetImpl().Text; }
        }

        public double CurValue
        {
            get { return GetImpl().CurValue; }
            set
            {
                this.IsEventLock = true;
                GetImpl().CurValue = value;
                this.IsEventLock = false;
            }
        }

        /// <summary>
        /// 最小値から最大値の間かをチェックしエラーツールチップ表示をする
        /// </summary>
        /// <returns>範囲内ならば false うごきすぎならば true</returns>
        public bool CheckErrorToolTip()
        {
            // Passing true means a failed check may move focus back to the spin.
            return this.CheckErrorToolTip(true);
        }

        /// <summary>
        /// 最小値から最大値の間かをチェックしエラーツールチップ表示をする
        /// </summary>
        /// <param name="giveFocus">false時にフォーカスを転送しない</param>
        /// <returns>範囲内:false うごきすぎ:true</returns>
        public bool CheckErrorToolTip(bool giveFocus)
        {
            // Reading IsDontCare calls GetImpl, so errorToolTip exists from here on. An empty box
            // in the don't-care state counts as valid, and the tooltip is left as it is.
            if (this.IsDontCare == true && string.IsNullOrEmpty(GetImpl().Text))
            {
                return false;
            }

            // A hidden, disabled or edit-less spin cannot be corrected by the user, so its tooltip
            // is closed and the check reports success.
            if (this.Visibility != Foundation.Interface.AttrType.Visibility.Visible ||
                this.IsEnabled == false ||
                this.EditVisibility == false)
            {
                this.errorToolTip.IsOpen = false;
                return false;
            }

            // 最小値から最大値の間かをチェック
            // 時間単位で表示している場合、文字列に変換したときに
            // From: 0:00:00.02 To: 0:00:00.16
            // のようになってしまいチェックできないため
            double min = this.Min;
            double max = this.Max;

            // For non-time units, Min and Max go through the same display conversion as the typed
            // text, so both sides are compared at the displayed precision. The final argument of
            // the two calls differs: true for Min, false for Max.
            if (this.Unit != UnitType.Time)
            {
                // Min、Maxと入力値は同じ文字列に変換したものを利用して比較したい
                // たとえば12:10がMinで12:07とかが入力されたときに形の値が違うので比較に失敗する
                min = Convert.ToDouble(UnitTypeConverter.ValueToString(this.Min, this.Unit, this.BaseUnit, this.Precision, this.Ratio, true));
                max = Convert.ToDouble(UnitTypeConverter.ValueToString(this.Max, this.Unit, this.BaseUnit, this.Precision, this.Ratio, false));

                // なぜか値が歪んだときは表示しようと思った値にしておきます
                if (this.Min <= this.Max && max < min)
                {
                    // When the raw range is ordered but the converted bounds come out inverted,
                    // both bounds collapse to the converted current value, so only that exact
                    // value passes.
                    min = max = Convert.ToDouble(UnitTypeConverter.ValueToString(this.Cur, this.Unit, this.BaseUnit, this.Precision, this.Ratio, false));
                }
            }

            // Stays 0 when the text is a lone "-". For example, with Min 10 a lone "-" is compared
            // as 0 and reported out of range, while with Min -5 it passes.
            double dResult = 0;

            bool result = false;
            // A lone minus sign is treated as an entry still being typed, so it is not parsed.
            if (!string.IsNullOrEmpty(GetImpl().Text) && !GetImpl().Text.Equals("-"))
            {
                try
                {
                    if (this.Unit == UnitType.Time)
                    {
                        dResult = UnitTypeConverter.StringToValue(GetImpl().Text, this.Unit, this.BaseUnit, this.Ratio, this.Precision);
                    }
                    else
                    {
                        dResult = Convert.ToDouble(GetImpl().Text);
                    }
                }
                catch
                {
                    // 数値以外の引数がわたってきたとき
                    this.errorToolTip.Content = this.Engine.StringManager.GetString("IDS_NotNumber", false);
                    // This path returns before the giveFocus test, so focus is requested even when
                    // the caller passed false.
                    this.errorToolTip.IsOpen = true;
                    result = true;
                    this.FocusCurrentItem(result);
                    return result;
                }
            }

            // An empty box outside the don't-care state gets the empty-value message instead of a
            // range message.
            if (string.IsNullOrEmpty(GetImpl().Text))
            {
                // 文字列が空っぽのときは 空欄であるエラーメッセージをいれます
                this.errorToolTip.Content = this.Engine.StringManager.GetString("IDS_NullSpinValue", false);
                this.errorToolTip.IsOpen = true;
                result = true;
            }
            else if ((dResult < min || max < dResult) && min <= max)
            {
                // Only an ordered range can flag a value. For example, with min 0, max 100 and
                // text "150", the value is flagged; if min ends up above max, nothing is.
                string val = string.Empty;

                // 個別設定フォーマットがなければメッセージを生成する。結果はこんな感じ。
                // 「入力可能な範囲を超えています」
                // 「入力可能な値は、最小値 ´3000´ mm から、 最大値 ´2147482.56´ mm までです。」

                if (this.Unit == UnitType.None)
                {
                    // Unit None uses its own format resource. When GetFormatString returns null,
                    // the fallback below builds a plain "min~max, unit" text.
                    val = this.Engine.StringManager.GetFormatString("IDS_HNCSPIN_ERROR", ContainerType.None);
                }
                else
                {
                    val = this.Engine.StringManager.GetFormatString("IDS_LimitSpinValue", ContainerType.None);
                }
                // Time messages format the raw Min and Max through the converter. Other units
                // print the converted bounds that were actually used in the comparison.
                if (this.Unit == UnitType.Time)
                {
                    // 時間単位で表示している場合、文字列に変換したときに
                    // From: 0:00:00.02 To: 0:00:00.16
                    // のようになるのでここではそのMin Maxを利用する
                    if (val != null)
                    {
                        this.errorToolTip.Content = string.Format(
                            val,
                            UnitTypeConverter.ValueToString(this.Min, this.Unit, this.BaseUnit, this.Precision, this.Ratio, null),
                            UnitTypeConverter.ValueToString(this.Max, this.Unit, this.BaseUnit, this.Precision, this.Ratio, null),
                            UnitTypeConverter.ToUnitText(this.Unit));
                    }
                    else
                    {
                        this.errorToolTip.Content =
                            UnitTypeConverter.ValueToString(this.Min, this.Unit, this.BaseUnit, this.Precision, this.Ratio, null) +
                            "~" +
                            UnitTypeConverter.ValueToString(this.Max, this.Unit, this.BaseUnit, this.Precision, this.Ratio, null) +
                            ", " +
                            UnitTypeConverter.ToUnitText(this.Unit);
                    }
                }
                else
                {
                    if (val != null)
                    {
                        // The format receives the minimum as {0}, the maximum as {1} and the unit
                        // text as {2}.
                        this.errorToolTip.Content = string.Format(
                            val,
                            this.DoubleToString(min),
                            this.DoubleToString(max),
                            UnitTypeConverter.ToUnitText(this.Unit));
                    }
                    else
                    {
                        this.errorToolTip.Content =
                            this.DoubleToString(min) + "~" +
                            this.DoubleToString(max) + ", " +
                            UnitTypeConverter.ToUnitText(this.Unit);
                    }
                }

                this.errorToolTip.IsOpen = true;
                // The same show duration set in GetImpl is applied again each time the range error
                // opens.
                ToolTipService.SetShowDuration(this.errorToolTip, 5000000);

                result = true;
            }
            else
            {
                // A value in range closes the tooltip and clears the error result.
                this.errorToolTip.IsOpen = false;
                result = false;
            }

            // Text-change, unit-change and focus handlers pass false, so checks run while typing
            // never take focus away.
            if (giveFocus)
            {
                this.FocusCurrentItem(result);
            }

            return result;
        }

        /// <summary>
        /// Formats with Precision fixed decimals. For example, Precision 1 turns 12.34 into "12.3".
        /// </summary>
        public string DoubleToString(double d)
        {
            return (d.ToString(string.Format("F{0}", this.Precision)));
        }

        /// <summary>
        /// Acts only on an error while the impl lacks focus, and hides the state text so the bad
        /// value stays visible. It reads this.impl directly, which relies on CheckErrorToolTip
        /// having already created it through GetImpl. For Dialog and Workspace containers, focus is
        /// queued at ApplicationIdle on the current dispatcher instead of being set at once.
        /// </summary>
        private void FocusCurrentItem(bool result)
        {
            // エラーになったらフォーカスを送る
            if (result && !this.impl.IsFocused)
            {
                GetImpl().IsHideStateText = true;
                if (this.impl.ContainerType == ContainerType.Dialog ||
                    this.impl.ContainerType == ContainerType.Workspace)
                {
                    // Vistaドラッグが終了するのをまたないとうまくいかない
                    Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                    {
                        this.Focus();
                    }));
                }
            }
        }

        /// <summary>
        /// Passes the don't-care value straight to the impl, without the event lock.
        /// </summary>
        public void SetDontCareValue(double d)
        {
            GetImpl().DontCareValue = d;
        }

        /// <summary>
        /// Occurs when the value has changed.
        /// </summary>
        public event EventHandler Commanding;
        /// <summary>
        /// OnCommanding raises BindCommanding even while the event lock is held. Commanding is
        /// raised only when the lock is off.
        /// </summary>
        public event EventHandler BindCommanding;

        public event RoutedEventHandler GotFocused;

        public event RoutedEventHandler LostFocused;

        public event RoutedEventHandler ButtonUpClicked;

        public event RoutedEventHandler ButtonDownClicked;

        public event RoutedEventHandler Loaded;

        /// <summary>
        /// テキストボックスの文字列が変更されたときに呼ばれます
        /// </summary>
        public event TextChangedEventHandler TextChanged;

        public event EventHandler UnitChanged;

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the Spin class.
        /// </summary>
        /// <param name="engine">The Engine object.</param>
        private Spin(Engine engine)
            : base(engine)
        {
        }

        /// <summary>
        /// Creates the instance of Spin class.
        /// </summary>
        /// <param name="engine">The Engine object.</param>
        /// <returns>An instance of Spin class.</returns>
        public static Spin Create(Engine engine)
        {
            // The constructor is private, so Create is the only way to build a Spin, and Init
            // always runs before the instance is returned.
            var instance = new Spin(engine);
            instance.Init();

            return instance;
        }

        /// <summary>
        /// Initializes this widget.
        /// </summary>
        protected override void Init()
        {
            // Base initialisation runs first because the defaults below use Engine and GetImpl.
            base.Init();

            // These setters create the impl and hold the event lock, so the defaults raise no
            // events: range 0 to 100, step 1, one decimal, no unit.
            this.Min = 0;
            this.Max = 100;
            this.Cur = 0;
            this.Increase = 1;
            this.Precision = 1;
            this.Unit = UnitType.None;
            this.BaseUnit = 1;

            this.ConvertDefaultUnit = true;
            // This subscription is removed again in UnregisterEvent during Dispose.
            this.Engine.PropertyChanged += this.engine_PropertyChanged;

            // The skin entry must be a boxed double. The widget starts at its minimum width.
            this.MinWidth = (double)this.Engine.SkinManager.Dic["Control.MinWidth"];
            this.Width = (double)this.Engine.SkinManager.Dic["Control.MinWidth"];
        }

        /// <summary>
        /// Remaps the unit when the engine's DefaultUnit changes. It writes the impl directly and
        /// takes no event lock, unlike the Unit setter.
        /// </summary>
        private void engine_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("DefaultUnit") &&
                this.ConvertDefaultUnit)
            {
                this.GetImpl().Unit = this.DefaultUnit(GetImpl().Unit);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // A second Dispose call returns here, so the impl and menu are not disposed twice.
            if (this.disposed)
            {
                return;
            }

            // Handlers are unhooked first, while impl and errorToolTip are still referenced; after
            // that both are released.
            if (disposing)
            {
                // Dispose managed resources
                this.UnregisterEvent();

                if (this.menu != null)
                {
                    this.menu.Dispose();
                    this.menu = null;
                }

                if (this.impl != null)
                {
                    this.impl.Dispose();
                    this.impl = null;
                }

                this.errorToolTip = null;
            }

            base.Dispose(disposing);

            // Note disposing has been done.
            this.disposed = true;
        }

        /// <summary>
        /// Removes exactly the handlers that GetImpl and Init attached. The impl ones are skipped
        /// when no impl was ever created.
        /// </summary>
        private void UnregisterEvent()
        {
            this.Engine.PropertyChanged -= this.engine_PropertyChanged;

            if (this.impl != null)
            {
                this.impl.Commanding -= this.impl_Commanding;
                this.impl.GotFocus -= this.impl_GotFocus;
                this.impl.TextBoxFocused -= this.impl_TextBoxFocused;
                this.impl.TextBoxLostFocused -= this.impl_TextBoxLostFocused;
                this.impl.LostKeyboardFocus -= this.impl_LostKeyboardFocus;
                this.impl.UnitChanged -= this.impl_UnitChanged;
                this.impl.LostFocus -= this.impl_LostFocus;
                this.impl.RepeatDown -= this.impl_RepeatDown;
                this.impl.RepeatUp -= this.impl_RepeatUp;
                this.impl.ButtonUpClicked -= this.impl_ButtonUpClicked;
                this.impl.ButtonDownClicked -= this.impl_ButtonDownClicked;
                this.impl.Loaded -= this.impl_Loaded;
                this.impl.TextChanged -= this.impl_TextChanged;
                this.impl.ContextMenuOpening -= this.impl_ContextMenuOpening;
            }

            // PlacementTarget was set to the impl in GetImpl, so this detaches the enabled-change
            // handler from the impl.
            if (this.errorToolTip != null)
            {
                this.errorToolTip.PlacementTarget.IsEnabledChanged -= this.PlacementTarget_IsEnabledChanged;
                this.errorToolTip.Opened -= this.errorToolTip_Opened;
                this.errorToolTip.PreviewMouseDown -= this.errorToolTip_PreviewMouseDown;
            }

            this.Commanding.Dispose();
            this.BindCommanding.Dispose();
            this.GotFocused.Dispose();
            this.LostFocused.Dispose();
            this.ButtonUpClicked.Dispose();
            this.ButtonDownClicked.Dispose();
            this.Loaded.Dispose();
            this.TextChanged.Dispose();
        }

        /// <summary>
        /// Finds the descendant widget with the specified ID.
        /// </summary>
        /// <param name="id">The element ID.</param>
        /// <param name="descendant">The flag to specify whether to search descendants or not.</param>
        /// <returns>The widget.</returns>
        public override Foundation.Interface.ITalretecView Find(string id, bool descendant)
        {
            // Do nothing.
            return null;
        }

        /// <summary>
        /// Returns the SpinImpl itself, creating it if needed. GetSibling reads the grid row from
        /// it.
        /// </summary>
        public override FrameworkElement GetNativeImpl()
        {
            return this.GetImpl();
        }

        /// <summary>
        /// A mnemonic selects all the text when the edit box is shown. Otherwise it focuses the
        /// impl itself, because there is no text box to select.
        /// </summary>
        public override Manager.IMnemonicContainer DoMnemonic()
        {
            // ニーモニックが起動したとき値を全選択
            if (this.EditVisibility)
            {
                this.GetImpl().SelectAll();
            }
            else
            {
                // テキストボックスが隠れている時はフォーカスもどき
                this.GetImpl().Focus();
            }

            return null;
        }

        /// <summary>
        /// Focus goes to the impl's text box instead of the widget container.
        /// </summary>
        public override void Focus()
        {
            this.GetImpl().FocusTextBox();
        }
        #endregion

        #region ITalretecNumberEditable インターフェース

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public double Value
        {
            // Value is an alias of Cur, so reads get the OldValue fallback and writes obey the
            // repeat guard.
            get
            {
                return this.Cur;
            }

            set
            {
                this.Cur = value;
            }
        }

        public bool IsDontCare
        {
            get { return GetImpl().IsDontCare; }
            set
            {
                this.IsEventLock = true;
                GetImpl().IsDontCare = value;
                this.IsEventLock = false;
            }
        }
        #endregion

        #region ITalretecCommanding インターフェース
        /// <summary>
        /// Gets or sets the tag object to bind.
        /// </summary>
        /// <value>The tag object to bind.</value>
        object ITalretecCommanding.BindTag { get; set; }
        #endregion

        #region ITalretecNumberable インターフェース
        /// <summary>
        /// The spin always reports itself as numeric, and writes to this property are ignored.
        /// </summary>
        public bool IsNumeric
        {
            get { return true; }
            set { }
        }
        #endregion

        #region ITalretecEditable インターフェース
        public bool IsEditable
        {
            // Editability follows the impl's enabled state; the setter does nothing.
            get { return GetImpl().IsEnabled; }
            set { }
        }

        /// <summary>
        /// A plain stored string that is not connected to the impl's text, which CurText returns.
        /// </summary>
        public string Text
        {
            get;
            set;
        }

        public string SelectedText
        {
            get { return GetImpl().SelectedText; }
            set { GetImpl().SelectedText = value; }
        }

        public int SelectionStart
        {
            // The selection members report -1 constants. Select and SelectAll are the way to work
            // with the selection.
            get { return -1; }
        }

        public int SelectionLength
        {
            get { return -1; }
        }

        public int MaxLength
        {
            get { return -1; }
        }

        /// <summary>
        /// Context-menu commands are routed to the element the impl chooses as its menu target.
        /// </summary>
        public FrameworkElement GetNativeCommandTarget()
        {
            return GetImpl().GetContextMenuTarget();
        }

        public void SetSelectedText(string text)
        {
            GetImpl().SelectedText = text;
        }
        #endregion

        /// <summary>
        /// The edit menu is built on the first opening, and only when EditExt is started.
        /// ChangeMenuMode takes the field by ref and may replace it.
        /// </summary>
        private void impl_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // NOTE:コンテキストメニューがすでに注入済みならnull
            InitContextMenu(true);

            EditExt.Instance.ChangeMenuMode(this, ref this.menu, ContextMenuStyle.Normal);
        }

        /// <summary>
        /// Compatibility icons are refreshed only on focus that is not locked and only when
        /// CompatItems exist. The tooltip is opened or closed according to VisibleCompatToolTip.
        /// </summary>
        private void impl_GotFocus(object sender, RoutedEventArgs e)
        {
            if (this.IsEventLock == false && this.CompatItems != null)
            {
                // exe上は互換性アイコンを表示
                this.Engine.CompatManager.SetCompatibility(this, this.CompatItems);

                if (this.VisibleCompatToolTip == true)
                {
                    this.Engine.CompatManager.OpenToolTip(this, this.CompatItems, true);
                }
                else
                {
                    this.Engine.CompatManager.CloseToolTip(this, this.CompatItems, true, false);
                }
            }

            if (!this.IsEventLock)
            {
                this.GotFocused?.Invoke(this, e);
            }
        }

        /// <summary>
        /// The compatibility tooltip closes even while the lock is held. Clearing repeatStarted
        /// lets the Cur setter accept outside values again.
        /// </summary>
        private void impl_LostFocus(object sender, RoutedEventArgs e)
        {
            if (this.CompatItems != null)
            {
                // exe上は互換性アイコンを非表示。
                this.Engine.CompatManager.CloseToolTip(this, this.CompatItems, false, false);
            }

            if (!this.IsEventLock)
            {
                this.LostFocused?.Invoke(this, e);
            }

            this.repeatStarted = false;
        }

        /// <summary>
        /// The routed event name tells pressing from releasing. Click, PreviewKeyDown and
        /// MouseWheel each run a Previous step command, with a Shift variant.
        /// PreviewMouseLeftButtonUp and PreviewKeyUp end the repeat and run Done_Click. Any other
        /// name leaves repeatStarted set.
        /// </summary>
        private void impl_RepeatUp(object sender, RoutedEventArgs e)
        {
            this.repeatStarted = true;

            if (e.RoutedEvent.Name == "Click" || e.RoutedEvent.Name == "PreviewKeyDown" || e.RoutedEvent.Name == "MouseWheel")
            {
                if (KeyUtil.IsShiftPressed == false)
                {
                    this.OnCommanding(CommandType.Previous_RepeatUp);
                }
                else
                {
                    this.OnCommanding(CommandType.Previous_ShiftRepeatUp);
                }
            }
            else if (e.RoutedEvent.Name == "PreviewMouseLeftButtonUp" || e.RoutedEvent.Name == "PreviewKeyUp")
            {
                this.repeatStarted = false;
                OnCommanding(CommandType.Done_Click);
            }

            if (!this.IsEventLock)
            {
                this.ButtonUpClicked?.Invoke(this, e);
            }
        }

        private void impl_RepeatDown(object sender, RoutedEventArgs e)
        {
            this.repeatStarted = true;
            // This list has no MouseWheel entry, so a wheel event here runs no command but still
            // sets repeatStarted and raises ButtonDownClicked.
            if (e.RoutedEvent.Name == "Click" || e.RoutedEvent.Name == "PreviewKeyDown")
            {
                if (KeyUtil.IsShiftPressed == false)
                {
                    this.OnCommanding(CommandType.Previous_RepeatDown);
                }
                else
                {
                    this.OnCommanding(CommandType.Previous_ShiftRepeatDown);
                }
            }
            else if (e.RoutedEvent.Name == "PreviewMouseLeftButtonUp" || e.RoutedEvent.Name == "PreviewKeyUp")
            {
                this.repeatStarted = false;
                OnCommanding(CommandType.Done_Click);
            }

            if (!this.IsEventLock)
            {
                this.ButtonDownClicked?.Invoke(this, e);
            }
        }

        private void impl_ButtonDownClicked(object sender, RoutedEventArgs e)
        {
            if (!this.IsEventLock)
            {
                this.ButtonUpClicked?.Invoke(this, e);
            }
        }

        private void impl_ButtonUpClicked(object sender, RoutedEventArgs e)
        {
            if (!this.IsEventLock)
            {
                this.ButtonDownClicked?.Invoke(this, e);
            }
        }

        /// <summary>
        /// The impl's commit of typed text becomes a Done_TextChange command.
        /// </summary>
        private void impl_Commanding(object sender, EventArgs e)
        {
            this.OnCommanding(CommandType.Done_TextChange);
        }

        /// <summary>
        /// When unlocked, marks the source container and runs the actor: Done_Click passes the
        /// widget itself, other commands a RunEventArgs. It then copies Value into a preceding
        /// Slider. The bind event and the compatibility refresh run whether or not the lock is
        /// held.
        /// </summary>
        private void OnCommanding(CommandType commandType)
        {
            if (this.IsEventLock == false)
            {
                this.Engine.ActorManager.SetRunningSourceType(this.ContainerType);

                if (commandType == CommandType.Done_Click)
                {
                    this.Engine.ActorManager.Run(this, null);
                }
                else
                {
                    this.Engine.ActorManager.Run(new RunEventArgs(this.Engine, this, commandType), null);
                }

                // Value goes through Cur, so when the text is invalid the slider receives OldValue
                // instead of the raw value.
                Slider slider = this.GetSibling();
                if (slider != null)
                {
                    slider.Value = this.Value;
                }
            }

            this.BindCommanding?.Invoke(this, new CommandingEventArgs(commandType));

            if (!this.IsEventLock)
            {
                this.Commanding?.Invoke(this, new CommandingEventArgs(commandType));
            }

            if (this.CompatItems != null)
            {
                // exe上は互換性の問題リストを変更。
                this.Engine.CompatManager.SetCompatibility(this, this.CompatItems);

                if (this.VisibleCompatToolTip == true)
                {
                    this.Engine.CompatManager.OpenToolTip(this, this.CompatItems, true);
                }
                else
                {
                    this.Engine.CompatManager.CloseToolTip(this, this.CompatItems, true, false);
                }
            }
        }

        /// <summary>
        /// On load, CompatItems get their first compatibility icon, and subscribers are told only
        /// when the lock is off.
        /// </summary>
        private void impl_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.IsEventLock == false && this.CompatItems != null)
            {
                // exe上は互換性アイコンを表示
                this.Engine.CompatManager.SetCompatibility(this, this.CompatItems);

                if (this.VisibleCompatToolTip == true)
                {
                    this.Engine.CompatManager.OpenToolTip(this, this.CompatItems, true);
                }
                else
                {
                    this.Engine.CompatManager.CloseToolTip(this, this.CompatItems, true, false);
                }
            }

            if (!this.IsEventLock)
            {
                this.Loaded?.Invoke(this, e);
            }
        }

        /// <summary>
        /// Forwards the change, then validates without moving focus. The don't-care early return
        /// also skips the compatibility refresh below.
        /// </summary>
        private void impl_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!this.IsEventLock)
            {
                this.TextChanged?.Invoke(this, e);
            }

            if (!this.IsEventLock)
            {
                // DontCareフラグオン、かつ、からの値ならば、チェックをスキップする
                if (this.IsDontCare == true && string.IsNullOrEmpty(GetImpl().Text))
                {
                    return;
                }
                else
                {
                    this.CheckErrorToolTip(false);
                }
            }

            if (this.CompatItems != null)
            {
                this.Engine.CompatManager.SetCompatibility(this, this.CompatItems);

                // The compatibility tooltip opens only while the impl or one of its children has
                // focus; otherwise it is closed.
                if (this.VisibleCompatToolTip == true &&
                    (GetImpl().IsFocused || GetImpl().IsKeyboardFocusWithin))
                {
                    this.Engine.CompatManager.OpenToolTip(this, this.CompatItems, true);
                }
                else
                {
                    this.Engine.CompatManager.CloseToolTip(this, this.CompatItems, true, false);
                }
            }
        }

        /// <summary>
        /// The bounds shown in the message depend on the unit, so they are checked again after a
        /// unit change. This is not gated by the event lock.
        /// </summary>
        private void impl_UnitChanged(object sender, EventArgs e)
        {
            this.CheckErrorToolTip(false);
            if (this.UnitChanged != null)
            {
                this.UnitChanged(this, e);
            }
        }

        /// <summary>
        /// StaysOpen starts false and becomes true once the tooltip is shown, so it closes only
        /// where the code sets IsOpen to false.
        /// </summary>
        private void errorToolTip_Opened(object sender, RoutedEventArgs e)
        {
            if (!this.errorToolTip.StaysOpen)
            {
                this.errorToolTip.StaysOpen = true;
            }
        }

        /// <summary>
        /// Focusing the text box rechecks the current text, so an error left from before shows
        /// again.
        /// </summary>
        private void impl_TextBoxFocused(object sender, EventArgs e)
        {
            // 値反映のTextBoxがフォーカスもらったときにエラー表示を更新する
            this.CheckErrorToolTip(false);
        }

        /// <summary>
        /// Leaving the text box closes both the error tooltip and the compatibility tooltip.
        /// </summary>
        private void impl_TextBoxLostFocused(object sender, EventArgs e)
        {
            if (this.errorToolTip.IsOpen)
            {
                this.errorToolTip.IsOpen = false;
            }

            if (this.CompatItems != null)
            {
                this.Engine.CompatManager.CloseToolTip(this, this.CompatItems, false, false);
            }
        }

        private void impl_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (this.CompatItems != null)
            {
                // exe上は互換性アイコンを非表示。
                this.Engine.CompatManager.CloseToolTip(this, this.CompatItems, false, false);
            }
        }

        /// <summary>
        /// Disabling the impl closes the error tooltip, matching the check that skips validation on
        /// disabled spins.
        /// </summary>
        private void PlacementTarget_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!this.GetImpl().IsEnabled && this.errorToolTip != null && this.errorToolTip.IsOpen)
            {
                this.errorToolTip.IsOpen = false;
            }
        }

        /// <summary>
        /// Clicking the error tooltip restores text built from Value, which is OldValue while the
        /// text is invalid. The text is replaced when it is empty, when the rebuilt text is empty,
        /// when the numbers differ, or when either one fails to parse.
        /// </summary>
        private void errorToolTip_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (!this.IsEventLock)
            {
                // 正常値に戻す
                string resetStr = UnitTypeConverter.ValueToString(this.Value, this.Unit, this.BaseUnit, this.Precision, this.Ratio, null);
                try
                {
                    // エラー状態のときnullで正常値のときは空文字がはいる
                    if (string.IsNullOrEmpty(GetImpl().Text) ||
                        string.IsNullOrEmpty(resetStr) ||
                        Convert.ToDouble(resetStr) != Convert.ToDouble(GetImpl().Text))
                    {
                        GetImpl().Text = resetStr;
                    }
                }
                catch
                {
                    // Convertで数値に変換できないとき
                    GetImpl().Text = resetStr;
                }

                this.errorToolTip.IsOpen = false;
            }
        }

        /// <summary>
        /// Spin実装を取得します
        /// </summary>
        /// <returns>Spin実装のインスタンス</returns>
        private SpinImpl GetImpl()
        {
            if (this.impl == null)
            {
                this.impl = new SpinImpl(this.Engine);
                this.impl.Commanding += this.impl_Commanding;
                this.impl.GotFocus += this.impl_GotFocus;
                this.impl.TextBoxFocused += this.impl_TextBoxFocused;
                this.impl.TextBoxLostFocused += this.impl_TextBoxLostFocused;
                this.impl.LostKeyboardFocus += this.impl_LostKeyboardFocus;
                this.impl.UnitChanged += this.impl_UnitChanged;
                this.impl.LostFocus += this.impl_LostFocus;
                this.impl.RepeatDown += this.impl_RepeatDown;
                this.impl.RepeatUp += this.impl_RepeatUp;
                this.impl.ButtonUpClicked += this.impl_ButtonUpClicked;
                this.impl.ButtonDownClicked += this.impl_ButtonDownClicked;
                this.impl.Loaded += this.impl_Loaded;
                this.impl.TextChanged += this.impl_TextChanged;

                if (this.errorToolTip == null)
                {
                    this.errorToolTip = new ToolTip();
                    this.errorToolTip.IsHitTestVisible = true;
                    this.errorToolTip.PlacementTarget = this.impl;
                    if (this.errorToolTip.PlacementTarget != null)
                    {
                        this.errorToolTip.PlacementTarget.IsEnabledChanged += this.PlacementTarget_IsEnabledChanged;
                    }

                    this.errorToolTip.StaysOpen = false;
                    this.errorToolTip.Opened += this.errorToolTip_Opened;
                    this.errorToolTip.PreviewMouseDown += this.errorToolTip_PreviewMouseDown;
                    this.errorToolTip.Placement = PlacementMode.Top;
                    ToolTipService.SetShowDuration(this.errorToolTip, 5000000);
                    this.GetImpl().ErrorToolTip = this.errorToolTip;
                }

                // Install mode calls this.impl directly, which exists at this point.
                InitContextMenu();

                this.impl.ContextMenuOpening += this.impl_ContextMenuOpening;
            }

            return this.impl;
        }

        #region implにアウトソース

        /// <summary>
        /// Selection is handed to the impl's text box.
        /// </summary>
        public void Select(int start, int length)
        {
            GetImpl().Select(start, length);
        }

        public void SelectAll()
        {
            GetImpl().SelectAll();
        }
        #endregion

        /// <summary>
        /// 1つ前のスライダーを取得
        /// </summary>
        /// <returns>スライダーがなければnull</returns>
        private Slider GetSibling()
        {
            if (!(this.Parent is IWidgetCollection))
            {
                return null;
            }

            IWidgetCollection collection = this.Parent as IWidgetCollection;
            System.Collections.Generic.IList<Widget> children;

            if (collection is Panels.Grid)
            {
                // The row is read from the impl, the element the grid actually lays out.
                int row = System.Windows.Controls.Grid.GetRow(this.GetNativeImpl());
                if (0 <= row)
                {
                    children = (collection as Panels.Grid).GetRowWidget(row);
                }
                else
                {
                    return null;
                }
            }
            else
            {
                children = collection.Children;
            }

            if (children == null)
            {
                return null;
            }

            int thisIndex = children.IndexOf(this);

            if (0 <= thisIndex - 1)
            {
                return children[thisIndex - 1] as Slider;
            }

            return null;
        }

        /// <summary>
        /// コンテキストメニューを初期化
        /// </summary>
        /// <param name="isOpen">開くとき？</param>
        private void InitContextMenu(bool isOpen = false)
        {
            if (isOpen)
            {
                // open
                if (this.menu == null)
                {
                    // CommandTarget is set to this widget, so the created menu's commands work on
                    // the spin.
                    this.menu = EditExt.Instance.IsStarted ?
                          EditExt.Instance.CreateMenu(this.impl.GetEditContextMenu()) : null;

                    if (this.menu != null)
                    {
                        this.menu.CommandTarget = this;
                    }
                }
            }
            else
            {
                // in construct
                if (this.Engine != null)
                {
                    this.impl.SetEditContextMenu(new Views.ContextMenu(this.Engine));
                }
            }
        }
    }
}
