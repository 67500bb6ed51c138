/*
 * Caches the property parameter sets that the current frame's UI helper produces, so repeated
 * requests return the same instance. Each getter returns its cached set when one is present.
 * Otherwise it looks up the current frame and its UI helper, asks the helper, stores the result
 * and returns it, or returns null without caching when there is no frame or helper. Bevel, 3D
 * shape, 3D scene and effect sets are cached per ParameterType in dictionaries, and the rest in
 * single fields. ResetPropertyCache disposes and forgets everything except the background image
 * effect set, which only ResetBackgroundPropertyCache releases. Dispose runs both.
 */
using System;
using System.Collections.Generic;

using HslAppModule;
using TalretecParameterSetModule;

namespace Hsl
{
    public sealed class HslPropertyCache
    {
        private TalretecParameterSet m_CachedBrushSet = null;        // Background (InkProp & ShapeProp)
        private TalretecParameterSet m_CachedInkBrushSet = null;     // Ink (Only InkProp)
        /// <summary>
        /// GetBrushSet(true) and GetInkBrushSet(true) share this slot. Whichever runs first fills
        /// it, and the other then returns that same set.
        /// </summary>
        private TalretecParameterSet m_CachedPenBrushSet = null;     // PEN (Only ShapeProp)
        private TalretecParameterSet m_CachedImageEffectsSet = null;
        private TalretecParameterSet m_CachedBackgroundImageEffectsSet = null;
        private TalretecParameterSet m_CachedTransformSet = null;    // ShapeProp and TableProp
        private TalretecParameterSet m_CachedInkTransformSet = null; // InkProp

        // (BevelSet, EffectSet, Sp3DSet, Scene3DSet)
        private Dictionary<ParameterType, TalretecParameterSet> m_CachedBevelSet = new Dictionary<ParameterType, TalretecParameterSet>();
        private Dictionary<ParameterType, TalretecParameterSet> m_CachedSp3DSet = new Dictionary<ParameterType, TalretecParameterSet>();
        private Dictionary<ParameterType, TalretecParameterSet> m_CachedScene3DSet = new Dictionary<ParameterType, TalretecParameterSet>();
        private Dictionary<ParameterType, TalretecParameterSet> m_CachedEffectSet = new Dictionary<ParameterType, TalretecParameterSet>();

        // dispose flag
        private bool disposed = false;

        public HslPropertyCache()
        {

        }

        #region Implement IDisposable
        public void Dispose()
        {
            Dispose(true);
        }
        /// <summary>
        /// Second and later calls do nothing. No getter checks this flag, so a getter called
        /// afterwards builds and caches a new set.
        /// </summary>
        void Dispose(bool disposing)
        {
            if (this.disposed)
                return;

            if (disposing)
            {
                this.ResetPropertyCache();
                this.ResetBackgroundPropertyCache();
            }

            this.disposed = true;
        }
        #endregion

        /// <summary>
        /// isPen picks the slot: false uses the background brush field, true the shared pen field.
        /// A null from the helper is stored as null, so the next call asks the helper again.
        /// </summary>
        public TalretecParameterSet GetBrushSet(bool isPen)
        {
            if ((this.m_CachedBrushSet != null) && (!isPen))
                return this.m_CachedBrushSet;

            if ((this.m_CachedPenBrushSet != null) && (isPen))
                return this.m_CachedPenBrushSet;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return null;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return null;

            TalretecParameterSet tempSet = uiHelper.GetBrushSet(isPen);

            if (isPen)
                this.m_CachedPenBrushSet = tempSet;
            else
                this.m_CachedBrushSet = tempSet;

            return tempSet;
        }

        /// <summary>
        /// Like GetBrushSet, except the non-pen slot is the ink brush field. Because the pen field
        /// is shared, after GetBrushSet(true) this returns that set for isPen true without asking
        /// the helper for an ink pen set.
        /// </summary>
        public TalretecParameterSet GetInkBrushSet(bool isPen)
        {
            if ((this.m_CachedInkBrushSet != null) && (!isPen))
                return this.m_CachedInkBrushSet;

            if ((this.m_CachedPenBrushSet != null) && (isPen))
                return this.m_CachedPenBrushSet;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return null;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return null;

            TalretecParameterSet tempSet = uiHelper.GetInkBrushSet(isPen);

            if (isPen)
                this.m_CachedPenBrushSet = tempSet;
            else
                this.m_CachedInkBrushSet = tempSet;

            return tempSet;
        }

        /// <summary>
        /// After the first successful lookup for a type, the helper is not asked again for that
        /// type until ResetPropertyCache.
        /// </summary>
        public TalretecParameterSet GetBevelSet(ParameterType type)
        {
            TalretecParameterSet tempSet;
            // TryGetValue also succeeds for a stored null. A type for which the helper returned
            // null therefore keeps returning null until a reset.
            if (this.m_CachedBevelSet.TryGetValue(type, out tempSet))
                return tempSet;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return null;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return null;

            tempSet = uiHelper.GetBevelSet(type);

            // On a single thread, Add cannot meet an existing key here, because TryGetValue has
            // just failed for it.
            this.m_CachedBevelSet.Add(type, tempSet);

            return tempSet;
        }

        /// <summary>
        /// Same lookup and caching rules as GetBevelSet, using its own dictionary.
        /// </summary>
        public TalretecParameterSet GetSp3DSet(ParameterType type)
        {
            TalretecParameterSet tempSet;
            if (this.m_CachedSp3DSet.TryGetValue(type, out tempSet))
                return tempSet;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return null;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return null;

            tempSet = uiHelper.GetSp3DSet(type);

            this.m_CachedSp3DSet.Add(type, tempSet);

            return tempSet;
        }

