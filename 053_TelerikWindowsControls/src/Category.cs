/*
 * Holds a named, colored category and raises change notifications through its ViewModelBase base
 * so that bindings update. Each setter stores the value and notifies only when the new value
 * differs from the current one. DisplayName falls back to CategoryName when it is unset or empty.
 * Equality and hashing use the name plus that effective display name and ignore the brush and the
 * checked state.
 */
using System;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    public class Category : ViewModelBase, ICategory, IEquatable<ICategory>
    {
        private string categoryName;
        private Brush categoryBrush;

        private string displayName;
        private bool isChecked;

        public Category()
        {
        }

        /// <summary>
        /// This goes through the property setters, so both assignments raise change notifications;
        /// the parameterless constructor leaves both fields null.
        /// </summary>
        public Category(string name, Brush brush)
        {
            this.CategoryName = name;
            this.CategoryBrush = brush;
        }

        public string CategoryName
        {
            get
            {
                return this.categoryName;
            }
            set
            {
                if (this.categoryName != value)
                {
                    this.categoryName = value;
                    // Only the CategoryName notification is raised here, even when DisplayName
                    // falls back to this value and so changes too.
                    this.OnPropertyChanged(() => this.CategoryName);
                }
            }
        }

        public Brush CategoryBrush
        {
            get
            {
                return this.categoryBrush;
            }
            set
            {
                if (this.categoryBrush != value)
                {
                    this.categoryBrush = value;
                    this.OnPropertyChanged(() => this.CategoryBrush);
                }
            }
        }

        /// <summary>
        /// Returns CategoryName whenever the stored value is null or empty. For example, with
        /// CategoryName "Work" and no display name set, both Equals and GetHashCode see "Work"
        /// here.
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (string.IsNullOrEmpty(this.displayName))
                {
                    return this.CategoryName;
                }
                return this.displayName;
            }
            set
            {
                if (this.displayName != value)
                {
                    this.displayName = value;
                    this.OnPropertyChanged(() => this.DisplayName);
                }
            }
        }

        public bool IsChecked
        {
            get
            {
                return this.isChecked;
            }
            set
            {
                if (this.isChecked != value)
                {
                    this.isChecked = value;
                    this.OnPropertyChanged(() => this.IsChecked);
                }
            }
        }

        /// <summary>
        /// Starts at 13, XORs in the name hash and then adds the effective display-name hash; a
        /// null part contributes 0. Categories that are equal under Equals share both strings, so
        /// they get the same value.
        /// </summary>
        public override int GetHashCode()
        {
            int result = 13;
            result ^= this.CategoryName != null ? this.CategoryName.GetHashCode() : 0;
            result += this.DisplayName != null ? this.DisplayName.GetHashCode() : 0;
            return result;
        }

        public override bool Equals(object other)
        {
            return this.Equals(other as ICategory);
        }

        #region IEquatable<ICategory> Members

        /// <summary>
        /// Compares by name and effective DisplayName only. A null argument gives false, and so
        /// does any non-ICategory passed to Equals(object), since the cast yields null.
        /// </summary>
        public bool Equals(ICategory other)
        {
            return other != null &&
                   this.CategoryName == other.CategoryName &&
                   this.DisplayName == other.DisplayName;
        }

        #endregion
    }
}
