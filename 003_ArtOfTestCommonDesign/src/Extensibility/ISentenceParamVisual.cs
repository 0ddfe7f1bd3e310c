using System;
using System.Windows.Controls;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Translation;

namespace ArtOfTest.Common.Design.Extensibility
{
    /// <summary>
    /// Allows a control to become a sentence sentence param visualizer.
    /// </summary>
    /// <remarks>
    /// When an automationStepBase is visualized, UI elements that need to be displayed
    /// are retrieved ISentenceParamVisuals providers.
    /// </remarks>
    public interface ISentenceParamVisual
    {
        /// <summary>
        /// Returns a control that will be placed where the parameter is represented inside an automation step.
        /// </summary>
        /// <param name="param">Sentence parameter to visualize</param>
        /// <param name="context">Context for the sentence parameter. Useful to determine how sentence parameter is displayed.</param>
        /// <returns>A Control object representing the sentence parameter</returns>
        /// <example>
        /// class myVisual : ISentenceParamVisual
        /// {
        ///     Control VisualizeParam(SentenceParam param, Sentence context)
        ///     {
        ///         CheckBox cb = new CheckBox();
        ///         if (context.SentenceType == Translation.SentenceType.Action)
        ///         {
        ///             // get context and draw something
        ///             switch((param as CheckBoxParameter).State)
        ///             { 
        ///                 case CheckState.Checked:
        ///                     cb.IsChecked = true;
        ///                     break;
        ///                 case CheckState.UnChecked:
        ///                     cb.IsChecked = false;
        ///                     break;
        ///                 case CheckState.SwitchToChecked:
        ///                     cb.IsChecked = Toogle.On;
        ///                     break;
        ///                 case CheckState.SwitchToUnChecked:
        ///                    cb.IsChecked = Toogle.Off;
        ///                 break;
        ///             }
        ///         }
        ///         else
        ///         {
        ///             // anything else
        ///         }
        ///         cb.IsEnabled = false;
        ///         
        ///         return cb;
        ///     }
        /// }
        /// </example>
        /// <seealso cref="ISentenceParamEditor"/>
        Control VisualizeParam(SentenceParam param, Sentence context);
    }
}
