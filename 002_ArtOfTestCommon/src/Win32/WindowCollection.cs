using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ArtOfTest.Common.Win32
{
    /// <summary>
    /// Represents a collection of windows that are all children 
    /// of the same parent window.
    /// </summary>
    public class WindowCollection : ReadOnlyCollectionBase
    {
        /// <summary>
        /// Not a publicly instantiable constructor.
        /// </summary>
        /// <remarks>
        /// <see cref="WindowCollection" /> objects
        /// can only be internally created.
        /// </remarks>
        internal WindowCollection()
        { }


    
        /// <summary>
        /// Adds a new item to the end of the collection.
        /// </summary>
        /// <param name="hwnd">The handle to add.</param>
        internal void Add(IntPtr hwnd)
        {
            // Each handle is wrapped in a new Window, so adding the same hwnd twice gives two
            // separate entries; the collection does not remove duplicates.
            Window win = new Window(hwnd);
            this.InnerList.Add(win);
            // .NET is handling list growth for us
        }

        /// <summary>
        /// Adds a new item to the end of the collection.
        /// </summary>
        /// <param name="window">The window to add.</param>
        internal void Add(Window window)
        {
            this.InnerList.Add(window);
            // .NET is handling list growth for us
        }

        /// <summary>
        /// Adds all windows of another collection to the end of the collection.
        /// </summary>
        /// <param name="windows">The windows to add.</param>
        internal void Add(WindowCollection windows)
        {
            // Copies the other collection's entries by reference. Later changes to that collection
            // do not affect this one, but the Window objects themselves are shared.
            this.InnerList.AddRange(windows.InnerList);
        }

        /// <summary>
        /// Retrieves an item at a specified index.
        /// </summary>
        /// <returns>The requested <see cref="Window" />.</returns>
        /// <param name="index">The index of interest.</param>
        public Window this[int index]
        {
            get
            {
                // The cast always succeeds because every Add overload stores only Window
                // instances. An index out of range throws ArgumentOutOfRangeException from the
                // inner list.
                return (Window)this.InnerList[index];
            }
        }

        /// <summary>
        /// Clears all items in the collection.
        /// </summary>
        public void Clear()
        {
            this.InnerList.Clear();
        }

        /// <summary>
        /// Returns a snapshot copy, so callers can go on adding to this collection while they
        /// iterate the returned list.
        /// </summary>
        internal List<Window> GetList()
        {
            List<Window> windowList = new List<Window>(this.InnerList.Cast<Window>());

            return windowList;
        }
    }
}
