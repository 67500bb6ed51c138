/*
 * Keeps owner-drawn effect thumbnail images in a three-level map of document id, action id and
 * index, and disposes them when they are evicted or cleared. AddImageEffectThumbnail stores an
 * image only for a new index, then trims the map to MaxUniqueId document ids by evicting one other
 * document. GetImageEffectThumbnailSet hands out the live per-action dictionary. Removal walks
 * down the levels, disposing each image and then clearing each inner dictionary, and Dispose runs
 * that for everything before dropping the map.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Talretec.Controls.Manager
{
    public sealed class OwnerDrawImageEffectThumbnailManager : IDisposable
    {
        /// <summary>
        /// Cap on the number of document ids kept; going past it evicts one other document's
        /// thumbnails.
        /// </summary>
        private const int MaxUniqueId = 100;

        /// <remarks>
        /// <para>key : Document.UniqueId</para>
        /// <para>value</para>
        /// <para>  key : ActionId (EditEffectFormatAction, ...)</para>
        /// <para>  value : Index</para>
        /// </remarks>
        private Dictionary<string, Dictionary<int, Dictionary<int, Image>>> map = new Dictionary<string, Dictionary<int, Dictionary<int, Image>>>();
        private bool disposed;

        public OwnerDrawImageEffectThumbnailManager()
        {
        }

        public void Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// After Dispose the map is null, but AddImageEffectThumbnail and
        /// GetImageEffectThumbnailSet both recreate an empty one when called.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                this.RemoveAll();
                this.map = null;
            }

            this.disposed = true;
        }

        /// <summary>
        /// Null or empty ids are ignored. An existing index keeps its image, and the new one is
        /// neither stored nor disposed here.
        /// </summary>
        public void AddImageEffectThumbnail(string uniqueId, int actionId, int index, Image image)
        {
            if (this.map == null)
            {
                this.map = new Dictionary<string, Dictionary<int, Dictionary<int, Image>>>();
            }

            if (string.IsNullOrEmpty(uniqueId))
            {
                return;
            }

            if (!this.map.ContainsKey(uniqueId))
            {
                this.map.Add(uniqueId, new Dictionary<int, Dictionary<int, Image>>());
            }

            if (this.map[uniqueId] == null)
            {
                return;
            }

            if (!this.map[uniqueId].ContainsKey(actionId))
            {
                this.map[uniqueId].Add(actionId, new Dictionary<int, Image>());
            }

            if (this.map[uniqueId][actionId] == null)
            {
                return;
            }

            if (!this.map[uniqueId][actionId].ContainsKey(index))
            {
                this.map[uniqueId][actionId].Add(index, image);
            }

            // Example: adding a 101st document id makes Count 101, which is over 100, so one other
            // id is disposed and removed, bringing the count back to 100. The id just added is
            // skipped.
            if (OwnerDrawImageEffectThumbnailManager.MaxUniqueId < this.map.Count)
            {
                foreach (var key in this.map.Keys)
                {
                    if (string.IsNullOrEmpty(key) || key.Equals(uniqueId))
                    {
                        continue;
                    }

                    this.RemoveImageEffectThumbnail(key);
                    // Removing an entry during the foreach is followed at once by break, so
                    // enumeration does not continue over the changed dictionary.
                    this.map.Remove(key);
                    break;
                }
            }
        }

        /// <summary>
        /// Returns the stored dictionary itself, not a copy, or null when either id is unknown.
        /// </summary>
        public Dictionary<int, Image> GetImageEffectThumbnailSet(string uniqueId, int actionId)
        {
            if (this.map == null)
            {
                this.map = new Dictionary<string, Dictionary<int, Dictionary<int, Image>>>();
            }

            if (string.IsNullOrEmpty(uniqueId))
            {
                return null;
            }

            if (!this.map.ContainsKey(uniqueId))
            {
                return null;
            }

            var actionIdMap = this.map[uniqueId];
            if (actionIdMap == null)
            {
                return null;
            }

            if (!actionIdMap.ContainsKey(actionId))
            {
                return null;
            }

            return actionIdMap[actionId];
        }

        /// <summary>
        /// Disposes every image and then empties the top level. The per-document dictionaries are
        /// cleared rather than removed one by one.
        /// </summary>
        public void RemoveAll()
        {
            if (this.map != null)
            {
                foreach (string uniqueId in this.map.Keys)
                {
                    this.RemoveImageEffectThumbnail(uniqueId);
                }

                this.map.Clear();
            }
        }

        /// <summary>
        /// Disposes the images of each action, then clears the document's action table. The
        /// document key stays until the caller removes it.
        /// </summary>
        private void RemoveImageEffectThumbnail(string uniqueId)
        {
            if (this.map == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(uniqueId))
            {
                return;
            }

            if (!this.map.ContainsKey(uniqueId))
            {
                return;
            }

            if (this.map[uniqueId] != null)
            {
                foreach (int actionId in this.map[uniqueId].Keys)
                {
                    this.RemoveImageEffectThumbnail(uniqueId, actionId);
                }

                this.map[uniqueId].Clear();
            }
        }

        private void RemoveImageEffectThumbnail(string uniqueId, int actionId)
        {
            if (this.map == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(uniqueId))
            {
                return;
            }

            if (!this.map.ContainsKey(uniqueId))
            {
                return;
            }

            if (this.map[uniqueId] == null)
            {
                return;
            }

            if (!this.map[uniqueId].ContainsKey(actionId))
            {
                return;
            }

            if (this.map[uniqueId][actionId] != null)
            {
                // Each image is disposed in place while iterating. The index dictionary is cleared
                // only after the loop, because entries cannot be removed during enumeration.
                foreach (int index in this.map[uniqueId][actionId].Keys)
                {
                    this.RemoveImageEffectThumbnail(uniqueId, actionId, index);
                }

                this.map[uniqueId][actionId].Clear();
            }
        }

        /// <summary>
        /// Only disposes the image. The entry stays in its dictionary until the caller clears it.
        /// </summary>
        private void RemoveImageEffectThumbnail(string uniqueId, int actionId, int index)
        {
            if (this.map == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(uniqueId))
            {
                return;
            }

            if (!this.map.ContainsKey(uniqueId))
            {
                return;
            }

            if (this.map[uniqueId] == null)
            {
                return;
            }

            if (!this.map[uniqueId].ContainsKey(actionId))
            {
                return;
            }

            if (this.map[uniqueId][actionId] == null)
            {
                return;
            }

            if (!this.map[uniqueId][actionId].ContainsKey(index))
            {
                return;
            }

            if (this.map[uniqueId][actionId][index] != null)
            {
                this.map[uniqueId][actionId][index].Dispose();
            }
        }
    }
}
