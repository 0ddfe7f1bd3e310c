/*
 * Tells whether a character is one of the search operator characters +, - or :; the double quote
 * is not among them.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls.GridView.SearchPanel
{
    internal class TokenTypeHelper
    {
        private static readonly char[] SpecialCharacters = new char[] { '+', '-', ':' };

        internal static bool IsCharToken(char character)
        {
            return SpecialCharacters.Contains(character);
        }
    }
}
