namespace Telerik.WebAii.Design.Translators.Xaml.RibbonBar
{
  #region using

  using System;
  using System.Runtime.Serialization;
  using ArtOfTest.Common.Design.Extensibility.Descriptors;

  using ArtOfTest.Common.Design.Extensibility;
  using ArtOfTest.WebAii.Design;
	using ArtOfTest.WebAii.Design.Execution;
  using ArtOfTest.WebAii.Design.Translation.Silverlight;
  using ArtOfTest.WebAii.Silverlight;

	using Telerik.WebAii.Controls;
	using Telerik.WebAii.Controls.Xaml;
	using Telerik.WebAii.Design.Translators.Xaml;

	using Telerik.WebAii.Design.Translators.Xaml.Common;

	#endregion //using

  /// <summary>
  /// Represents a general verification of an IsOrIsNot property
  /// </summary>
  [Serializable]
  [DataContract(Name = "RadRibbonRadioButtonIsOrIsNotVerification")]
  public class RibbonRadioButtonIsOrIsNotVerification : RadControlIsOrIsNotVerificationDescriptor, ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="RibbonRadioButtonIsOrIsNotVerification"/> class.
    /// </summary>
    public RibbonRadioButtonIsOrIsNotVerification()
      : base("radribbonradiobutton", typeof(IRadRibbonRadioButton))
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="RibbonRadioButtonIsOrIsNotVerification"/> class.
    /// </summary>
    /// <param name="element">The element.</param>
    /// <param name="value">new property value to verify</param>
    /// <param name="propertyName">Name of the property.</param>
    /// <param name="descriptionStart">String to be used as a first sentence part for the descriptions in condition scheme and log messages</param>
    /// <param name="propertyDescription">A concise desctiptive string for the property value as defined by the attribute</param>
    public RibbonRadioButtonIsOrIsNotVerification(FrameworkElement element, object value, string propertyName, string descriptionStart, string propertyDescription)
      : base("radribbonradiobutton", element, value, typeof(IRadRibbonRadioButton), propertyName, descriptionStart, propertyDescription)
    {
    }

    /// <summary>
    ///returns a list of quick tasks for RadRibbonRadioButtonIsOrIsNotVerification descriptor
    /// </summary>
    /// <returns>initialized list of quick tasks</returns>
    public IQuickTask[] GetQuickTasks()
    {
      // Offers a single quick task here, for the IsAutoSize state.
      return new IQuickTask[] { 
				new RibbonRadioButtonIsAutoSizeQuickTask()
      };
    }

