/*
 * Holds the marker image and localized caption for the user tab type chosen on a ruler, and tells
 * bound views when they change. The constructor loads four marker images through the engine's
 * image and path services. Setting UserTabType then points UserTabImage at one of them and fetches
 * the matching caption. The four loaded images are held through setters that call Dispose on the
 * image being replaced and raise RefCount on the new one, so InitRulerImage and Dispose both go
 * through them. ChangedSkin reloads the four images and reapplies the stored type.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Talretec.Controls;

namespace Lannelia.Controls.ViewModel {
    public class LanneliaCenterRulerViewModel : IDisposable, INotifyPropertyChanged {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Starts at 0, which the setter's switch ignores, so UserTabImage stays null and the
        /// caption stays empty until a value from 2 to 5 is assigned.
        /// </summary>
        private int userTabType;
        public int UserTabType {
            get { return userTabType; }
            // The value is stored before the switch, so an unmatched value such as 7 is still
            // kept, but the setter returns early with the image, caption and UserTabType
            // notification all unchanged. Values 2, 3, 4 and 5 select the left, center, right and
            // point images. For example, 3 sets UserTabImage to UserTabCenterImage, looks up the
            // center caption, and raises three notifications: image, caption, then type.
            set {
                userTabType = value;
                switch (userTabType) {
                    case 2:
                        this.UserTabImage = this.UserTabLeftImage;
                        this.UserTabCaption = this.Engine.StringManager.GetString(@"IDS_RULLER_USERTABTYPE_LEFT");
                        break;
                    case 3:
                        this.UserTabImage = this.UserTabCenterImage;
                        this.UserTabCaption = this.Engine.StringManager.GetString(@"IDS_RULLER_USERTABTYPE_CENTER");
                        break;
                    case 4:
                        this.UserTabImage = this.UserTabRightImage;
                        this.UserTabCaption = this.Engine.StringManager.GetString(@"IDS_RULLER_USERTABTYPE_RIGHT");
                        break;
                    case 5:
                        this.UserTabImage = this.UserTabPointImage;
                        this.UserTabCaption = this.Engine.StringManager.GetString(@"IDS_RULLER_USERTABTYPE_POINT");
                        break;
                    default:
                        return;
                }
                this.OnNotifyPropertyChanged("UserTabType");
            }
        }
        private Image userTabImage;
        /// <summary>
        /// Unlike the four marker properties, this setter neither disposes nor counts references.
        /// It only holds one of those images, shared with them, and it notifies on every
        /// assignment, even of the same image.
        /// </summary>
        public Image UserTabImage {
            get { return this.userTabImage; }
            set {
                this.userTabImage = value;
                OnNotifyPropertyChanged("UserTabImage");
            }
        }
        public string UserTabCaption {
            get { return this.userTabCaption; }
            set {
                this.userTabCaption = value;
                OnNotifyPropertyChanged("UserTabCaption");
            }
        }
        private string userTabCaption = string.Empty;
        /// <summary>
        /// Engine is stored first because InitRulerImage reads it; a null engine makes that call
        /// throw NullReferenceException.
        /// </summary>
        public LanneliaCenterRulerViewModel(Engine engine) {
            this.Engine = engine;
            InitRulerImage();
        }

        private Engine Engine { get; set; }
        private Image userTabLeftImage;
        /// <summary>
        /// All four marker properties follow the same pattern. Assigning the instance already held
        /// does nothing. Otherwise the held image has Dispose called, the new one is stored and its
        /// RefCount is raised, so assigning null just releases the old image. These setters raise
        /// no notification; views see the change only through UserTabImage.
        /// </summary>
        private Image UserTabLeftImage {
            get { return this.userTabLeftImage; }
            set {
                if(this.userTabLeftImage != value) {
                    if(null != this.userTabLeftImage) {
                        this.userTabLeftImage.Dispose();
                    }
                    userTabLeftImage = value;
                    if(null != this.userTabLeftImage) {
                        this.userTabLeftImage.RefCount++;
                    }
                }
            }
        }
        private Image userTabRightImage;
        private Image UserTabRightImage {
            get { return this.userTabRightImage; }
            set {
                if(this.userTabRightImage != value) {
                    if(null != this.userTabRightImage) {
                        this.userTabRightImage.Dispose();
                    }
                    this.userTabRightImage = value;
                    if(null != this.userTabRightImage) {
                        this.userTabRightImage.RefCount++;
                    }
                }
            }
        }
        private Image userTabCenterImage;
        private Image UserTabCenterImage {
            get { return this.userTabCenterImage; }
            set {
                if(this.userTabCenterImage != value) {
                    if(null != this.userTabCenterImage) {
                        this.userTabCenterImage.Dispose();
                    }
                    this.userTabCenterImage = value;
                    if(null != this.userTabCenterImage) {
                        this.userTabCenterImage.RefCount++;
                    }
                }
            }
        }
        private Image userTabPointImage;
        private Image UserTabPointImage {
            get { return this.userTabPointImage; }
            set {
                if(this.userTabPointImage != value) {
                    if(null != this.userTabPointImage) {
                        this.userTabPointImage.Dispose();
                    }
                    this.userTabPointImage = value;
                    if(null != this.userTabPointImage) {
                        this.userTabPointImage.RefCount++;
                    }
                }
            }
        }

        #region IDisposable 멤버

        private bool disposed = false;
        public void Dispose() {
            Dispose(true);
        }
        /// <summary>
        /// Only the first call does work, and with disposing false only the flag is set. Nulling
        /// the four marker properties through their setters disposes each held image. UserTabImage
        /// is then only cleared and notified, since it shares one of them. Engine is dropped last,
        /// so InitRulerImage or ChangedSkin after this would throw.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if(this.disposed)
                return;

            if(disposing) {
                this.UserTabLeftImage = null;
                this.UserTabRightImage = null;
                this.UserTabCenterImage = null;
                this.UserTabPointImage = null;
                this.UserTabImage = null;

                this.Engine = null;
            }
            this.disposed = true;
        }

        #endregion

        /// <summary>
        /// Only the four marker images are reloaded. UserTabImage is then refreshed by assigning
        /// the current UserTabType again.
        /// </summary>
        public void ChangedSkin() {
            InitRulerImage();
            // Needed because UserTabImage still references the previous image, which the marker
            // setters dispose whenever a different one was loaded; reassigning re-runs the switch
            // for types 2 to 5. With the type still at its initial 0, nothing is refreshed.
            this.UserTabType = this.userTabType;
        }

        private void OnNotifyPropertyChanged(string propertyName) {
            // Raises nothing when no handler is attached.
            if(PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Each resource key is turned into a path by the framework, lowercased, and loaded by the
        /// image manager. Assigning through the properties releases any held image that a different
        /// instance replaces.
        /// </summary>
        private void InitRulerImage() {
            UserTabLeftImage = this.Engine.ImageManager.GetFullPathImage(this.Engine.Framework.GetPathName(@"IDB_RULER_LEFT_TAB").ToLower());
            UserTabRightImage = this.Engine.ImageManager.GetFullPathImage(this.Engine.Framework.GetPathName(@"IDB_RULER_RIGHT_TAB").ToLower());
            UserTabCenterImage = this.Engine.ImageManager.GetFullPathImage(this.Engine.Framework.GetPathName(@"IDB_RULER_CENTER_TAB").ToLower());
            UserTabPointImage = this.Engine.ImageManager.GetFullPathImage(this.Engine.Framework.GetPathName(@"IDB_RULER_DECIMAL_TAB").ToLower());
        }
    }
}
