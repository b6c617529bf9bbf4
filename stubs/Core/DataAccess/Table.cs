// Stand-in for a table of the product's SQL database, which is not available here: rows and row locks in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace TrackIt.Core.DataAccess
{
    /// <summary>
    /// The rows of one type by id. The table keeps its own copies: callers get copies, and a change
    /// reaches the table only when it is written back.
    /// </summary>
    internal class Table<T> where T : class
    {
        private static readonly MethodInfo CloneMethod = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        private readonly SortedDictionary<int, T> _rows = new SortedDictionary<int, T>();
        private readonly Dictionary<int, (string Owner, DateTime Version)> _locks = new Dictionary<int, (string Owner, DateTime Version)>();
        private readonly Func<T, int> _getId;
        private readonly Action<T, int> _setId;
        private int _lastId;

        public Table(Func<T, int> getId, Action<T, int> setId)
        {
            _getId = getId;
            _setId = setId;
        }

        /// <summary>
        /// Gives the object the next id and stores it.
        /// </summary>
        public T Create(T item)
        {
            if (_getId(item) != 0)
            {
                throw new AlreadyCreatedException(typeof(T).Name, _getId(item));
            }
            _setId(item, ++_lastId);
            _rows[_lastId] = Copy(item);
            return item;
        }

        /// <summary>
        /// Stores the object and releases the user's lock on it; true when there was one.
        /// </summary>
        public bool Persist(T item, string user)
        {
            int id = _getId(item);
            if (!_rows.ContainsKey(id))
            {
                throw new KeyNotFoundException(typeof(T).Name + " " + id + " has not been created.");
            }
            _rows[id] = Copy(item);
            return Unlock(id, user);
        }

        public T Retrieve(object id)
        {
            return _rows.TryGetValue(Convert.ToInt32(id), out T row) ? Copy(row) : null;
        }

        public TCollection Find<TCollection>(Func<T, bool> match) where TCollection : List<T>, new()
        {
            TCollection found = new TCollection();
            found.AddRange(_rows.Values.Where(match).Select(Copy));
            return found;
        }

        public void Delete(int id)
        {
            _rows.Remove(id);
            _locks.Remove(id);
        }

        /// <summary>
        /// Locks the row for the user unless someone holds it already; gives the holder afterwards.
        /// Relocking keeps the lock's version.
        /// </summary>
        public (string Owner, DateTime Version) Lock(int id, string user)
        {
            if (!_locks.TryGetValue(id, out var held))
            {
                held = (user, DateTime.Now);
                _locks[id] = held;
            }
            return held;
        }

        /// <summary>
        /// Releases the user's lock on the row; false when the user held none.
        /// </summary>
        public bool Unlock(int id, string user)
        {
            return _locks.TryGetValue(id, out var held) && held.Owner == user && _locks.Remove(id);
        }

        public (string Owner, DateTime Version)? LockOf(int id)
        {
            return _locks.TryGetValue(id, out var held) ? held : null;
        }

        private static T Copy(T item)
        {
            return (T)CloneMethod.Invoke(item, null);
        }
    }
}
