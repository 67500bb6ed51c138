/*
 * Caches resource dictionaries by source Uri in a static table, so each source is loaded once and
 * later instances merge the cached copy.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Talretec.Controls.Xaml
{
    /// <summary>
    /// ResourceDictionary s Source 중복을 방지
    /// </summary>
    public class SharedResourceDictionary : ResourceDictionary
    {
        public static Dictionary<Uri, ResourceDictionary> sharedDictionaries = new Dictionary<Uri, ResourceDictionary>();

        private Uri sourceUri;

        public new Uri Source
        {
            get { return sourceUri; }
            set
            {
                sourceUri = value;
                // The first instance with a Uri loads it and becomes the cached entry for that
                // Uri.
                if (!sharedDictionaries.ContainsKey(value))
                {
                    base.Source = value;
                    sharedDictionaries.Add(value, this);
                }
                else
                    MergedDictionaries.Add(sharedDictionaries[value]);
            }
        }
    }
}
