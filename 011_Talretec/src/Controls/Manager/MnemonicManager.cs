using System;
using System.Collections.Generic;
using System.Windows.Input;
using Talretec.Controls.Native;
using Talretec.Controls.Views;

namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Mnemonic (key tip) mode of a window. While it is enabled the keys of the current
    /// container's items are shown; a key runs the matching item, and an item that returns a
    /// container of its own (a menu tab, a drop-down) becomes the current container.
    /// </summary>
    public abstract class MnemonicManager : IDisposable
    {
        private bool isEnabled;
        private IMnemonicContainer currentContainer;
        private bool disposed;

        protected MnemonicManager(Engine engine, IMnemonicContainer rootContainer)
        {
            this.Engine = engine;
            this.RootContainer = rootContainer;
        }

        /// <summary>
        /// Raised with the new state when the mode is switched on or off.
        /// </summary>
        public event ItemEventHandler<bool> IsEnableChanged;

        public Engine Engine { get; private set; }

        public IMnemonicContainer RootContainer { get; private set; }

        /// <summary>
        /// True while keys go to a container opened from the root one.
        /// </summary>
        public bool IsNavigatingSubContainer
        {
            get { return this.isEnabled && this.currentContainer != null && this.currentContainer != this.RootContainer; }
        }

        public bool IsEnabled
        {
            get { return this.isEnabled; }
            set
            {
                if (this.isEnabled == value)
                    return;

                this.isEnabled = value;
                if (value)
                {
                    ShowContainer(this.RootContainer);
                }
                else
                {
                    HideContainer();
                }

                if (this.IsEnableChanged != null)
                    this.IsEnableChanged(this, new ItemEventArgs<bool>(value));
            }
        }

        /// <summary>
        /// Runs the item of the current container whose key was pressed. True when the key was
        /// used; a key that matches no item ends the mode.
        /// </summary>
        public bool ProcessMnemonicKey(Key key, KeyEventArgs e)
        {
            string mnemonic = ToMnemonicChar(key);
            if (mnemonic == null || this.currentContainer == null)
            {
                if (key == Key.Escape && this.IsNavigatingSubContainer)
                {
                    ShowContainer(this.RootContainer);
                    return true;
                }

                return false;
            }

            List<View> found = this.currentContainer.GetMnemonicItems(false).Find(mnemonic);
            if (found.Count == 0)
            {
                this.IsEnabled = false;
                return false;
            }

            IMnemonicContainer next = found[0].DoMnemonic();
            if (next != null && next != this.currentContainer)
                ShowContainer(next);
            else
                this.IsEnabled = false;

            return true;
        }

        private void ShowContainer(IMnemonicContainer container)
        {
            HideContainer();
            this.currentContainer = container;
            if (container != null)
                container.GetMnemonicItems(true).ShowMnemonics();
        }

        private void HideContainer()
        {
            if (this.currentContainer != null)
                this.currentContainer.GetMnemonicItems(false).HideMnemonics();

            this.currentContainer = null;
        }

        /// <summary>
        /// The key tip text of a key: a letter or a digit (top row or keypad), else null.
        /// </summary>
        public static string ToMnemonicChar(Key key)
        {
            if (key >= Key.A && key <= Key.Z)
                return ((char)('A' + (key - Key.A))).ToString();

            if (key >= Key.D0 && key <= Key.D9)
                return ((char)('0' + (key - Key.D0))).ToString();

            if (key >= Key.NumPad0 && key <= Key.NumPad9)
                return ((char)('0' + (key - Key.NumPad0))).ToString();

            return null;
        }

        public void Dispose()
        {
            if (this.disposed)
                return;

            this.isEnabled = false;
            this.currentContainer = null;
            this.IsEnableChanged = null;
            this.RootContainer = null;
            this.Engine = null;
            this.disposed = true;
        }
    }
}