    /// <summary>
    /// returns the value of the queried property for the RadRibbonRadioButtonIsOrIsNotVerification descriptor
    /// </summary>
    /// <param name="name">State element name</param>
    /// <returns>The property value; an unhandled name throws</returns>
    protected override object GetValueByProperty(string name)
    {

      // Casts the verified control element to the radio button interface before a property is read
      // from it.
      IRadRibbonRadioButton Element = this.ControlElement.CastAs<IRadRibbonRadioButton>();
      // The names handled here must match the property names the verification is created with. Any
      // name not handled falls through to the exception below.
      switch (name)
      {
				case "IsAutoSize":
					return Element.IsAutoSize;
      }
      // Reached for every name that the switch does not handle.
      throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
    }
  }

  /// <summary>
  /// Represents a general verification of String property
  /// </summary>
  [Serializable]
  [DataContract(Name = "RadRibbonGroupStringPropertyVerification")]
  [Sentence("RibbonGroup Text", "{PropertyDescription}{Comparison}{Value}")]
  public class RibbonGroupStringPropertyVerification : RadControlStringPropertyVerificationDescriptor, ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="RibbonGroupStringPropertyVerification"/> class.
    /// </summary>
    public RibbonGroupStringPropertyVerification()
      : base("radribbongroup", typeof(IRadRibbonGroup))
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="RibbonGroupStringPropertyVerification"/> class.
    /// </summary>
    /// <param name="element">The element.</param>
    /// <param name="value">new property value to verify</param>
    /// <param name="propertyName">Name of the property.</param>
    /// <param name="propertyDescription">A concise desctiptive string for the property value as defined by the attribute</param>
    public RibbonGroupStringPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
      : base("radribbongroup", element, value, typeof(IRadRibbonGroup), propertyName, propertyDescription)
    {
    }

    /// <summary>
    ///returns a list of quick tasks for RadRibbonGroupStringPropertyVerification descriptor
    /// </summary>
    /// <returns>initialized list of quick tasks</returns>
    public IQuickTask[] GetQuickTasks()
    {
      return new IQuickTask[] { 
				new RibbonGroupTrayTextQuickTask()
      };
  }

    /// <summary>
    ///initializes the DescriptionPropertyReference for the RadRibbonGroupStringPropertyVerification descriptor
    /// </summary>
    protected override void InitializeDescriptionPropertyReference()
    {

		// Maps the sentence wording "tray text" to the property name that GetValueByProperty
		// handles. The two strings must stay in step.
		DescriptionPropertyReference["tray text"] = "TrayText";
    }

    /// <summary>
    ///initializes the default sentence parameters for the RadRibbonGroupStringPropertyVerification descriptor
    /// </summary>
    protected override void InitializeDefaultSentenceLoadParameters()
    {
      // Sets "tray text" as the default wording. It must exist as a key in
      // DescriptionPropertyReference.
      DefaultSentenceLoadParameters["PropertyDescription"] = "tray text";
    }

    /// <summary>
    /// returns the value of the queried property for the RadRibbonGroupStringPropertyVerification descriptor
    /// </summary>
    /// <param name="name">State element name</param>
    /// <returns>The property value; an unhandled name throws</returns>
    protected override object GetValueByProperty(string name)
    {

      IRadRibbonGroup Element = this.ControlElement.CastAs<IRadRibbonGroup>();
      // Only "TrayText" is handled. Any other name throws below.
      switch (name)
      {
        case "TrayText":
					return Element.TrayText;
        
      }
      throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
    }
  }

  /// <summary>
  /// Represents a general verification of Visibility property
  /// </summary>
  [Serializable]
  [DataContract(Name = "RadRibbonBarVisibilityPropertyVerification")]
  public class RibbonVisibilityPropertyVerification : RadControlVisibilityPropertyVerificationDescriptor, ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="RibbonVisibilityPropertyVerification"/> class.
    /// </summary>
    public RibbonVisibilityPropertyVerification()
      : base("radribbonbar", typeof(IRadRibbonBar))
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="RibbonVisibilityPropertyVerification"/> class.
    /// </summary>
    /// <param name="element">The element.</param>
    /// <param name="value">new property value to verify</param>
    /// <param name="propertyName">Name of the property.</param>
    /// <param name="propertyDescription">A concise desctiptive string for the property value as defined by the attribute</param>
    public RibbonVisibilityPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
      : base("radribbonbar", element, value, typeof(IRadRibbonBar), propertyName, propertyDescription)
    {
    }

    /// <summary>
    /// returns the value of the queried property for the RadRibbonBarVisibilityPropertyVerification descriptor
    /// </summary>
    /// <param name="name">Page element name</param>
    /// <returns>The property value; an unhandled name throws</returns>
    protected override object GetValueByProperty(string name)
    {
      IRadRibbonBar Element = this.ControlElement.CastAs<IRadRibbonBar>();
      switch (name)
      {
        // Both name forms return the computed visibility, so checks saved under either name read
        // the same value.
        case "HelpButtonElement.Visibility":
        case "HelpButtonElement.ComputedVisibility":
						// Reads through HelpButtonElement, which is dereferenced without any null
						// check.
						return Element.HelpButtonElement.ComputedVisibility;
      }
      throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
    }

    /// <summary>
    ///returns a list of quick tasks for RadRibbonBarVisibilityPropertyVerification descriptor
    /// </summary>
    /// <returns>initialized list of quick tasks</returns>
    public IQuickTask[] GetQuickTasks()
    {
      return new IQuickTask[] { 
				new RibbonHelpButtonVisibilityQuickTask()
      };
    }
  }

  /// <summary>
  /// Represents a general verification of Visibility property
  /// </summary>
  [Serializable]
  [DataContract(Name = "RadRibbonGroupVisibilityPropertyVerification")]
  public class RibbonGroupVisibilityPropertyVerification : RadControlVisibilityPropertyVerificationDescriptor, ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="RibbonGroupVisibilityPropertyVerification"/> class.
    /// </summary>
    public RibbonGroupVisibilityPropertyVerification()
      : base("radribbongroup", typeof(IRadRibbonGroup))
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="RibbonGroupVisibilityPropertyVerification"/> class.
    /// </summary>
    /// <param name="element">The element.</param>
    /// <param name="value">new property value to verify</param>
    /// <param name="propertyName">Name of the property.</param>
    /// <param name="propertyDescription">A concise desctiptive string for the property value as defined by the attribute</param>
    public RibbonGroupVisibilityPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
      : base("radribbongroup", element, value, typeof(IRadRibbonGroup), propertyName, propertyDescription)
    {
    }

    /// <summary>
    /// returns the value of the queried property for the RadRibbonGroupVisibilityPropertyVerification descriptor
    /// </summary>
    /// <param name="name">Page element name</param>
    /// <returns>The property value; an unhandled name throws</returns>
    protected override object GetValueByProperty(string name)
    {
      IRadRibbonGroup Element = this.ControlElement.CastAs<IRadRibbonGroup>();
      switch (name)
      {
        case "DialogLauncherElement.Visibility":
        case "DialogLauncherElement.ComputedVisibility":
						// Both name forms return the dialog launcher's computed visibility.
						// DialogLauncherElement is used without any null check.
						return Element.DialogLauncherElement.ComputedVisibility;
      }
      throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
    }

    /// <summary>
    ///returns a list of quick tasks for RadRibbonGroupVisibilityPropertyVerification descriptor
    /// </summary>
    /// <returns>initialized list of quick tasks</returns>
    public IQuickTask[] GetQuickTasks()
    {
      return new IQuickTask[] { 
				new RibbonGroupDialogLauncherVisibilityQuickTask()
      };
    }
  }

  /// <summary>
  /// Represents a general verification of an IsOrIsNot property
  /// </summary>
  [Serializable]
  [DataContract(Name = "RadRibbonBarIsOrIsNotVerification")]
  public class RibbonIsOrIsNotVerification : RadControlIsOrIsNotVerificationDescriptor, ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="RibbonIsOrIsNotVerification"/> class.
    /// </summary>
    public RibbonIsOrIsNotVerification()
      : base("radribbonbar", typeof(IRadRibbonBar))
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="RibbonIsOrIsNotVerification"/> class.
    /// </summary>
    /// <param name="element">The element.</param>
    /// <param name="value">new property value to verify</param>
    /// <param name="propertyName">Name of the property.</param>
    /// <param name="propertyDescription">A concise desctiptive string for the property value as defined by the attribute</param>
    public RibbonIsOrIsNotVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
      : base("radribbonbar", element, value, typeof(IRadRibbonBar), propertyName, propertyDescription)
    {
    }

    /// <summary>
    ///returns a list of quick tasks for RadRibbonBarIsOrIsNotVerification descriptor
    /// </summary>
    /// <returns>initialized list of quick tasks</returns>
    public IQuickTask[] GetQuickTasks()
    {
      // Offers a single quick task, for the minimized state.
      return new IQuickTask[] { 
				new RibbonIsMinimizedQuickTask()
      };
    }

    /// <summary>
    /// returns the value of the queried property for the RadRibbonBarIsOrIsNotVerification descriptor
    /// </summary>
    /// <param name="name">State element name</param>
    /// <returns>The property value; an unhandled name throws</returns>
    protected override object GetValueByProperty(string name)
    {

      IRadRibbonBar Element = this.ControlElement.CastAs<IRadRibbonBar>();
      switch (name)
      {
				case "IsMinimized":
					// Reads IsMinimized, the only state this verification handles.
					return Element.IsMinimized;
      }
      throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
    }
  }

  /// <summary>
  /// Represents a general verification of Integer property
  /// </summary>
  [Serializable]
  [DataContract(Name = "RadRibbonBarIntegerPropertyVerification")]
  [Sentence("RibbonBar Count", "{PropertyDescription}{Comparison}{Value}")]
  public class RibbonIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="RibbonIntegerPropertyVerification"/> class.
    /// </summary>
    public RibbonIntegerPropertyVerification()
      : base("radribbonbar", typeof(IRadRibbonBar))
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="RibbonIntegerPropertyVerification"/> class.
    /// </summary>
    /// <param name="element">The element.</param>
    /// <param name="value">new property value to verify</param>
    /// <param name="propertyName">Name of the property.</param>
    /// <param name="propertyDescription">A concise desctiptive string for the property value as defined by the attribute</param>
    public RibbonIntegerPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
      : base("radribbonbar", element, value, typeof(IRadRibbonBar), propertyName, propertyDescription)
    {
    }

    /// <summary>
    ///returns a list of quick tasks for RadRibbonBarIntegerPropertyVerification descriptor
    /// </summary>
    /// <returns>initialized list of quick tasks</returns>
    public IQuickTask[] GetQuickTasks()
    {
      return new IQuickTask[] { 
				new RibbonGroupCountQuickTask()
      };
  }

    /// <summary>
    ///initializes the DescriptionPropertyReference for the RadRibbonBarIntegerPropertyVerification descriptor
    /// </summary>
    protected override void InitializeDescriptionPropertyReference()
    {

		// The key is the sentence wording and the value is the property path. That path must equal
		// the case label handled in GetValueByProperty.
		DescriptionPropertyReference["ribbon group count"] = "RibbonGroupElements.Count";
    }

    /// <summary>
    ///initializes the default sentence parameters for the RadRibbonBarIntegerPropertyVerification descriptor
    /// </summary>
    protected override void InitializeDefaultSentenceLoadParameters()
    {
      // The default wording must match the key registered in
      // InitializeDescriptionPropertyReference.
      DefaultSentenceLoadParameters["PropertyDescription"] = "ribbon group count";
    }

    /// <summary>
    /// returns the value of the queried property for the RadRibbonBarIntegerPropertyVerification descriptor
    /// </summary>
    /// <param name="name">State element name</param>
    /// <returns>The property value; an unhandled name throws</returns>
    protected override object GetValueByProperty(string name)
    {

      IRadRibbonBar Element = this.ControlElement.CastAs<IRadRibbonBar>();
      switch (name)
      {
				case "RibbonGroupElements.Count":
					// Returns the number of items in RibbonGroupElements. A bar with no groups
					// yields 0.
					return Element.RibbonGroupElements.Count;
      }
      throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
    }
  }

  /// <summary>
  /// Represents a general verification of String property
  /// </summary>
  [Serializable]
  [DataContract(Name = "RadRibbonRadioButtonStringPropertyVerification")]
  [Sentence("RibbonRadioButton Text", "{PropertyDescription}{Comparison}{Value}")]
  public class RibbonRadioButtonStringPropertyVerification : RadControlStringPropertyVerificationDescriptor, ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="RibbonRadioButtonStringPropertyVerification"/> class.
    /// </summary>
    public RibbonRadioButtonStringPropertyVerification()
      : base("radribbonradiobutton", typeof(IRadRibbonRadioButton))
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="RibbonRadioButtonStringPropertyVerification"/> class.
    /// </summary>
    /// <param name="element">The element.</param>
    /// <param name="value">new property value to verify</param>
    /// <param name="propertyName">Name of the property.</param>
    /// <param name="propertyDescription">A concise desctiptive string for the property value as defined by the attribute</param>
    public RibbonRadioButtonStringPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
      : base("radribbonradiobutton", element, value, typeof(IRadRibbonRadioButton), propertyName, propertyDescription)
    {
    }

    /// <summary>
    ///returns a list of quick tasks for RadRibbonRadioButtonStringPropertyVerification descriptor
    /// </summary>
    /// <returns>initialized list of quick tasks</returns>
    public IQuickTask[] GetQuickTasks()
    {
      return new IQuickTask[] { 
				new RibbonRadioButtonText1QuickTask(),
				new RibbonRadioButtonText2QuickTask()
      };
  }

    /// <summary>
    ///initializes the DescriptionPropertyReference for the RadRibbonRadioButtonStringPropertyVerification descriptor
    /// </summary>
    protected override void InitializeDescriptionPropertyReference()
    {

      // Each wording maps to a property name that is handled in GetValueByProperty.
      DescriptionPropertyReference["text 1"] = "Text1";
      DescriptionPropertyReference["text 2"] = "Text2";
    }

    /// <summary>
    ///initializes the default sentence parameters for the RadRibbonRadioButtonStringPropertyVerification descriptor
    /// </summary>
    protected override void InitializeDefaultSentenceLoadParameters()
    {
      // Text1 is the default when a sentence is loaded.
      DefaultSentenceLoadParameters["PropertyDescription"] = "text 1";
    }

    /// <summary>
    /// returns the value of the queried property for the RadRibbonRadioButtonStringPropertyVerification descriptor
    /// </summary>
    /// <param name="name">State element name</param>
    /// <returns>The property value; an unhandled name throws</returns>
    protected override object GetValueByProperty(string name)
    {

      IRadRibbonRadioButton Element = this.ControlElement.CastAs<IRadRibbonRadioButton>();
      // Only Text1 and Text2 are handled. Any other name throws.
      switch (name)
      {
        case "Text1":
					return Element.Text1;
        
        case "Text2":
					return Element.Text2;
        
      }
      throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
    }
  }

  /// <summary>
  /// Represents a general verification of an IsOrIsNot property
  /// </summary>
  [Serializable]
  [DataContract(Name = "RadRibbonSplitButtonIsOrIsNotVerification")]
  public class RibbonSplitButtonIsOrIsNotVerification : RadControlIsOrIsNotVerificationDescriptor, ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="RibbonSplitButtonIsOrIsNotVerification"/> class.
    /// </summary>
    public RibbonSplitButtonIsOrIsNotVerification()
      : base("radribbonsplitbutton", typeof(IRadRibbonSplitButton))
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="RibbonSplitButtonIsOrIsNotVerification"/> class.
    /// </summary>
    /// <param name="element">The element.</param>
    /// <param name="value">new property value to verify</param>
    /// <param name="propertyName">Name of the property.</param>
    /// <param name="descriptionStart">String to be used as a first sentence part for the descriptions in condition scheme and log messages</param>
    /// <param name="propertyDescription">A concise desctiptive string for the property value as defined by the attribute</param>
    public RibbonSplitButtonIsOrIsNotVerification(FrameworkElement element, object value, string propertyName, string descriptionStart, string propertyDescription)
      : base("radribbonsplitbutton", element, value, typeof(IRadRibbonSplitButton), propertyName, descriptionStart, propertyDescription)
    {
    }

    /// <summary>
    ///returns a list of quick tasks for RadRibbonSplitButtonIsOrIsNotVerification descriptor
    /// </summary>
    /// <returns>initialized list of quick tasks</returns>
    public IQuickTask[] GetQuickTasks()
    {
      // Registers quick tasks for three properties: SplitText, IsAutoSize and
      // IsTextInMiddleButton.
      return new IQuickTask[] { 
				new RibbonSplitButtonSplitTextQuickTask(),
				new RibbonSplitButtonIsAutoSizeQuickTask(),
				new RibbonSplitButtonIsTextInMiddleButtonQuickTask()
      };
    }

    /// <summary>
    /// returns the value of the queried property for the RadRibbonSplitButtonIsOrIsNotVerification descriptor
    /// </summary>
    /// <param name="name">State element name</param>
    /// <returns>The property value; an unhandled name throws</returns>
    protected override object GetValueByProperty(string name)
    {

      IRadRibbonSplitButton Element = this.ControlElement.CastAs<IRadRibbonSplitButton>();
      switch (name)
      {
				case "IsAutoSize":
					return Element.IsAutoSize;
				case "IsTextInMiddleButton":
					return Element.IsTextInMiddleButton;
				// SplitText is handled here alongside the two boolean states.
				case "SplitText":
					return Element.SplitText;

      }
      throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
    }
  }
}
