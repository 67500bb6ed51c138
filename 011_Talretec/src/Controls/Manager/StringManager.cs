/*
 * Looks up UI strings by id in three WPF resource dictionaries (general, dialog and tooltip) and
 * expands %$ variables through the engine's StringVariables. The dictionaries and the app name
 * load together on first use through InitInternal, and Init drops them so the next access loads
 * again. InitInternal calls StringVariables.Init with this manager, and the variable lookups come
 * back through GetString with variables ignored.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;

namespace Talretec.Controls.Manager
{
    public sealed class StringManager : IDisposable
    {
        public StringManager(Talretec.Controls.Engine engine)
        {
            this.Engine = engine;
        }

        public bool IsCultureChanged { get; set; }
        public string ChangedCulture { get; set; }

        private ResourceDictionary stringResourceDic = null;
        private ResourceDictionary StringResourceDic
        {
            get
            {
                // Any of the lazy getters loads all three dictionaries and the app name at once.
                if (this.stringResourceDic == null)
                    InitInternal();

                return this.stringResourceDic;
            }
        }

        private ResourceDictionary dlgStringResourceDic = null;
        private ResourceDictionary DlgStringResourceDic
        {
            get
            {
                if (this.dlgStringResourceDic == null)
                    InitInternal();

                return this.dlgStringResourceDic;
            }
        }

        private ResourceDictionary tooltipStringResourceDic = null;
        private ResourceDictionary TooltipStringResourceDic
        {
            get
            {
                if (this.tooltipStringResourceDic == null)
                    InitInternal();

                return this.tooltipStringResourceDic;
            }
        }

        private string appName = null;

        private bool disposed = false;

        public string AppName
        {
            get
            {
                if (this.appName == null)
                    InitInternal();

                return this.appName;
            }
        }

        public string ProductName
        {
            get
            {
                return Engine.StringVariables.GetAt("%$ProductName;");
            }
        }

        public string HelpText { get; private set; }

        private Engine Engine { get; set; }


        /// <summary>
        /// 문자열 초기화
        /// </summary>
        public void Init()
        {
            // Clears only the cached strings, which reload on the next access; HelpText keeps its
            // last value.
            this.stringResourceDic = null;
            this.dlgStringResourceDic = null;
            this.tooltipStringResourceDic = null;
            this.appName = null;
        }

        public void InitInternal()
        {
            // Returns at once if anything is loaded, so a partly failed load is not retried; Init
            // must be called first to force a reload.
            if (this.stringResourceDic != null || this.dlgStringResourceDic != null || this.tooltipStringResourceDic != null || this.appName != null)
                return;

            if (File.Exists(this.Engine.PathManager.StringResourcePath))
            {
                try
                {
                    // Each dictionary is created before its Source is set, so a failing Uri leaves
                    // that one empty instead of null, and the other two still load.
                    this.stringResourceDic = new ResourceDictionary();
                    this.stringResourceDic.Source = new Uri(Engine.PathManager.StringResourceUri, UriKind.Relative);
                }
                catch (Exception)
                {
                }
                try
                {
                    this.dlgStringResourceDic = new ResourceDictionary();
                    this.dlgStringResourceDic.Source = new Uri(Engine.PathManager.DlgStringResourceUri, UriKind.Relative);
                }
                catch (Exception)
                {
                }
                try
                {
                    this.tooltipStringResourceDic = new ResourceDictionary();
                    this.tooltipStringResourceDic.Source = new Uri(Engine.PathManager.ToolTipStringResourceUri, UriKind.Relative);
                }
                catch (Exception)
                {
                }

                // Variables are initialised after the dictionaries exist, since resolving
                // %$AppName; calls back into GetString; the null checks above then keep that call
                // from reloading.
                Engine.StringVariables.Init(this, Engine.Framework);
                this.appName = Engine.StringVariables.GetAt("%$AppName;");

                this.HelpText = GetString("IDS_HelpText", ContainerType.HelpToolTip, false);
            }
            else
            {
                // Without the string resource file all three dictionaries stay empty and appName
                // stays null, so every lookup returns an empty string and AppName keeps returning
                // null.
                this.stringResourceDic = new ResourceDictionary();
                this.dlgStringResourceDic = new ResourceDictionary();
                this.tooltipStringResourceDic = new ResourceDictionary();
            }
        }

        #region IDisposable Implementation
        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (this.disposed)
                return;

            if (disposing)
            {
                this.stringResourceDic = null;
                this.dlgStringResourceDic = null;
                this.tooltipStringResourceDic = null;

                this.Engine = null;
            }

            this.disposed = true;
        }
        #endregion

        public string GetString(string id, bool ignoreVariable = false)
        {
            return GetString(id, ContainerType.None, ignoreVariable);
        }
        /// <summary>
        /// Dialog ids are searched in the dialog dictionary, then the general one; tooltip ids only
        /// in the tooltip one; all others in the general one, then the dialog one.
        /// </summary>
        public string GetString(string id, ContainerType containerType, bool ignoreVariable = false)
        {
            if (string.IsNullOrEmpty(id))
                return string.Empty;

            string value = string.Empty;
            if (containerType == ContainerType.Dialog)
                value = Find(id, DlgStringResourceDic, StringResourceDic);
		    else if (containerType == ContainerType.HelpToolTip)
                value = Find(id, TooltipStringResourceDic);
            else
                value = Find(id, StringResourceDic, DlgStringResourceDic);

            if (string.IsNullOrEmpty(value))
                return value;

            if (ignoreVariable)
                return value;

            // Values without "%$" skip variable expansion; for example "%$AppName; Help" has its
            // token replaced with the resolved app name.
            if (value.IndexOf("%$") == -1)
                return value;

            StringBuilder sb = new StringBuilder(value);
            Engine.StringVariables.Apply(ref sb);
            return sb.ToString();
        }

        public string GetFormatString(string id, ContainerType containerType = ContainerType.None)
        {
            return StringFormatConverter.ToCSharpFormat(GetString(id, containerType));
        }

        /// <summary>
        /// Searches each dictionary's own keys, then its merged dictionaries, before moving to the
        /// next dictionary, so the first match wins. A value that is not a string comes back null,
        /// and a lookup that throws gives an empty string.
        /// </summary>
        private string Find(string id, params ResourceDictionary[] targetDics)
        {
            if ((string.IsNullOrEmpty(id) == true) ||
                (targetDics == null || targetDics.Length == 0))
                return string.Empty;

            try
            {
                foreach (var target in targetDics)
                {
                    if (target != null)
                    {
                        if (target.Contains(id))
                            return target[id] as string;
                    }

                    if (target != null)
                    {
                        // There is no key in target ResourceDictionary, then merged dics.
                        foreach (ResourceDictionary dic in target.MergedDictionaries)
                        {
                            if (dic.Contains(id))
                                return dic[id] as string;
                        }
                    }
                }
            }
            catch
            {
                return string.Empty;
            }

            return string.Empty;
        }
    }
}
