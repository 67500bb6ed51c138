/*
 * Carries change notifications from a publishing object to its registered observers. A subclass of
 * Publisher calls one of the NotifyChanged overloads, which wraps the name and an index or value
 * in an ObserverArg and hands it to its private Observers list. That list then calls Update on
 * each registered observer in the order they were added. Each Publisher owns its own list, so an
 * observer added to one publisher hears nothing from another.
 */
using System;
using System.Collections.Generic;

namespace Talretec.Base.Type
{
    public class ObserverArg
    {
        public string Name { get; set; }

        public int Index { get; set; }

        public Object Value { get; set; }

        private ObserverArg(String name, int index, Object value)
        {
            Name = name;

            Index = index;

            Value = value;
        }

        /// <summary>
        /// Index form: Value stays null, and a bare NotifyChanged(name) also comes through here
        /// with an index of -1.
        /// </summary>
        public static ObserverArg Create(String name, int index)
        {
            return new ObserverArg(name, index, null);
        }

        /// <summary>
        /// Value form: Index is set to -1, so a receiver sees -1 both here and for a bare name
        /// notification.
        /// </summary>
        public static ObserverArg Create(String name, Object value)
        {
            return new ObserverArg(name, -1, value);
        }
    }

    public class Observers
    {
        private List<Observer> Collection { get { return collection; } }

        private List<Observer> collection = List<Observer>.Create();

        private Observers()
        {

        }

        public static Observers Create()
        {
            return new Observers();
        }

        public void Add(Observer observer)
        {
            if (observer == null)
                return;

            // Skips duplicates, so an observer added twice is still updated only once per
            // notification.
            if (Collection.IndexOf(observer) != -1)
                return;

            Collection.Add(observer);
        }
        public void Remove(Observer observer)
        {
            if (observer == null)
                return;

            Collection.Remove(observer);
        }

        public void Update(ObserverArg arg)
        {
            // Observers are updated in the order they were added.
            foreach (Observer observer in Collection)
                observer.Update(arg);
        }
    }

    public class Publisher
    {
        private Observers Observers { get { return observers; } }

        private Observers observers = Observers.Create();

        /// <summary>
        /// Protected, so a Publisher exists only as the base of a subclass.
        /// </summary>
        protected Publisher()
        {

        }

        public void AddObserver(Observer observer)
        {
            Observers.Add(observer);
        }

        public void RemoveObserver(Observer observer)
        {
            Observers.Remove(observer);
        }

        public void NotifyChanged(String name)
        {
            Observers.Update(ObserverArg.Create(name, -1));
        }

        public void NotifyChanged(String name, int index)
        {
            Observers.Update(ObserverArg.Create(name, index));
        }

        public void NotifyChanged(String name, Object value)
        {
            Observers.Update(ObserverArg.Create(name, value));
        }
    }

}
