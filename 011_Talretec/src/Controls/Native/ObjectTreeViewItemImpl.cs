/*
 * Provides a tree view item whose caption can be renamed in place and which, in the lock style,
 * shows a lock or unlock image. OnApplyTemplate hooks the caption's mouse events for every style,
 * and for the Object and ObjectLock styles it also hooks the edit box and reads the image parts.
 * Pressing F2, or releasing a click on the caption of an item that was already selected and
 * editable, shows the edit box. Enter or loss of focus copies the box text into Caption and
 * collapses the box. The isClicked flag carries state from the caption's mouse-down to its
 * mouse-up. Dispose unhooks these handlers and disposes the image parts.
 */
using Talretec.Controls.Widgets;
using Talretec.Util;
using System;
using System.Windows;
using System.Windows.Input;

namespace Talretec.Controls.Native
{
    public class ObjectTreeViewItemImpl : TreeViewItemImpl
    {
        /// <summary>
        /// Template part "PART_EditBox", looked up only for the Object and ObjectLock styles; for
        /// other styles it stays null, and StartEdit then ignores edit requests.
        /// </summary>
        private System.Windows.Controls.TextBox partEditBox;
        private System.Windows.Controls.TextBlock partCaption;
        private CheckImageImpl lockedImage;
        private CheckBoxImpl rightImage;

        /// <summary>
        /// Set on caption mouse-down only when the item is selected and editable, and read on the
        /// matching left-button-up to decide whether to start editing; cleared whenever an edit is
        /// committed.
        /// </summary>
        private bool isClicked = false;
        /// <summary>
        /// Makes a second Dispose call return at once.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Nullable, so the value may be true, false or null, and it defaults to null; every change
        /// runs OnCheckedChanged.
        /// </summary>
        public static readonly DependencyProperty IsLockedProperty =
            DependencyProperty.Register("IsLocked", typeof(bool?), typeof(ObjectTreeViewItemImpl)
            , new FrameworkPropertyMetadata(null, OnCheckedChanged));
        /// <summary>
        /// Locked 여부
        /// </summary>
        public bool? IsLocked
        {
            get { return (bool?)GetValue(IsLockedProperty); }
            set { SetValue(IsLockedProperty, value); }
        }

        /// <summary>
        /// Defaults to false and is checked only on caption mouse-down, so a click never starts
        /// editing unless this is set; F2 does not consult it.
        /// </summary>
        public static readonly DependencyProperty IsEditableProperty =
            DependencyProperty.Register("IsEditable", typeof(bool), typeof(ObjectTreeViewItemImpl),
                new FrameworkPropertyMetadata(false));
        /// <summary>
        /// Editable 여부
        /// </summary>
        public bool IsEditable
        {
            get { return (bool)GetValue(IsEditableProperty); }
            set { SetValue(IsEditableProperty, value); }
        }

        /// <summary>
        /// The setter writes both the item's own IsSelected and the ObjectTreeViewImpl selection
        /// flag so the two stay in step; the getter reads IsSelected only.
        /// </summary>
        public bool IsSelectedItem
        {
            get
            {
                return IsSelected;
            }
            set
            {
                IsSelected = value;
                // Passes this item and the new value to ObjectTreeViewImpl's static setter.
                ObjectTreeViewImpl.SetIsItemSelected(this, value);
            }
        }

        static ObjectTreeViewItemImpl()
        {
            // Makes WPF look up the default style keyed to this type, which supplies the template
            // parts read in OnApplyTemplate.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ObjectTreeViewItemImpl), new FrameworkPropertyMetadata(typeof(ObjectTreeViewItemImpl)));
        }

        public ObjectTreeViewItemImpl(Talretec.Controls.Widgets.TreeViewItem owner) : base(owner)
        { }

