/*
 * Describes one keyboard shortcut: a mode, a command name, modifier keys and a first key, plus an
 * optional second key for two-stroke shortcuts, where Key.None means there is no second key.
 * Matching compares only modifiers and keys, never mode or command name, and ToString builds the
 * display text through KeyUtil.
 */
using Talretec.Util;
using System;
using System.Windows.Input;

namespace Talretec.Controls
{
	/// <summary>
	/// 하나의 단축키 항목을 표현하기 위해 사용됨.
	/// </summary>
	public sealed class ShortCut : IDisposable
	{
		#region Member variables

		private bool disposed;

		#endregion

		/// <summary>
		/// Single-stroke form, with NextKey set to Key.None.
		/// </summary>
		public ShortCut(ShortCutMode mode, string commandName, ModifierKeys modifiers, Key prevKey)
			: this(mode, commandName, modifiers, prevKey, Key.None)
		{
		}

        public ShortCut(ShortCutMode mode, string commandName, ModifierKeys modifiers, Key prevKey, Key nextKey)
		{
			Mode        = mode;
			Modifiers   = modifiers;
			PrevKey     = prevKey;
			NextKey     = nextKey;
			CommandName = commandName;
		}

		public void Dispose()
		{
			Dispose(true);
		}

		private void Dispose(bool disposing)
		{
			if (disposed)
				return;

			// Only CommandName is cleared, since the other members are value types.
			if (disposing)
			{
				// 실제 메모리 해제
				CommandName = null;
			}

			disposed = true;
		}

		public ShortCutMode Mode        { get; set; }
		public ModifierKeys Modifiers   { get; set; }
		public Key PrevKey       { get; set; }
        public Key NextKey { get; set; }

		public string CommandName { get; set; }

		/// <summary>
		/// modifires(ctrl, alt, shift+ctrl...)와 prevKey(A, H, Space_Key)가
		/// 맵에 등록한 단축키가 맞는지 판별한다.
		/// </summary>
		public bool Matches(ModifierKeys modifires, Key prevKey)
		{
			// NextKey is ignored here, so a two-stroke shortcut also matches on its first stroke
			// alone.
			if (Modifiers == modifires && PrevKey == prevKey)
				return true;

			return false;
		}

        
        public bool Matches(ShortCut shortCut)
        {
            return this.Matches(shortCut.Modifiers, shortCut.PrevKey, shortCut.NextKey);
        }

        public bool Matches(ModifierKeys modifires, Key prevKey, Key nextKey)
        {
            // All three must be equal, so a query with nextKey Key.None matches only single-stroke
            // shortcuts.
            if (Modifiers == modifires && PrevKey == prevKey && NextKey == nextKey)
                return true;

            return false;
        }


        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            // Modifiers and first key are appended with no separator and the second key after a
            // comma; any part equal to None is skipped, because appending null adds nothing.
            sb.Append(Modifiers == ModifierKeys.None ? null : KeyUtil.ToGeneral(Modifiers));
            sb.Append(PrevKey == Key.None ? null : KeyUtil.ToGeneral(PrevKey));
            sb.Append(NextKey == Key.None ? null : "," + KeyUtil.ToGeneral(NextKey));

            return sb.ToString();
        }

    }
}
