/*
 * Extends the WPF DatePicker so the date is edited in place as fixed ten-character year-month-day
 * text, one section at a time, while dates outside an optional start and end are blacked out. Once
 * the template is applied, the inner text box's events drive the editing. The key handler lets
 * only whitelisted keys through and turns arrows, Home/End and separators into section jumps or
 * steps. The text handler pads and normalizes digits as they are typed, and the selection handler
 * snaps the selection to the section under the caret. Spaces mark digits still pending and become
 * zeros when the caret leaves a section; all-zero sections are then replaced by the nearest
 * allowed value. Writes the handlers must not react to are bracketed by IsEventLock, and text that
 * does not fit the four-two-two dash layout disables the text box so the keyboard only opens and
 * closes the calendar.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Input;
using Talretec.Controls.Widgets;
using DatePicker = System.Windows.Controls.DatePicker;

namespace Talretec.Controls.Native
{
    public sealed class DatePickerImpl : DatePicker, IDisposable, IEventLocker
    {
        #region definition

        /// <summary>
        /// 날짜를 가리키는 형식 정의
        /// </summary>
        private enum DateFormat
        {
            /// <summary>
            /// Offsets into the text laid out as four year digits, dash, two month digits, dash,
            /// two day digits. The dashes sit at 4 and 7, the Typing values are the caret positions
            /// just after each section, and each Start/End pair bounds a section's substring; for
            /// example, the month spans 5 to 7. Several names share a value, so the enum works
            /// purely as a table of these numbers.
            /// </summary>
            StartIndex      = 0,
            FirstSplit      = 4,
            SecondSplit     = 7,
            LastIndex       = 10,

            TypingYear      = 4,
            TypingMonth     = 7,
            TypingDay       = 10,

            YearSize        = 4,
            MonthSize       = 2,
            DaySize         = 2,

            DateSize        = 10,

            YearStart       = 0,
            YearEnd         = 4,
            MonthStart      = 5,
            MonthEnd        = 7,
            DayStart        = 8,
            DayEnd          = 10,
        }


        /// <summary>
        /// 작성중인(입력중) 섹션 정의
        /// </summary>
        private enum DateSector
        {
            /// <summary>
            /// Section under the caret. Start and Year are both 0, and End and Etc are both 3, so a
            /// loop from Start while not End visits exactly year, month and day, and the value
            /// doubles as the index into the three dash-split parts.
            /// </summary>
            Start   = 0,
            Year    = 0,
            Month   = 1,
            Day     = 2,
            End     = 3,
            Etc     = 3,
        }

        /// <summary>
        /// 날짜 포멧에 따른 형식
        /// </summary>
        private enum FormatType
        {
            /// <summary>
            /// Picks which DateFormat column GetFormatValue returns for a section.
            /// </summary>
            Typing  = 0,
            Size    = 1,
            Start   = 2,
            End     = 3,
        }

        #endregion

        #region Protected_Field

        /// <summary>
        /// A space marks a digit position not yet typed. The text handler pads sections with it
        /// while typing is in progress, and the selection handler turns it into TypingChangeString
        /// once the caret leaves the section.
        /// </summary>
        private static readonly char    TypingChar      = ' ';
        private static readonly string  TypingString    = " ";
        /// <summary>
        /// All parsing here expects exactly three parts separated by this character.
        /// </summary>
        private static readonly char    SplitChar       = '-';

        #endregion

        #region Private_Field

        /// <summary>
        /// Replacement for pending placeholders. A section made only of it, as GetChangeTyping
        /// builds, counts as never typed and is swapped for the nearest allowed value.
        /// </summary>
        private static readonly string  TypingChangeString = "0";

        /// <summary>
        /// Bounds as assigned by callers; the blackout ranges below are what actually keep the
        /// calendar and the key handlers out of dates beyond them.
        /// </summary>
        private DateTime? dateStart;
        private DateTime? dateEnd;
        /// <summary>
        /// The blackout ranges this instance added, kept so the next assignment can remove its
        /// previous range before adding a new one.
        /// </summary>
        private CalendarDateRange dateStartRange;
        private CalendarDateRange dateEndRange;

        private bool disposed;
        /// <summary>
        /// Template parts found in OnApplyTemplate. The handlers work on partTextBox, and Dispose
        /// clears both references.
        /// </summary>
        private DatePickerTextBox partTextBox;
        private Popup popup;

        /// <summary>
        /// Lower bound: assigning it blacks out everything from DateTime.MinValue's date up to the
        /// day before the value, replacing the range added before. For example, 2024-03-10 blacks
        /// out 0001-01-01 through 2024-03-09 and moves a selected 2024-01-05 up to 2024-03-10.
        /// </summary>
        public DateTime? DateStart
        {
            get
            {
                return this.dateStart;
            }

            set
            {
                this.dateStart = value;

                // Opens the display range down to its lowest date so the blackout range that
                // starts there lies inside it.
                this.DisplayDateStart = new DateTime(DateTime.MinValue.Year, DateTime.MinValue.Month, DateTime.MinValue.Day);
                // Drops the old range first so repeated assignments do not pile up ranges.
                if (this.dateStartRange != null)
                    this.BlackoutDates.Remove(this.dateStartRange);
                // A null value makes value.Value throw before anything is added, so the catch
                // leaves no lower range and the bound is lifted; a value on DateTime.MinValue's
                // date likewise fails at AddDays(-1).
                try
                {
                    // Clamps the selection first so the selected date never falls inside the range
                    // about to be blacked out.
                    if (this.SelectedDate.HasValue && this.SelectedDate.Value.Date < value.Value.Date)
                        this.SelectedDate = value.Value.Date;
                    this.dateStartRange = new CalendarDateRange(this.DisplayDateStart.Value, value.Value.AddDays(-1));
                    this.BlackoutDates.Add(this.dateStartRange);
                }
                catch { }
            }
        }

        /// <summary>
        /// Upper bound, mirroring DateStart: it blacks out from the day after the value to
        /// DateTime.MaxValue's date. For example, 2030-06-15 blacks out 2030-06-16 through
        /// 9999-12-31 and pulls a later selected date back to 2030-06-15. Null, or a value on the
        /// last representable day, ends in the catch with no upper range in place.
        /// </summary>
        public DateTime? DateEnd
        {
            get
            {
                return this.dateEnd;
            }

            set
            {
                this.dateEnd = value;

                this.DisplayDateEnd = new DateTime(DateTime.MaxValue.Year, DateTime.MaxValue.Month, DateTime.MaxValue.Day);
                if (this.dateEndRange != null)
                    this.BlackoutDates.Remove(this.dateEndRange);
                try
                {
                    if (this.SelectedDate.HasValue && this.SelectedDate.Value.Date > value.Value.Date)
                        this.SelectedDate = value.Value.Date;
                    this.dateEndRange = new CalendarDateRange(value.Value.AddDays(1), this.DisplayDateEnd.Value);
                    this.BlackoutDates.Add(this.dateEndRange);
                }
                catch { }
            }
        }

        /// <summary>
        /// Localized caption for today, registered as a dependency property with an empty default
        /// and filled from the engine's strings in the constructor.
        /// </summary>
        public static readonly DependencyProperty TodayStringProperty = DependencyProperty.Register("TodayString", typeof(string), typeof(DatePickerImpl), new PropertyMetadata(string.Empty));

        public string TodayString
        {
            get
            {
                return (string)GetValue(TodayStringProperty);
            }

            set
            {
                SetValue(TodayStringProperty, value);
            }
        }

        /// <summary>
        /// Section chosen by the last snap in the selection handler. It is reused when an event
        /// arrives with a selection already present, and it starts as End before any snap has
        /// happened.
        /// </summary>
        private DateSector oldSector    = DateSector.End;

        #endregion


        /// <summary>
        /// Points the default style key at this type, so the theme style keyed for DatePickerImpl
        /// is applied. That style's template must provide the PART_TextBox that OnApplyTemplate
        /// wires up.
        /// </summary>
        static DatePickerImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DatePickerImpl), new FrameworkPropertyMetadata(typeof(DatePickerImpl)));
        }
        /// <summary>
        /// Whitelist for the text box, keyed by the exact modifier combination and mapping each
        /// allowed key to the key the editor acts on. Separator and bracket keys become Left or
        /// Right so they jump between sections. Ctrl+Down and Ctrl+Up become Home and End, the
        /// earliest and latest allowed value. Keys absent here, such as letters, Space, Backspace
        /// and Delete, are swallowed unless the modifier is exactly Alt. Combinations like
        /// Ctrl+Shift have no table at all.
        /// </summary>
        private Dictionary<ModifierKeys, Dictionary<Key, Key>> registerKeys = new Dictionary<ModifierKeys, Dictionary<Key, Key>>()
        {
            { ModifierKeys.None,    new Dictionary<Key, Key>()  {
                                                                    { Key.Tab,          Key.Tab         },
                                                                    { Key.Escape,       Key.Escape      },
                                                                    { Key.Return,       Key.Return      },

                                                                    { Key.D0,           Key.D0          },
                                                                    { Key.D1,           Key.D1          },
                                                                    { Key.D2,           Key.D2          },
                                                                    { Key.D3,           Key.D3          },
                                                                    { Key.D4,           Key.D4          },
                                                                    { Key.D5,           Key.D5          },
                                                                    { Key.D6,           Key.D6          },
                                                                    { Key.D7,           Key.D7          },
                                                                    { Key.D8,           Key.D8          },
                                                                    { Key.D9,           Key.D9          },

                                                                    { Key.NumPad0,      Key.NumPad0     },
                                                                    { Key.NumPad1,      Key.NumPad1     },
                                                                    { Key.NumPad2,      Key.NumPad2     },
                                                                    { Key.NumPad3,      Key.NumPad3     },
                                                                    { Key.NumPad4,      Key.NumPad4     },
                                                                    { Key.NumPad5,      Key.NumPad5     },
                                                                    { Key.NumPad6,      Key.NumPad6     },
                                                                    { Key.NumPad7,      Key.NumPad7     },
                                                                    { Key.NumPad8,      Key.NumPad8     },
                                                                    { Key.NumPad9,      Key.NumPad9     },

                                                                    { Key.Left,         Key.Left        },
                                                                    { Key.Up,           Key.Up          },
                                                                    { Key.Right,        Key.Right       },
                                                                    { Key.Down,         Key.Down        },
                                                                    { Key.Home,         Key.Home        },
                                                                    { Key.End,          Key.End         },

                                                                    { Key.OemComma,     Key.Left        },
                                                                    { Key.Oem1,         Key.Left        },
                                                                    { Key.Oem4,         Key.Left        },
                                                                    { Key.OemMinus,     Key.Left        },

                                                                    { Key.OemPeriod,    Key.Right       },
                                                                    { Key.Oem7,         Key.Right       },
                                                                    { Key.Oem6,         Key.Right       },
                                                                    { Key.OemPlus,      Key.Right       },
                                                                    { Key.Oem2,         Key.Right       },
                                                                    { Key.Oem5,         Key.Right       },
                                                                }
            },

            { ModifierKeys.Shift,   new Dictionary<Key, Key>()  {
                                                                    { Key.Tab,          Key.Tab         },
                                                                    { Key.Escape,       Key.Escape      },
                                                                    { Key.Return,       Key.Return      },

                                                                    { Key.OemComma,     Key.Left        },
                                                                    { Key.Oem4,         Key.Left        },
                                                                    { Key.OemMinus,     Key.Left        },

                                                                    { Key.OemPeriod,    Key.Right       },
                                                                    { Key.Oem6,         Key.Right       },
                                                                    { Key.OemPlus,      Key.Right       },
                                                                    { Key.Oem1,         Key.Right       },
                                                                }
            },

            { ModifierKeys.Control, new Dictionary<Key, Key>()  {
                                                                    { Key.Down,         Key.Home        },
                                                                    { Key.Up,           Key.End         },
                                                                }
            }
        };

        /// <summary>
        /// Starts on today's date in short format with today highlighted; the engine is read only
        /// for the localized TodayString.
        /// </summary>
        public DatePickerImpl(Engine engine)
        {
            // 날짜 초기화
            SelectedDateFormat = DatePickerFormat.Short;

            SelectedDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day);
            DisplayDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day);
            IsTodayHighlighted = true;

            TodayString = engine.StringManager.GetString("IDS_Today", false);
        }

        #region Destructors

        /// <summary>
        /// A second call returns at once because of the disposed flag.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Only the disposing path releases anything; the flag is set either way, so later calls do
        /// nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                // Runs before partTextBox is cleared, because UnregisterEvent needs that reference
                // to detach the text box handlers.
                UnregisterEvent();

                if (this.dateStart.HasValue)
                    this.dateStart = null;

                if (this.dateEnd.HasValue)
                    this.dateEnd = null;

                TodayString = null;

                partTextBox = null;
                popup       = null;
            }

            disposed = true;
        }

        /// <summary>
        /// Undoes the subscriptions made in OnApplyTemplate. Removing with a new delegate works
        /// because delegates to the same method on the same instance compare equal.
        /// </summary>
        private void UnregisterEvent()
        {
            if (partTextBox != null)
            {
                partTextBox.SelectionChanged            -= new RoutedEventHandler(partTextBox_SelectionChanged);
                partTextBox.TextChanged                 -= new TextChangedEventHandler(partTextBox_TextChanged);
                partTextBox.PreviewKeyDown              -= new KeyEventHandler(partTextBox_PreviewKeyDown);
                partTextBox.ContextMenuOpening          -= new ContextMenuEventHandler(partTextBox_ContextMenuOpening);
            }

            // The copy and paste handlers hang on the picker itself, where OnApplyTemplate added
            // them.
            DataObject.RemoveCopyingHandler(this, NoDragCopyingHandler);
            DataObject.RemovePastingHandler(this, NoDragPastingHandler);
        }

        #endregion

        #region Public_Field

        /// <summary>
        /// While true, the selection and text handlers skip all reformatting. Code here sets it
        /// around its own writes so they do not recurse into those handlers; it is public, so
        /// outside callers can suspend reformatting as well.
        /// </summary>
        public bool IsEventLock { get; set; }

        #endregion

        #region Ovveride_Function

        /// <summary>
        /// Picker-level keys, which see the tunnelling preview event before the inner text box
        /// does. It matters mainly when OnApplyTemplate disabled the text box: Space, Return and
        /// Down then open the calendar. Escape closes an open calendar in either mode. Marking the
        /// event handled keeps it from reaching the text box handler.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);

            switch (e.Key)
            {
                case Key.Space:
                case Key.Return:
                case Key.Down:
                    if (!partTextBox.IsEnabled &&
                        !IsDropDownOpen)
                    {
                        IsDropDownOpen = true;
                        e.Handled = true;
                    }
                    break;

                case Key.Escape:
                    if (IsDropDownOpen)
                    {
                        IsDropDownOpen = false;
                        e.Handled = true;
                    }
                    break;
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The cast result is used without a null check, so the template must supply a
            // DatePickerTextBox under this name.
            partTextBox = GetTemplateChild("PART_TextBox") as DatePickerTextBox;
            partTextBox.SelectionChanged += new RoutedEventHandler(partTextBox_SelectionChanged);
            partTextBox.TextChanged += new TextChangedEventHandler(partTextBox_TextChanged);
            partTextBox.PreviewKeyDown += new KeyEventHandler(partTextBox_PreviewKeyDown);
            partTextBox.AutoWordSelection = true;
            popup = GetTemplateChild("PART_Popup") as Popup;

            // The base control shows the date in the culture's short date pattern, and in-place
            // editing is kept only if that gives the four-two-two dash layout, trimmed to ten
            // characters. Otherwise, for text like 3/15/2024, the text box is disabled and the
            // picker itself takes tab focus so OnPreviewKeyDown can open the calendar.
            if (IsValidDateFormat(partTextBox.Text))
                partTextBox.Text = ToDateFormat(partTextBox.Text);
            else
            {
                partTextBox.IsEnabled = false;
                this.IsTabStop = true;
            }

            // No context menu means no Cut, Copy or Paste entries, and the opening handler cancels
            // any menu request that still arrives.
            partTextBox.ContextMenu = null;
            partTextBox.ContextMenuOpening += new ContextMenuEventHandler(partTextBox_ContextMenuOpening);

            // Copy and paste, whether by clipboard or drag and drop, are cancelled for the whole
            // picker. The text then changes only through keys that pass the filter.
            DataObject.AddCopyingHandler(this, NoDragCopyingHandler);
            DataObject.AddPastingHandler(this, NoDragPastingHandler);
        }

        /// <summary>
        /// Runs after every caret or selection move and snaps the selection to one section. A
        /// complete section is selected whole; a section with pending digits gets a bare caret at
        /// its end. Before snapping, placeholders in the other sections are zero-filled, which is
        /// how a half-typed section is committed when the user moves away.
        /// </summary>
        private void partTextBox_SelectionChanged(object sender, RoutedEventArgs e)
        {
            if (partTextBox == null)
                return;
            else if (!partTextBox.IsEnabled)
            {
                e.Handled = true;
                return;
            }

            if (!IsEventLock)
            {
                // Text that does not split into exactly three parts is left alone.
                string[] sp = partTextBox.Text.Split(SplitChar);

                if (sp.Length == 3)
                {
                    #region Valid_Block

                    // A digit typed after a complete date leaves more than ten characters.
                    // Trimming back to ten drops it, but only when the first ten still hold a
                    // placeholder.
                    if (10 < partTextBox.Text.Length && ToDateFormat(partTextBox.Text).Contains(TypingString))
                    {
                        IsEventLock = true;

                        partTextBox.Text = ToDateFormat(partTextBox.Text);
                        sp = partTextBox.Text.Split(SplitChar);

                        IsEventLock = false;
                    }

                    #endregion

                    #region Sector_Sellect

                    // When a selection exists, the section from the previous snap is kept instead
                    // of the one derived from the caret.
                    DateSector sector = GetDateSector(partTextBox.Text, partTextBox.CaretIndex);
                    if (partTextBox.SelectionLength != 0)
                        sector = oldSector;

                    // Any other section still holding a placeholder is committed by turning every
                    // space in the text into 0, so 2024- 1-15 becomes 2024-01-15 when the caret
                    // moves into the day. Replace covers the whole text, including the current
                    // section. The write is not locked, so the text handler also runs on it and
                    // can replace a section that became all zeros.
                    for (DateSector i = DateSector.Start; i != DateSector.End; i++)
                    {
                        if (sector != i && GetDateFormat(partTextBox.Text, i).Contains(TypingString))
                        {
                            partTextBox.Text = partTextBox.Text.Replace(TypingString, TypingChangeString);
                            sp = partTextBox.Text.Split(SplitChar);
                        }
                    }

                    // Select raises this same event, hence the lock around it. A year with a
                    // placeholder gets the caret at 4, otherwise 0 to 4 is selected; the month
                    // uses 7 or 5 to 7, and the day uses 10 or 8 to 10.
                    switch (sector)
                    {
                    case DateSector.Start:
                        {
                            bool changed = sp[0].Contains(TypingString);

                            IsEventLock = true;
                            partTextBox.Select(changed ? 4 : 0, changed ? 0 : (int)DateFormat.FirstSplit);
                            IsEventLock = false;
                            break;
                        }
                    case DateSector.Month:
                        {
                            bool changed = sp[1].Contains(TypingString);

                            IsEventLock = true;
                            partTextBox.Select(changed ? 7 : (int)DateFormat.FirstSplit + 1, changed ? 0 : (int)DateFormat.MonthSize);
                            IsEventLock = false;
                            break;
                        }
                    case DateSector.Day:
                        {
                            bool changed = sp[2].Substring(0, (int)DateFormat.DaySize).Contains(TypingString);

                            IsEventLock = true;
                            partTextBox.Select(changed ? 10 : (int)DateFormat.SecondSplit + 1, changed ? 0 : (int)DateFormat.DaySize);
                            IsEventLock = false;
                            break;
                        }

                    case DateSector.End:
                    default:
                        e.Handled = true;
                        return;
                    }

                    // Remembered for the next event that arrives with a selection already in
                    // place.
                    oldSector = sector;

                    #endregion

                    // Keeps the start of the text in view after the selection has moved.
                    partTextBox.ScrollToHome();
                }
            }
        }

        /// <summary>
        /// Normalizes the text after each edit of the section under the caret. A digit typed over a
        /// selected section is padded with leading placeholders or widened to two digits, and an
        /// impossible second digit starts the section over. Once the section holds no placeholder,
        /// all-zero sections are replaced by the nearest allowed value. A full date that does not
        /// parse, or is blacked out, goes to ReturnToday.
        /// </summary>
        private void partTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (partTextBox == null)
                return;
            else if (!partTextBox.IsEnabled)
            {
                e.Handled = true;
                return;
            }

            if (!IsEventLock)
            {
                string[] sp = partTextBox.Text.Split(SplitChar);

                if (sp.Length == 3)
                {
                    
                    DateSector sector = GetDateSector(partTextBox.Text, partTextBox.CaretIndex);

                    switch (sector)
                    {
                    case DateSector.Start:
                        // Typing over a selected year leaves fewer than four year characters, and
                        // left-padding with spaces restores the width. For example, 2 typed over
                        // 2024 gives 2-03-15, which becomes "   2-03-15" with the caret at padding
                        // + 1 = 4, just before the dash.
                        int padding = (int)DateFormat.YearSize - sp[0].Length;
                        if (0 < padding)
                        {
                            string typing = string.Empty;
                            for (int i = 0; i < padding; i++)
                                typing = TypingChar.ToString() + typing;

                            IsEventLock = true;

                            partTextBox.Text = typing + partTextBox.Text;
                            partTextBox.CaretIndex = padding + 1;

                            IsEventLock = false;
                        }


                        // Each further digit typed at the caret makes the year five characters
                        // with a leading space; removing that space shifts the digits left, so "
                        // 2" plus 0 becomes "  20", until four digits remain.
                        if (sp[0].Trim() != String.Empty &&
                            sp[0][0] == TypingChar)
                        {
                            IsEventLock = true;
                            partTextBox.Text = partTextBox.Text.Remove(0, 1);

                            if (partTextBox.Text.Substring(0, 4).Contains(TypingString))
                            {
                                // sp[0] still holds the five-character year from before the
                                // removal, so the caret lands at 4, just before the dash.
                                partTextBox.CaretIndex = sp[0].Length - 1;
                            }

                            IsEventLock = false;
                        }

                        #region Overwrite_value

                        // While the year still holds a placeholder, the date is incomplete and no
                        // validation runs yet.
                        if (GetDateFormat(partTextBox.Text, sector).Contains(TypingString))
                        {
                            e.Handled = true;
                            return;
                        }
                        else
                            sp[0] = GetDateFormat(partTextBox.Text, sector);

                        #endregion

                        break;

                    case DateSector.Month:
                        // An emptied month falls back to 01, with the caret after the month.
                        if (sp[1].Trim() == String.Empty)
                        {
                            IsEventLock = true;

                            partTextBox.Text = ToDateFormat(string.Format("{0}-01-{1}",
                            sp[0],
                            sp[2]));
                            partTextBox.CaretIndex = (int)DateFormat.TypingMonth;

                            IsEventLock = false;
                        }
                        else if (sp[1].Length == 1)
                        {
                            // A single digit typed over the month. A 0 or 1 may start a two-digit
                            // month, so it is stored as a space plus the digit, with the caret at
                            // 7 waiting for the next digit. A digit from 2 to 9 can only be a
                            // month on its own and becomes 0 plus the digit; for example, 5 gives
                            // 05.
                            string month = sp[1];

                            if (month == "0" ||
                                month == "1")
                            {
                                IsEventLock = true;

                                partTextBox.Text = ToDateFormat(string.Format("{0}-{1}{2}-{3}",
                                sp[0],
                                TypingChar,
                                month,
                                sp[2]));
                                partTextBox.CaretIndex = (int)DateFormat.TypingMonth;
                                IsEventLock = false;

                                // Returning here keeps a half-typed month out of the checks below.
                                e.Handled = true;
                                return;
                            }
                            else
                            {
                                IsEventLock = true;

                                partTextBox.Text = ToDateFormat(string.Format("{0}-{1}{2}-{3}",
                                sp[0],
                                TypingChangeString,
                                (month == "0") ? '1' : month[0],
                                sp[2]));
                                partTextBox.CaretIndex = (int)DateFormat.TypingMonth;
                                IsEventLock = false;
                            }
                        }
                        else if (sp[1].Length == 3)
                        {
                            // A second digit after a pending " 1" or " 0" gives three month
                            // characters. After " 1", only 0 to 2 form a month (10 to 12); any
                            // other digit starts a new month, so " 15" becomes 05. " 00" becomes
                            // 01. Every other case just drops the space, so " 12" gives 12 and "
                            // 09" gives 09.
                            char secondNum = sp[1][2];

                            if (sp[1].Substring(0, 2) == " 1" &&
                                secondNum != '0' &&
                                secondNum != '1' &&
                                secondNum != '2')
                            {
                                IsEventLock = true;

                                partTextBox.Text = ToDateFormat(string.Format("{0}-{1}{2}-{3}",
                                sp[0],
                                TypingChangeString,
                                (secondNum == '0') ? '1' : secondNum,
                                sp[2]));
                                partTextBox.CaretIndex = (int)DateFormat.TypingMonth;
                                IsEventLock = false;
                            }
                            else if (sp[1].Substring(0, 2) == " 0" &&
                                     secondNum == '0')
                            {
                                IsEventLock = true;

                                partTextBox.Text = ToDateFormat(string.Format("{0}-01-{1}",
                                sp[0],
                                sp[2]));
                                partTextBox.CaretIndex = (int)DateFormat.TypingMonth;
                                IsEventLock = false;
                            }
                            else
                            {
                                IsEventLock = true;

                                partTextBox.Text = ToDateFormat(partTextBox.Text.Remove((int)DateFormat.FirstSplit + 1, TypingString.Length));
                                partTextBox.CaretIndex = (int)DateFormat.TypingMonth;
                                IsEventLock = false;
                            }
                        }

                        #region Overwrite_value

                        // Re-reads the month from the normalized text for the checks below.
                        sp[1] = GetDateFormat(partTextBox.Text, sector);

                        #endregion

                        break;

                    case DateSector.Day:
                        // Only the first two characters count as the day, since the day part can
                        // carry an extra typed character.
                        string day = sp[2].Substring(0, Math.Min(sp[2].Length, (int)DateFormat.DaySize));
                        if (day.Trim() == String.Empty)
                        {
                            IsEventLock = true;

                            partTextBox.Text = ToDateFormat(string.Format("{0}-{1}-01",
                            sp[0],
                            sp[1]));
                            partTextBox.CaretIndex = (int)DateFormat.TypingDay;

                            IsEventLock = false;
                        }
                        else if (day.Length == 1)
                        {
                            // 0, 1 and 2 can start any two-digit day, and 3 can too except when
                            // the month text is 02. These wait for a second digit as a space plus
                            // the digit. Any other digit is a complete day written with a leading
                            // 0, so 3 in February gives 03.
                            if (day == "0" ||
                                day == "1" ||
                                day == "2" ||
                               (sp[1] != "02" && day == "3"))
                            {
                                IsEventLock = true;

                                partTextBox.Text = ToDateFormat(string.Format("{0}-{1}-{2}{3}",
                                sp[0],
                                sp[1],
                                TypingChar,
                                day));
                                partTextBox.CaretIndex = (int)DateFormat.TypingDay;
                                IsEventLock = false;

                                e.Handled = true;
                                return;
                            }
                            else
                            {
                                IsEventLock = true;

                                partTextBox.Text = ToDateFormat(string.Format("{0}-{1}-{2}{3}",
                                sp[0],
                                sp[1],
                                TypingChangeString,
                                (day == "0") ? '1' : day[0]));
                                partTextBox.CaretIndex = (int)DateFormat.TypingDay;
                                IsEventLock = false;
                            }
                        }
                        else if (2 < sp[2].Length &&
                                 sp[2][2] != ' ')
                        {
                            // A second day digit after a pending " 3" or " 0". " 3" followed by
                            // anything but 0 or 1 becomes 0 plus that digit, so 35 gives 05. " 00"
                            // becomes 01, and otherwise the space is removed, so " 12" gives 12. A
                            // 31 in a 30-day month passes here and is caught by the parse check
                            // below.
                            char secondNum = sp[2][2];

                            if (sp[2].Substring(0, 2) == " 3" &&
                                secondNum != '0' &&
                                secondNum != '1')
                            {
                                IsEventLock = true;

                                partTextBox.Text = ToDateFormat(string.Format("{0}-{1}-{2}{3}",
                                sp[0],
                                sp[1],
                                TypingChangeString,
                                secondNum));
                                partTextBox.CaretIndex = (int)DateFormat.TypingDay;
                                IsEventLock = false;
                            }
                            else if (sp[2].Substring(0, 2) == " 0" &&
                                     secondNum == '0')
                            {
                                IsEventLock = true;

                                partTextBox.Text = ToDateFormat(string.Format("{0}-{1}-01",
                                sp[0],
                                sp[1]));
                                partTextBox.CaretIndex = (int)DateFormat.TypingDay;
                                IsEventLock = false;
                            }
                            else
                            {
                                IsEventLock = true;

                                partTextBox.Text = ToDateFormat(partTextBox.Text.Remove((int)DateFormat.SecondSplit + 1, TypingString.Length));
                                partTextBox.CaretIndex = (int)DateFormat.TypingDay;
                                IsEventLock = false;
                            }
                        }
                        else if (partTextBox.Text != ToDateFormat(partTextBox.Text))
                        {
                            // A character typed past the day is trimmed so the text is ten
                            // characters again.
                            IsEventLock = true;

                            partTextBox.Text = ToDateFormat(partTextBox.Text);
                            partTextBox.CaretIndex = (int)DateFormat.TypingDay;

                            IsEventLock = false;
                        }

                        #region Overwrite_value

                        sp[2] = GetDateFormat(partTextBox.Text, sector);

                        #endregion

                        break;

                    case DateSector.End:
                    default:
                        e.Handled = true;
                        return;
                    }

                    #region Block_of_not_complete

                    // Only two day characters take part in the checks below.
                    if ((int)DateFormat.DaySize < sp[2].Length)
                        sp[2] = sp[2].Substring(0, (int)DateFormat.DaySize);

                    // A section that is all zeros is what an untouched placeholder section
                    // becomes, and it is replaced by the earliest value not blacked out. For
                    // example, with today 2025-06-01 and DateStart 2020-03-10, 0000 becomes
                    // 2020-06-01. Month 00 is tried as January through November of that year and
                    // stays December if all of them are blacked out. Day 00 is tried from day 1 to
                    // 27 of that month and otherwise stays 28.
                    if (sp[0] == GetChangeTyping(DateSector.Start) ||
                        sp[1] == GetChangeTyping(DateSector.Month) ||
                        sp[2] == GetChangeTyping(DateSector.Day))
                    {
                        try
                        {
                            IsEventLock = true;

                            if (sp[0] == GetChangeTyping(DateSector.Start))
                            {
                                // The year case rebuilds the whole date from today, so the typed
                                // month and day are not kept.
                                partTextBox.Text = ToDateFormat(DateTime.Today.AddYears(GetValidRelativeMin(DateTime.Today, this.BlackoutDates, DateSector.Start)).ToShortDateString());
                            }

                            if (sp[1] == GetChangeTyping(DateSector.Month))
                            {
                                DateTime changeDate = GetDateTime(string.Format("{0}-12-{1}", sp[0], sp[2]));
                                partTextBox.Text = ToDateFormat(changeDate.AddMonths(GetValidRelativeMin(changeDate, this.BlackoutDates, DateSector.Month)).ToShortDateString());
                            }

                            if (sp[2] == GetChangeTyping(DateSector.Day))
                            {
                                DateTime changeDate = GetDateTime(string.Format("{0}-{1}-28", sp[0], sp[1]));
                                partTextBox.Text = ToDateFormat(changeDate.AddDays(GetValidRelativeMin(changeDate, this.BlackoutDates, DateSector.Day)).ToShortDateString());
                            }

                            IsEventLock = false;
                        }
                        catch (Exception)
                        {
                            IsEventLock = true;
                            partTextBox.Text = ToDateFormat(DateTime.Today.ToShortDateString());
                            IsEventLock = false;
                        }

                        e.Handled = true;
                        return;
                    }

                    #endregion

                    #region Valid_Block

                    // Only when all three parts are positive numbers, which rules out pending and
                    // zero sections, is the date checked. An impossible date such as 2024-02-30,
                    // or one inside a blackout range, is handed to ReturnToday; parts that are not
                    // numbers reach it through the catch.
                    try
                    {
                        if (!String.IsNullOrEmpty(sp[0]) &&
                            !String.IsNullOrEmpty(sp[1]) &&
                            !String.IsNullOrEmpty(sp[2]) &&
                                0 < Convert.ToInt32(sp[0]) &&
                                0 < Convert.ToInt32(sp[1]) &&
                                0 < Convert.ToInt32(sp[2]))
                        {
                            DateTime changeDate;
                            if (!DateTime.TryParse(string.Format("{0}-{1}-{2}", sp[0], sp[1], sp[2]), out changeDate) ||
                                this.BlackoutDates.Contains(changeDate))
                            {
                                ReturnToday();
                                e.Handled = true;
                            }
                        }
                    }
                    catch (Exception)
                    {
                        ReturnToday();
                        e.Handled = true;
                    }

                    #endregion
                }
            }
        }

        /// <summary>
        /// Key filter and navigator for the text box. Tab, Return and Escape are left to default
        /// handling. Other unregistered keys are swallowed unless the modifier is exactly Alt.
        /// Left, Right and the separators jump between sections, and Up, Down, Home and End change
        /// the value of the section under the caret.
        /// </summary>
        private void partTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (partTextBox == null)
                return;

            switch (e.Key)
            {
            case Key.Tab:
            case Key.Return:
            case Key.Escape:
                // With no modifier or with Shift, these three keys return without being handled;
                // with Ctrl they have no entry and are swallowed by the check below.
                if (IsRegisterKey(e.Key, e.KeyboardDevice.Modifiers))
                    return;
                break;
            }

            // Keys pressed with exactly Alt are never swallowed here, and GetTransferKey has no
            // Alt table, so they keep their own key.
            if (e.KeyboardDevice.Modifiers != ModifierKeys.Alt &&
                !IsRegisterKey(e.Key, e.KeyboardDevice.Modifiers))
            {
                e.Handled = true;
                return;
            }

            #region Key_Transform_Block

            // Left and Right, including separator keys mapped to them, jump whole sections and
            // wrap around. From the year, Left goes to the day's end (10) and Right to the month's
            // end (7); from the month they go to 4 or 10, and from the day to 7 or 4. CaretIndex
            // is set without the lock, so the selection handler then snaps the selection to the
            // section reached.
            Key transedKey = GetTransferKey(e.Key, e.KeyboardDevice.Modifiers);

            if (transedKey == Key.Left ||
                transedKey == Key.Right)
            {
                bool isLeft = transedKey == Key.Left;

                switch (GetDateSector(partTextBox.Text, partTextBox.CaretIndex))
                {
                case DateSector.Start:
                    partTextBox.CaretIndex = (int)(isLeft ? DateFormat.LastIndex : DateFormat.SecondSplit);
                    break;

                case DateSector.Month:
                    partTextBox.CaretIndex = (int)(isLeft ? DateFormat.FirstSplit : DateFormat.LastIndex);
                    break;

                case DateSector.Day:
                    partTextBox.CaretIndex = (int)(isLeft ? DateFormat.SecondSplit : DateFormat.FirstSplit);
                    break;

                case DateSector.End:
                default:
                    // Text without three parts just sends the caret to the start.
                    partTextBox.CaretIndex = (int)DateFormat.StartIndex;
                    break;
                }

                e.Handled = true;
                return;
            }

            #endregion

            switch (transedKey)
            {
            case Key.Up:
            case Key.Down:
            case Key.Home:
            case Key.End:
                // Stepping needs text that parses as a date; otherwise the key is not handled here
                // and keeps its default behaviour.
                string[] sp = partTextBox.Text.Split(SplitChar);

                DateTime currentDate;
                if (sp.Length == 3 && DateTime.TryParse(string.Format("{0}-{1}-{2}", sp[0], sp[1], sp[2]), out currentDate))
                {
                    DateSector currentSector = GetDateSector(partTextBox.Text, partTextBox.CaretIndex);

                    try
                    {
                        #region Calculate_block

                        // Up and Down step the section by one unit, while Home and End jump to
                        // that section's earliest or latest value not blacked out. AddMonths keeps
                        // the day inside the target month, so Up on the month of 2024-01-31 gives
                        // 2024-02-29.
                        switch (currentSector)
                        {
                        case DateSector.Start:
                            switch (transedKey)
                            {
                            case Key.Up:    currentDate = currentDate.AddYears(1);   break;
                            case Key.Down:  currentDate = currentDate.AddYears(-1);  break;
                            case Key.Home:  currentDate = currentDate.AddYears(GetValidRelativeMin(currentDate, this.BlackoutDates, currentSector));    break;
                            case Key.End:   currentDate = currentDate.AddYears(GetValidRelativeMax(currentDate, this.BlackoutDates, currentSector));    break;
                            }       
                            break;

                        case DateSector.Month:
                            switch (transedKey)
                            {
                            case Key.Up:    currentDate = currentDate.AddMonths(1);  break;
                            case Key.Down:  currentDate = currentDate.AddMonths(-1); break;
                            case Key.Home:  currentDate = currentDate.AddMonths(GetValidRelativeMin(currentDate, this.BlackoutDates, currentSector));   break;
                            case Key.End:   currentDate = currentDate.AddMonths(GetValidRelativeMax(currentDate, this.BlackoutDates, currentSector));   break;
                            }
                            break;

                        case DateSector.Day:
                            switch (transedKey)
                            {
                            case Key.Up:    currentDate = currentDate.AddDays(1);    break;
                            case Key.Down:  currentDate = currentDate.AddDays(-1);   break;
                            case Key.Home:  currentDate = currentDate.AddDays(GetValidRelativeMin(currentDate, this.BlackoutDates, currentSector));     break;
                            case Key.End:   currentDate = currentDate.AddDays(GetValidRelativeMax(currentDate, this.BlackoutDates, currentSector));     break;
                            }
                            break;

                        case DateSector.End:
                        default:
                            e.Handled = true;
                            return;
                        }

                        #endregion
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        e.Handled = true;
                        return;
                    }

                    #region Check_BalckoutDates

                    // A step into a blackout range is ignored, though the key is still consumed.
                    // New text is written locked, so the text handler does not re-validate it. The
                    // caret is then set unlocked to the end of the same section (4, 7 or 10), so
                    // the selection handler selects that section again.
                    if (!this.BlackoutDates.Contains(currentDate))
                    {
                        IsEventLock = true;

                        partTextBox.Text = ToDateFormat(currentDate.ToShortDateString());

                        IsEventLock = false;

                        switch (currentSector)
                        {
                        case DateSector.Start: partTextBox.CaretIndex = (int)DateFormat.FirstSplit;         break;
                        case DateSector.Month: partTextBox.CaretIndex = (int)DateFormat.SecondSplit;        break;
                        case DateSector.Day: partTextBox.CaretIndex   = (int)DateFormat.DateSize;           break;
                        }
                    }

                    #endregion

                    e.Handled = true;
                    return;
                }
                break;
            }
        }

        /// <summary>
        /// Cancels every context menu request on the text box.
        /// </summary>
        private void partTextBox_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            e.Handled = true;
        }

        #endregion

        #region FuncBlock

        /// <summary>
        /// Cancels the copy command for clipboard and drag alike, so no date text is copied out of
        /// the picker.
        /// </summary>
        private void NoDragCopyingHandler(object sender, DataObjectCopyingEventArgs e)
        {
            e.CancelCommand();
        }
        
        /// <summary>
        /// Cancels pasting and dropping, so outside text never bypasses the key filter and the
        /// digit normalization.
        /// </summary>
        private void NoDragPastingHandler(object sender, DataObjectPastingEventArgs e)
        {
            e.CancelCommand();
        }

        /// <summary>
        /// Replaces the section under the caret with today's year, month or day, and keeps the
        /// result only if it parses and is not blacked out; otherwise the text stays unchanged. For
        /// example, with today 2025-06-07 and the caret in the day of 2024-02-30, the day becomes 7
        /// and the text 2024-02-07. The method runs locked so its write does not re-enter the text
        /// handler.
        /// </summary>
        private void ReturnToday()
        {
            IsEventLock = true;

            // The caret position is saved here and restored after the text is rewritten.
            int caretIndex = partTextBox.CaretIndex;
            int firstSplit = partTextBox.Text.IndexOf(SplitChar);
            int lastSplit = partTextBox.Text.LastIndexOf(SplitChar);

            string[] sp = partTextBox.Text.Split(SplitChar);
            if (sp.Length == 3)
            {
                // Sections come from the actual dash positions, as in GetDateSector, so a caret
                // just before a dash belongs to the section on its left.
                if (partTextBox.CaretIndex <= firstSplit)
                    sp[0] = DateTime.Today.Year.ToString();
                else if (firstSplit < partTextBox.CaretIndex && partTextBox.CaretIndex <= lastSplit)
                    sp[1] = DateTime.Today.Month.ToString();
                else if (lastSplit < partTextBox.CaretIndex)
                    sp[2] = DateTime.Today.Day.ToString();

                DateTime validatedDate;
                if (DateTime.TryParse(string.Format("{0}-{1}-{2}", sp[0], sp[1], sp[2]), out validatedDate) &&
                    !this.BlackoutDates.Contains(validatedDate))
                {
                    partTextBox.Text = ToDateFormat(validatedDate.ToShortDateString());
                    partTextBox.CaretIndex = caretIndex;
                }
            }

            IsEventLock = false;
        }

        /// <summary>
        /// An empty string returns true, since no character fails the test; GetDateTime then relies
        /// on parsing to reject empty parts.
        /// </summary>
        private bool IsDigit(string text)
        {
            foreach (char ch in text)
                if (!char.IsDigit(ch))
                    return false;

            return true;
        }

        /// <summary>
        /// Finds the section from the real dash positions rather than fixed offsets, so it still
        /// works while a section is briefly shorter or longer. For 2024-1-15 the dashes are at 4
        /// and 6, so caret 6 gives Month and caret 7 gives Day. End comes only from blank text or
        /// text without exactly three parts, since the three comparisons cover every caret index.
        /// </summary>
        private DateSector GetDateSector(string dateFormat, int caretIndex)
        {
            if (String.IsNullOrWhiteSpace(dateFormat))
                return DateSector.End;

            string[] sp = dateFormat.Split(SplitChar);
            if (sp.Length != 3)
                return DateSector.End;

            int firstSplitIndex = dateFormat.IndexOf(SplitChar);
            // The second dash is searched for only after the first one.
            int secondSplitIndex = firstSplitIndex + 1 + dateFormat.Substring((int)(firstSplitIndex + 1)).IndexOf(SplitChar);

            if (caretIndex <= firstSplitIndex)
                return DateSector.Start;
            else if (firstSplitIndex < caretIndex && caretIndex <= secondSplitIndex)
                return DateSector.Month;
            else if (secondSplitIndex < caretIndex)
                return DateSector.Day;

            return DateSector.End;
        }
        
        /// <summary>
        /// Matches the exact modifier combination, so any combination without a table of its own,
        /// such as Ctrl+Shift, registers nothing.
        /// </summary>
        private bool IsRegisterKey(Key key, ModifierKeys modifierKey)
        {
            return this.registerKeys.ContainsKey(modifierKey) && this.registerKeys[modifierKey].ContainsKey(key);
        }

        /// <summary>
        /// Looks up one DateFormat number for a section. End, or any other unmatched pair, yields
        /// 0, which makes GetDateFormat return an empty slice for End.
        /// </summary>
        private int GetFormatValue(DateSector sector, FormatType value)
        {
            switch (value)
            {
                case FormatType.Typing: //타이핑 위한 길이
                    switch (sector)
                    {
                        case DateSector.Start:  return (int)DateFormat.TypingYear;
                        case DateSector.Month:  return (int)DateFormat.TypingMonth;
                        case DateSector.Day:    return (int)DateFormat.TypingDay;
                    }
                    break;

                case FormatType.Size:   //사이즈 가져옴 
                    switch (sector)
                    {
                        case DateSector.Start:  return (int)DateFormat.YearSize;
                        case DateSector.Month:  return (int)DateFormat.MonthSize;
                        case DateSector.Day:    return (int)DateFormat.DaySize;
                    }
                    break;

                case FormatType.Start:  //부분 마다 시작 길이
                    switch (sector)
                    {
                        case DateSector.Start:   return (int)DateFormat.YearStart;
                        case DateSector.Month:   return (int)DateFormat.MonthStart;
                        case DateSector.Day:     return (int)DateFormat.DayStart;
                    }
                    break;

                case FormatType.End:    //부분 마다 끝 길이
                    switch (sector)
                    {
                        case DateSector.Start:   return (int)DateFormat.YearEnd;
                        case DateSector.Month:   return (int)DateFormat.MonthEnd;
                        case DateSector.Day:     return (int)DateFormat.DayEnd;
                    }
                    break;
            }

            //default
            return 0;
        }

        /// <summary>
        /// Returns the signed offset, in the section's unit, from validDate to the earliest value
        /// of that section that is not blacked out. It returns 0 when nothing is found or validDate
        /// is already first. Months and days are walked upward from January or day 1 and stop
        /// before the current value.
        /// </summary>
        private int GetValidRelativeMin(DateTime validDate, CalendarBlackoutDatesCollection blackoutDates, DateSector sector)
        {
            switch (sector)
            {
                case DateSector.Start:
                    // Each blackout range ending in or before validDate's year raises the
                    // candidate to that end year, while a range spanning the year sets it to the
                    // year itself. With no ranges the candidate stays at year 1. For example, from
                    // 2025-06-01 with a range 0001-01-01 to 2020-03-09 the candidate is 2020;
                    // 2020-06-01 is free, so the offset is -5.
                    int minRangeYear = DateTime.MinValue.Year;
                    foreach (CalendarDateRange dateRange in blackoutDates)
                    {
                        if (dateRange.End.Year <= validDate.Year)
                            minRangeYear = Math.Max(dateRange.End.Year, minRangeYear);
                        else if (validDate.Year <= dateRange.Start.Year)
                            minRangeYear = Math.Max(DateTime.MinValue.Year, minRangeYear);
                        else
                            minRangeYear = validDate.Year;
                    }
                    
                    // The candidate year is tried first, then the year after it; if both are
                    // blacked out, the method falls through to return 0.
                    if (!blackoutDates.Contains(validDate.AddYears(minRangeYear - validDate.Year)))
                        return minRangeYear - validDate.Year;
                    else if (!blackoutDates.Contains(validDate.AddYears(minRangeYear - validDate.Year + 1)))
                        return minRangeYear - validDate.Year + 1;
                    break;

                case DateSector.Month:
                    for (int i = 1; i < validDate.Month; ++i)
                        if (!blackoutDates.Contains(validDate.AddMonths(i - validDate.Month)))
                            return i - validDate.Month;
                    break;

                case DateSector.Day:
                    for (int i = 1; i < validDate.Day; ++i)
                        if (!blackoutDates.Contains(validDate.AddDays(i - validDate.Day)))
                            return i - validDate.Day;
                    break;
            }
            return 0;
        }

        /// <summary>
        /// Mirror of GetValidRelativeMin toward later values: it returns the offset to the latest
        /// free value of the section, or 0 when none is found.
        /// </summary>
        private int GetValidRelativeMax(DateTime validDate, CalendarBlackoutDatesCollection blackoutDates, DateSector sector)
        {
            switch (sector)
            {
                case DateSector.Start:
                    // The candidate is the smallest start year among ranges starting in or after
                    // validDate's year, or validDate's year if a range spans it. That year and the
                    // one before are tried. With DateEnd 2030-06-15 the range starts 2030-06-16,
                    // so from 2025-03-01 the offset is +5, while from 2025-08-01 the date
                    // 2030-08-01 is blacked out and +4 is returned.
                    int maxRangeYear = DateTime.MaxValue.Year;
                    foreach (CalendarDateRange dateRange in blackoutDates)
                    {
                        if (validDate.Year <= dateRange.Start.Year)
                            maxRangeYear = Math.Min(dateRange.Start.Year, maxRangeYear);
                        else if (dateRange.End.Year <= validDate.Year)
                            maxRangeYear = Math.Min(DateTime.MaxValue.Year, maxRangeYear);
                        else
                            maxRangeYear = validDate.Year;
                    }

                    if (!blackoutDates.Contains(validDate.AddYears(maxRangeYear - validDate.Year)))
                        return maxRangeYear - validDate.Year;
                    else if (!blackoutDates.Contains(validDate.AddYears(maxRangeYear - validDate.Year - 1)))
                        return maxRangeYear - validDate.Year - 1;
                    break;

                case DateSector.Month:
                    // Months are tried from December down to the one after validDate's month.
                    for (int i = DateTime.MaxValue.Month; validDate.Month < i; --i)
                        if (!blackoutDates.Contains(validDate.AddMonths(i - validDate.Month)))
                            return i - validDate.Month;
                    break;

                case DateSector.Day:
                    // February has 28 days unless stepping to day 29 stays in February. From
                    // 2024-02-10, adding 19 days lands on 2024-02-29, giving 29; from 2023-02-10
                    // it reaches 2023-03-01, leaving 28.
                    int maxDay = 31;
                    switch (validDate.Month)
                    {
                    case 2:
                        maxDay = 28;
                        if (validDate.AddDays(maxDay - validDate.Day + 1).Month == 2)
                            maxDay = 29;
                        break;

                    case 4:
                    case 6:
                    case 9:
                    case 11:
                        maxDay = 30;
                        break;

                    case 1:
                    case 3:
                    case 5:
                    case 7:
                    case 8:
                    case 10:
                    case 12:
                        maxDay = 31;
                        break;
                    }

                    // Days are tried from the month's last day down to the one after validDate's
                    // day.
                    for (int i = maxDay; validDate.Day < i; --i)
                        if (!blackoutDates.Contains(validDate.AddDays(i - validDate.Day)))
                            return i - validDate.Day;
                    break;
            }
            return 0;
        }

        /// <summary>
        /// All-zero pattern for a section, four zeros for the year and two for the month or day. A
        /// section becomes this when its placeholders are zero-filled with no digit typed. End
        /// gives an empty string.
        /// </summary>
        private string GetChangeTyping(DateSector sector)
        {
            switch(sector)
            {
                case DateSector.Start: return string.Format("{0}{0}{0}{0}", TypingChangeString);
                case DateSector.Month:
                case DateSector.Day: return string.Format("{0}{0}", TypingChangeString);
            }

            return string.Empty;
        }

        /// <summary>
        /// Parses a dash-separated year, month and day. Blank text, a wrong part count, non-digit
        /// parts or a date that does not exist, such as 2024-02-30, all fall back to today.
        /// </summary>
        private DateTime GetDateTime(string dateFormat)
        {
            if (String.IsNullOrWhiteSpace(dateFormat))
                return DateTime.Today;
            
            string[] dateParts = dateFormat.Split(SplitChar);
            if (dateParts.Length != 3)
                return DateTime.Today;

            foreach (string datePart in dateParts)
            {
                if (!IsDigit(datePart))
                {
                    return DateTime.Today;
                }
            }

            DateTime ret;
            if (!DateTime.TryParse(string.Format("{0}-{1}-{2}", dateParts[0], dateParts[1], dateParts[2]), out ret))
                return DateTime.Today;
            else
                return ret;
        }

        /// <summary>
        /// Cuts text to the full date length of ten characters, dropping anything typed past the
        /// day; shorter text comes back unchanged.
        /// </summary>
        private string ToDateFormat(string date)
        {
            if (date.Length < (int)DateFormat.DateSize)
                return date;

            try
            {
                return date.Substring(0, Math.Min(date.Length, (int)DateFormat.DateSize));
            }
            catch (ArgumentOutOfRangeException)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Cuts out one section by its fixed offsets, so the month of 2024-03-15 is 03. Text too
        /// short to hold that section gives an empty string, as does the End sector.
        /// </summary>
        private string GetDateFormat(string date, DateSector sector)
        {
            if (date.Length < GetFormatValue(sector, FormatType.Start) + GetFormatValue(sector, FormatType.Size))
                return string.Empty;

            try
            {
                return date.Substring(GetFormatValue(sector, FormatType.Start), GetFormatValue(sector, FormatType.Size));
            }
            catch (ArgumentOutOfRangeException)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Checks only the layout: at least ten characters whose first ten split into parts of
        /// four, two and two. Digits are not checked, so 2024-03-15 passes and 3/15/2024 fails.
        /// </summary>
        private bool IsValidDateFormat(string dateText)
        {
            if (String.IsNullOrWhiteSpace(dateText))
                return false;

            if (dateText.Length < (int)DateFormat.DateSize)
                return false;

            string dateStr = ToDateFormat(dateText);
            if (String.IsNullOrWhiteSpace(dateStr))
                return false;

            string[] sp = dateStr.Split(SplitChar);
            if (sp.Length != 3)
                return false;

            // Walks year, month and day as 0, 1 and 2, which also index sp.
            for (DateSector i = DateSector.Start; i != DateSector.End; i++)
            {
                if (sp[(int)i].Length != GetFormatValue(i, FormatType.Size))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the key the editor acts on: the mapped key for a registered combination, or the
        /// pressed key unchanged.
        /// </summary>
        private Key GetTransferKey(Key key, ModifierKeys modifierKey)
        {
            if (this.registerKeys.ContainsKey(modifierKey) && this.registerKeys[modifierKey].ContainsKey(key))
                return this.registerKeys[modifierKey][key];
            return key;
        }

        #endregion
    }
}