        protected override void Dispose(bool disposing)
        {
            // Repeat calls are ignored.
            if (disposed) return;

            if (disposing)
            {
                // Runs before the part fields are nulled because UnregisterEvent needs those
                // references to detach the handlers.
                UnregisterEvent();

                this.partEditBox = null;
                this.partCaption = null;

                if (lockedImage != null)
                {
                    this.lockedImage.Dispose();
                    this.lockedImage = null;
                }

                if (rightImage != null)
                {
                    this.rightImage.Dispose();
                    this.rightImage = null;
                }
            }

            // The base dispose runs on both paths, and the flag is set only after it returns.
            base.Dispose(disposing);
            disposed = true;
        }

        private void UnregisterEvent()
        {
            if (partCaption != null)
            {
                partCaption.MouseDown -= partCaption_MouseDown;
                partCaption.MouseLeftButtonUp -= partCaption_MouseLeftButtonUp;
            }

            if(partEditBox != null)
            {
                partEditBox.LostFocus -= partEditBox_LostFocus;
                partEditBox.KeyDown -= partEditBox_KeyDown;
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The caption is looked up and hooked for every item style.
            partCaption = GetTemplateChild("Caption") as System.Windows.Controls.TextBlock;
            if (partCaption != null)
            {
                partCaption.MouseDown += partCaption_MouseDown;
                partCaption.MouseLeftButtonUp += partCaption_MouseLeftButtonUp;
            }

            // Only the Object and ObjectLock styles get the edit box and right image; only
            // ObjectLock also gets the lock image.
            if(TreeViewItemStyle == TreeViewItemStyle.Object||
                TreeViewItemStyle == TreeViewItemStyle.ObjectLock)
            {
                this.partEditBox = this.GetTemplateChild("PART_EditBox") as System.Windows.Controls.TextBox;

                partEditBox.LostFocus += partEditBox_LostFocus;
                partEditBox.KeyDown += partEditBox_KeyDown;

                if(TreeViewItemStyle == TreeViewItemStyle.ObjectLock)
                {
                    this.lockedImage = this.GetTemplateChild("PART_LockedImage") as CheckImageImpl;
                    if (this.lockedImage != null)
                    {
                        // The checked and unchecked pictures come from the owning engine's image
                        // manager.
                        this.lockedImage.CheckedImage = owner.Engine.ImageManager.GetImage("sm_lock.png");
                        this.lockedImage.UnCheckedImage = owner.Engine.ImageManager.GetImage("sm_unlock.png");
                    }
                }

                this.rightImage = this.GetTemplateChild("PART_RightImage") as CheckBoxImpl;
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Base key handling runs first; F2 then opens the edit box whether or not IsEditable
            // is set.
            base.OnKeyDown(e);

            switch(e.Key)
            {
                case Key.F2:
                    StartEdit();
                    break;
            }
        }
        
        private void partCaption_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Recorded on press and read on release, so releasing the button starts an edit only
            // if the item was selected and editable when it was pressed.
            if(IsSelectedItem && IsEditable)
            {
                isClicked = true;
            }
            else
            {
                isClicked = false;
            }
        }

        private void partEditBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Only Enter commits; other keys go on to the text box as normal typing.
            switch(e.Key)
            {
                case Key.Enter:
                    EndEdit();
                    isClicked = false;
                    break;
            }
        }

        private void partCaption_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The edit is skipped while Ctrl or Shift is held, so modified clicks do not open the
            // edit box.
            if(isClicked && !KeyUtil.IsCtrlPressed && !KeyUtil.IsShiftPressed)
            {
                StartEdit();
            }
        }

        private void partEditBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Losing focus also commits, so clicking elsewhere keeps the typed text; Handled stops
            // the event from bubbling further up.
            EndEdit();
            isClicked = false;
            e.Handled = true;
        }

        private void StartEdit()
        {
            // Does nothing when the current style has no edit box.
            if (partEditBox == null) return;
            partEditBox.Visibility = System.Windows.Visibility.Visible;
            // Focus moves into the box so typing lands there; leaving it later raises LostFocus,
            // which commits.
            partEditBox.Focus();
        }

        private void EndEdit()
        {
            // The box text is copied as it stands, so an empty box gives an empty caption; the box
            // itself is only hidden, not cleared.
            Caption = partEditBox.Text;
            partEditBox.Visibility = System.Windows.Visibility.Collapsed;
        }
    }
}
