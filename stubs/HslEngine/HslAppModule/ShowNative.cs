// Stand-in for the presentation engine's native slide-show types (namespace Show) that 013's proxies hold as pointers.
namespace Show
{
  /// <summary>The pages of the shown presentation and the current one.</summary>
  public unsafe partial struct CHslShowNavigator
  {
    /// <summary>Page height over page width.</summary>
    public float PageSizeRatio;
    public uint PageCount;
    public uint CurrentIndex;
    public CHslShowPage* Pages;
  }

  /// <summary>One page of the show: whether it is an empty page, hidden, and its timing, transition and slide.</summary>
  public unsafe struct CHslShowPage
  {
    public int IsNullPage;
    public int IsHidden;
    public CHslTiming* Timing;
    public CHslNextTransitionInfo* NextTransition;
    public CHslActiveSlide* Slide;
  }

  /// <summary>A page's animation timing.</summary>
  public struct CHslTiming
  {
    public int NodeCount;
  }

  /// <summary>The transition to the next page; its first field is the transition type (0 for none).</summary>
  public struct CHslNextTransitionInfo
  {
    public int Type;
  }

  /// <summary>Fields that every slide has.</summary>
  public struct CHslBaseSlide
  {
    public int IsEdited;
  }

  /// <summary>The slide a page shows; it starts with its base slide.</summary>
  public struct CHslActiveSlide
  {
    public CHslBaseSlide Base;
  }

  /// <summary>The engine's presenter: its marker and frame show manager.</summary>
  public unsafe struct CHslFramePresentator
  {
    public IHslMarker* Marker;
    public IHslFrameShowManager* ShowManager;
    public CHslShowNavigator* Navigator;
    public CHslPresentatorMainView* MainView;
    public CHslNewPresentatorNoteView* NoteView;
  }

  /// <summary>The engine's document marker (current document, selection).</summary>
  public struct IHslMarker
  {
    public int DocumentId;
  }

  /// <summary>The engine's manager of running slide shows.</summary>
  public struct IHslFrameShowManager
  {
    public int ShowCount;
  }

  /// <summary>The marker of a running slide show.</summary>
  public partial struct IHslShowMarker
  {
  }

  /// <summary>The presenter's main (slide) view.</summary>
  public partial struct CHslPresentatorMainView
  {
  }

  /// <summary>The presenter's note view: which bars scroll, the zoom, and the last scroll command.</summary>
  public partial struct CHslNewPresentatorNoteView
  {
    public int ScrollBars;
    public uint Zoom;
    public uint LastScrollCode;
    public uint ScrollPos;
  }
}
