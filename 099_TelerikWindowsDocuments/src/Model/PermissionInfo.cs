using System.Collections.Generic;
using Telerik.Windows.Controls;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Represents a permission type.
    /// </summary>
    public class PermissionInfo
    {
        /// <summary>
        /// Gets the type of the permission.
        /// </summary>
        public PermissionType Type { get; private set; }

        /// <summary>
        /// Gets the name of the user/group who has this permission.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the display name of the permission.
        /// </summary>
        public string DisplayName { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PermissionInfo" /> class.
        /// </summary>
        /// <param name="name">The name of the user/group who has this permission.</param>
        /// <param name="type">The type of the permission.</param>
        /// <param name="displayName">The display name of the permission.</param>
        public PermissionInfo(string name, PermissionType type, string displayName)
        {
            this.Name = name;
            this.Type = type;
            this.DisplayName = displayName;
        }

        /// <summary>
        /// Name is the empty string, so equality with this instance depends only on the Everyone
        /// type.
        /// </summary>
        public static PermissionInfo CreateEveryonePermissionInfo()
        {
            return new PermissionInfo(string.Empty, PermissionType.Everyone, LocalizationManager.GetString("Documents_PermissionType_Everyone"));
        }

        /// <summary>
        /// Check if the current object is equal to <paramref name="obj" />.
        /// </summary>
        /// <param name="obj">The object to compare the current object with.</param>
        /// <returns>True if the current object is equal to <paramref name="obj" />, false otherwise.</returns>
        public override bool Equals(object obj)
        {
            // Equality and the hash use Name and Type only; DisplayName is ignored, so localized
            // display names do not split equal permissions.
            PermissionInfo other = obj as PermissionInfo;
            if (other == null)
            {
                return false;
            }

            return this.Name == other.Name && this.Type == other.Type;
        }

        /// <summary>
        /// Returns the hash code of the <see cref="PermissionInfo" />.
        /// </summary>
        /// <returns>Calculated hash code.</returns>
        public override int GetHashCode()
        {
            return TelerikHelper.GetCombinedHashCode(this.Name, this.Type);
        }
    }

    /// <summary>
    /// A set-like collection: Add silently drops an item already present by value equality, so
    /// there are no duplicates.
    /// </summary>
    public class PermissionInfoCollection : ICollection<PermissionInfo>
    {
        /// <summary>
        /// Adds the specified permission info.
        /// </summary>
        /// <param name="item">The item.</param>
        public void Add(PermissionInfo item)
        {
            // Contains scans the list, so each Add costs O(n).
            if (this.permisssions.Contains(item) == false)
            {
                this.permisssions.Add(item);
            }
        }
        #region ICollection<PermissionInfo> Members

        /// <summary>
        /// Removes all items from <see cref="T:System.Collections.Generic.ICollection`1"/>.
        /// </summary>
        /// <exception cref="T:System.NotSupportedException">
        ///                 The <see cref="T:System.Collections.Generic.ICollection`1"/> is read-only. 
        /// </exception>
        public void Clear()
        {
            this.permisssions.Clear();
        }

        /// <summary>
        /// Determines whether the <see cref="T:System.Collections.Generic.ICollection`1"/> contains a specific value.
        /// </summary>
        /// <returns>
        /// True if <paramref name="item"/> is found in the <see cref="T:System.Collections.Generic.ICollection`1"/>; otherwise, false.
        /// </returns>
        /// <param name="item">The object to locate in the <see cref="T:System.Collections.Generic.ICollection`1"/>.</param>
        public bool Contains(PermissionInfo item)
        {
            return this.permisssions.Contains(item);
        }

        /// <summary>
        /// Copies to.
        /// </summary>
        /// <param name="array">The array.</param>
        /// <param name="arrayIndex">Index of the array.</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException">
        ///                 <paramref name="arrayIndex"/> is less than 0. 
        /// </exception>
        /// <exception cref="T:System.ArgumentNullException">
        ///                 <paramref name="array"/> is null. 
        /// </exception>
        /// <exception cref="T:System.ArgumentException">
        ///                 <paramref name="arrayIndex"/> is equal to or greater than the length of <paramref name="array"/>.-or- The number of elements in the source <see cref="T:System.Collections.Generic.ICollection`1"/> is greater than the available space from <paramref name="arrayIndex"/> to the end of the destination <paramref name="array"/>.-or- Type T cannot be cast automatically to the type of the destination <paramref name="array"/>. 
        /// </exception>
        public void CopyTo(PermissionInfo[] array, int arrayIndex)
        {
            this.permisssions.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Gets the number of elements contained in the <see cref="T:System.Collections.Generic.ICollection`1"/>.
        /// </summary>
        /// <returns>
        /// The number of elements contained in the <see cref="T:System.Collections.Generic.ICollection`1"/>.
        /// </returns>
        public int Count
        {
            get 
            { 
                return this.permisssions.Count; 
            }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="T:System.Collections.Generic.ICollection`1"/> is read-only.
        /// </summary>
        /// <returns>
        /// True if the <see cref="T:System.Collections.Generic.ICollection`1"/> is read-only; otherwise, false.
        /// </returns>
        public bool IsReadOnly
        {
            get 
            { 
                // Always writable, so the NotSupportedException described for Clear and Remove is
                // never thrown.
                return false; 
            }
        }

        /// <summary>
        /// Removes the first occurrence of a specific object from the <see cref="T:System.Collections.Generic.ICollection`1"/>.
        /// </summary>
        /// <returns>
        /// True if <paramref name="item"/> was successfully removed from the <see cref="T:System.Collections.Generic.ICollection`1"/>; otherwise, false. This method also returns false if <paramref name="item"/> is not found in the original <see cref="T:System.Collections.Generic.ICollection`1"/>.
        /// </returns>
        /// <param name="item">The object to remove from the <see cref="T:System.Collections.Generic.ICollection`1"/>.</param>
        /// <exception cref="T:System.NotSupportedException">
        ///                 The <see cref="T:System.Collections.Generic.ICollection`1"/> is read-only. 
        /// </exception>
        public bool Remove(PermissionInfo item)
        {
            return this.permisssions.Remove(item);
        }

        #endregion

        #region IEnumerable<PermissionInfo> Members

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Collections.Generic.IEnumerator`1"/> that can be used to iterate through the collection.
        /// </returns>
        public IEnumerator<PermissionInfo> GetEnumerator()
        {
            return this.permisssions.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members
        /// <summary>
        /// Backing store for every member; items keep their insertion order.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<PermissionInfo> permisssions = new System.Collections.ObjectModel.ObservableCollection<PermissionInfo>();

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.IEnumerator"/> object that can be used to iterate through the collection.
        /// </returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            // Both enumerators come from the same backing collection.
            return ((System.Collections.IEnumerable)permisssions).GetEnumerator();
        }
        #endregion
    }
}
