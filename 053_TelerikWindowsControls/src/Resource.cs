/*
 * Describes a resource identified by a name and a type, with an optional display label; unlike
 * Category it raises no change notifications. Equality and hashing use only the name and the type.
 * DisplayName and ToString fall back to the name when no label is set.
 */
using System;

namespace Telerik.Windows.Controls
{
    public class Resource : IResource, IEquatable<IResource>
    {
        /// <summary>
        /// All three fields start empty rather than null, so a default Resource compares equal to
        /// another default one.
        /// </summary>
        private string name = string.Empty;
        private string type = string.Empty;
        private string displayName = string.Empty;

        public Resource()
        {
        }

        public Resource(string name)
        {
            this.ResourceName = name;
        }

        public Resource(string name, string type)
            : this(name)
        {
            this.ResourceType = type;
        }

        public string ResourceName
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        public string DisplayName
        {
            get
            {
                if (string.IsNullOrEmpty(this.displayName))
                {
                    return this.ResourceName;
                }
                return this.displayName;
            }
            set
            {
                this.displayName = value;
            }
        }

        public string ResourceType
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;
            }
        }

        public override string ToString()
        {
            return this.DisplayName;
        }

        #region Equality members

        /// <summary>
        /// Starts at 13 and XORs in the hash of each non-empty part; a null or empty name or type
        /// leaves the value untouched.
        /// </summary>
        public override int GetHashCode()
        {
            int result = 13;
            if (!string.IsNullOrEmpty(this.name))
            {
                result ^= name.GetHashCode();
            }

            if (!string.IsNullOrEmpty(this.type))
            {
                result ^= type.GetHashCode();
            }
            return result;
        }

        /// <summary>
        /// The argument is cast to Resource, so any other IResource implementation passed as object
        /// becomes null and compares false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as Resource);
        }

        public bool Equals(IResource other)
        {
            return (other != null && other.ResourceName == this.ResourceName) && other.ResourceType == this.ResourceType;
        }

        #endregion
    }
}
