/*
 * Provides the smart-tag paste options in three parts. A model holds three icon images, their
 * tooltips and the current paste option. A button runs an engine actor for its paste option when
 * pressed. A content control creates, feeds and disposes the model. SetData pushes the paste
 * choice and the text flag into the model, whose change notifications drive bindings. CleanImage
 * and Dispose release the images through the same property setters.
 */
using Lannelia.Controls.Widget;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Talretec.Controls;


namespace Hsl.Controls.Widget
{   
    public class HslSmartTagModel : INotifyPropertyChanged, System.IDisposable
    {
        private Talretec.Controls.Image sourceImage;
        public Talretec.Controls.Image SourceImage
        {
            get { return sourceImage; }
            // Releases the previous image and adds a reference to the new one. Assigning the same
            // instance again does nothing, so its RefCount is not raised twice. Setting null only
            // releases.
            set
            {
                if (sourceImage != value)
                {
                    if (sourceImage != null)
                        sourceImage.Dispose();

                    sourceImage = value;

                    if (sourceImage != null)
                        ++sourceImage.RefCount;
                }
            }
        }

        private Talretec.Controls.Image targetImage;
        /// <summary>
        /// Follows the same release-then-reference rule as SourceImage.
        /// </summary>
        public Talretec.Controls.Image TargetImage
        {
            get { return targetImage; }
            set
            {
                if (targetImage != value)
                {
                    if (targetImage != null)
                        targetImage.Dispose();

                    targetImage = value;

                    if (targetImage != null)
                        ++targetImage.RefCount;
                }
            }
        }

        private Talretec.Controls.Image textImage;
        /// <summary>
        /// Follows the same release-then-reference rule as SourceImage.
        /// </summary>
        public Talretec.Controls.Image TextImage
        {
            get { return textImage; }
            set
            {
                if (textImage != value)
                {
                    if (textImage != null)
                        textImage.Dispose();

                    textImage = value;

                    if (textImage != null)
                        ++textImage.RefCount;
                }
            }
        }


        public string SourceTooltip { get; set; }

        public string TargetTooltip { get; set; }

        public string TextTooltip { get; set; }

        private int m_PasteOption;
        public int PasteOption
        {
            get { return m_PasteOption; }
            // Raises PropertyChanged on every assignment, even when the value is unchanged.
            set
            {
                m_PasteOption = value;
                OnNotifyPropertyChanged("PasteOption");
            }
        }

        private bool m_IsContainText;
        public bool IsContainText
        {
            get { return m_IsContainText; }
            set
            {
                m_IsContainText = value;
                OnNotifyPropertyChanged("IsContainText");

            }
        }

        public HslSmartTagModel()
        {
            // All three images are loaded from the same file name. Each assignment increments the
            // RefCount of the image it receives.
            SourceImage = LanneliaControlEngineSite.Instance.Engine.ImageManager.GetImage("smarttag_original.png");
            TargetImage = LanneliaControlEngineSite.Instance.Engine.ImageManager.GetImage("smarttag_original.png");
            TextImage = LanneliaControlEngineSite.Instance.Engine.ImageManager.GetImage("smarttag_original.png");
            SourceTooltip = LanneliaControlEngineSite.Instance.Engine.StringManager.GetString("IDS_ORIGINAL_INSTANT_OPTION_TOOLTIP");
            TargetTooltip = LanneliaControlEngineSite.Instance.Engine.StringManager.GetString("IDS_CURRENT_INSTANT_OPTION_TOOLTIP");
            TextTooltip = LanneliaControlEngineSite.Instance.Engine.StringManager.GetString("IDS_ONLY_TEXT_INSTANT_OPTION_TOOLTIP");
        }

        #region IDisposable Support
        private bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Assigning null through the setters releases each image. The flag turns repeated Dispose
        /// calls into no-ops.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                // Free any other managed objects here.
                SourceImage = null;
                TargetImage = null;
                TextImage = null;
            }

            disposed = true;
        }
        #endregion



        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnNotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }


        /// <summary>
        /// Unlike Dispose, this method is not guarded by the disposed flag. Repeated calls do
        /// nothing more, because the setters skip a null-to-null assignment.
        /// </summary>
        public void CleanImage()
        {
            SourceImage = null;
            TargetImage = null;
            TextImage = null;
        }

    }


    /// <summary>
    /// A button whose Type holds a paste-option value. Pressing it runs the matching named actor
    /// through the engine.
    /// </summary>
    public class HslSmartTagButton : Button, System.IDisposable
    {
        #region property
        /// <summary>
        /// Compared against the integer values of the thumbnail view's PasteOption enum. Any other
        /// value makes a mouse press run nothing.
        /// </summary>
        public int Type { get; set; }
        #endregion property

        #region IDisposable Support
        private bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Only sets the flag, because the button holds no resources of its own.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
                return;

            disposed = true;
        }
        #endregion

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            // The actor runs on a press of any mouse button, after the base Button has processed
            // it.
            base.OnMouseDown(e);

            string actorName = string.Empty;
            switch (Type)
            {
                case (int)LanneliaThumbnailViewCtrl.PasteOption.ClipboardDataPasteOptionOriginal:
                    {
                        actorName = "SmartTagOriginal";
                    }
                    break;
                case (int)LanneliaThumbnailViewCtrl.PasteOption.ClipboardDataPasteOptionCurrenTheme:
                    {
                        actorName = "SmarttagCurrentTheme";
                    }
                    break;
                case (int)LanneliaThumbnailViewCtrl.PasteOption.ClipboardDataPasteOptionOnlyText:
                    {
                        actorName = "SmarttagTextOnly";
                    }
                    break;
                default:
                    return;
            }
            LanneliaControlEngineSite.Instance.Engine.ActorManager.Run(actorName);
        }
    }


    /// <summary>
    /// A content control that takes its default style from its own theme key. Its model is created
    /// in the constructor, so ViewModel is set from construction until Dispose.
    /// </summary>
    public class HslSmartTagCtrl : ContentControl, System.IDisposable
    {
        /// <summary>
        /// Registered with a null default. The constructor assigns a fresh model, which becomes the
        /// local value.
        /// </summary>
        public static readonly DependencyProperty ViewModelProperty =
            DependencyProperty.Register("ViewModel", typeof(HslSmartTagModel), typeof(HslSmartTagCtrl), new PropertyMetadata(null));

        public HslSmartTagModel ViewModel
        {
            get { return (HslSmartTagModel)GetValue(ViewModelProperty); }
            set { SetValue(ViewModelProperty, value); }
        }

        static HslSmartTagCtrl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(HslSmartTagCtrl), new FrameworkPropertyMetadata(typeof(HslSmartTagCtrl)));
        }

        public HslSmartTagCtrl()
        {
            ViewModel = new HslSmartTagModel();
        }
        #region IDisposable Support
        private bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Disposes the model before clearing the property, so its images are released. SetData
        /// needs a model and so must not be called after Dispose.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                // Free any other managed objects here.
                ViewModel.Dispose();
                ViewModel = null;
            }

            disposed = true;
        }
        #endregion

        /// <summary>
        /// Each of the two assignments raises its own PropertyChanged, PasteOption first and then
        /// IsContainText.
        /// </summary>
        public void SetData(int pasteOption, bool isContainText)
        {
            ViewModel.PasteOption = pasteOption;
            ViewModel.IsContainText = isContainText;
        }

        public void CleanImage()
        {
            if (ViewModel != null)
            {
                ViewModel.CleanImage();
            }
        }
    }
}
