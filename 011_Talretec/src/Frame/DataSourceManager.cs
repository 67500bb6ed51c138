/*
 * Holds the DataSource objects of a FrameEngine by id, loaded in two stages from its UxXmlLoader.
 * The always-loaded set is read on first access. Delayed entries are then merged in, either at
 * once or on a background thread started by the first FrameManager.FirstFrameLoaded event. Every
 * entry this manager adds gets its RefCount raised by one, and Dispose lowers it by one before
 * disposing. A lookup that misses before the delayed stage has run loads it synchronously, and
 * reads join a running background loader first.
 */
using System;
using System.Collections.Generic;

using System.Linq;

using Talretec.Controls;
using Talretec.Controls.Views;
using System.Threading;
using System.Windows;
using Talretec.Util;

namespace Talretec.Frame
{
    public sealed class DataSourceManager : IDisposable
    {
        Thread delayLoadThread = null;

        bool isLoadedDelayDataSources = false;
        IDictionary<string, DataSource> dataSources = null;
        bool disposed = false;

        private IDictionary<string, DataSource> DataSources
        {
            get
            {
                if (dataSources == null)
                {
                    InitInternal();
                }
                // Joins the loader before returning, so a caller does not read the dictionary
                // while entries are still being merged into it.
                if (delayLoadThread != null && delayLoadThread.IsAlive)
                {
                    delayLoadThread.Join();
                }
                return dataSources;
            }
        }

        private FrameEngine FrameEngine { get; set; }


        public DataSourceManager(FrameEngine engine)
        {
            FrameEngine = engine;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (disposed == false)
            {
                if (disposing == true)
                {
                    // Managed 객체 해제
                    if(dataSources != null)
                    {
                        foreach (DataSource dataSource in dataSources.Values)
                        {
                            // Drops this manager's reference before disposing, balancing the
                            // increment made when the entry was loaded.
                            dataSource.RefCount -= 1;
                            dataSource.Dispose();
                        }
                        dataSources = null;
                    }

                    if (delayLoadThread != null)
                    {
                        if (delayLoadThread.IsAlive)
                        {
                            try
                            {
                                delayLoadThread.Abort();
                            }
                            catch
                            {

                            }
                        }
                        delayLoadThread = null;
                    }

                    FrameEngine = null;
                }

                disposed = true;
            }
        }

        /// <summary>
        /// Clears both stages so the next DataSources read reloads them through InitInternal.
        /// </summary>
        public void Init()
        {
            if (dataSources != null)
            {
                dataSources = null;
            }
            isLoadedDelayDataSources = false;
        }

        /// <summary>
        /// 정적으로 콘솔 앱으로 사용하는 경우는 이 명령을 호출해줘야함.
        /// </summary>
        public void InitInternal()
        {
            LoadDataSources();
            // Delayed entries load at once when the main window is already a FrameWindowImpl, or
            // in ActiveX mode; otherwise they load after the first frame has loaded.
            if ((Application.Current != null && Application.Current.MainWindow is Talretec.Controls.Native.FrameWindowImpl)
                || FrameEngine.ControlEngine.ActiveXMode == true)
            {
                LoadDelayDataSources();
            }
            else
            {
                FrameEngine.FrameManager.FirstFrameLoaded += FrameManager_FirstFrameLoaded;
            }
        }

        /// <summary>
        /// Returns null for a null or empty id. A miss before the delayed stage has run loads that
        /// stage synchronously here and retries once.
        /// </summary>
        public DataSource GetAt(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return null;
            }

            DataSource dataSource = null;
            if(DataSources.TryGetValue(id, out dataSource))
            {
                return dataSource;
            }

            if(isLoadedDelayDataSources == false)
            {
                LoadDelayDataSources();
                if (DataSources.TryGetValue(id, out dataSource))
                {
                    return dataSource;
                }
            }

            return null;
        }

        private void LoadDataSources()
        {
            // Each loaded entry gains one reference held by this manager.
            dataSources = FrameEngine.UxXmlLoader.LoadDataSources();
            if(dataSources != null)
            {
                foreach (DataSource dataSource in dataSources.Values)
                {
                    dataSource.RefCount += 1;
                }
            }
        }

        private void LoadDelayDataSources()
        {
            var delayDataSources = FrameEngine.UxXmlLoader.LoadDelayDataSources();
            if (delayDataSources == null)
            {
                return;
            }
            foreach (KeyValuePair<string, DataSource> item in delayDataSources)
            {
                // Ids already present keep their existing entry, and only entries actually added
                // gain a reference, so the decrement in Dispose matches.
                if (dataSources.ContainsKey(item.Key) == false)
                {
                    DataSource dataSource = item.Value;
                    dataSource.RefCount += 1;
                    dataSources.Add(item.Key, item.Value);
                }
            }

            // Logs the size of the delayed list, duplicates included. The flag is set only after
            // the merge and stays false if the loader returned null.
            ProfileUtil.Current(delayDataSources.Count.ToString() + "개의 DataSource가 지연 목록으로부터 로드됨");

            isLoadedDelayDataSources = true;
        }

        private void FrameManager_FirstFrameLoaded(object sender, EventArgs e)
        {
            if (isLoadedDelayDataSources == false)
            {
                // Starts the merge in the background, then unsubscribes so this handler runs once
                // per subscription.
                delayLoadThread = new Thread(LoadDelayDataSources);
                delayLoadThread.IsBackground = true;
                delayLoadThread.Start();
            }
            FrameEngine.FrameManager.FirstFrameLoaded -= FrameManager_FirstFrameLoaded;
        }
    }
}
