/*
 * Turns key presses into command runs, supporting both one-stroke shortcuts and two-stroke
 * sequences where a first key combination is remembered and the next key completes it.
 * ProcessShortCut searches the Custom map, then the requested mode, then optionally Default, and
 * runs the first match whose command the frame site reports as enabled. Shortcut maps are loaded
 * lazily from the engine's frame site, so Init must supply an engine before any lookup. The
 * pending first stroke lives in prevModifiers and prevKey across calls, and a separate map of
 * disabled key sets can block chosen combinations.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using Talretec.Controls.Native;

namespace Talretec.Controls.Manager
{
    #region ShortCutManager
    /// <summary>
    /// 단축키를 처리하기위한 클래스
    /// </summary>
    public sealed class ShortCutManager : IDisposable
    {
        #region [ Fields ]

        /// <summary>
        /// Set by Init; the map loading and the enabled-command checks both go through its
        /// FrameSite.
        /// </summary>
        private Engine engine;
        /// <summary>
        /// Together with prevKey, holds the first stroke of a pending two-stroke sequence; both
        /// None means nothing is pending.
        /// </summary>
        private ModifierKeys prevModifiers = ModifierKeys.None;
        private Key prevKey = Key.None;
        /// <summary>
        /// Cached delegate for deferred execution, created once on first use and reused for every
        /// later deferred command.
        /// </summary>
        private Action<Command> executeCommandAction;

        /// <summary>
        /// True when the last search found matching shortcuts, even if none of their commands was
        /// enabled; ProcessShortCut uses it to return false instead of null.
        /// </summary>
        private bool isExistShortcut;
        private ShortCut enabledShortcut;
        /// <summary>
        /// Holds only the result of the most recent map search; each later search overwrites it.
        /// </summary>
        private IList<ShortCut> matchedShortcuts;
        /// <summary>
        /// Reusable buffer passed by reference to PeekMessage.
        /// </summary>
        private MSG msgTemp = new MSG();

        /// <summary>
        /// Name of the command currently being run synchronously, so that a nested call for the
        /// same command is skipped.
        /// </summary>
        private string runningCommandName;

        /// <summary>
        /// Key combinations blocked through EnableKeySet, stored as shortcuts with mode None and an
        /// empty command name.
        /// </summary>
        private ShortCutMap disabledKeySets;

        /// <summary>
        /// 쇼트커트 맵
        /// </summary>
        private IDictionary<ShortCutMode, ShortCutMap> shortCutMaps;

        #endregion

        #region [ Properties ]

        /// <summary>
        /// Built on first access from the engine's frame site and cached until Init or Dispose
        /// clears it. Dictionary.Add throws if two loaded maps share the same Mode.
        /// </summary>
        private IDictionary<ShortCutMode, ShortCutMap> ShortCutMaps
        {
            get
            {
                if (this.shortCutMaps == null)
                {
                    this.shortCutMaps = new Dictionary<ShortCutMode, ShortCutMap>();
                    foreach (ShortCutMap shortCutMap in this.engine.FrameSite.LoadShortCutMaps())
                    {
                        this.shortCutMaps.Add(shortCutMap.Mode, shortCutMap);
                    }
                }
                return this.shortCutMaps;
            }
        }

        #endregion

        #region [ Public Methods ]

        /// <summary>
        /// 1단 단축키 사용/미사용 설정
        /// </summary>
        /// <param name="isEnable">단축키 사용여부</param>
        /// <param name="modifier">컨트롤 타입</param>
        /// <param name="prevKey">컨트롤키</param>
        public void EnableKeySet(bool isEnable, ModifierKeys modifier, Key prevKey, Key nextKey = Key.None)
        {
            // Created on demand, so callers never need to set up the disabled set themselves.
            if (this.disabledKeySets == null)
            {
                this.disabledKeySets = new ShortCutMap(ShortCutMode.None);
            }

            // Both branches check Exists first, so repeated enable or disable calls for the same
            // combination have no further effect.
            if (isEnable)
            {
                if (this.disabledKeySets.Exists(modifier, prevKey, nextKey))
                {
                    this.disabledKeySets.Remove(modifier, prevKey, nextKey);
                }
            }
            else
            {
                if (!this.disabledKeySets.Exists(modifier, prevKey, nextKey))
                {
                    this.disabledKeySets.Add(
                        new ShortCut(ShortCutMode.None, string.Empty, modifier, prevKey, nextKey));
                }
            }
        }

        /// <summary>
        /// 막혀있는 단축키 해제
        /// </summary>
        public void ClearDisabledKeySets()
        {
            if (this.disabledKeySets != null)
            {
                this.disabledKeySets.Clear();
            }
        }

        /// <summary>
        /// Returns null when the command has no shortcut; otherwise the first string in the order
        /// built by GetShortCutStrings, which puts Default entries first.
        /// </summary>
        public string GetFirstShortCutString(string commandName)
        {
            IList<string> shortcuts = this.GetShortCutStrings(commandName);
            if (shortcuts != null && shortcuts.Count > 0)
            {
                return shortcuts[0];
            }
            return null;
        }

        /// <summary>
        /// Collects strings from Default first, then from every other loaded mode in enum
        /// declaration order, keeping the first occurrence of each. For example, Default giving [A]
        /// and Custom giving [A, B] yields [A, B].
        /// </summary>
        public IList<string> GetShortCutStrings(string commandName)
        {
            List<string> allShortcutStrings = new List<string>();

            //기본 단축키 로드
            if (this.ShortCutMaps.ContainsKey(ShortCutMode.Default))
            {
                IList<string> defaultShortCuts = this.ShortCutMaps[ShortCutMode.Default].GetShortcutStrings(commandName);

                if (defaultShortCuts != null)
                {
                    foreach (string defaultShortCutString in defaultShortCuts)
                    {
                        if (!allShortcutStrings.Contains(defaultShortCutString))
                        {
                            allShortcutStrings.Add(defaultShortCutString);
                        }
                    }
                }
            }

            //사용자 단축키 로드
            foreach (ShortCutMode mode in Enum.GetValues(typeof(ShortCutMode)))
            {
                // Default is skipped here because it was already added above; a mode with no
                // loaded map is skipped.
                if (mode != ShortCutMode.Default && this.ShortCutMaps.ContainsKey(mode))
                {
                    IList<string> userShortCuts = this.ShortCutMaps[mode].GetShortcutStrings(commandName);
                    if (userShortCuts != null)
                    {
                        foreach (string userShortCutString in userShortCuts)
                        {
                            if (!allShortcutStrings.Contains(userShortCutString))
                            {
                                allShortcutStrings.Add(userShortCutString);
                            }
                        }
                    }
                }
            }

            // Always a list, possibly empty, never null.
            return allShortcutStrings;
        }

        #endregion

        #region [ Constructor ]

        public ShortCutManager()
        {
            // Shortcuts start enabled; the property's getter is private, so outside code can only
            // switch it.
            this.IsEnable = true;
        }

        #endregion

        #region [ Properties ]

        /// <summary>
        /// 단축키 사용여부
        /// </summary>
        public bool IsEnable { private get; set; }

        #endregion

        #region [ IDisposable Interface ]

        /// <summary>
        /// 사용한 자원을 해제한다.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
        }

        private bool disposed = false;

        /// <summary>
        /// 사용한 자원을 해제한다.
        /// </summary>
        /// <param name="disposing">관리 해재 여부</param>
        private void Dispose(bool disposing)
        {
            // Makes repeated Dispose calls harmless.
            if (this.disposed == true)
            {
                return;
            }

            if (disposing == true)
            {
                // Dropping the cache and the engine means a later map lookup cannot load anything
                // until Init is called again.
                this.engine = null;
                this.shortCutMaps = null;

                this.executeCommandAction = null;

                if (this.disabledKeySets != null)
                {
                    this.disabledKeySets.Dispose();
                    this.disabledKeySets = null;
                }

                this.enabledShortcut = null;
                this.matchedShortcuts = null;
            }

            this.disposed = true;
        }

        #endregion

        #region [ Public Methods ]

        /// <summary>
        /// 초기화를 수행한다.
        /// </summary>
        /// <param name="engine">단축키를 사용하는 엔진</param>
        public void Init(Engine engine)
        {
            // Replacing the engine clears the cached maps so the next lookup reloads them from the
            // new frame site. A pending first stroke and the disabled key sets are kept.
            this.engine = engine;

            // 단축키 정보 초기화
            if (this.shortCutMaps != null)
            {
                this.shortCutMaps.Clear();
                this.shortCutMaps = null;
            }
        }

        /// <summary>
        /// 단축키 사용
        /// </summary>
        /// <param name="frameSite">화면정보</param>
        /// <param name="modifiers">컨트롤키값</param>
        /// <param name="key">입력키값</param>
        /// <param name="targetMode">커맨드 단축키 maps</param>
        /// <param name="useDefaultMode">시스템 단축키 사용 여부</param>
        /// <returns>성공여부</returns>
        public bool? ProcessShortCut(FrameSite frameSite, ModifierKeys modifiers, Key key, ShortCutMode targetMode, bool useDefaultMode)
        {
            // 단축키 사용이 사용 중이지 않으면
            if (false == this.IsEnable || targetMode == ShortCutMode.None && false == useDefaultMode)
            {
                // Returning null means the key was not handled at all: the manager is switched
                // off, or there is no mode to search and Default is not allowed.
                return null;
            }

            // 프레임이 없으면
            if (frameSite == null)
            {
                return null;
            }

            if (targetMode == ShortCutMode.Default)
            {
                // Default is already searched as the target mode, so this stops it being searched
                // a second time at the end.
                useDefaultMode = false;
            }

            // No first stroke is pending, so this key is tried as a one-stroke shortcut or as the
            // start of a two-stroke sequence.
            if (this.prevModifiers == ModifierKeys.None && this.prevKey == Key.None)
            {
                // 비활성 화된 단축키이면 실행하지 않는다.
                if (this.disabledKeySets != null && this.disabledKeySets.Exists(modifiers, key, Key.None))
                {
                    // A disabled single combination returns before the two-stroke check, so it
                    // also cannot begin a sequence.
                    return false;
                }

                this.isExistShortcut = false;
                this.enabledShortcut = null;

                // 사용자 단축키 중 원스트로크 단축키인지 확인하고 실행한다.
                this.matchedShortcuts = this.FindShortCuts(ShortCutMode.Custom, modifiers, key, Key.None);
                if (this.matchedShortcuts != null && this.matchedShortcuts.Count > 0)
                {
                    // If Custom matches but none of its commands is enabled, enabledShortcut stays
                    // null and the search continues in the next map while isExistShortcut stays
                    // true.
                    this.enabledShortcut = this.GetEnabledShortCut(this.matchedShortcuts);
                    this.isExistShortcut = true;
                }

                // 지정된 단축키 중 원스트로크 단축키인지 확인하고 실행한다.
                if (this.enabledShortcut == null)
                {
                    this.matchedShortcuts = this.FindShortCuts(targetMode, modifiers, key, Key.None);
                    if (this.matchedShortcuts != null && this.matchedShortcuts.Count > 0)
                    {
                        this.enabledShortcut = this.GetEnabledShortCut(this.matchedShortcuts);
                        this.isExistShortcut = true;
                    }
                }

                // 기본 단축키 중 원스트로크 단축키인지 확인하고 실행한다.
                if (useDefaultMode && this.enabledShortcut == null)
                {
                    this.matchedShortcuts = this.FindShortCuts(ShortCutMode.Default, modifiers, key, Key.None);
                    if (this.matchedShortcuts != null && this.matchedShortcuts.Count > 0)
                    {
                        this.enabledShortcut = this.GetEnabledShortCut(this.matchedShortcuts);
                        this.isExistShortcut = true;
                    }
                }

                if (this.enabledShortcut != null) // 단일단축키 사용
                {
                    // Both PeekMessage calls are made before the command runs, and their results
                    // are ignored.
                    NativeMethods.PeekMessage(ref msgTemp, IntPtr.Zero, 258u, 258u, 1u);
                    NativeMethods.PeekMessage(ref msgTemp, IntPtr.Zero, 262u, 262u, 1u);
                    this.ExecuteShortCut(frameSite, this.enabledShortcut);
                    return true;
                }

                if (this.isExistShortcut && this.enabledShortcut == null)
                {
                    // Some map matched but every matched command was disabled, so the key is
                    // consumed without running anything.
                    return false;
                }

                // 현재 키가 짝단축키용 prevkey 등록 대상인지 확인
                if (this.IsExistDualShortCut(modifiers, key, targetMode, useDefaultMode))
                {
                    this.prevModifiers = modifiers;
                    this.prevKey = key;

                    return true;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                // 비활성 화된 단축키이면 실행하지 않는다.
                if (this.disabledKeySets != null && this.disabledKeySets.Exists(this.prevModifiers, this.prevKey, key))
                {
                    // The pending state is cleared even on a blocked sequence, so the next key
                    // starts fresh.
                    this.prevModifiers = ModifierKeys.None;
                    this.prevKey = Key.None;
                    return false;
                }

                this.isExistShortcut = false;
                this.enabledShortcut = null;

                //사용자쇼트커트에서 짝단축키 검색
                this.matchedShortcuts = this.FindShortCuts(ShortCutMode.Custom, this.prevModifiers, this.prevKey, key);
                if (this.matchedShortcuts != null && this.matchedShortcuts.Count > 0)
                {
                    this.enabledShortcut = this.GetEnabledShortCut(this.matchedShortcuts);
                    this.isExistShortcut = true;
                }

                // 지정된 짝단축키 사상 확인하고 실행
                if (this.enabledShortcut == null)
                {
                    this.matchedShortcuts = this.FindShortCuts(targetMode, this.prevModifiers, this.prevKey, key);
                    if (this.matchedShortcuts != null && this.matchedShortcuts.Count > 0)
                    {
                        this.enabledShortcut = this.GetEnabledShortCut(this.matchedShortcuts);
                        this.isExistShortcut = true;
                    }
                }

                // 시스템 단축키 중 짝단축키인지 확인하고 실행
                if (useDefaultMode && this.enabledShortcut == null)
                {
                    this.matchedShortcuts = this.FindShortCuts(ShortCutMode.Default, this.prevModifiers, this.prevKey, key);
                    if (this.matchedShortcuts != null && this.matchedShortcuts.Count > 0)
                    {
                        this.enabledShortcut = this.GetEnabledShortCut(this.matchedShortcuts);
                        this.isExistShortcut = true;
                    }
                }

                // Cleared before any result is returned, so a sequence always ends after exactly
                // one follow-up key, whether or not it matched.
                this.prevModifiers = ModifierKeys.None;
                this.prevKey = Key.None;

                // 단축키 사용
                if (this.enabledShortcut != null)
                {
                    NativeMethods.PeekMessage(ref msgTemp, IntPtr.Zero, 258u, 258u, 1u);
                    NativeMethods.PeekMessage(ref msgTemp, IntPtr.Zero, 262u, 262u, 1u);
                    this.ExecuteShortCut(frameSite, this.enabledShortcut);
                    return true;
                }

                if (this.isExistShortcut && this.enabledShortcut == null)
                {
                    return false;
                }

                // No shortcut uses this pair; the follow-up key is handed back as unhandled.
                return null;
            }
        }

        /// <summary>
        /// 단축키 사용
        /// </summary>
        /// <param name="frameSite">화면정보</param>
        /// <param name="e">키이벤트 정보</param>
        /// <param name="targetMode">커맨드 단축키 maps</param>
        /// <param name="useDefaultMode">시스템 단축키 사용 여부</param>
        /// <returns>성공여부</returns>
        public bool? ProcessShortCut(FrameSite frameSite, KeyEventArgs e, ShortCutMode targetMode, bool useDefaultMode)
        {
            // Modifiers are read from the keyboard device at the time of the event.
            return this.ProcessShortCut(frameSite, e.KeyboardDevice.Modifiers, e.GetRealKey(), targetMode, useDefaultMode);
        }

        #endregion

        #region [ Priavte Methods ]

        /// <summary>
        /// ShortCutMap에서 입력된 단축키 검색
        /// </summary>
        /// <param name="targetMode">검색할 단축키 모드</param>
        /// <param name="modifiers">단축키 파라미터</param>
        /// <param name="prevKey">앞단키 파라미터</param>
        /// <param name="nextKey">뒷단키 파라미터</param>
        /// <returns>검색결과</returns>
        private IList<ShortCut> FindShortCuts(ShortCutMode targetMode, ModifierKeys modifiers, Key prevKey, Key nextKey)
        {
            // A mode with no loaded map gives null, which callers treat the same as an empty
            // result.
            if (this.ShortCutMaps.ContainsKey(targetMode))
            {
                return this.ShortCutMaps[targetMode].Find(modifiers, prevKey, nextKey);
            }

            return null;
        }

        /// <summary>
        /// 단축키 명칭중에 사용가능한 단축키명칭 찾기
        /// </summary>
        /// <param name="targets">단축키 명칭 리스트</param>
        /// <returns>사용 가능한 단축키명칭</returns>
        private ShortCut GetEnabledShortCut(IList<ShortCut> targets)
        {
            // Returns the first shortcut, in map order, whose command the engine's frame site
            // reports as enabled; null when none is enabled.
            if (targets == null || targets.Count < 1)
            {
                return null;
            }

            foreach (ShortCut shortCut in targets)
            {
                // The check uses the engine's frame site, not the frameSite passed to
                // ProcessShortCut.
                if (this.engine.FrameSite.IsEnabled(shortCut.CommandName))
                {
                    return shortCut;
                }
            }

            return null;
        }

        /// <summary>
        /// 짝단축키로 쓰일수 있는 키 맵 확인
        /// </summary>
        /// <param name="modifiers">짝 단축키의 Modifier값</param>
        /// <param name="key">짝 단축키의 앞단(Control key) 값</param>
        /// <returns>존제 여부</returns>
        private bool IsExistDualShortCut(ModifierKeys modifiers, Key key, ShortCutMode targetMode, bool useDefaultMode)
        {
            // True when any searched map has a two-stroke shortcut that starts with this
            // combination; the order only affects which check answers first.
            if (this.ShortCutMaps.ContainsKey(ShortCutMode.Custom) &&
                this.ShortCutMaps[ShortCutMode.Custom].IsExistsDualShortCut(modifiers, key))
            {
                return true;
            }

            if (this.ShortCutMaps.ContainsKey(targetMode) &&
                this.ShortCutMaps[targetMode].IsExistsDualShortCut(modifiers, key))
            {
                return true;
            }

            // Default counts only when useDefaultMode is set; when targetMode is Default, the
            // check above has already covered it.
            if (this.ShortCutMaps.ContainsKey(ShortCutMode.Default) &&
                this.shortCutMaps[ShortCutMode.Default].IsExistsDualShortCut(modifiers, key) && useDefaultMode)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 단축키 실행
        /// </summary>
        /// <param name="site">프레임 Site 정보</param>
        /// <param name="shortCut">단축키 정보</param>
        private void ExecuteShortCut(FrameSite site, ShortCut shortCut)
        {
            // site 또는 shortCut 정보가 없으면 반환한다.
            if (site == null || shortCut == null)
            {
                return;
            }

            // 커맨드 실행
            Command command = site.GetCommand(shortCut.CommandName);
            // If the frame site has no command under this name, nothing runs and ProcessShortCut
            // still returns true.
            if (command != null)
            {
                //FileDlg 사용시 Frameless에서 문제발생하므로 BeginInvoke처리
                if (command.Name.EndsWith("Save") || command.Name.EndsWith("Dlg"))
                {
                    if (this.executeCommandAction == null)
                    {
                        this.executeCommandAction = (command2) =>
                        {
                            this.engine.ActorManager.SetRunningSourceType(ActorManager.RunningSourceType.Shortcut);
                            this.engine.ActorManager.Run(command2, null);
                        };
                    }

                    // Send priority places the queued call ahead of other pending dispatcher work,
                    // but it still runs asynchronously.
                    Dispatcher.CurrentDispatcher.BeginInvoke(this.executeCommandAction, DispatcherPriority.Send, new object[] { command });
                }
                else
                {
                    // If running the command leads back here with the same command name while Run
                    // is still on the stack, the nested call is skipped.
                    if (this.runningCommandName == null || command.Name != this.runningCommandName)
                    {
                        this.runningCommandName = command.Name;
                        this.engine.ActorManager.SetRunningSourceType(ActorManager.RunningSourceType.Shortcut);
                        this.engine.ActorManager.Run(command, null);
                        // Cleared after Run returns, so the same command can be triggered again by
                        // the next key press.
                        this.runningCommandName = null;
                    }
                }
            }
        }

        #endregion
    }
    #endregion
}
