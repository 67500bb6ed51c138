/*
 * Replaces %$ tokens such as "%$AppName;" in strings with text read from resource keys. Each token
 * maps to a Variable holding its resource key and a cached result. GetAt resolves one token on
 * first use through the StringManager given to Init, and Apply expands every registered token in a
 * StringBuilder. Init must run before GetAt or Apply, since resolving a token needs that
 * StringManager.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Talretec.Controls.Manager
{
    public class StringVariables : IDisposable
    {
        #region Constructors and Destructor
        public StringVariables()
        {
            this.Collection = new Dictionary<string, Variable>();
        }
        #endregion

        #region IDisposable Implementation
        public void Dispose()
        {
            Dispose(true);
        }

        private bool disposed = false;
        private void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                this.Collection = null;
                this.StringManager = null;
            }

            disposed = true;
        }
        #endregion

        #region Properties
        private Dictionary<string, Variable> Collection { get; set; }
        private StringManager StringManager { get; set; }
        #endregion

        #region Class Variable
        /// <summary>
        /// RealValue null means not yet resolved; once resolved it stays cached until Add
        /// re-registers the token or OnInit clears the collection.
        /// </summary>
        private class Variable
        {
            public string ResourceKey { get; set; }
            public string RealValue { get; set; }

            public Variable(string resourceKey)
            {
                ResourceKey = resourceKey;
            }
        }
        #endregion

        /// <summary>
        /// 초기화 함수
        /// </summary>
        public void Init(StringManager stringManager, Framework framework)
        {
            // Stores the manager before OnInit so that later lookups have it; OnInit itself reads
            // only the PrivateLabel option.
            this.StringManager = stringManager;
            OnInit(framework);
        }

        /// <summary>
        /// 변수 초기화 함수
        /// </summary>
        protected virtual void OnInit(Framework framework)
        {
            // Clearing first drops every cached value, so a repeated Init re-reads all tokens;
            // subclasses can override OnInit to register a different set.
            this.Collection.Clear();

            // PrivateLabel values "9" and "10" pick the _TalroTo resource keys; every other
            // value, including a missing option, picks the default keys.
            if(framework.GetOptionString("PrivateLabel")=="9" || framework.GetOptionString("PrivateLabel") == "10")
            {
                this.Add("%$AppName;", "IDS_AppName");
                this.Add("%$HWordName;", "IDS_HWord_TalroTo");
                this.Add("%$HShowName;", "IDS_HShow_TalroTo");
                this.Add("%$HCellName;", "IDS_HCell_TalroTo");
                this.Add("%$HwpName;", "IDS_Hwp_TalroTo");
                this.Add("%$HpdfName;", "IDS_Hpdf_TalroTo");
                this.Add("%$CompanyName;", "IDS_TalretecCompany_TalroTo");
                this.Add("%$ProductName;", "IDS_HOfficeProduct_TalroTo");
                this.Add("%$OfficeName;", "IDS_HOffice_TalroTo");
            }
            else
            {
                this.Add("%$AppName;", "IDS_AppName");
                this.Add("%$HWordName;", "IDS_HWord");
                this.Add("%$HShowName;", "IDS_HShow");
                this.Add("%$HCellName;", "IDS_HCell");
                this.Add("%$HwpName;", "IDS_Hwp");
                this.Add("%$HpdfName;", "IDS_Hpdf");
                this.Add("%$CompanyName;", "IDS_TalretecCompany");
                this.Add("%$ProductName;", "IDS_HOfficeProduct");
                this.Add("%$OfficeName;", "IDS_HOffice");
            }
        }

        /// <summary>
        /// 문자열에서 변수들을 일괄 교체한다.
        /// </summary>
        /// <param name="sb">변수들을 교체할 문자열</param>
        public void Apply(ref StringBuilder sb)
        {
            foreach (KeyValuePair<string, Variable> item in this.Collection)
            {
                // Tokens with a resource key but no cached value are resolved first, so the
                // replacement text is the cached result.
                if (item.Value.RealValue == null &&
                    item.Value.ResourceKey != null)
                {
                    this.GetAt(item.Key);
                }
                sb.Replace(item.Key, item.Value.RealValue);
            }
        }

        /// <summary>
        /// 변수 추가
        /// </summary>
        /// <param name="key">변수 이름</param>
        /// <param name="resourceKey">resource dictionary에 사용되는 key값</param>
        public void Add(string key, string resourceKey)
        {
            Variable value = null;
            // Re-registering a token replaces its resource key and drops the cached value, instead
            // of throwing on the duplicate key.
            if (this.Collection.TryGetValue(key, out value))
            {
                value.ResourceKey = resourceKey;
                value.RealValue = null;
                return;
            }

            this.Collection.Add(key, new Variable(resourceKey));
        }

        /// <summary>
        /// 문자열에서 변수들을 일괄 교체한 후의 문자열을 리턴한다.
        /// Apply()은 복수개의 key를 한번에 교체하고 이 함수는 key 1개의 값을 교체한다.
        /// </summary>
        /// <param name="key">일괄 교체할 key</param>
        /// <returns></returns>
        public string GetAt(string key)
        {
            if (string.IsNullOrEmpty(key))
                return string.Empty;

            Variable value = null;
            if (this.Collection.TryGetValue(key, out value))
            {
                if (value.RealValue != null)
                {
                    return value.RealValue;
                }

                // Looked up with variables ignored, so StringManager does not call Apply back
                // while this token is being resolved.
                string at = this.StringManager.GetString(value.ResourceKey, true);
                // A missing resource, or one whose text is the token itself, caches the token, so
                // the placeholder stays visible unchanged.
                if (string.IsNullOrEmpty(at))
                {
                    value.RealValue = key;
                }
                else if (at == key)
                {
                    value.RealValue = key;
                }
                else
                {
                    // A resource value containing "%$" has the registered keys inside it replaced
                    // once more; a key referring back to itself is left as its own text.
                    if (at.IndexOf("%$") != -1)
                    {
                        // Caching the token before the nested Apply means a self-reference is
                        // replaced by the token instead of recursing. E.g. if IDS_HOfficeProduct
                        // reads "%$CompanyName; Office", the company token is resolved and the
                        // combined result is cached.
                        value.RealValue = key;
                        StringBuilder nested = new StringBuilder(at);
                        this.Apply(ref nested);
                        at = nested.ToString();
                    }

                    value.RealValue = at;
                }

                return value.RealValue;
            }

            // Unregistered tokens give an empty string and are not added.
            return string.Empty;
        }
    }
}
