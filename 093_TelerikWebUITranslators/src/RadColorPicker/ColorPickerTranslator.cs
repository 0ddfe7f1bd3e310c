/*
 * Locates RadColorPicker controls on a page and lists the verification descriptors that can be
 * offered for them. Locators builds a single find rule on first use and caches it.
 * GetVerifications returns five descriptor types, covering columns, enabled state, selected color,
 * icon display and palette display.
 */
using System;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Win32.Dialogs;

using Telerik.Web.UI.Translators;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using Telerik.Web.UI.Translators.RadColorPicker;

namespace Telerik.Web.UI.Translators.RadColorPicker
{
    /// <summary>
    ///  This translator translates all RadColorPicker's verification actions.
    /// </summary>
    public class ColorPickerTranslator : RadControlLocator, IVerificationProvider
    {
        /// <summary>
        /// Null until Locators is first read. After that, the same cached array is returned on
        /// every read.
        /// </summary>
        private FindParam[] findParams = null;

        /// <summary>
        /// The element locator of RadColorPicker control.
        /// </summary>
        public override FindParam[] Locators
        {
            get
            {
                if (findParams == null)
                {
                    // The =~ operator makes this a partial match. Any table whose class attribute
                    // contains radcolorpicker matches, including one that has other classes as
                    // well.
                    FindParam find = new FindParam(
                            new string[] { string.Format("class=~{0}", "radcolorpicker") });

                    find.TagName = "table";
                    findParams = new FindParam[] { find };
                }

                return findParams;
            }
        }

        #region IVerificationProvider Members

        /// <summary>
        /// Builds a new array on every call. The types come back in the order listed here.
        /// </summary>
        public Type[] GetVerifications()
        {
            return new Type[] {
                    typeof(ColorPickerColumnsVerificationDescriptor),
                    typeof(ColorPickerEnabledVerificationDescriptor),
                    typeof(ColorPickerSelectedColorVerificationDescriptor),
                    typeof(ColorPickerShowIconVerificationDescriptor),
                    typeof(ColorPickerPaletteDisplayedVerificationDescriptor)
            };
        }

	
        #endregion
    }
}
