// Stand-in for the member functions of the HslAppModule engine's native types (rehearsal manager, user sound list, ruler, workspace item) that 013's wrappers call.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace HslAppModule
{
  /// <summary>The rehearsal (recorded show) manager: timing, recording state and narration.</summary>
  public partial struct IHslRehearsalManager
  {
    public int IsActive;
    public int RecordState;
    public uint NarrationType;
    public int IsCreateMovie;

    public sealed class State
    {
      public readonly Stopwatch Total = new Stopwatch();
      public readonly Stopwatch Page = new Stopwatch();
      public readonly Dictionary<int, string> Notes = new Dictionary<int, string>();
      public string MoviePath;
      public bool Paused;
    }
    public unsafe State GetState()
    {
      fixed (IHslRehearsalManager* self = &this) return Module1.SideState<State>(self);
    }
    /// <summary>Rehearsal time runs while the show window is active and the rehearsal is not paused.</summary>
    public void Activate() { IsActive = 1; RunClocks(); }
    public void Deactivate() { IsActive = 0; RunClocks(); }
    private void RunClocks()
    {
      State state = GetState();
      if (IsActive != 0 && !state.Paused) { state.Total.Start(); state.Page.Start(); }
      else { state.Total.Stop(); state.Page.Stop(); }
    }
    /// <summary>The show started: the total and the first page count from zero.</summary>
    public void NotifyStartShow() { GetState().Paused = false; GetState().Total.Reset(); RestartPage(); }
    /// <summary>The show went to another page, or the rehearsal's Repeat: the page counts from zero.</summary>
    public void RestartPage() { GetState().Page.Reset(); RunClocks(); }
    /// <summary>The rehearsal's Pause: stops both clocks, or starts them again.</summary>
    public void TogglePause() { GetState().Paused = !GetState().Paused; RunClocks(); }
    public uint GetRehearsalTime() { return (uint) GetState().Page.ElapsedMilliseconds; }
    public uint GetRehearsalTotalTime() { return (uint) GetState().Total.ElapsedMilliseconds; }
    public bool IsPause() { return GetState().Paused; }
    public string GetNoteString(int pageIndex) { string note; return GetState().Notes.TryGetValue(pageIndex, out note) ? note : null; }
    /// <summary>No camera or microphone is attached to the stand-in, and no recording is saved.</summary>
    public bool IsConnectCamera() { return false; }
    public bool IsConnectMic() { return false; }
    public bool IsPreviewCamera() { return false; }
    public bool IsSavingData() { return false; }
    public void SetCreateMovieProperty(bool isCreate, string filePath) { IsCreateMovie = isCreate ? 1 : 0; GetState().MoviePath = filePath; }
  }

  /// <summary>The user's own sounds, by full path.</summary>
  public partial struct CHslUserSoundList
  {
    public unsafe List<string> GetPaths()
    {
      fixed (CHslUserSoundList* self = &this) return Module1.SideState<List<string>>(self);
    }
    /// <summary>Adds a sound file the user picked; a path already listed is not added twice.</summary>
    public void Insert(string path, bool isChanged)
    {
      if (!string.IsNullOrEmpty(path) && !GetPaths().Contains(path))
      {
        GetPaths().Add(path);
        Count = (uint) GetPaths().Count;
      }
      if (isChanged) IsChanged = 1;
    }
  }

  /// <summary>The engine's built-in sounds: the vector at offset 24 counts them, the side list holds their file names.</summary>
  public partial struct CHslSoundResource
  {
    public unsafe List<string> GetFileNames()
    {
      fixed (CHslSoundResource* self = &this) return Module1.SideState<List<string>>(self);
    }
  }

  /// <summary>A view's ruler: its tab stops and editing state.</summary>
  public partial struct IHslRuler
  {
    public int Style;
    public int CurrentTabType;
    public int IsTabEditing;
    public int IsEditable;
    public int IsFocusTextEditor;
    public float GridPoint;
    public float FirstLineStart;
    public float OtherLineStart;
    public float IndentSpaceStep;

    public sealed class Tab
    {
      public float Position;
      public int Type;
    }
    public unsafe List<Tab> GetTabs()
    {
      fixed (IHslRuler* self = &this) return Module1.SideState<List<Tab>>(self);
    }
    /// <summary>A new tab stop of the current kind at the position; its index.</summary>
    public int AddTab(float position)
    {
      GetTabs().Add(new Tab { Position = position, Type = CurrentTabType });
      return GetTabs().Count - 1;
    }
    public Tab GetTab(int index)
    {
      return (index >= 0 && index < GetTabs().Count) ? GetTabs()[index] : null;
    }
    /// <summary>Commits a tab stop: flag 0x02 applies it to the paragraph; isRemove drops it.</summary>
    public void ChangeTab(float position, int index, int flag, bool isRemove, int normalTabSize)
    {
      Tab tab = GetTab(index);
      if (null == tab) return;
      if (isRemove) GetTabs().RemoveAt(index);
      else tab.Position = position;
      GetTabs().Sort((a, b) => a.Position.CompareTo(b.Position));
    }
    /// <summary>Moves an indent marker (IndentType): 1 first line, 2 hanging (both absolute), 3 left (a shift of both).</summary>
    public void SetGridPoint(int type, float value)
    {
      switch (type)
      {
        case 1: FirstLineStart = value; break;
        case 2: OtherLineStart = value; break;
        default: FirstLineStart += value; OtherLineStart += value; break;
      }
      GridPoint = value;
    }
  }

  /// <summary>
  /// The spelling check over a document. The document's text lives in the engine, which is not
  /// rebuilt, so the check meets no misspelt word: it ends (state -1) as soon as it runs.
  /// </summary>
  public partial struct CSpellCheckSubject
  {
    public sealed class State
    {
      public string ErrorWord;
      public string ErrorAttr;
      public readonly List<string> Suggestions = new List<string>();
      public readonly HashSet<string> UserDictionary = new HashSet<string>();
      public readonly HashSet<string> SkipAll = new HashSet<string>();
    }
    public unsafe State GetState()
    {
      fixed (CSpellCheckSubject* self = &this) return Module1.SideState<State>(self);
    }
    /// <summary>Goes on to the next misspelt word; there is none.</summary>
    public void Next()
    {
      GetState().ErrorWord = null;
      GetState().Suggestions.Clear();
      CurState = -1;
    }
    /// <summary>Replaces the misspelt word (with isAll every one like it) and goes on.</summary>
    public void Replace(string word, bool isAll)
    {
      Next();
    }
    public void SkipAll()
    {
      if (null != GetState().ErrorWord) GetState().SkipAll.Add(GetState().ErrorWord);
      Next();
    }
    public bool InsertDic()
    {
      if (null == GetState().ErrorWord) return false;
      GetState().UserDictionary.Add(GetState().ErrorWord);
      Next();
      return true;
    }
  }

  public partial struct IHslWSItem
  {
    public int IsUsable;
  }
}
