using System;
using System.Collections.Generic;
using System.Windows.Input;
using Talretec.Util;

namespace Talretec.Controls
{
	/// <summary>
	/// 단축키 설정을 가지며, 사용자 입력을 기다렸다 발생한 단축키에 따른 작업을 실행(명령) 시키는 역할
	/// </summary>
	public sealed class ShortCutMap : IDisposable
	{
		#region Member variables

		private bool disposed;

		#endregion

		#region 생성자/소멸자

		public ShortCutMap(ShortCutMode mode)
		{
			Mode = mode;
		}

		public void Dispose()
		{
			Dispose(true);
		}

		private void Dispose(bool disposing)
		{
			if (disposed)
				return;

			if (disposing)
			{
				// 실제 메모리 해제
				Caption = null;
				if (shortCuts != null)
				{
					foreach (ShortCut shortCut in shortCuts)
						shortCut.Dispose();
					shortCuts.Clear();
					shortCuts = null;
				}
				if (result != null)
				{
					result.Clear();
					result = null;
				}
			}

			disposed = true;
		}

		#endregion

		#region 프로퍼티

		public ShortCutMode Mode { get; private set; }
		public string Caption { get; set; }
		public IList<ShortCut> Items
		{
			get { return shortCuts; }
		}

		#endregion

	    #region 맴버변수

	    private List<ShortCut> shortCuts = new List<ShortCut>();
		private List<ShortCut> result    = new List<ShortCut>();

	    #endregion

        #region 인터페이스

        public void Add(ShortCut shortCut)
		{
            // Skipped only when the command and all keys match; the same keys with a different
            // command are still added.
            if (this.IsExistsShortcut(shortCut))
            {
                Console.WriteLine("[Debug 빌드 정보] 단축키 맵에 중복 정의된 항목이 있음. " + shortCut.CommandName + ", " + shortCut.ToString());
                return;
            }

			shortCuts.Add(shortCut);
		}

		public void Remove(ModifierKeys modifiers, Key prevKey, Key nextKey)
		{
			// Items is null after Dispose, so this guard also covers a disposed map.
			if (Items == null || Items.Count == 0)
				return;

			// Runs backward so RemoveAt does not shift entries that are still to be checked.
			for (int i = Items.Count - 1; i >= 0; i--)
			{
				if (Items[i].Modifiers == modifiers && Items[i].PrevKey == prevKey && Items[i].NextKey == nextKey)
					Items.RemoveAt(i);
			}
		}

		public bool Exists(ModifierKeys modifiers, Key prevKey, Key nextKey)
		{
			foreach (ShortCut shortCut in shortCuts)
			{
				if (shortCut.Modifiers == modifiers && shortCut.PrevKey == prevKey && shortCut.NextKey == nextKey)
					return true;
			}
			return false;
		}

		/// <summary>
		/// 현재 Key로 시작하는 급지키가 존재하는지 체크한다.
		/// </summary>
		public bool IsExistsDualShortCut(ModifierKeys modifiers, Key prevKey)
		{
            foreach (ShortCut shortCut in shortCuts)
            {
                // True when some shortcut starting with these keys needs a second key, so the
                // caller should wait for it.
                if (shortCut.Matches(modifiers, prevKey) && shortCut.NextKey != Key.None)
                    return true;
            }
            return false;
        }

		/// <summary>
		/// modifires(ctrl, alt, shift+ctrl...)와 prevKey(A, H, Space_Key)가
		/// 맵에 등록한 단축키가 맞는지 판별한다.
		/// 더블클릭의 경우 nextKey(A,H)가 2번째에 대해 체크
		/// 일반 단축키인 경우 nextKey가 None인 항목을 찾음.
		/// </summary>
		public IList<ShortCut> Find(ModifierKeys modifiers, Key prevKey, Key nextKey)
		{
			// Returns the shared result list, which the next Find clears; copy it if it must
			// outlive another call.
			result.Clear();
			foreach (ShortCut shortCut in shortCuts)
			{
				if (shortCut.Matches(modifiers, prevKey, nextKey))
					result.Add(shortCut);
			}
			return result;
		}

		/// <summary>
		/// Find(ModifierKeys,Key,Key) 함수와 같은 기능.
		/// </summary>
		public IList<ShortCut> Find(ShortCut shortCut)
		{
			// Shares the same result buffer as the other Find overload.
			result.Clear();
			foreach (ShortCut sc in shortCuts)
			{
				if (sc.Matches(shortCut.Modifiers, shortCut.PrevKey, shortCut.NextKey))
					result.Add(sc);
			}
			return result;
		}

		/// <summary>
		/// 해당 명령어에 대해 한가지의 단축키 문자열을 반환함.
		/// </summary>
		public string GetShortCutString(string commandName)
		{
			foreach (ShortCut shortCut in shortCuts)
			{
                // Returns the first match in insertion order, or null when no shortcut is bound to
                // the command.
                if (shortCut.CommandName == commandName)
                    return shortCut.ToString();
			}

			return null;
		}

		/// <summary>
		/// 해당 명령어에 대해 한개 이상의 단축키 문자열을 모두 반환함.
		/// </summary>
		public IList<string> GetShortcutStrings(string commandName)
		{
			List<string> list = new List<string>();
			foreach (ShortCut shortCut in shortCuts)
			{
				if (shortCut.CommandName == commandName)
					list.Add(shortCut.ToString());
			}
			return list;
		}

		/// <summary>
		/// Map에 등록된 ShortCut 항목을 전부 제거한다.
		/// </summary>
		public void Clear()
		{
			if (shortCuts != null)
				shortCuts.Clear();
		}

	    #endregion


	    #region 유틸

        private bool IsExistsShortcut(ShortCut shortcut)
        {
            foreach (ShortCut sc in this.shortCuts)
            {
                if (sc.CommandName == shortcut.CommandName && sc.Modifiers == shortcut.Modifiers && sc.PrevKey == shortcut.PrevKey && sc.NextKey == shortcut.NextKey)
                    return true;
            }

            return false;
        }

	    #endregion


	}
}
