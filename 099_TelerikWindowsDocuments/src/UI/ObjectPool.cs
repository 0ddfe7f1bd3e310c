using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Documents.UI
{
    /// <summary>
    /// Represents an object pool containing re-usable objects that are frequently created.
    /// </summary>
    public class ObjectPool
    {
        /// <summary>
        /// Represents the pool id kinds.
        /// </summary>
        public enum PoolId
        {
            /// <summary>
            /// The general pool.
            /// </summary>
            GeneralPool,

            /// <summary>
            /// The text block pool.
            /// </summary>
            TextBlockPool,

            /// <summary>
            /// The run pool.
            /// </summary>
            RunPool,

            SpaceRunPool,

            /// <summary>
            /// Where a Direct2D text block's runs go back: a transparent run (a space) to the space run pool, any
            /// other to the run pool, the pools they are made from.
            /// </summary>
            RunPlacedWithCanvas = SpaceRunPool,

            RunPlacedWithStackPanel = RunPool,

            /// <summary>
            /// The same for a property-caching text block's runs.
            /// </summary>
            WhiteTextBlockRun = SpaceRunPool,

            GeneralRunToPool = RunPool
        }

        private readonly PoolItem generalPool = new PoolItem();
        private readonly PoolItemSingleType textBoxPool = new PoolItemSingleType();
        private readonly PoolItemSingleType runPool = new PoolItemSingleType();
        private readonly PoolItemSingleType spaceRunPool = new PoolItemSingleType();

        /// <summary>
        /// Creates an object of the indicated type.
        /// If the type has been released before, objects of that type are available in the pool.
        /// </summary>
        /// <typeparam name="T">The type of the object to create.</typeparam>
        /// <returns>An instance of the indicated type.</returns>
        public T CreateObject<T>()
            where T : new()
        {
            return this.CreateObject<T>(ObjectPool.PoolId.GeneralPool);
        }

        /// <summary>
        /// Creates an object of the indicated type.
        /// If the type has been released before, objects of that type are available in the pool.
        /// </summary>
        /// <typeparam name="T">The type of the object to create.</typeparam>
        /// <param name="poolID">The pool ID.</param>
        /// <returns>An instance of the indicated type.</returns>
        public T CreateObject<T>(PoolId poolID)
            where T : new()
        {
            // Each pool has its own lock, so creating and releasing objects in one pool does not
            // block the others.
            object lockObject;
            PoolItemBase poolItem = GetSpecificPoolItem(poolID);
            lock (lockObject = poolItem.LockObject)
            {
                // In single-type pools this stack is shared by every type, so asking for a type
                // other than the one released there fails on the cast.
                Stack<object> availableElements = poolItem.GetAvailableElements<T>();
                if (availableElements != null && availableElements.Count > 0)
                {
                    var element = (T)availableElements.Pop();
                    return element;
                }
                else
                {
                    Type elementType = typeof(T);
                    // A freshly created text block gets a null style before it is returned;
                    // objects taken from the pool are returned as they are.
                    T newElement = (T)Activator.CreateInstance(elementType);

                    TextBlock textBlock = newElement as TextBlock;
                    if (textBlock != null)
                    {
                        textBlock.Style = null;
                    }

                    return newElement;
                }
            }
        }

        private PoolItemBase GetSpecificPoolItem(PoolId poolID)
        {
            // Any value not listed falls back to the general pool.
            PoolItemBase poolItem = this.generalPool;
            switch (poolID)
            {
                case ObjectPool.PoolId.TextBlockPool:
                    poolItem = this.textBoxPool;
                    break;
                case ObjectPool.PoolId.RunPool:
                    poolItem = this.runPool;
                    break;
                case ObjectPool.PoolId.SpaceRunPool:
                    poolItem = this.spaceRunPool;
                    break;
                case ObjectPool.PoolId.GeneralPool:
                default:
                    break;
            }
            return poolItem;
        }

        /// <summary>
        /// Dependency objects that carry a tooltip are not pooled; everything else can be reused.
        /// </summary>
        private bool CanBeRecycled(object obj)
        {
            if (!(obj is DependencyObject))
            {
                return true;
            }
            return ToolTipService.GetToolTip((DependencyObject)obj) == null;
        }

        /// <summary>
        /// Releases the provided object so that it could be used as a substitute of a newly created one
        /// </summary>
        public void ReleaseObject(object obj)
        {
            this.ReleaseObject(obj, ObjectPool.PoolId.GeneralPool);
        }

        /// <summary>
        /// Releases the provided object so that it could be used as a substitute of a newly created one.
        /// </summary>
        /// <param name="obj">The object to release.</param>
        /// <param name="poolID">The pool ID.</param>
        public void ReleaseObject(object obj, PoolId poolID)
        {
            PoolItemBase poolItem = GetSpecificPoolItem(poolID);
            object lockObject;

            lock (lockObject = poolItem.LockObject)
            {
                // The key is the runtime type of the object, so a derived object released into the
                // general pool is only handed out for that derived type.
                var objectType = obj.GetType();

                // for the derived types the item type will be the actual type instead of the original type
                Stack<object> itemTypeSpecificationElements = poolItem.GetAvailableElements(objectType);
                // The stack is created even when the object cannot be recycled, so an empty entry
                // may exist for that type.
                if (itemTypeSpecificationElements == null)
                {
                    itemTypeSpecificationElements = poolItem.CreatePool(objectType);
                }
                if (CanBeRecycled(obj))
                {
                    itemTypeSpecificationElements.Push(obj);
                }
            }
        }

        /// <summary>
        /// This runs without taking the pool's lock, unlike create and release.
        /// </summary>
        public void ClearPool(PoolId poolId)
        {
            PoolItemBase poolItem = GetSpecificPoolItem(poolId);
            poolItem.Clear();
        }

        private abstract class PoolItemBase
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

        private class PoolItem : PoolItemBase
        {
            private readonly Dictionary<Type, Stack<object>> typeToPool = new Dictionary<Type, Stack<object>>();

            public override Stack<object> GetAvailableElements<T>()
            {
                var key = typeof(T);
                return this.GetAvailableElements(key);
            }

            public override Stack<object> GetAvailableElements(Type elementType)
            {
                Stack<object> result = null;
                if (this.typeToPool.TryGetValue(elementType, out result))
                {
                    return result;
                }
                return null;
            }

            public override Stack<object> CreatePool(Type elementType)
            {
                Stack<object> result = new Stack<object>();
                this.typeToPool[elementType] = result;
                return result;
            }

            public override void Clear()
            {
                if (this.typeToPool != null)
                {
                    this.typeToPool.Clear();
                }
            }
        }

        private class PoolItemSingleType : PoolItemBase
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

            /// <summary>
            /// Every call replaces the stack, so calling this again discards any objects already
            /// pooled here.
            /// </summary>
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
