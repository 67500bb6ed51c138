using System;
using System.Collections.Generic;
using Talretec.Controls.Views;

namespace Talretec.Controls.Manager
{
    /// <summary>
    /// The views of one container that take part in mnemonic (key tip) mode, in order. Items
    /// without a key get one from 1-9 then A-Z, skipping keys already in use.
    /// </summary>
    public sealed class MnemonicItems : IDisposable
    {
        private const string AutoKeys = "123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        private List<View> items = new List<View>();

        /// <summary>
        /// A dialog's items keep the keys their captions give; a frame's items get key tips.
        /// </summary>
        public MnemonicItems(bool isDialog)
        {
            this.IsDialog = isDialog;
        }

        public bool IsDialog { get; private set; }

        public IList<View> Items
        {
            get { return this.items; }
        }

        public void Add(View item)
        {
            if (item != null && !this.items.Contains(item))
                this.items.Add(item);
        }

        public void AddRange<T>(IEnumerable<T> views) where T : View
        {
            if (views == null)
                return;

            foreach (T view in views)
                Add(view);
        }

        public void RemoveRange<T>(IEnumerable<T> views) where T : View
        {
            if (views == null)
                return;

            foreach (T view in views)
                this.items.Remove(view);
        }

        public void Clear()
        {
            this.items.Clear();
        }

        /// <summary>
        /// Gives a key to every item that supports mnemonics and has none; with resetAuto, keys
        /// given automatically before are given again.
        /// </summary>
        public void UpdateMnemonics(bool resetAuto)
        {
            HashSet<string> used = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (View item in this.items)
            {
                if (!item.IsSupportMnemonic)
                    continue;

                if (resetAuto && item.IsSettedAutoMnemonic)
                {
                    item.Mnemonic = null;
                    item.IsSettedAutoMnemonic = false;
                }

                if (!string.IsNullOrEmpty(item.Mnemonic))
                    used.Add(item.Mnemonic);
            }

            if (this.IsDialog)
                return;

            int next = 0;
            foreach (View item in this.items)
            {
                if (!item.IsSupportMnemonic || !string.IsNullOrEmpty(item.Mnemonic))
                    continue;

                while (next < AutoKeys.Length && used.Contains(AutoKeys[next].ToString()))
                    next++;

                if (next >= AutoKeys.Length)
                    break;

                item.Mnemonic = AutoKeys[next].ToString();
                item.IsSettedAutoMnemonic = true;
                used.Add(item.Mnemonic);
                next++;
            }
        }

        /// <summary>
        /// The enabled items whose key is key (case-insensitive).
        /// </summary>
        public List<View> Find(string key)
        {
            List<View> found = new List<View>();
            if (string.IsNullOrEmpty(key))
                return found;

            foreach (View item in this.items)
            {
                if (item.IsSupportMnemonic && item.IsEnabled && string.Equals(item.Mnemonic, key, StringComparison.OrdinalIgnoreCase))
                    found.Add(item);
            }

            return found;
        }

        public void ShowMnemonics()
        {
            foreach (View item in this.items)
            {
                if (item.IsSupportMnemonic)
                    item.ShowMnemonic();
            }
        }

        public void HideMnemonics()
        {
            foreach (View item in this.items)
                item.HideMnemonic();
        }

        public void Dispose()
        {
            if (this.items != null)
            {
                this.items.Clear();
                this.items = null;
            }
        }
    }
}
