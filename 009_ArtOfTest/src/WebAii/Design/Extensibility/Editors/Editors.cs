using System;
using System.Windows.Controls;
using System.Drawing;

namespace ArtOfTest.WebAii.Design.Extensibility.Editors
{
    /// <summary>
    /// Must be implemented by parameters for the designer to ask the parameter to edit itsef.
    /// </summary>
    public interface ICustomParameterEditor
    {
        /// <summary>
        /// This is called by the Rule Editing UI to ask the parameter to edit itself.
        /// </summary>
        /// <param name="preferredUILocation">The Position of the UI in screen coordinates</param>
        void EditValue(IRuleParameter parameter, Point preferredUILocation);
    }

    /// <summary>
    /// Provides an editor for the automation task returned by a translator
    /// </summary>
    [System.CLSCompliant(false)]
    public interface IRuleEditor
    {

        /// <summary>
        /// Performs any loading that is required to be handled by the editor. Return True upon successful initialization. Return false if current context is not valid for this editor.
        /// </summary>
        /// <param name="withoutElement">When true the element isnt required or will be ignored in editing.</param>
        /// <param name="failureError">Reason for failure that can be used for diagnostic purposes</param>
        bool Initialize(ArtOfTest.WebAii.ObjectModel.Element element, bool withoutElement, out string failureError);
        
        /// <summary>
        /// Loads the editing parameters from a descriptor object.
        /// </summary>
        void LoadDescriptor(ArtOfTest.WebAii.Design.Extensibility.Descriptors.AutomationDescriptor descriptor, bool withoutElement);

        /// <summary>
        /// Called after successful validation
        /// </summary>
        void Apply();

        /// <summary>
        /// Validates the specified set of parameters. An error is returned if one or more parameters are not valid.
        /// </summary>
        bool ValidateParameters(out string errorInfo);

        /// <summary>
        /// The descriptor object that could be of type wait/verification/action as returned by the implementing translator.
        /// </summary>
        ArtOfTest.WebAii.Design.Extensibility.Descriptors.AutomationDescriptor Descriptor { get; }        

        /// <summary>
        /// Returns all parameters
        /// </summary>
        IRuleParameter[] Parameters { get; }

        /// <summary>
        /// Returns target element used in editing by element will == to null if
        /// the editor was initialized with withoutElement == true.
        /// </summary>
        ArtOfTest.WebAii.ObjectModel.Element TargetElement { get; }
    }

    /// <summary>
    /// A single editable value in the rule editor. Its ValueList length decides whether the value
    /// can be typed or only picked: one string item allows typing, while any other type or several
    /// items allow selection only.
    /// </summary>
    public interface IRuleParameter
    {
        /// <summary>
        /// Fire this event when the value is changed.
        /// </summary>
        event EventHandler ValueChanged;

        /// <summary>
        /// This event is fired when the parameter's visibility is changed.
        /// </summary>
        event EventHandler VisibilityChanged;

        /// <summary>
        /// This event is fired when the show color has changed
        /// </summary>
        event EventHandler ShowColorChanged;

        /// <summary>
        /// Returns or sets the selected value on any current list for this parameter. Or returns the same value if there is no list.
        /// </summary>
        object SelectedValue { get; set; }

        /// <summary>
        /// All available values for this parameter. This also includes the current value in the list. If the parameter is of type (string) and the list contains only one node then the UI will allow the user to enter a value manually. If the type is not of type string or has more than one node then the user can only select from this list.
        /// </summary>
        object[] ValueList { get; }

        /// <summary>
        /// Determines if the user should be able to edit the value manually. The normal behavior is that when there is a single list item then the user can edit it.
        /// </summary>
        bool AllowEdit { get; }

        /// <summary>
        /// True is this param should be visible in the editing UI. Default is true. This can be a property that changes based on other parameters.
        /// </summary>
        bool Visible { get; set; }

        /// <summary>
        /// Type of the value.
        /// </summary>
        Type ValueType { get; }

        /// <summary>
        /// Returns the display text to be used in the editing UI. This is an advanced option and rarely needed to override this. All parameters return the SelectedValue.ToString() if this property is not overriden.
        /// </summary>
        string DisplayText { get; }

        /// <summary>
        /// Indicates to outside code if a parameter is set or not.
        /// </summary>
        bool IsSet { get; }

        /// <summary>
        /// Called by all outside code to reset this parameter to its original state as though it wasn't set. This will cause IsSet to return false until a visitor sets it to a value.
        /// </summary>
        void Reset();

        /// <summary>
        /// Returns the readonly falg of the parameter.
        /// </summary>
        bool IsReadOnly { get; set; }

        /// <summary>
        /// Defines the color to display if ShowColor is set to true. This is relevent to parameters that take Colors as a value type and want to display the color in the rule editor.
        /// </summary>
        Color Color { get; set; }

        /// <summary>
        /// Defines a custom editor to be invoked when double clicking on the parameter value. If no ICustomParamterEditor is set and user double clicks then nothing happens.
        /// </summary>
        ICustomParameterEditor CustomEditor { get; set; }
    }

    /// <summary>
    /// Typed form of IRuleParameter. The new ValueList and SelectedValue hide the object-typed
    /// members, so callers holding the base interface see the object versions and callers holding
    /// this one see the typed versions.
    /// </summary>
    public interface IRuleParameterEditor<TParam> : IRuleParameter
    {
        /// <summary>
        /// Fire this event when the value is changed.
        /// </summary>
        event EventHandler<RuleParameterValueChangedEventArgs<TParam>> RuleParameterValueChanged;

        /// <summary>
        /// All available values for this parameter. This also includes the value of this property in the list. 
        /// </summary>
        new TParam[] ValueList { get; }

        /// <summary>
        /// Returns or sets the selected value on any current list for this parameter. 
        /// </summary>
        new TParam SelectedValue { get; set; }
    }
}
