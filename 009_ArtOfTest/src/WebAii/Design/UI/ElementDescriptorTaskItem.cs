/*
 * Wraps an automation descriptor together with the translator support type it was chosen for, and
 * exposes a display description for it. One constructor instantiates the descriptor from its type,
 * passes it the selected project's user settings if it implements IInspectWebSettings, and always
 * attaches the given element as its primary target. The other constructor takes an existing
 * descriptor and attaches the element only when the descriptor's primary target key has no entry
 * yet. Attaching clones the element and renames the clone to the descriptor's PrimaryTargetKey.
 */
using System;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility;

namespace ArtOfTest.WebAii.Design.UI
{
    public class ElementDescriptorTaskItem
    {
        #region Fields (2) 

        private TranslatorSupportTypes _tsType;
 
 
 
        private AutomationDescriptor _descriptor;
 
        #endregion Fields 

        #region Constructors (2) 

        public ElementDescriptorTaskItem(TranslatorSupportTypes tsType, Type descriptorType, ElementDescriptor elementDescriptor)
        {
            _tsType = tsType;
            // CreateInstance needs a parameterless constructor, and the cast throws if the type is
            // not an AutomationDescriptor; settings are inspected before the primary target is
            // set.
            _descriptor = (AutomationDescriptor)Activator.CreateInstance(descriptorType);
            if (_descriptor is IInspectWebSettings)
                (_descriptor as IInspectWebSettings).InspectWebSettings(Orchestrator.Current.UIProject.SelectedProject.UserSettings);

            // Unlike the other constructor, this path sets the target with no null or key checks.
            SetDescriptorPrimaryTarget(elementDescriptor);
        }

        public ElementDescriptorTaskItem(TranslatorSupportTypes tsType, AutomationDescriptor descriptor, ElementDescriptor elementDescriptor)
        {
            _tsType = tsType;
            _descriptor = descriptor;

            // The target is set only when both arguments exist, a key is defined and nothing is
            // stored under that key yet, so an existing primary target is kept.
            if (descriptor != null &&
                elementDescriptor != null &&
                !string.IsNullOrEmpty(_descriptor.PrimaryTargetKey) &&
                !_descriptor.ElementDescriptors.ContainsKey(_descriptor.PrimaryTargetKey))
            {
                SetDescriptorPrimaryTarget(elementDescriptor);
            }
        }

        #endregion Constructors 

        #region Properties (3) 

        public TranslatorSupportTypes TranslatorSupportType 
        {
            get { return _tsType; }
        }
        public AutomationDescriptor Descriptor 
        {
            get { return _descriptor; }
        }
        public string Description
        {
            get
            {
                if (_descriptor == null)
                    return string.Empty;
                else
                {
                    // A null descriptor gives an empty string instead of throwing.
                    return PrepareDescription(_descriptor.FriendlyDescription);
                }
            }
        }
        #endregion Properties 

        #region Methods (2) 

        /// <summary>
        /// Replace removes every "Verify " in the text, not only the prefix, so "Verify text is
        /// Verify " becomes "text is ".
        /// </summary>
        private string PrepareDescription(string description)
        {
            // remove the verify word, if necessary (assert actions always start with a Verify)
            if (description.StartsWith("Verify "))
            {
                return description.Replace("Verify ", string.Empty);
            }
            else
            {
                return description;
            }
        }




        private void SetDescriptorPrimaryTarget(ElementDescriptor elementDescriptor)
        {
            // The clone is named after PrimaryTargetKey before being assigned, which matches the
            // key the second constructor looks up in ElementDescriptors.
            ElementDescriptor clonedPt = elementDescriptor.Clone();
            clonedPt.Name = _descriptor.PrimaryTargetKey;
            _descriptor.PrimaryTarget = clonedPt;
        }
        #endregion Methods 
    }
}
