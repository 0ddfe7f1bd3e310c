namespace ArtOfTest.WebAii.Controls.Xaml
{
    using ArtOfTest.WebAii.Win32;
    using System.Windows.Automation;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;

    /// <summary>
    /// Interface for any custom xaml control.
    /// </summary>
    public interface IFrameworkElement: ITargetElement
    {
        #region Public properties fields .ctor...
        UserInteraction User { get; }

        VisualFind Find { get; }

        VisualWait Wait { get; }

        /// <summary>
        /// Returns the x:Name of element as specified in the XAML file. 
        /// </summary>
        string Name { get; }

        int AbsoluteSiblingTagIndex { get; }

        double ActualWidth { get; }

        double ActualHeight { get; }

        string Text { get; }

        string ToolTipText { get; }
        
        /// <summary>
        /// If there is a TextBlock element within this element. It will textblock contents. 
        /// otherwise an empty string.
        /// </summary>
        string TextBlockContent { get; }

        /// <summary>
        /// If there is a TextBlock element within this element. It will textblock contents. 
        /// otherwise an empty string.
        /// </summary>
        string TextLiteralContent { get; }

        Visibility ComputedVisibility { get; }

        #endregion //Public properties fields .ctor...

        /// <summary>
        /// CastAs and Parent accept only IFrameworkElement types, so results stay inside this
        /// interface family.
        /// </summary>
        T CastAs<T>() where T: IFrameworkElement;

        T Parent<T>() where T: IFrameworkElement;

        /// <summary>
        /// These setters have no matching properties, except SetUid, which pairs with Uid.
        /// </summary>
        void SetProxy(bool isProxy);

        void SetUid(string uid);
        string Uid { get; }

        void SetFindInfo(VisualFindInfo findInfo);

        void SetXamlTag(string tag);

        void AssignReference(AutomationReference reference);

        void SetFocus();

        /// <summary>
        /// Fully qualified because System.Windows.Automation, also imported here, has its own
        /// AutomationProperty type.
        /// </summary>
        ArtOfTest.WebAii.Silverlight.AutomationProperty GetAutomationProperty(string name);

        /// <summary>
        /// GetProperty returns T; GetPropertyTypeSafe returns object for callers that do not know
        /// the type.
        /// </summary>
        T GetProperty<T>(string name);

        object GetPropertyTypeSafe(string name);

        /// <summary>
        /// The property is named by string, so a misspelt name is not caught at compile time.
        /// </summary>
        void SetProperty(string propertyName, object value);
    }
}
