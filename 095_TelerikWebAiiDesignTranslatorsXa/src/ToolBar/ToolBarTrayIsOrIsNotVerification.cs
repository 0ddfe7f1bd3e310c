/*
 * Verifies a yes/no state of a toolbar tray as an is/is-not step, currently only whether it is
 * locked. GetValueByProperty reads the live IsLocked value, and GetQuickTasks offers
 * TrayIsLockedQuickTask, which builds this type with that name.
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.ToolBar
{
    [Serializable]
    [DataContract(Name = "RadToolBarTrayIsOrIsNotVerification")]
    public class ToolBarTrayIsOrIsNotVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        public ToolBarTrayIsOrIsNotVerification()
            : base("radtoolbartray", typeof(IRadToolBarTray))
        {
        }

        /// <summary>
        /// Unlike the toolbar variant, this takes no description-start phrase, only the property
        /// description.
        /// </summary>
        public ToolBarTrayIsOrIsNotVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("radtoolbartray", element, value, typeof(IRadToolBarTray), propertyName, propertyDescription)
        {
        }

        protected override object GetValueByProperty(string name)
        {
            IRadToolBarTray toolBarTray = this.ControlElement.CastAs<IRadToolBarTray>();

            // Only "IsLocked" resolves. Any other name throws InvalidOperationException, and the
            // message shows the name in brackets.
            switch (name)
            {
                case "IsLocked":
                    return toolBarTray.IsLocked;                
                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        public IQuickTask[] GetQuickTasks()
        {
            // Returns one TrayIsLockedQuickTask, which passes "IsLocked" and so matches the only
            // case handled above.
            return new IQuickTask[] { new TrayIsLockedQuickTask() };
        }
    }
}
