// Stand-in for the presentation engine's managed face (HslAppModule): IHslFrameSiteCli, the frame
// (HslFrame) the engine calls back to lay out its views, show the tabs of the selected object,
// open and close the show windows, run the shortcut of a key its show view got, show or hide the
// notes text and close its window once its document is closed.
namespace HslAppModule
{
  public interface IHslFrameSiteCli
  {
    void ShowWindow(bool isShow);
    void Activate();
    bool InitLayout(int layoutType, bool isAttach);
    void SetActiveLayout(int layoutType, bool isRTLView);
    void UpdateToolboxObjectTab(int type, int showTabs, bool isSelect);
    void CreatePresentator(bool isRTLView);
    void DestroyPresentator();
    System.IntPtr ShowPresenterFrame(int left, int top, int right, int bottom);
    void CreateWebShowFrame(int showMode, int left, int top, int right, int bottom);
    void DestroyWebShowFrame();
    void CreateRecordShowFrame(int showMode, int left, int top, int right, int bottom, bool isRTLView);
    void DestroyRecordShowFrame();
    /// <summary>The rehearsal tool bar and its timer, whose tick refreshes the tool bar's time display.</summary>
    bool ShowRehearsalToolbar(bool isShow, bool isRehearsal);
    bool StartTimer(int timerKey, int period);
    void StopTimer(int timerKey);
    bool ProcessShortCut(int mode, int nChar, int scanCode);
    /// <summary>View > Notes text: shows or hides the normal view's notes text.</summary>
    void ToggleShowHideNoteTextView();
    void Destroy();
  }
}
