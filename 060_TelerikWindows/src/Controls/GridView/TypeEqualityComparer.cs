/*
 * Compares types with IsCompatibleWith; every type hashes to 0, so hashed collections decide
 * matches through Equals alone.
 */
namespace Telerik.Windows.Controls.GridView
{
    using System;
    using System.Collections.Generic;
    using Telerik.Windows.Data;

    internal class TypeEqualityComparer : IEqualityComparer<Type>
    {
        public bool Equals(Type x, Type y)
        {
            return x.IsCompatibleWith(y);
        }

        public int GetHashCode(Type obj)
        {
            return 0;
        }
    }
}
