/*
 * Wraps a native data grid that is created on first use. Each selected-cells change, when the
 * event lock is off, runs the bound command as a Done_Click through the actor manager and then
 * raises Commanding. Dispose detaches that handler before disposing the implementation. The
 * default width and height are write-only values passed straight to the grid.
 */
namespace Talretec.Controls.Widgets
{
  using System;

  using System.Data;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Controls.Primitives;
  using System.Windows.Documents;

  using Talretec.Controls.Manager;
  using Talretec.Controls.Native;
  using Talretec.Foundation.Interface;
  using CommandType = Talretec.Controls.CommandType;
  public class DataGrid : Widget
  {
    protected DataGridImpl impl = null;

    public double? DefaultWidth
    {
      // Setting this creates the native grid if it does not exist yet.
      set { this.GetImpl().DefaultWidth = value; }
    }

    public double? DefaultHeight
    {
      set { this.GetImpl().DefaultHeight = value; }
    }

    #region #region Event
    public event EventHandler Commanding;
    #endregion #region Event

    #region #region Constructor
    private DataGrid(Engine engine)
      : base(engine)
    {
    }

    public static DataGrid Create(Engine engine)
    {
      DataGrid ret = new DataGrid(engine);
      ret.Init();
      return ret;
    }
    #endregion #region Constructor

    #region #region IDisposable Support
    private bool disposed = false;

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
        this.impl.SelectedCellsChanged -= impl_SelectedCellsChanged;
      }

      this.Commanding.Dispose();
    }
    #endregion #region IDisposable Support

    #region #region ITalretecView member
    public override ITalretecView Find(string id, bool descendant)
    {
      // Matches only this grid's own Id; a null or empty id returns null, and descendant is not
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
    private void impl_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
    {
      if (!IsEventLock)
      {
        if (this.CommandRef != null)
        {
          // The command type is given to the constructor and then assigned again with the same
          // value.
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
    #endregion #region Event Handler

    public virtual DataGridImpl GetImpl()
    {
      // Creates the grid and attaches the selection handler once; later calls return the same
      // instance.
      if (this.impl == null)
      {
        this.impl = new DataGridImpl();
        impl.SelectedCellsChanged += new SelectedCellsChangedEventHandler(impl_SelectedCellsChanged);
      }

      return this.impl;
    }
  }
}
