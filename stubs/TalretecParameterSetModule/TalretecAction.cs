// Stand-in for the engine's action object: runs one engine action with a parameter set and fills a set with its defaults.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace TalretecParameterSetModule
{
    /// <summary>
    /// One engine action, created by an action manager for an action id and the id of the set it
    /// takes. The engine stand-in that creates it hands in what Execute and GetDefault do; without
    /// them the action keeps the last set it executed with, per action id, and hands that set back
    /// as its defaults: the sets of the document it was created for, or, created for no document,
    /// the sets every such action shares.
    /// </summary>
    public class TalretecAction : IDisposable
    {
        private static readonly Dictionary<int, TalretecParameterSet> LastExecuted = new Dictionary<int, TalretecParameterSet>();
        private static readonly ConditionalWeakTable<object, Dictionary<int, TalretecParameterSet>> LastExecutedByDocument = new ConditionalWeakTable<object, Dictionary<int, TalretecParameterSet>>();

        private readonly int actionId;
        private readonly int setId;
        private readonly Dictionary<int, TalretecParameterSet> lastExecuted;
        private Func<TalretecParameterSet, bool> execute;
        private Func<TalretecParameterSet, bool> getDefault;

        public TalretecAction(int actionId, int setId)
            : this(actionId, setId, null, null)
        {
        }

        public TalretecAction(int actionId, int setId, Func<TalretecParameterSet, bool> execute, Func<TalretecParameterSet, bool> getDefault)
            : this(actionId, setId, execute, getDefault, null)
        {
        }

        /// <summary>
        /// An action on <paramref name="document"/>, which keeps its last executed sets apart from
        /// every other document's.
        /// </summary>
        public TalretecAction(int actionId, int setId, object document)
            : this(actionId, setId, null, null, document)
        {
        }

        public TalretecAction(int actionId, int setId, Func<TalretecParameterSet, bool> execute, Func<TalretecParameterSet, bool> getDefault, object document)
        {
            this.actionId = actionId;
            this.setId = setId;
            lastExecuted = document == null ? LastExecuted : LastExecutedByDocument.GetValue(document, key => new Dictionary<int, TalretecParameterSet>());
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
            lock (lastExecuted)
            {
                lastExecuted[actionId] = copy;
            }
            return true;
        }

        private bool FillFromLastExecuted(TalretecParameterSet set)
        {
            if (set == null)
            {
                return false;
            }
            lock (lastExecuted)
            {
                TalretecParameterSet last;
                if (lastExecuted.TryGetValue(actionId, out last))
                {
                    set.Merge(last);
                }
            }
            return true;
        }
    }
}
