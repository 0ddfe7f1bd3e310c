/*
 * Picks the WPF DataTemplate for a step row: StepViewModel items are sorted into the empty,
 * manual, comment or automated template held in four settable properties, and any other item gets
 * null.
 */
using System.Windows;
using System.Windows.Controls;

using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;

namespace ArtOfTest.WebAii.Design.UI
{
    class DescriptionTemplateSelector : DataTemplateSelector
    {
        public DataTemplate AutomatedStep { get; set; }
        public DataTemplate ManualStep { get; set; }
        public DataTemplate NewManualStep { get; set; }
        public DataTemplate CommentStep { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is StepViewModel)
            {
                StepViewModel svm = item as StepViewModel;
                // Checked first, so an empty step gets NewManualStep whatever descriptor its
                // AutomationStep holds.
                if (svm.IsEmptyStep)
                {
                    return NewManualStep;
                }
                else if(svm.AutomationStep.AutoStep is ManualStepActionDescriptor)
                {
                    return ManualStep;
                }
                else if (svm.AutomationStep.AutoStep is CommentActionDescriptor)
                {
                    return CommentStep;
                }
                else
                {
                    // Any descriptor that is neither a ManualStepActionDescriptor nor a
                    // CommentActionDescriptor gets this template.
                    return AutomatedStep;
                }
            }
            return null;
        }
    }
}
