/*
 * Wraps a native date picker that is created on first use and passed the engine. Date properties
 * go straight to it, and Init sizes it from skin values. Each selected-date change, when the event
 * lock is off, runs the bound command as a Done_Click through the actor manager and then raises
 * Commanding. Dispose detaches that handler before disposing the implementation.
 */
namespace Talretec.Controls.Widgets
{
  using System;
  using System.Windows;
  using System.Windows.Controls;

  using Talretec.Controls.Native;
  using Talretec.Foundation.Interface;

  public class DatePicker : Widget
  {
    protected DatePickerImpl impl = null;

    /// <summary>
    /// Reading or writing any date property creates the native picker if needed.
    /// </summary>
    public DateTime? SelectedDate
    {
      get { return this.GetImpl().SelectedDate; }
      set { this.GetImpl().SelectedDate = value; }
    }

    public DateTime? DateStart
    {
      get { return this.GetImpl().DateStart; }
      set { this.GetImpl().DateStart = value; }
    }

    public DateTime? DateEnd
    {
      get { return this.GetImpl().DateEnd; }
      set { this.GetImpl().DateEnd = value; }
    }

    #region #region Event
    public event EventHandler Commanding;
    #endregion #region Event

    #region #region Constructor
    private DatePicker(Engine engine)
      : base(engine)
    {
    }

    public static DatePicker Create(Engine engine)
    {
      DatePicker ret = new DatePicker(engine);
      ret.Init();
      return ret;
    }

    protected override void Init()
    {
      base.Init();
      // Width comes from the font-name combo width key; both values are unboxed to double, so the
      // keys must exist and hold doubles.
      this.Width = (double)this.Engine.SkinManager.Dic["Control.FontNameCombo.Width"];
      this.MinHeight = (double)this.Engine.SkinManager.Dic["Control.MinHeight"];
    }
    #endregion #region Constructor

    #region #region IDisposable Support
    private bool disposed = false;
    /// <summary>
    /// The disposed flag makes repeated calls return early; the handler is detached before the
    /// implementation is disposed.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (this.disposed)
      {
        return;
      }

      if (disposing)
      {
        this.UnregisterEvent();
        if (this.impl != null)
        {
          this.impl.Dispose();
          this.impl = null;
        }
      }

      base.Dispose(disposing);
      this.disposed = true;
    }

    private void UnregisterEvent()
    {
      if (this.impl != null)
      {
        this.impl.SelectedDateChanged -= impl_SelectedDateChanged;
      }

      this.Commanding.Dispose();
    }
    #endregion #region IDisposable Support

    #region #region ITalretecView member
    public override ITalretecView Find(string id, bool descendant)
    {
      // Matches only the picker's own Id; a null or empty id returns null, and descendant is not
      // used.
      if (string.IsNullOrEmpty(id))
      {
        return null;
      }

      if (this.Id == id)
      {
        return this;
      }

      return null;
    }

    public override FrameworkElement GetNativeImpl()
    {
      return this.GetImpl();
    }
    #endregion #region ITalretecView member

    #region #region Event Handler

    private void impl_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
    {
      if (!IsEventLock)
      {
        if (this.CommandRef != null)
        {
          // The command type is given to the constructor and assigned again with the same value.
          RunEventArgs args = new RunEventArgs(this.Engine, this, CommandType.Done_Click);
          args.CommandType = CommandType.Done_Click;
          this.Engine.ActorManager.Run(args);
        }

        if (this.Commanding != null)
        {
          // Commanding is raised with null EventArgs, so handlers must not read e.
          this.Commanding(this, null);
        }
      }
    }

    public virtual DatePickerImpl GetImpl()
    {
      if (this.impl == null)
      {
        // Created once and given the engine; the date-change handler is attached here, and only
        // here.
        this.impl = new DatePickerImpl(this.Engine);

        this.impl.SelectedDateChanged += impl_SelectedDateChanged;
      }

      return this.impl;
    }

    public void AddBlackOutDates(DateTime start, DateTime end)
    {
      // Blocks out the range from start through end on the native calendar, both ends included.
      this.GetImpl().BlackoutDates.Add(new System.Windows.Controls.CalendarDateRange(start, end));
    }
    #endregion #region Event Handler
  }
}
