/*
 * Hands out updater objects by name, creating each on first request through an UpdaterFactory and
 * caching it for later requests. It also forwards whole-frame updates to the engine's FrameSite.
 * Cached updaters that implement IDisposable are disposed with the manager.
 */
using System;
using System.Collections.Generic;
using Talretec.Controls.Native;
using Talretec.Controls.Views;


namespace Talretec.Controls.Manager
{
    public sealed class UpdaterManager : IDisposable
    {
        public UpdaterManager(Talretec.Controls.Engine engine)
        {
            this.updaterFactory = new UpdaterFactory();
            this.updaters = new Dictionary<string, IUpdater>();
            this.Engine = engine;
        }

        #region Properties
        public Talretec.Controls.Engine Engine { get; private set; }
        #endregion

        #region IDisposable Implementation
        public void Dispose()
        {
            this.Dispose(true);
        }

        private bool disposed = false;

        private void Dispose(bool disposing)
        {
            if (this.disposed)
                return;

            if (disposing)
            {
                if (this.updaters != null)
                {
                    foreach (var item in this.updaters)
                    {
                        if (item.Value is IDisposable)
                        {
                            (item.Value as IDisposable).Dispose();
                        }
                    }

                    this.updaters.Clear();

                    this.updaters = null;
                }

                this.Engine = null;
            }

            this.disposed = true;
        }
        #endregion

        #region Private Member Variables
        private Dictionary<string, IUpdater> updaters = null;

        UpdaterFactory updaterFactory = null;
        #endregion

        #region Public Proeprties
        /// <summary>
        /// Factory for creating command executor(updater)
        /// </summary>
        public UpdaterFactory UpdaterFactory
        {
            get { return this.updaterFactory; }
            set
            {
                // Null is ignored, so the factory can be replaced but not cleared.
                if (value == null)
                    return;

                this.updaterFactory = value;
            }
        }
        #endregion

        /// <summary>
        /// update executor의 인스턴스를 리턴한다.
        /// </summary>
        /// <param name="updaterName">update executor(updater) 이름</param>
        /// <returns>updater instance</returns>
        public IUpdater GetAt(string updaterName)
        {
            // Empty names give null and a cached updater is returned as is. A name the factory
            // cannot create gives null without caching anything, so the factory is asked again
            // next time.
            if (string.IsNullOrEmpty(updaterName))
                return null;

            IUpdater updater = null;
            if (this.updaters.TryGetValue(updaterName, out updater))
                return updater;

            updater = this.updaterFactory.Create(updaterName);
            if (updater == null)
                return null;

            try
            {
                // If Add throws because the name is already present, the updater stored under that
                // name is returned instead of the new one.
                this.updaters.Add(updaterName, updater);
            }
            catch (Exception)
            {
                if (this.updaters.TryGetValue(updaterName, out updater))
                {
                    return updater;
                }
            }

            return updater;
        }

        /// <summary>
        /// 프레임의 모든 컨테이너의 widget을 업데이트한다.
        /// </summary>
        /// <param name="flag">UpdateType</param>
        public void Update(int flag, FrameWindow.UpdatePriority updatePriority = FrameWindow.UpdatePriority.Loaded)
        {
            // The flag and priority pass through unchanged; FrameSite decides what gets updated.
            Engine.FrameSite.Update(flag, updatePriority);
        }
    }
}
