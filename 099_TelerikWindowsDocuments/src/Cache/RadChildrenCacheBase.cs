/*
 * Holds per-type lists of an owner's children, filled lazily by a subclass Rebuild and emptied by
 * Invalidate. Subclasses supply the type set and Rebuild; readers call EnsureValid before using
 * GetCacheOfType, and whoever changes the owner's children calls Invalidate so the next read
 * rebuilds.
 */
using System;
using System.Collections.Generic;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.Cache
{
    /// <summary>
    /// Represents a cache that contains filtered children until the <see cref="Invalidate"/> is called. 
    /// </summary>
    /// <typeparam name="T"> The type of the container that contains this cache. </typeparam>
    internal abstract class RadChildrenCacheBase<T> where T : class
    {
        private readonly T owner;
        /// <summary>
        /// One list per type from GetTypesToCache, created once in Init and only cleared
        /// afterwards, so list references stay stable.
        /// </summary>
        private readonly Dictionary<Type, List<T>> typeToCache;

        private readonly object syncRoot = new object();

        private bool isValid;

        protected abstract void Rebuild();

        protected abstract HashSet<Type> GetTypesToCache();

        protected T Owner
        {
            get
            {
                return this.owner;
            }
        }

        internal object SyncRoot
        {
            get
            {
                return this.syncRoot;
            }
        }

        public RadChildrenCacheBase( T owner )
        {
            Guard.ThrowExceptionIfNull( owner, "owner" );

            this.owner = owner;
            this.typeToCache = new Dictionary<Type, List<T>>();

            // Runs from the base constructor, so GetTypesToCache must not depend on subclass
            // instance fields.
            this.Init();
        }

        /// <summary>
        /// Double-checked locking: the unlocked test skips the lock when the cache is current, and
        /// the locked retest keeps two threads from both running Rebuild.
        /// </summary>
        internal void EnsureValid()
        {
            if( !this.isValid )
            {
                lock( this.SyncRoot )
                {
                    if( !this.isValid )
                    {
                        this.Rebuild();
                        // Marked valid only after Rebuild returns, so an exception in Rebuild
                        // leaves the cache invalid.
                        this.isValid = true;
                    }
                }
            }
        }

        /// <summary>
        /// Clears all lists so the next EnsureValid rebuilds from empty rather than appending to
        /// stale entries.
        /// </summary>
        internal void Invalidate()
        {
            this.isValid = false;
            this.Clear();
        }

        private void Init()
        {
            foreach( Type type in this.GetTypesToCache() )
            {
                this.typeToCache.Add( type, new List<T>() );
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException for a type not returned by GetTypesToCache.
        /// </summary>
        protected internal List<T> GetCacheOfType( Type type )
        {
            return this.typeToCache[ type ];
        }

        protected virtual void Clear()
        {
            foreach( Type type in this.GetTypesToCache() )
            {
                this.GetCacheOfType( type ).Clear();
            }
        }
    }
}
