/*
 * Holds a date as a hyphen-separated year-month-day string in Text and mirrors it as a DateTime in
 * DateText. Assignments to Text through the property are dropped while IsEventLock is true, and
 * Dispose clears Text the same way.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Talretec.Controls.Widgets;

namespace Talretec.Controls.Native
{    
    /// <summary>
    /// Date 컨트롤을 위한 TextBox
    /// </summary>
    public sealed class DatePickerTextBoxImpl : ContentControl, IDisposable, IEventLocker
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(DatePickerTextBoxImpl), new PropertyMetadata(null));

        /// <summary>
        /// 텍스트 속성
        /// </summary>
        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                // While locked, the assigned value is discarded and both properties keep their
                // current values.
                if (IsEventLock == false)
                {
                    // Null clears Text but leaves DateText at its previous value.
                    if (value == null)
                    {
                        SetValue(TextProperty, value);
                        return;
                    }

                    // Anything after the tenth character is cut off before splitting.
                    if (10 < value.Length)
                    {
                        value = value.Substring(0, 10);
                    }

                    String[] arrValue = value.Split('-');
                    // Input that does not split into exactly three parts is ignored, and Text
                    // keeps its old value.
                    if (3 != arrValue.Length)
                    {
                        return;
                    }

                    SetValue(TextProperty, value);
                    // Text is stored before parsing, so a non-numeric part or an out-of-range
                    // month or day throws here while Text already holds the new string and
                    // DateText the old date.
                    DateText = new DateTime(Convert.ToInt32(arrValue[0]), Convert.ToInt32(arrValue[1]), Convert.ToInt32(arrValue[2]));
                }
            }
        }

        /// <summary>
        /// The default value is DateTime's zero value until a valid Text is set.
        /// </summary>
        public static readonly DependencyProperty DateTextProperty = DependencyProperty.Register("DateText", typeof(DateTime), typeof(DatePickerTextBoxImpl), new PropertyMetadata(new DateTime()));

        /// <summary>
        /// 텍스트 속성
        /// </summary>
        public DateTime DateText
        {
            get
            {
                return (DateTime)GetValue(DateTextProperty);
            }
            set
            {
                SetValue(DateTextProperty, value);
            }
        }

        static DatePickerTextBoxImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DatePickerTextBoxImpl), new FrameworkPropertyMetadata(typeof(DatePickerTextBoxImpl)));
        }

        /// <summary>
        /// 생성자
        /// </summary>
        public DatePickerTextBoxImpl() : base()
        {
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private bool disposed = false;
        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }
            if (disposing)
            {
                // Goes through the Text setter, so this has no effect while IsEventLock is true.
                Text = null;
            }

            disposed = true;
        }

        public bool IsEventLock
        {
            get;
            set;
        }
    }
}
