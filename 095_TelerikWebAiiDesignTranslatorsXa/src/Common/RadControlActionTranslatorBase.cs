/*
 * Base for the action translators of this library. It reports Silverlight and WPF as the supported
 * technologies, marks each translator as a container, derives Name from ControlType, records no
 * commands by default, and provides CombineTypes for joining type arrays.
 */
using System;
using System.Collections.Generic;

using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;



namespace Telerik.WebAii.Design.Translators.Xaml.Common
{
    #region RadControlActionTranslatorBase



    public abstract class RadControlActionTranslatorBase : ArtOfTest.WebAii.Design.Extensibility.XamlActionTranslatorBase
    {
        #region Properties

        public override ArtOfTest.Common.TechnologyType TechnologyType
        {
            get
            {
                // The two technology flags are combined with a bitwise OR, so both are reported at
                // once.
                return ArtOfTest.Common.TechnologyType.Silverlight | ArtOfTest.Common.TechnologyType.Wpf;
            }

        }

        public override bool IdentifyAsContainer
        {
            get
            {
                return true;
            }
        }

        public override string Name
        {
            get
            {
                // Falls back to the translator's own type when ControlType is null. For
                // "Telerik.WebAii.Controls.Xaml.BarItem", the split yields five parts, and the
                // last one, "BarItem", is returned.
                Type type = ControlType != null ? ControlType : this.GetType();
                string[] nameParts = type.FullName.Split('.');
                return nameParts[nameParts.Length - 1];
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Records nothing: a command a subclass does not translate is left to the other translators.
        /// </summary>
        public override bool TranslateCommand(ArtOfTest.WebAii.Silverlight.FrameworkElement translatorLocatorElement,
            ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command,
            out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            return false;
        }

        /// <summary>
        /// Returns a new array with oldTypes first, then newTypes. Lengths 2 and 3 give 5 entries,
        /// with newTypes starting at index 2. Duplicates are kept, and a null argument throws when
        /// its Length is read.
        /// </summary>
        internal static Type[] CombineTypes(Type[] oldTypes, Type[] newTypes)
        {
            Type[] result = new Type[oldTypes.Length + newTypes.Length];

            oldTypes.CopyTo(result, 0);
            newTypes.CopyTo(result, oldTypes.Length);

            return result;
        }

        #endregion
    }


    #endregion
}
