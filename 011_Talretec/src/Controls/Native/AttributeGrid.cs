/*
 * Supplies the data model behind attribute grid rows. AttrItem holds a caption, an ItemType, a
 * value and some flags, and each of its setters raises PropertyChanged. ComboData and UserData are
 * structured values stored in AttrItem.Data, and AttrItem subscribes to their PropertyChanged so
 * that an edit inside them is reported as a change of Data. AttrItem's IsEventLock suppresses all
 * of its notifications, and both the constructor and IsDontCare turn it on while they set several
 * fields. ToHexColorConverter is a one-way binding converter that shows a Color as a hex string.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Talretec.Base.Type;
using Talretec.Controls.Widgets;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Base class for values stored in AttrItem.Data; it gives them change notification and a
    /// dispose pattern that subclasses extend through Dispose(bool).
    /// </summary>
    public class AttriData : IDisposable, INotifyPropertyChanged
    {
        #region function

        private bool disposed = false;

        public event PropertyChangedEventHandler PropertyChanged;

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Once the disposed flag is set, later calls return early. Each subclass keeps its own
        /// flag and calls this method after it has freed its own fields.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                // Free any other managed objects here.
                UnregisterEvent();
            }

            // Free any unmanaged objects here.
            disposed = true;
        }

        private void UnregisterEvent()
        {
            PropertyChanged.Dispose();
        }

        /// <summary>
        /// Raises PropertyChanged with the sender it is given, so subclasses pass themselves. A
        /// null name fails the assertion before any handler runs.
        /// </summary>
        protected void OnNotifyPropertyChanged(object sender, String propertyName)
        {
            Debug.AssertThrow(propertyName != null, ErrorCode.NullArgument);

            if (PropertyChanged != null)
                PropertyChanged(sender, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }

    public class ComboData : AttriData
    {
        #region properties

        private DataSource datasource;
        public DataSource DataSource
        {
            get { return datasource; }
            set
            {
                datasource = value;
                OnNotifyPropertyChanged(this, "DataSource");
            }
        }

        /// <summary>
        /// -1 is the starting value, and IsDontCare writes -1 here to clear the choice while
        /// keeping the DataSource.
        /// </summary>
        private int selectedIndex = -1;
        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                selectedIndex = value;
                OnNotifyPropertyChanged(this, "SelectedIndex");
            }
        }

        #endregion

        #region constructors and destructor

        /// <summary>
        /// Both assignments go through the setters, so PropertyChanged fires, but no handler can be
        /// attached yet during construction.
        /// </summary>
        public ComboData(DataSource dataSource, int selectedIndex)
        {
            DataSource = dataSource;
            SelectedIndex = selectedIndex;
        }

        private bool disposed = false;

        /// <summary>
        /// ComboData owns its DataSource: it disposes and drops it here before the base class
        /// clears its event state.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                // Free any other managed objects here.
                if (datasource != null)
                {
                    datasource.Dispose();
                    datasource = null;
                }
            }

            // Free any unmanaged objects here.
            base.Dispose(disposing);

            disposed = true;
        }
        #endregion

    }

    public class UserData : AttriData
    {
        #region properties

        private String text;
        public String Text
        {
            get { return text; }
            set
            {
                text = value;
                OnNotifyPropertyChanged(this, "Text");
            }
        }

        /// <summary>
        /// Can hold any object; Dispose only drops the reference and does not dispose the object.
        /// </summary>
        private object set;
        public object Set
        {
            get { return set; }
            set
            {
                set = value;
                OnNotifyPropertyChanged(this, "Set");
            }
        }

        #endregion

        #region constructors and destructor

        public UserData(String text, object set)
        {
            Text = text;
            Set = set;
        }

        private bool disposed = false;

        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                // Free any other managed objects here.
                text = null;
                set = null;
            }

            // Free any unmanaged objects here.
            base.Dispose(disposing);

            disposed = true;
        }
        #endregion
    }

    /// <summary>
    /// One grid row. It implements IEventLocker through IsEventLock, and while that lock is set it
    /// raises no notifications.
    /// </summary>
    public class AttrItem : IDisposable, INotifyPropertyChanged, IEventLocker
    {
        #region properties

        private String caption;
        public String Caption
        {
            get { return caption; }
            set
            {
                caption = value;
                OnNotifyPropertyChanged(this, "Caption");
            }
        }

        private ItemType dataType;
        public ItemType DataType
        {
            get { return dataType; }
            set
            {
                dataType = value;
                OnNotifyPropertyChanged(this, "DataType");
            }
        }

        private object data;
        public object Data
        {
            get { return data; }
            // The comparison is by reference, so assigning the same instance does nothing, while
            // two equal boxed values count as different. Any new value clears IsDontCare.
            set
            {
                if (data != value)
                {
                    data = value;
                    isDontCare = false;
                    OnNotifyPropertyChanged(this, "Data");

                    // With this subscription, a change inside a ComboData or UserData, such as a
                    // new SelectedIndex, reaches AttrItem_PropertyChanged and is reported to
                    // listeners as a change of Data.
                    if (data is ComboData)
                    {
                        (data as ComboData).PropertyChanged += AttrItem_PropertyChanged;
                    }

                    if (data is UserData)
                    {
                        (data as UserData).PropertyChanged += AttrItem_PropertyChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Runs for changes inside the current ComboData or UserData value, and clears IsDontCare
        /// just as assigning Data does.
        /// </summary>
        void AttrItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            isDontCare = false;
            OnNotifyPropertyChanged(this, "Data");
        }

        private bool readOnly;
        public bool ReadOnly
        {
            get { return readOnly; }
            set
            {
                readOnly = value;
                OnNotifyPropertyChanged(this, "ReadOnly");
            }
        }

        private String group;
        public String Group
        {
            get { return group; }
            set
            {
                group = value;
                OnNotifyPropertyChanged(this, "Group");
            }
        }

        public object Tag { get; set; }

        private bool isDontCare = false;
        public bool IsDontCare
        {
            get
            {
                return isDontCare;
            }
            // Setting true clears the value: for StringList it sets SelectedIndex to -1 and keeps
            // the list, and for other types it sets Data to null.
            set
            {
                IsEventLock = true;

                isDontCare = value;

                if (isDontCare)
                {
                    // This branch expects Data to hold a ComboData.
                    if (DataType == ItemType.StringList)
                    {
                        (Data as ComboData).SelectedIndex = -1;
                    }
                    else
                    {
                        Data = null;
                    }
                }

                // Both clearing paths reset isDontCare to false, one through the Data setter and
                // the other through AttrItem_PropertyChanged, so the requested value is written
                // again here. For example, IsDontCare = true on an Int item sets Data to null,
                // which sets isDontCare to false, and this line makes it true again.
                isDontCare = value;
                OnNotifyPropertyChanged(this, "IsDontCare");

                IsEventLock = false;
            }
        }
        private bool isEnabled = true;

        public bool IsEnabled
        {
            get
            {
                return isEnabled;
            }
            set
            {
                isEnabled = value;
                OnNotifyPropertyChanged(this, "IsEnabled");
            }
        }

        #endregion
        #region constructors and destructor

        public AttrItem(String caption, ItemType dataType, object data, bool readOnly)
            : this(caption, dataType, data, readOnly, null)
        {
            // no code
        }

        public AttrItem(String caption, ItemType dataType, object data, bool readOnly, String group)
        {
            // IsEventLock stays true across these assignments, so construction raises no
            // PropertyChanged, but the Data setter still subscribes to a ComboData or UserData
            // value. The lock ends as false.
            IsEventLock = true;
            Caption = caption;
            DataType = dataType;
            Data = data;
            ReadOnly = readOnly;
            Group = group;
            IsEventLock = false;
        }

        public AttrItem()
        {
            // no code
        }

        private bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Only drops references; a ComboData held in Data is not disposed here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                // Free any other managed objects here.
                caption = null;
                data = null;
                group = null;
            }

            disposed = true;
        }
        #endregion
        /// <summary>
        /// When true, OnNotifyPropertyChanged returns without raising anything. It is a plain flag
        /// rather than a counter, so setting it to false ends any lock.
        /// </summary>
        public bool IsEventLock { get; set; }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Always reports this object as the sender, whatever sender is passed in.
        /// </summary>
        protected void OnNotifyPropertyChanged(object sender, String propertyName)
        {
            Debug.AssertThrow(propertyName != null, ErrorCode.NullArgument);
            if (IsEventLock)
            {
                return;
            }

            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

    }

    public sealed class ToHexColorConverter : IValueConverter
    {
        /// <summary>
        /// The value must be a Color, otherwise the unboxing cast throws. Null gives an empty
        /// string, and any other result is "#" followed by the text from ColorUtil.ToHexColor.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return "";
            }

            return "#" + Talretec.Util.ColorUtil.ToHexColor((Color)value);
        }

        /// <summary>
        /// Returns null, so bindings that use this converter only work one way.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
