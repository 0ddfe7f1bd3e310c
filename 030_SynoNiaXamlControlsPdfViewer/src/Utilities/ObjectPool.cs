/*
 * Keeps stacks of released objects keyed by runtime type and hands them back from CreateObject
 * before building new instances with a parameterless constructor. Only the general pool exists:
 * any other PoolId makes GetSpecificPoolItem throw NotSupportedException. Creating and releasing
 * both lock the pool's lock object around the stack access. Objects come back with whatever state
 * they had when released, so callers set every property they rely on. A DependencyObject that has
 * a tooltip is dropped instead of being pooled.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace SynoNia.Xaml.Controls.PdfViewer.Utilities
{
    /// <summary>
    /// The object pool class is used to create and manage objects that can be released and then reused.
    /// </summary>
    public class ObjectPool
    {
        /// <summary>
        /// The one backing store, used for every accepted PoolId.
        /// </summary>
        private readonly PoolItem generalPool = new PoolItem();

        /// <summary>
        /// Creates the specified object.
        /// </summary>
        public T CreateObject<T>() where T : new()
        {
            return this.CreateObject<T>(PoolId.GeneralPool);
        }

        /// <summary>
        /// Creates the specified object.
        /// </summary>
        public T CreateObject<T>(PoolId poolID) where T : new()
        {
            // Pops the most recently released instance of exactly T while holding the lock; a new
            // instance is built outside the lock.
            PoolItemBase poolItem = this.GetSpecificPoolItem(poolID);

            lock (poolItem.LockObject)
            {
                Stack<object> availableElementsCollection = poolItem.GetAvailableElements<T>();

                if (availableElementsCollection != null && availableElementsCollection.Count > 0)
                {
                    return (T)availableElementsCollection.Pop();
                }
            }

            // The new() constraint ensures that a parameterless constructor exists for this call.
            return (T)Activator.CreateInstance(typeof(T));
        }

        /// <summary>
        /// Maps a PoolId to its store; only GeneralPool is accepted.
        /// </summary>
        private PoolItemBase GetSpecificPoolItem(PoolId poolID)
        {
            PoolItemBase poolItem = this.generalPool;

            if (poolID != PoolId.GeneralPool)
            {
                throw new NotSupportedException();
            }

            return poolItem;
        }

        /// <summary>
        /// Non-DependencyObject values can always be recycled; a DependencyObject can be recycled
        /// only if ToolTipService reports no tooltip on it.
        /// </summary>
        private bool CanBeRecycled(object obj)
        {
            DependencyObject dependencyObj = obj as DependencyObject;
            if (dependencyObj != null)
            {
                return ToolTipService.GetToolTip(dependencyObj) == null;
            }

            return true;
        }

        /// <summary>
        /// Releases the specified object, so that it can be reused.
        /// </summary>
        public void ReleaseObject(object obj)
        {
            ReleaseObject(obj, PoolId.GeneralPool);
        }

        /// <summary>
        /// Releases the specified object, so that it can be reused.
        /// </summary>
        public void ReleaseObject(object obj, PoolId poolID)
        {
            // obj must not be null, since GetType is called on it. Objects are filed by their
            // exact runtime type, so a derived instance is never returned by CreateObject of its
            // base type.
            PoolItemBase poolItem = this.GetSpecificPoolItem(poolID);

            lock (poolItem.LockObject)
            {
                Type objType = obj.GetType();
                Stack<object> availableElementsCollection = poolItem.GetAvailableElements(objType);
                if (availableElementsCollection == null)
                {
                    // The stack for a type is created on its first release, even if that object is
                    // then refused.
                    availableElementsCollection = poolItem.CreatePool(objType);
                }

                if (this.CanBeRecycled(obj))
                {
                    availableElementsCollection.Push(obj);
                }
            }
        }

        /// <summary>
        /// Clears the specified pool.
        /// </summary>
        public void ClearPool(PoolId poolId)
        {
            // Drops every type's stack, so later CreateObject calls build new instances until
            // objects are released again.
            this.GetSpecificPoolItem(poolId).Clear();
        }

        /// <summary>
        /// Identifier for each pool
        /// </summary>
        public enum PoolId
        {
            /// <summary>
            /// Only GeneralPool is backed by a store; the other values are rejected.
            /// </summary>
            GeneralPool = 0, TextBlockPool = 1, RunPool = 2, SpaceRunPool = 3,
        }

        /// <summary>
        /// Each store carries its own lock object, which ObjectPool locks around every stack
        /// access.
        /// </summary>
        abstract class PoolItemBase
        {
            private readonly object lockObject = new object();

            public object LockObject
            {
                get { return this.lockObject; }
            }

            public abstract Stack<object> GetAvailableElements<T>();
            public abstract Stack<object> GetAvailableElements(Type elementType);
            public abstract Stack<object> CreatePool(Type elementType);
            public abstract void Clear();
        }

        class PoolItem : PoolItemBase
        {
            /// <summary>
            /// Keyed by exact Type, with one stack per type that has been released at least once.
            /// </summary>
            private readonly Dictionary<Type, Stack<object>> typeToPool = new Dictionary<Type, Stack<object>>();

            public override Stack<object> GetAvailableElements<T>()
            {
                Type type = typeof(T);
                return this.GetAvailableElements(type);
            }

            public override Stack<object> GetAvailableElements(Type elementType)
            {
                Stack<object> availableElementsCollection = null;
                if (this.typeToPool.TryGetValue(elementType, out availableElementsCollection))
                {
                    return availableElementsCollection;
                }
                // Null means no object of this type has been released yet, and CreateObject treats
                // that the same as an empty stack.
                return null;
            }

            public override Stack<object> CreatePool(Type elementType)
            {
                Stack<object> availableElementsCollection = new Stack<object>();
                // The indexer replaces any stack already stored for the type.
                this.typeToPool[elementType] = availableElementsCollection;
                return availableElementsCollection;
            }

            public override void Clear()
            {
                if (this.typeToPool != null)
                {
                    this.typeToPool.Clear();
                }
            }
        }

        /// <summary>
        /// Keeps a single stack and returns it whatever type is requested.
        /// </summary>
        class PoolItemSingleType : PoolItemBase
        {
            private Stack<object> pool;

            public override Stack<object> GetAvailableElements<T>()
            {
                return this.pool;
            }

            public override Stack<object> GetAvailableElements(Type elementType)
            {
                return this.pool;
            }

            public override Stack<object> CreatePool(Type elementType)
            {
                this.pool = new Stack<object>();
                return this.pool;
            }

            public override void Clear()
            {
                if (this.pool != null)
                {
                    this.pool.Clear();
                }
            }
        }
    }
}
