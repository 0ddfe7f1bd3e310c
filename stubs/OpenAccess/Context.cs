// Stands in for the ORM's context (Telerik.OpenAccess.OpenAccessContext): queries over the persistent
// classes, Add, Delete, SaveChanges, ClearChanges and Dispose, kept for real in PostgreSQL (see Store.cs).
// A context keeps one object for each stored key, remembers what it last read or wrote of each object, and on
// SaveChanges writes, in one transaction, the objects added to it and every object they reach (persistence by
// reachability), the changed ones among those it already holds, and the deletions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Npgsql;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess
{
    public class OpenAccessContext : IDisposable
    {
        private readonly MetadataContainer model;
        private readonly Store store;
        private readonly BackendConfiguration backendConfiguration;
        private readonly object gate = new object();
        private readonly Dictionary<Tuple<Type, Guid>, object> identity = new Dictionary<Tuple<Type, Guid>, object>();
        private readonly Dictionary<object, Snapshot> saved = new Dictionary<object, Snapshot>(ReferenceComparer.Instance);
        private readonly Dictionary<object, Guid> hiddenKeys = new Dictionary<object, Guid>(ReferenceComparer.Instance);
        private readonly List<object> added = new List<object>();
        private readonly List<object> deleted = new List<object>();

        /// <param name="connectionId">A connection string, or the name of one in the application configuration.</param>
        public OpenAccessContext(string connectionId, BackendConfiguration backendConfiguration, MetadataSource metadataSource)
        {
            this.backendConfiguration = backendConfiguration;
            this.model = metadataSource.GetModel(this.GetType());
            this.store = new Store(connectionId, backendConfiguration, this.model);
        }

        public MetadataContainer Metadata
        {
            get { return this.model; }
        }

        /// <summary>All stored objects of T and its derived classes; read from the database each time the query runs.</summary>
        public IQueryable<T> GetAll<T>()
        {
            return this.Query<T>().AsQueryable();
        }

        /// <summary>Makes the object, and what it reaches, persistent at the next SaveChanges.</summary>
        public void Add(object entity)
        {
            this.Run(() =>
            {
                this.store.MetaFor(entity.GetType());
                if (!this.added.Contains(entity, ReferenceComparer.Instance))
                {
                    this.added.Add(entity);
                }
                this.deleted.Remove(entity);
            });
        }

        /// <summary>Removes the object's row and its list entries at the next SaveChanges.</summary>
        public void Delete(object entity)
        {
            this.Run(() =>
            {
                this.store.MetaFor(entity.GetType());
                int index = this.added.FindIndex(o => ReferenceEquals(o, entity));
                if (index >= 0 && !this.saved.ContainsKey(entity))
                {
                    this.added.RemoveAt(index);
                    return;
                }
                if (!this.deleted.Contains(entity, ReferenceComparer.Instance))
                {
                    this.deleted.Add(entity);
                }
            });
        }

        public void SaveChanges()
        {
            this.Run(this.Flush);
        }

        /// <summary>Drops the pending adds and deletes and puts back, in every object held, the values last read or written.</summary>
        public void ClearChanges()
        {
            this.Run(() =>
            {
                this.added.Clear();
                this.deleted.Clear();
                foreach (KeyValuePair<object, Snapshot> entry in this.saved.ToList())
                {
                    this.Restore(entry.Key, entry.Value);
                }
            });
        }

        public void Dispose()
        {
            this.Run(() =>
            {
                this.added.Clear();
                this.deleted.Clear();
                this.saved.Clear();
                this.identity.Clear();
            });
        }

        private void Run(Action action)
        {
            if (this.backendConfiguration.Runtime.SupportConcurrentThreadsInScope)
            {
                lock (this.gate)
                {
                    action();
                }
            }
            else
            {
                action();
            }
        }

        private IEnumerable<T> Query<T>()
        {
            List<object> result = null;
            this.Run(() => result = this.LoadAll(typeof(T)));
            foreach (object o in result)
            {
                yield return (T)o;
            }
        }

        #region reading

        private List<object> LoadAll(Type type)
        {
            List<MetaPersistentType> metas = this.model.PersistentTypes.Where(t => type.IsAssignableFrom(t.ClrType)).ToList();
            if (metas.Count == 0)
            {
                throw new InvalidOperationException("The type " + type.FullName + " is not persistent.");
            }
            List<object> result = new List<object>();
            using (NpgsqlConnection connection = this.store.OpenConnection())
            {
                foreach (IGrouping<MetaPersistentType, MetaPersistentType> table in metas.GroupBy(t => t.Root))
                {
                    List<Dictionary<string, object>> rows = this.store.Select(connection, table.Key,
                        Store.Quote(MetadataBuilder.ClassColumn) + " = ANY(@classes)", "classes",
                        table.Select(t => t.ClrType.FullName).ToArray());
                    foreach (Dictionary<string, object> row in rows)
                    {
                        result.Add(this.Materialize(connection, table.Key, row));
                    }
                }
            }
            return result;
        }

        private object LoadByKey(NpgsqlConnection connection, MetaPersistentType meta, Guid key)
        {
            object found;
            if (this.identity.TryGetValue(Tuple.Create(meta.Root.ClrType, key), out found))
            {
                return found;
            }
            List<Dictionary<string, object>> rows = this.store.Select(connection, meta.Root,
                Store.Quote(meta.Root.KeyColumn) + " = @key", "key", key);
            return rows.Count == 0 ? null : this.Materialize(connection, meta.Root, rows[0]);
        }

        private object Materialize(NpgsqlConnection connection, MetaPersistentType root, Dictionary<string, object> row)
        {
            Guid key = (Guid)row[root.KeyColumn];
            object existing;
            if (this.identity.TryGetValue(Tuple.Create(root.ClrType, key), out existing))
            {
                return existing;
            }
            string className = (string)row[MetadataBuilder.ClassColumn];
            MetaPersistentType meta = this.model.PersistentTypes.First(t => t.ClrType.FullName == className);
            object entity = Activator.CreateInstance(meta.ClrType, true);
            if (meta.KeyProperty != null)
            {
                meta.KeyProperty.SetValue(entity, key, null);
            }
            else
            {
                this.hiddenKeys[entity] = key;
            }
            this.identity[Tuple.Create(root.ClrType, key)] = entity;

            foreach (MetaMember member in meta.Members)
            {
                if (meta.KeyProperty != null && member.Name == meta.KeyProperty.Name)
                {
                    continue;
                }
                MetaNavigationMember navigation = member as MetaNavigationMember;
                if (navigation == null)
                {
                    member.Property.SetValue(entity, Store.FromColumn(row[member.Name], member.Property.PropertyType), null);
                }
                else if (!navigation.IsCollection)
                {
                    object target = row[member.Name] == null ? null
                        : this.LoadByKey(connection, this.store.MetaFor(navigation.Target), (Guid)row[member.Name]);
                    member.Property.SetValue(entity, target, null);
                }
                else
                {
                    IList list = (IList)member.Property.GetValue(entity, null);
                    list.Clear();
                    MetaPersistentType target = this.store.MetaFor(navigation.Target);
                    foreach (Guid itemKey in this.store.SelectItems(connection, (MetaJoinTableAssociation)navigation.Association, key))
                    {
                        object item = this.LoadByKey(connection, target, itemKey);
                        if (item != null)
                        {
                            list.Add(item);
                        }
                    }
                }
            }
            this.saved[entity] = this.Take(entity, meta);
            return entity;
        }

        #endregion

        #region writing

        private void Flush()
        {
            List<object> reachable = new List<object>();
            HashSet<object> seen = new HashSet<object>(ReferenceComparer.Instance);
            foreach (object root in this.saved.Keys.Concat(this.added).ToList())
            {
                this.Visit(root, seen, reachable);
            }
            foreach (object entity in reachable)
            {
                this.EnsureKey(entity);
            }

            Dictionary<object, Snapshot> written = new Dictionary<object, Snapshot>(ReferenceComparer.Instance);
            using (NpgsqlConnection connection = this.store.OpenConnection())
            using (NpgsqlTransaction transaction = connection.BeginTransaction())
            {
                foreach (object entity in reachable)
                {
                    MetaPersistentType meta = this.store.MetaFor(entity.GetType());
                    Snapshot now = this.Take(entity, meta);
                    Snapshot before;
                    this.saved.TryGetValue(entity, out before);
                    if (before == null || !now.SameRow(before))
                    {
                        this.store.Upsert(connection, meta, now);
                    }
                    for (int i = 0; i < now.Lists.Length; i++)
                    {
                        if (now.Lists[i] != null && (before == null || !now.SameList(before, i)))
                        {
                            this.store.WriteItems(connection, (MetaJoinTableAssociation)((MetaNavigationMember)meta.Members[i]).Association,
                                now.Key, now.Lists[i]);
                        }
                    }
                    written[entity] = now;
                }
                foreach (object entity in this.deleted)
                {
                    this.store.DeleteRow(connection, this.store.MetaFor(entity.GetType()), this.KeyOf(entity));
                }
                transaction.Commit();
            }

            foreach (object entity in this.deleted)
            {
                this.saved.Remove(entity);
                this.identity.Remove(Tuple.Create(this.store.MetaFor(entity.GetType()).Root.ClrType, this.KeyOf(entity)));
            }
            foreach (KeyValuePair<object, Snapshot> entry in written)
            {
                this.saved[entry.Key] = entry.Value;
                this.identity[Tuple.Create(this.store.MetaFor(entry.Key.GetType()).Root.ClrType, entry.Value.Key)] = entry.Key;
            }
            this.added.Clear();
            this.deleted.Clear();
        }

        private void Visit(object entity, HashSet<object> seen, List<object> reachable)
        {
            if (entity == null || this.IsDeleted(entity) || !seen.Add(entity))
            {
                return;
            }
            reachable.Add(entity);
            foreach (MetaNavigationMember navigation in this.store.MetaFor(entity.GetType()).Members.OfType<MetaNavigationMember>())
            {
                object value = navigation.Property.GetValue(entity, null);
                if (navigation.IsCollection && value != null)
                {
                    foreach (object item in (IEnumerable)value)
                    {
                        this.SetBackReference(item, entity);
                        this.Visit(item, seen, reachable);
                    }
                }
                else if (!navigation.IsCollection)
                {
                    this.Visit(value, seen, reachable);
                }
            }
        }

        /// <summary>
        /// A list and the reference back from its items are one association, as the ORM manages it: an item of an
        /// owner's list whose only reference to the owner's class is empty gets the owner (ScheduleDB.RunDB of a
        /// schedule in RunDB.ScheduleDBs).
        /// </summary>
        private void SetBackReference(object item, object owner)
        {
            if (item == null)
            {
                return;
            }
            MetaNavigationMember[] back = this.store.MetaFor(item.GetType()).Members.OfType<MetaNavigationMember>()
                .Where(n => !n.IsCollection && n.Target.IsAssignableFrom(owner.GetType())).ToArray();
            if (back.Length == 1 && back[0].Property.GetValue(item, null) == null)
            {
                back[0].Property.SetValue(item, owner, null);
            }
        }

        private bool IsDeleted(object entity)
        {
            return this.deleted.Contains(entity, ReferenceComparer.Instance);
        }

        /// <summary>A new object whose key is empty gets a new Guid, as the ORM's Guid key generator gives.</summary>
        private void EnsureKey(object entity)
        {
            MetaPersistentType meta = this.store.MetaFor(entity.GetType());
            if (meta.KeyProperty != null)
            {
                if ((Guid)meta.KeyProperty.GetValue(entity, null) == Guid.Empty)
                {
                    meta.KeyProperty.SetValue(entity, Guid.NewGuid(), null);
                }
            }
            else if (!this.hiddenKeys.ContainsKey(entity))
            {
                this.hiddenKeys[entity] = Guid.NewGuid();
            }
        }

        private Guid KeyOf(object entity)
        {
            MetaPersistentType meta = this.store.MetaFor(entity.GetType());
            if (meta.KeyProperty != null)
            {
                return (Guid)meta.KeyProperty.GetValue(entity, null);
            }
            Guid key;
            return this.hiddenKeys.TryGetValue(entity, out key) ? key : Guid.Empty;
        }

        #endregion

        #region snapshots

        private Snapshot Take(object entity, MetaPersistentType meta)
        {
            Snapshot snapshot = new Snapshot(meta.Members.Count) { Key = this.KeyOf(entity), Class = meta.ClrType.FullName };
            for (int i = 0; i < meta.Members.Count; i++)
            {
                MetaMember member = meta.Members[i];
                object value = member.Property.GetValue(entity, null);
                MetaNavigationMember navigation = member as MetaNavigationMember;
                if (navigation == null)
                {
                    snapshot.Row[i] = value;
                }
                else if (!navigation.IsCollection)
                {
                    snapshot.Row[i] = value == null || this.IsDeleted(value) ? (object)null : this.KeyOf(value);
                }
                else
                {
                    snapshot.Lists[i] = value == null ? new Guid[0]
                        : ((IEnumerable)value).Cast<object>().Where(o => o != null && !this.IsDeleted(o)).Select(this.KeyOf).ToArray();
                }
            }
            return snapshot;
        }

        private void Restore(object entity, Snapshot snapshot)
        {
            MetaPersistentType meta = this.store.MetaFor(entity.GetType());
            for (int i = 0; i < meta.Members.Count; i++)
            {
                MetaMember member = meta.Members[i];
                MetaNavigationMember navigation = member as MetaNavigationMember;
                if (navigation == null)
                {
                    if (member.Property.CanWrite)
                    {
                        member.Property.SetValue(entity, snapshot.Row[i], null);
                    }
                }
                else if (!navigation.IsCollection)
                {
                    member.Property.SetValue(entity, this.Held(navigation.Target, snapshot.Row[i] as Guid?), null);
                }
                else
                {
                    IList list = (IList)member.Property.GetValue(entity, null);
                    list.Clear();
                    foreach (Guid key in snapshot.Lists[i])
                    {
                        object item = this.Held(navigation.Target, key);
                        if (item != null)
                        {
                            list.Add(item);
                        }
                    }
                }
            }
        }

        private object Held(Type type, Guid? key)
        {
            object found = null;
            if (key.HasValue)
            {
                this.identity.TryGetValue(Tuple.Create(this.store.MetaFor(type).Root.ClrType, key.Value), out found);
            }
            return found;
        }

        #endregion

        private sealed class ReferenceComparer : IEqualityComparer<object>
        {
            internal static readonly ReferenceComparer Instance = new ReferenceComparer();

            public new bool Equals(object x, object y)
            {
                return ReferenceEquals(x, y);
            }

            public int GetHashCode(object obj)
            {
                return RuntimeHelpers.GetHashCode(obj);
            }
        }
    }

    /// <summary>What a context last read or wrote of one object: its column values and the keys in its lists.</summary>
    internal class Snapshot
    {
        internal Snapshot(int members)
        {
            this.Row = new object[members];
            this.Lists = new Guid[members][];
        }

        internal Guid Key;
        internal string Class;
        internal readonly object[] Row;
        internal readonly Guid[][] Lists;

        internal bool SameRow(Snapshot other)
        {
            return this.Key == other.Key && this.Row.SequenceEqual(other.Row);
        }

        internal bool SameList(Snapshot other, int index)
        {
            return this.Key == other.Key && other.Lists[index] != null && this.Lists[index].SequenceEqual(other.Lists[index]);
        }
    }
}
