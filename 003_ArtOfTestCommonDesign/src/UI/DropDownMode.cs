/*
 * Internal drop-down display modes. Each Description attribute holds readable text that
 * System.ComponentModel attribute lookup can return.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace ArtOfTest.Common.Design.UI
{
    internal enum DropDownMode
    {
        [Description("Text Box Only")]
        TextBoxOnly,
        [Description("ListBox Only")]
        ListBoxOnly, 
        [Description("Text Box and List Box")]
        TextAndListBox,
        [Description("Read Only")]
        ReadOnly
    }
}
