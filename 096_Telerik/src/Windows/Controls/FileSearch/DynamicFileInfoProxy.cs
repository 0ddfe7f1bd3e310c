/*
 * Stores the named values of one search result in a dictionary and exposes them both as dynamic
 * member names and through the property-provider interface. FileSearchProvider fills one of these
 * for each row it reads from the index.
 */
namespace Telerik.Windows.Controls.FileSearch
{
    #region References

    using System.Collections.Generic;
    using System.Dynamic;

    #endregion //End of References

    public class DynamicFileInfoProxy : DynamicObject, IPropertyValueProvider
    {
        private readonly IDictionary<string, object> data;

        public DynamicFileInfoProxy()
        {
            this.data = new Dictionary<string, object>();
        }

        public override IEnumerable<string> GetDynamicMemberNames()
        {
            return this.data.Keys;
        }

        public object GetPropertyValue(string propertyName)
        {
            return this[propertyName];
        }

        public IEnumerable<string> GetPropertyNames()
        {
            return this.GetDynamicMemberNames();
        }

        /// <summary>
        /// Reading a name that was never set returns null, the same as reading a stored null.
        /// Writing a new name adds it; writing an existing one replaces the value only when the
        /// reference differs, since != on object compares references.
        /// </summary>
        internal object this[string columnName]
        {
            get
            {
                if (this.data.ContainsKey(columnName))
                {
                    return this.data[columnName];
                }

                return null;
            }

            set
            {
                if (!this.data.ContainsKey(columnName))
                {
                    this.data.Add(columnName, value);
                }
                else
                {
                    if (this.data[columnName] != value)
                    {
                        this.data[columnName] = value;
                    }
                }
            }
        }
    }
}
