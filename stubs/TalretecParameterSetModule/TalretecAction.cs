// Stand-in for the engine's action object: runs one engine action with a parameter set and fills a set with its defaults.
using System;
using System.Collections.Generic;

namespace TalretecParameterSetModule
{
    /// <summary>
    /// One engine action, created by an action manager for an action id and the id of the set it
    /// takes. The engine stand-in that creates it hands in what Execute and GetDefault do; without
    /// them the action keeps the last set it executed with, per action id, and hands that set back
    /// as its defaults.
    /// </summary>
    public class TalretecAction : IDisposable
    {
        private static readonly Dictionary<int, TalretecParameterSet> LastExecuted = new Dictionary<int, TalretecParameterSet>();

        private readonly int actionId;
        private readonly int setId;
        private Func<TalretecParameterSet, bool> execute;
        private Func<TalretecParameterSet, bool> getDefault;

        public TalretecAction(int actionId, int setId)
            : this(actionId, setId, null, null)
        {
        }

        public TalretecAction(int actionId, int setId, Func<TalretecParameterSet, bool> execute, Func<TalretecParameterSet, bool> getDefault)
        {
            this.actionId = actionId;
            this.setId = setId;
            this.execute = execute ?? KeepLastExecuted;
            this.getDefault = getDefault ?? FillFromLastExecuted;
        }

        public int ActionId
        {
            get { return actionId; }
        }

        public int GetSetId()
        {
            return setId;
        }

        /// <summary>
        /// Runs the action with <paramref name="set"/>; false once the action is disposed.
        /// </summary>
        public bool Execute(TalretecParameterSet set)
        {
            return execute != null && execute(set);
        }

        /// <summary>
        /// Fills <paramref name="set"/> with the action's current values; false once disposed.
        /// </summary>
        public bool GetDefault(TalretecParameterSet set)
        {
            return getDefault != null && getDefault(set);
        }

        public void Dispose()
        {
            execute = null;
            getDefault = null;
        }

        private bool KeepLastExecuted(TalretecParameterSet set)
        {
            TalretecParameterSet copy = new TalretecParameterSet(setId);
            if (set != null)
            {
                set.Clone(copy);
            }
            lock (LastExecuted)
            {
                LastExecuted[actionId] = copy;
            }
            return true;
        }

        private bool FillFromLastExecuted(TalretecParameterSet set)
        {
            if (set == null)
            {
                return false;
            }
            lock (LastExecuted)
            {
                TalretecParameterSet last;
                if (LastExecuted.TryGetValue(actionId, out last))
                {
                    set.Merge(last);
                }
            }
            return true;
        }
    }
}