        /// <summary>
        /// Same lookup and caching rules as GetBevelSet, using its own dictionary.
        /// </summary>
        public TalretecParameterSet GetScene3DSet(ParameterType type)
        {
            TalretecParameterSet tempSet;
            if (this.m_CachedScene3DSet.TryGetValue(type, out tempSet))
                return tempSet;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return null;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return null;

            tempSet = uiHelper.GetScene3DSet(type);

            this.m_CachedScene3DSet.Add(type, tempSet);

            return tempSet;
        }

        /// <summary>
        /// Same lookup and caching rules as GetBevelSet, using its own dictionary.
        /// </summary>
        public TalretecParameterSet GetEffectSet(ParameterType type)
        {
            TalretecParameterSet tempSet;
            if (this.m_CachedEffectSet.TryGetValue(type, out tempSet))
                return tempSet;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return null;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return null;

            tempSet = uiHelper.GetEffectSet(type);

            this.m_CachedEffectSet.Add(type, tempSet);

            return tempSet;
        }

        /// <summary>
        /// Single-field cache like the brush sets: a null from the helper is not remembered, so a
        /// later call tries again.
        /// </summary>
        public TalretecParameterSet GetImageEffectSet()
        {
            if (this.m_CachedImageEffectsSet != null)
                return this.m_CachedImageEffectsSet;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return null;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return null;

            TalretecParameterSet tempSet = uiHelper.GetImageEffectSet();

            this.m_CachedImageEffectsSet = tempSet;

            return tempSet;
        }

        /// <summary>
        /// Kept apart from the others. ResetPropertyCache leaves it in place, and only
        /// ResetBackgroundPropertyCache or Dispose releases it.
        /// </summary>
        public TalretecParameterSet GetBackgroundImageEffectSet()
        {
            if (this.m_CachedBackgroundImageEffectsSet != null)
                return this.m_CachedBackgroundImageEffectsSet;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return null;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return null;

            TalretecParameterSet tempSet = uiHelper.GetBackgroundImageEffectSet();

            this.m_CachedBackgroundImageEffectsSet = tempSet;

            return tempSet;
        }

        public TalretecParameterSet GetTransformationSet()
        {
            if (this.m_CachedTransformSet != null)
                return this.m_CachedTransformSet;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return null;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return null;

            TalretecParameterSet tempSet = uiHelper.GetTransformationSet();

            this.m_CachedTransformSet = tempSet;

            return tempSet;
        }

        public TalretecParameterSet GetInkTransformationSet()
        {
            if (this.m_CachedInkTransformSet != null)
                return this.m_CachedInkTransformSet;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return null;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return null;

            TalretecParameterSet tempSet = uiHelper.GetInkTransformationSet();

            this.m_CachedInkTransformSet = tempSet;

            return tempSet;
        }

        /// <summary>
        /// Disposes each cached set and empties its field or dictionary, so sets handed out earlier
        /// are disposed too and callers must not keep using them. The next getter call builds fresh
        /// ones. The background image effect set is not touched.
        /// </summary>
        public void ResetPropertyCache()
        {
            if (this.m_CachedBrushSet != null)
            {
                this.m_CachedBrushSet.Dispose();
                this.m_CachedBrushSet = null;
            }

            if (this.m_CachedInkBrushSet != null)
            {
                this.m_CachedInkBrushSet.Dispose();
                this.m_CachedInkBrushSet = null;
            }

            if (this.m_CachedPenBrushSet != null)
            {
                this.m_CachedPenBrushSet.Dispose();
                this.m_CachedPenBrushSet = null;
            }

            if (this.m_CachedBevelSet != null)
            {
                foreach (KeyValuePair<ParameterType, TalretecParameterSet> pair in this.m_CachedBevelSet)
                {
                    // Values can be null because the dictionary getters cache whatever the helper
                    // returned.
                    if (pair.Value != null)
                        pair.Value.Dispose();
                }

                this.m_CachedBevelSet.Clear();
            }

            if (this.m_CachedSp3DSet != null)
            {
                foreach (KeyValuePair<ParameterType, TalretecParameterSet> pair in this.m_CachedSp3DSet)
                {
                    if (pair.Value != null)
                        pair.Value.Dispose();
                }

                this.m_CachedSp3DSet.Clear();
            }

            if (this.m_CachedScene3DSet != null)
            {
                foreach (KeyValuePair<ParameterType, TalretecParameterSet> pair in this.m_CachedScene3DSet)
                {
                    if (pair.Value != null)
                        pair.Value.Dispose();
                }

                this.m_CachedScene3DSet.Clear();
            }

            if (this.m_CachedEffectSet != null)
            {
                foreach (KeyValuePair<ParameterType, TalretecParameterSet> pair in this.m_CachedEffectSet)
                {
                    if (pair.Value != null)
                        pair.Value.Dispose();
                }

                this.m_CachedEffectSet.Clear();
            }

            if (this.m_CachedImageEffectsSet != null)
            {
                this.m_CachedImageEffectsSet.Dispose();
                this.m_CachedImageEffectsSet = null;
            }

            if (this.m_CachedTransformSet != null)
            {
                this.m_CachedTransformSet.Dispose();
                this.m_CachedTransformSet = null;
            }

            if (this.m_CachedInkTransformSet != null)
            {
                this.m_CachedInkTransformSet.Dispose();
                this.m_CachedInkTransformSet = null;
            }
        }

        /// <summary>
        /// Releases only the background image effect set, independently of ResetPropertyCache.
        /// </summary>
        public void ResetBackgroundPropertyCache()
        {
            if (this.m_CachedBackgroundImageEffectsSet != null)
            {
                this.m_CachedBackgroundImageEffectsSet.Dispose();
                this.m_CachedBackgroundImageEffectsSet = null;
            }
        }
    }
}
