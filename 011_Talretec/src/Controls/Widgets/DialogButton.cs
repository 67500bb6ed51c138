/*
 * Makes a button whose native element is a DialogButtonImpl, sized from dialog-button skin values.
 * The caption is rebuilt with the mnemonic in parentheses and an optional ellipsis. When the
 * caption text block exists, the mnemonic is underlined in it; otherwise a plain string is set and
 * the rebuild runs again when the element loads.
 */
namespace Talretec.Controls.Widgets
{
  using Talretec.Controls.Native;
  using System.Collections.Generic;
  using System.Windows;
  using System.Windows.Automation.Peers;
  using System.Windows.Controls;
  using System.Windows.Documents;

  public sealed class DialogButton : Button
  {
    private DialogButtonImpl impl = null;

    public bool IsDefault
    {
      get { return (this.GetImpl() as DialogButtonImpl).IsDefault; }
      // Casts the base implementation to DialogButtonImpl on each access.
      set { (this.GetImpl() as DialogButtonImpl).IsDefault = value; }
    }

    private DialogButton(Engine engine)
      : base(engine)
    {
    }

    public static DialogButton Create(Engine engine)
    {
      DialogButton ret = new DialogButton(engine);
      ret.Init();
      return ret;
    }

    protected override void Init()
    {
      base.Init();
      this.ButtonStyle = ButtonStyle.Normal;
      // Minimum sizes come from the dialog-button skin keys and are unboxed to double, so those
      // keys must exist.
      this.MinWidth = (double)this.Engine.SkinManager.Dic["_DialogButton.Width"];
      this.MinHeight = (double)this.Engine.SkinManager.Dic["_DialogButton.Height"];
    }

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
        this.impl.Loaded -= impl_Loaded;
      }
    }
    #endregion #region IDisposable Support

    /// <summary>
    /// Supplies the DialogButtonImpl that GetNativeImpl later casts back from the base result.
    /// </summary>
    protected override ButtonImpl OnCreateButtonImpl()
    {
      return new DialogButtonImpl();
    }

    protected override void UpdateRenderCaption()
    {
      // Nothing is rendered until GetNativeImpl has cached impl.
      if (this.impl == null)
      {
        return;
      }

      // Example: caption "Open", mnemonic "O" and ellipsis give "Open", "(", an underlined "O",
      // ")" and "...".
      List<Inline> inlines = new List<Inline>();
      inlines.Clear();
      inlines.Add(new Run(this.Caption));
      if (this.Mnemonic != null)
      {
        inlines.Add(new Run("("));
        inlines.Add(new Underline(new Run(this.Mnemonic)));
        inlines.Add(new Run(")"));
      }

      if (this.IsElipsis)
      {
        inlines.Add(new Run("..."));
      }

      if (this.impl.PartCaption != null)
      {
        (this.impl.PartCaption as TextBlock).Inlines.Clear();
        (this.impl.PartCaption as TextBlock).Inlines.AddRange(inlines);
      }
      else
      {
        // Fallback when the text block is not available yet: the same text without underlining,
        // e.g. "Open(O)...".
        var sb = new System.Text.StringBuilder(this.Caption);
        if (this.Mnemonic != null)
          sb.AppendFormat("({0})", this.Mnemonic);

        if (this.IsElipsis)
          sb.Append("...");

        this.impl.RenderCaption = sb.ToString();
        // Once the element loads, the Loaded handler runs this method again so the underlined
        // version can be built.
        this.impl.Loaded += impl_Loaded;
      }
    }

    private void impl_Loaded(object sender, RoutedEventArgs e)
    {
      UpdateRenderCaption();
    }

    public override FrameworkElement GetNativeImpl()
    {
      if (this.impl == null)
      {
        // Caches the base native element as a DialogButtonImpl; if it is another type, impl stays
        // null and is looked up again on the next call.
        impl = base.GetNativeImpl() as DialogButtonImpl;
      }

      return impl;
    }
  }
}
