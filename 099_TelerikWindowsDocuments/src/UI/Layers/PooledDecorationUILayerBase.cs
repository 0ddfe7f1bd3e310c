/*
 * Base for decoration layers that recycle their UI elements through an ObjectPool. A subclass
 * takes an element with GetElementFromPool and shows it with AddPooledDecorationElement, which
 * also records it on a stack. Clear pops every recorded element, resets it with the subclass's
 * ResetPooledElementProperties and releases it to the pool.
 */
using System.Collections.Generic;
using System.Windows;

namespace Telerik.Windows.Documents.UI.Layers
{
    public abstract class PooledDecorationUILayerBase : DecorationUILayerBase
    {
        private ObjectPool pool;
        private Stack<object> pooledElements;

        /// <summary>
        /// Must undo any per-use state a subclass put on the element, so the pool never hands out
        /// an element that still holds earlier data.
        /// </summary>
        protected abstract void ResetPooledElementProperties(object element);

        public PooledDecorationUILayerBase(ObjectPool objPool)
        {
            this.pool = objPool;
            this.pooledElements = new Stack<object>();
        }

        protected override void Clear()
        {
            base.Clear();

            //Return the elements in the pool in reverse order so they could be added in the right order
            while (this.pooledElements.Count != 0)
            {
                object element = this.pooledElements.Pop();
                // Any render transform is dropped before the element goes back to the pool.
                if (element is UIElement)
                {
                    ((UIElement)element).RenderTransform = null;
                }

                this.AddElementToPool(element);
            }
        }

        /// <summary>
        /// The reset runs before the release, so a later taker gets a clean object.
        /// </summary>
        protected void AddElementToPool(object element)
        {
            this.ResetPooledElementProperties(element);
            this.pool.ReleaseObject(element);
        }

        protected T GetElementFromPool<T>() where T : class, new()
        {
            T element = this.pool.CreateObject<T>();
            return element;
        }

        /// <summary>
        /// Only elements added here are returned to the pool on Clear. Elements shown with
        /// AddDecorationElement alone are not tracked.
        /// </summary>
        protected void AddPooledDecorationElement(UIElement element)
        {
            this.pooledElements.Push(element);
            this.AddDecorationElement(element);
        }
    }
}
