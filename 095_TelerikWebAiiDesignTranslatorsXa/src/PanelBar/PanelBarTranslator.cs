using System;
using ArtOfTest.WebAii.Controls.HtmlControls;
using System.Resources;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Silverlight.UI;
using System.Windows.Forms;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.PanelBar
{
    /// <summary>
    /// Class that implements the locating logic (translation) for RadPanelBar Xaml controls.
    /// Note: This class is only called on capture when the user is inside the Recording Area.
    /// </summary>
    public class PanelBarTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        /// <summary>
        /// Built lazily on the first read of Locators and then reused, so every caller gets the
        /// same array instance.
        /// </summary>
        private IFindExpression[] findExpressions;

        /// <summary>
        /// Gets the find expression(s) that this translator uses to find the control location on 
        /// playback. These are serialized into the recorded code.
        /// </summary>
        public override IFindExpression[] Locators
        {
            get
            {
                // The null check means the array is built at most once per translator instance. It
                // is never rebuilt after that.
                if (findExpressions == null)
                {
                    // There is one expression, and it matches any Xaml element whose tag base is
                    // radpanelbar. That expression is what gets serialized into recorded code.
                    findExpressions = new IFindExpression[]
                    {
                        new XamlFindExpression(
                            new string[]{ 
                                "XamlTagBase=radpanelbar",
                                }   
                            )
                        };
                }
                return findExpressions;
            }
        }

        /// <summary>
        /// Gets the type of the WebControl for which we provide the custom recording and playback logic (locating mechanism).
        /// </summary>
        public override Type ControlType
        {
            // Steps recorded through this translator cast the located element to this interface.
            get { return typeof(IRadPanelBar); }
        }

        /// <summary>
        /// Gets the name of the control that this class provides custom recording and playback logic for. This value is used as the name
        /// of the control inside the Element Explorer when loading recorded steps that were captured with this translator.
        /// </summary>
        public override string Name
        {
            get
            {
                // This string is shown as the control name in the Element Explorer. Changing it
                // changes how steps that are already recorded appear there.
                return "RadPanelBar";
            }
        }

        /// <summary>
        /// This method is consulted every time a user uses Ctrl+{left click} (assert mode) to determine the kind of 
        /// Verification options to show when the popup dialog appears.
        /// </summary>
        public Type[] GetVerifications()
        {
            // Only these two verification types are offered on the panel bar itself. Item-level
            // checks come from the item verification and its quick tasks.
            return new Type[]
            {
                typeof(PanelBarIntegerPropertyVerification),
                typeof(PanelBarOrientationPropertyVerification),
            };
        }

        /// <summary>
        /// Does not translate any command, so the general translation logic and the
        /// <see cref="Locators"/> are used instead.
        /// </summary>
        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // Assigning a value to the out parameter
            recordedDescriptor = null;

            // Returning True if the command is translated and False if not
            return false;
        }



    }
}
