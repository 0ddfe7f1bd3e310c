/*
 * Defines a test-step descriptor that checks or extracts one edge (left, right, top or bottom) of
 * a XAML element's bounding rectangle as an integer. At run time ExtractData measures the primary
 * target, optionally relative to a second element, and stores only the selected edge under its own
 * name. Verify then reads that same key and compares it with the stored expected value using the
 * chosen comparison name. ToCode emits equivalent CodeDOM statements through IntegerComparer,
 * while the sentence callbacks show only the edge parameter that matches VerificationType. Two
 * quick tasks build descriptors already filled in from a live element.
 */
using System;
using System.CodeDom;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Drawing;
using System.Windows.Forms;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.ProjectModel.Elements;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.TestTemplates;
using ArtOfTest.WebAii.Design.CodeGeneration;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.UI.TypeEditors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.TestStudio.BaseUI.UI;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors
{
    /// <summary>
    /// Descriptor used to verify (or extract) the location coordinates of a target element.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/2.0.0")]
    [Sentence("Location", "element's {VerificationType} {Comparison} {Left} {Right} {Top} {Bottom}", false)]
    public class LocationVerificationDescriptor : XamlVerificationDescriptor, IQuickTasks, IExtendedParamEditorInfo, ISentenceListPreview
    {
        /// <summary>
        /// Quick task that offers a left-edge verification or extraction for the current element.
        /// The descriptor it builds holds all four rounded edges, with Left as the selected side.
        /// </summary>
        public class LeftSideQuickTask : IQuickTask
        {
            FrameworkElement _element;
            /// <summary>
            /// Rounded bounds captured by Initialize. GetTask and GetDisplayText both read this
            /// field, so Initialize has to run first.
            /// </summary>
            Rectangle _rect;

            public QuickTaskRole Role { get { return QuickTaskRole.Verification | QuickTaskRole.Extraction; } }

            public bool Initialize(ITargetElement currentElement)
            {
                // The "as" cast gives null for any target that is not a FrameworkElement, and
                // returning false then keeps this task from being offered.
                _element = currentElement as FrameworkElement;
                if (_element != null)
                {
                    // Rectangle.Round rounds X, Y, width and height to whole pixels. For example,
                    // 10.4, 20.6, 30.2 and 40.7 become 10, 21, 30 and 41, which gives Right 40 and
                    // Bottom 62.
                    _rect = Rectangle.Round(_element.GetRectangle());
                    return true;
                }

                return false;
            }

            public AutomationDescriptor GetTask()
            {
                // Checking _element is null not required because we will only get the Task if
                // Initialize returned true, which means element is not null
                return new LocationVerificationDescriptor(_element, LocationVerificationType.Left, _rect);
            }

            public string GetDisplayText()
            {
                // With the rectangle from the example above, this reads "left side position is
                // 10".
                return string.Format("left side position is {0}", _rect.Left.ToString());
            }
        }

        /// <summary>
        /// Same as LeftSideQuickTask, except that Top is the selected side and the top edge is
        /// shown in the text.
        /// </summary>
        public class TopSideQuickTask : IQuickTask
        {
            FrameworkElement _element;
            Rectangle _rect;

            public QuickTaskRole Role { get { return QuickTaskRole.Verification | QuickTaskRole.Extraction; } }

            public bool Initialize(ITargetElement currentElement)
            {
                _element = currentElement as FrameworkElement;
                if (_element != null)
                {
                    // Same rounding as the left task, so both tasks show identical coordinates for
                    // the same element.
                    _rect = Rectangle.Round(_element.GetRectangle());
                    return true;
                }

                return false;
            }

            public AutomationDescriptor GetTask()
            {
                // Checking _element is null not required because we will only get the Task if
                // Initialize returned true, which means element is not null
                return new LocationVerificationDescriptor(_element, LocationVerificationType.Top, _rect);
            }

            public string GetDisplayText()
            {
                // With X 10, Y 21 this reads "top side position is 21".
                return string.Format("top side position is {0}", _rect.Top.ToString());
            }
        }

        /// <summary>
        /// Selects the single edge that is extracted, compared and generated. Each switch in this
        /// class handles exactly these four values and has an error branch for any other integer
        /// cast to this type.
        /// </summary>
        public enum LocationVerificationType
        {
            Left,
            Right,
            Top,
            Bottom
        }

        LocationVerificationType _verificationType;
        /// <summary>
        /// Expected edge coordinates in pixels. Verify and ToCode use only the one that matches
        /// _verificationType; the others are still kept and serialized.
        /// </summary>
        int _left;
        int _right;
        int _top;
        int _bottom;

        /// <summary>
        /// Name of an IntegerComparer operation. The Comparison setter accepts only names found in
        /// IntegerComparer.Instance.CompareOptions.
        /// </summary>
        private string _comparison = IntegerComparer.Equal;


        /// <summary>
        /// Initializes a new instance of the <see cref="LocationVerificationDescriptor"/> class.
        /// </summary>
        public LocationVerificationDescriptor()
        {
            // Used when no target is known yet. All edges stay 0 and the comparison keeps its
            // Equal default.
            this.Initialize();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LocationVerificationDescriptor"/> class.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <param name="verificationType">Type of the verification.</param>
        /// <param name="location">The location.</param>
        public LocationVerificationDescriptor(FrameworkElement target, LocationVerificationType verificationType, Rectangle location)
            : base(target)
        {
            // Copies all four edges, so each edge still has a real value if VerificationType is
            // switched later. Right and Bottom come from X plus Width and Y plus Height of the
            // passed rectangle.
            this.Initialize();
            this._verificationType = verificationType;
            this._left = location.Left;
            this._right = location.Right;
            this._top = location.Top;
            this._bottom = location.Bottom;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LocationVerificationDescriptor"/> class.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <param name="verificationType">Type of the verification.</param>
        /// <param name="side">The side.</param>
        public LocationVerificationDescriptor(FrameworkElement target, LocationVerificationType verificationType, int side)
            : base(target)
        {
            this.Initialize();
            this._verificationType = verificationType;

            // Only the selected edge receives side; the other three keep their default of 0.
            switch (verificationType)
            {
                case LocationVerificationType.Bottom:
                    this._bottom = side;
                    break;
                case LocationVerificationType.Left:
                    this._left = side;
                    break;
                case LocationVerificationType.Right:
                    this._right = side;
                    break;
                case LocationVerificationType.Top:
                    this._top = side;
                    break;
                default:
                    // This branch is reached only by a value cast outside the four enum members.
                    // It shows an error dialog and leaves every edge at 0 instead of throwing.
                    MessageBoxes.ShowErrorDialog(string.Format("Please report this error to Example Tools, Corp.: Bad location verification '{0}'", verificationType.ToString()), MessageBoxButtons.OK);
                    break;
            }
        }

        /// <summary>
        /// DataContract deserialization creates the object without running constructors or field
        /// initializers. _comparison is therefore null unless the serialized data carried it, and
        /// this hook restores the default.
        /// </summary>
        [OnDeserialized]
        void OnDeserialized(StreamingContext sc)
        {
            this.Initialize();
        }

        /// <summary>
        /// Initializes the new instance to default values.
        /// </summary>
        /// <remarks>
        /// Initialize is needed separately from the constructor
        /// since we cannot always control which constructor may get called
        /// (deserialization, etc).
        /// </remarks>
        void Initialize()
        {
            // Fills in only a missing comparison, so a value that is already present, such as a
            // deserialized one, is kept.
            if (this._comparison == null)
            {
                this._comparison = IntegerComparer.Equal;
            }
        }

        /// <summary>
        /// Gets a friendly description of this descriptor.
        /// </summary>
        public override string FriendlyDescription
        {
            get
            {
                string sideValue;
                // Picks the text of the expected value for the selected edge. Only the
                // verification wording below uses it.
                switch (this._verificationType)
                {
                    case LocationVerificationType.Bottom:
                        sideValue = this._bottom.ToString();
                        break;
                    case LocationVerificationType.Left:
                        sideValue = this._left.ToString();
                        break;
                    case LocationVerificationType.Right:
                        sideValue = this._right.ToString();
                        break;
                    case LocationVerificationType.Top:
                        sideValue = this._top.ToString();
                        break;
                    default:
                        // An unknown type puts "Error" into the description after the dialog
                        // instead of throwing.
                        MessageBoxes.ShowErrorDialog(string.Format("Please report this error to Example Tools, Corp.: LVD.FD '{0}'", this._verificationType), MessageBoxButtons.OK);
                        sideValue = "Error";
                        break;
                }

                // The extraction wording names the data-bind variable and leaves out the
                // comparison and the value, as in "<prefix> <element>'s Top side into
                // DataBindVariable $(myVar)". The verification wording is "<prefix> <element>'s
                // Left side <comparison> 10". Both look up PrimaryTargetKey in ElementDescriptors,
                // so a primary element descriptor must be registered.
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return string.Format("{0} {1}'s {2} side into DataBindVariable $({3})",
                        GetDescriptionPrefix(),
                        this.ElementDescriptors[PrimaryTargetKey].FindExpressionInfo.FriendlyName,
                        this._verificationType.ToString(), this.DataBindVariableName);
                }
                else
                {
                    return string.Format("{0} {1}'s {2} side {3} {4}", GetDescriptionPrefix(),
                        this.ElementDescriptors[PrimaryTargetKey].FindExpressionInfo.FriendlyName,
                        this._verificationType.ToString(), this.Comparison, sideValue);
                }
            }
        }

        /// <summary>
        /// Gets or sets location verification element that will be verified.
        /// </summary>
        [SentenceParam("reference point?", AutomationDescriptorType.Extraction)]
        [DataMember(Name = "VerificationType")]
        public LocationVerificationType VerificationType
        {
            get { return this._verificationType; }
            set
            {
                // Raises the change notification only when the value actually differs.
                if (this._verificationType != value)
                {
                    this._verificationType = value;
                    OnPropertyChanged("VerificationType");
                }
            }
        }

        /// <summary>
        /// Gets the names of any assemblies that are required for this expression to work.
        /// </summary>
        public override string[] RequiredAssemblyReferences
        {
            get
            {
                // Builds a new one-element array naming System.Drawing.dll on every read.
                return new string[] { "System.Drawing.dll" };
            }
        }

        /// <summary>
        /// Gets or sets the comparison.
        /// </summary>
        /// <value>The comparison.</value>
        [SentenceParam("comparison?", AutomationDescriptorType.Extraction | AutomationDescriptorType.Verification | AutomationDescriptorType.Wait, StaticValueListMethod = "GetCompareOptions", DisableTextBoxEdit = true)]
        [DataMember(Name = "Comparison")]
        [ReadOnly(true)]
        public string Comparison
        {
            get
            {
                return _comparison;
            }
            set
            {
                // A name that is not one of IntegerComparer's options is rejected with
                // ArgumentException before the field changes. Unlike the edge setters, a valid
                // value always raises the notification, even when it is unchanged.
                if (!IntegerComparer.Instance.CompareOptions.Contains(value))
                {
                    throw new ArgumentException();
                }
                _comparison = value;
                OnPropertyChanged("Comparison");
            }
        }

        /// <summary>
        /// Get the compare options.
        /// </summary>
        public object GetCompareOptions(SentenceParam sentenceParam)
        {
            // Found by name through StaticValueListMethod in Comparison's SentenceParam attribute,
            // so renaming this method breaks the sentence's option list. The sentenceParam
            // argument is not read.
            return IntegerComparer.Instance.CompareOptions;
        }

        /// <summary>
        /// Gets or sets left side to be used for verification.
        /// </summary>
        [SentenceParam("left?", AutomationDescriptorType.Extraction, IsExtractedValue = true)]
        [DataMember(Name = "Left")]
        public int Left
        {
            // Expected left edge. In extraction mode the sentence marks it as the extracted value
            // through IsExtractedValue. The Right, Top and Bottom properties below follow the same
            // pattern.
            get { return this._left; }
            set
            {
                // Notifies only on a real change, as the other edge setters do.
                if (this._left != value)
                {
                    this._left = value;
                    OnPropertyChanged("Left");
                }
            }
        }

        /// <summary>
        /// Gets or sets right side to be used for verification.
        /// </summary>
        [SentenceParam("right?", AutomationDescriptorType.Extraction, IsExtractedValue = true)]
        [DataMember(Name = "Right")]
        public int Right
        {
            get { return this._right; }
            set
            {
                if (this._right != value)
                {
                    this._right = value;
                    OnPropertyChanged("Right");
                }
            }
        }

        /// <summary>
        /// Gets or sets top side to be used for verification.
        /// </summary>
        [SentenceParam("top?", AutomationDescriptorType.Extraction, IsExtractedValue = true)]
        [DataMember(Name = "Top")]
        public int Top
        {
            get { return this._top; }
            set
            {
                if (this._top != value)
                {
                    this._top = value;
                    OnPropertyChanged("Top");
                }
            }
        }

        /// <summary>
        /// Gets or sets bottom side to be used for verification.
        /// </summary>
        [SentenceParam("bottom?", AutomationDescriptorType.Extraction, IsExtractedValue = true)]
        [DataMember(Name = "Bottom")]
        public int Bottom
        {
            get { return this._bottom; }
            set
            {
                if (this._bottom != value)
                {
                    this._bottom = value;
                    OnPropertyChanged("Bottom");
                }
            }
        }

        /// <summary>
        /// Gets or sets the primary relative element (if any).
        /// </summary>
        /// <value>The relative element.</value>
        [DisplayName("RelativeTarget")]
        [Description("The relative automation element that this step is targeting. This is used to determine the coordinates of the primary target element based on the coordinates of a relative element")]
        [Editor(typeof(ProjectElementsSelectorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public ElementDescriptor RelativeTarget
        {
            get
            {
                // Returns null when no relative element has been added. ExtractData and
                // GenValueDelegate then measure without a relative element.
                if (this.ElementDescriptors.ContainsKey(this.RelativeTargetKey))
                {
                    return this.ElementDescriptors[this.RelativeTargetKey];
                }
                else
                {
                    return null;
                }
            }
            set
            {
                // ChangeTarget stores the descriptor under RelativeTargetKey, and the notification
                // is raised after that.
                this.ChangeTarget(value, RelativeTargetKey);
                OnPropertyChanged("RelativeTarget");
            }
        }

        /// <summary>
        /// The key used to identify the relative target.
        /// </summary>
        [Browsable(false)]
        public virtual string RelativeTargetKey
        {
            // Virtual, so a subclass can keep the relative element under a different key. The
            // RelativeTarget getter and setter both go through this property.
            get { return "RelativeTargetKey"; }
        }

        /// <summary>
        /// Extracts location data from the provided host application instance.
        /// </summary>
        /// <param name="hostApp">The host application instance.</param>
        /// <param name="dataStore">The store where extracted data should be placed.</param>
        public override void ExtractData(IApplication hostApp, DescriptorValueStore dataStore)
        {
            // A direct cast, so a primary target that is not a FrameworkElement raises
            // InvalidCastException here.
            FrameworkElement feElement = (FrameworkElement)Targets[PrimaryTargetKey];

            if (this.RelativeTarget != null)
            {
                FindExpressionElement feRelativeTargetInfo = this.RelativeTarget.FindExpressionInfo;
                // Takes the XAML find expression at the index given by
                // ElementCodeGenerator.XamlIdx and resolves it in the running host application on
                // every extraction. The relative element therefore has to be findable at that
                // moment.
                XamlFindExpression fe = (XamlFindExpression)feRelativeTargetInfo.FindExpressions[ElementCodeGenerator.XamlIdx(feRelativeTargetInfo)].Value;
                FrameworkElement feRelative = hostApp.Find.ByExpressionReturnOrThrow(fe);

                // Measures the primary element through GetRectangle with the relative element as
                // argument, then rounds to whole pixels as the other paths do.
                Rectangle location = Rectangle.Round(feElement.GetRectangle(feRelative));
                // Both branches store only the selected edge, keyed by its name.
                this.GetExtractDataVerificationType(dataStore, location);
            }
            else
            {
                Rectangle location = Rectangle.Round(feElement.GetRectangle());
                this.GetExtractDataVerificationType(dataStore, location);
            }
        }

        /// <summary>
        /// Verify location based on specified verification settings.
        /// </summary>
        /// <param name="dataStore">The data store which has extracted information.</param>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Reads the key that GetExtractDataVerificationType wrote for the same type. The (int)
            // unbox relies on that method having stored an int there. The failure message is built
            // even when the comparison passes. For example, expected Left 10, comparison Equal and
            // an actual value of 12 give a failed result reading "...expected value 10. Actual
            // value is 12".
            switch (this._verificationType)
            {
                case LocationVerificationType.Bottom:
                    // IntegerComparer.Compare takes the actual value first, then the comparison
                    // name, then the expected value.
                    return new VerificationResult(IntegerComparer.Instance.Compare((int)dataStore["Bottom"], this.Comparison, this._bottom),
                         string.Format("Bottom side of element's rectangle did not match expected value {0}. Actual value is {1}", this._bottom, dataStore["Bottom"]));

                case LocationVerificationType.Left:
                    return new VerificationResult(IntegerComparer.Instance.Compare((int)dataStore["Left"], this.Comparison, this._left),
                         string.Format("Left side of element's rectangle did not match expected value {0}. Actual value is {1}", this._left, dataStore["Left"]));

                case LocationVerificationType.Right:
                    return new VerificationResult(IntegerComparer.Instance.Compare((int)dataStore["Right"], this.Comparison, this._right),
                        string.Format("Right side of element's rectangle did not match expected value {0}. Actual value is {1}", this._right, dataStore["Right"]));

                case LocationVerificationType.Top:
                    return new VerificationResult(IntegerComparer.Instance.Compare((int)dataStore["Top"], this.Comparison, this._top),
                        string.Format("Top side of element's rectangle did not match expected value {0}. Actual value is {1}", this._top, dataStore["Top"]));

                default:
                    MessageBoxes.ShowErrorDialog(string.Format("Please report this error to Example Tools, Corp.: LVD.V '{0}'", this._verificationType), MessageBoxButtons.OK);
                    // An unknown type returns a failed result after the dialog rather than
                    // throwing.
                    return new VerificationResult(false, "Invalid code path");
            }
        }


        #region Helpers

        /// <summary>
        /// Creates a delegate that should be used to generate
        /// the code for the live value in a location verification.
        /// </summary>
        IntegerComparer.GenerateLiveValueExpressionDelegate GenValueDelegate(LocationVerificationType verificationType)
        {
            // IntegerComparer calls this delegate later with a CodeExpression for the target
            // element. The closure reads RelativeTarget at that call, not when the delegate is
            // created.
            return delegate(CodeExpression target)
            {
                // Get the rect of the given target element
                CodeExpression relative = null;
                CodeMethodInvokeExpression getRectMethod;
                if (this.RelativeTarget != null)
                {
                    // With a relative element, the generated code reads
                    // target.GetRectangle(relativeRef).<Edge>; without one it reads
                    // target.GetIntRectangle().<Edge>.
                    relative = CreateElementReference(this.RelativeTargetKey);
                    getRectMethod = new CodeMethodInvokeExpression(target, "GetRectangle", relative);
                }
                else
                {
                    getRectMethod = new CodeMethodInvokeExpression(target, "GetIntRectangle");
                }

                CodeExpression valueExpression;

                // Based on the type to verify, get the correct part of the rect to verify
                switch (verificationType)
                {
                    case LocationVerificationType.Bottom:
                        valueExpression = new CodePropertyReferenceExpression(getRectMethod, "Bottom");
                        break;
                    case LocationVerificationType.Left:
                        valueExpression = new CodePropertyReferenceExpression(getRectMethod, "Left");
                        break;
                    case LocationVerificationType.Right:
                        valueExpression = new CodePropertyReferenceExpression(getRectMethod, "Right");
                        break;
                    case LocationVerificationType.Top:
                        valueExpression = new CodePropertyReferenceExpression(getRectMethod, "Top");
                        break;
                    default:
                        // An unknown type falls back to the left edge here with no dialog, unlike
                        // the other switches in this class.
                        valueExpression = new CodePropertyReferenceExpression(getRectMethod, "Left");
                        break;
                }

                return valueExpression;
            };
        }

        #endregion

        /// <summary>
        /// Translates this automation descriptor to a code-dom equivalent.
        /// </summary>
        public override void ToCode()
        {
            // Writes the step description as a comment ahead of the generated comparison.
            TestMethod.Statements.Add(new CodeCommentStatement(this.CustomOrFriendlyDescription));

            CodeExpression valueExpression = null;

            // Builds a literal for the expected value of the selected edge. That literal is the
            // right-hand side of the generated comparison.
            switch (this._verificationType)
            {
                case LocationVerificationType.Bottom:
                    valueExpression = new CodePrimitiveExpression(this._bottom);
                    break;
                case LocationVerificationType.Left:
                    valueExpression = new CodePrimitiveExpression(this._left);
                    break;
                case LocationVerificationType.Right:
                    valueExpression = new CodePrimitiveExpression(this._right);
                    break;
                case LocationVerificationType.Top:
                    valueExpression = new CodePrimitiveExpression(this._top);
                    break;
            }

            // Get the live value delegate based on the type to verify, which
            // calls the correct method on the rect.
            IntegerComparer.GenerateLiveValueExpressionDelegate valueDelegate =
                this.GenValueDelegate(this._verificationType);

            // IntegerComparer combines the live-value delegate, the comparison name and the
            // literal into statements for this descriptor.
            IntegerComparer.Instance.ToCode(this, valueDelegate, this._comparison, valueExpression);
        }

        public void GeneratePreviewValuesForTarget(DescriptorValueStoreCollection valuesCollection)
        {
            // Adds four value sets in the order Left, Right, Top, Bottom, all from the same
            // rounded rectangle of the primary target and ignoring RelativeTarget. With bounds 10,
            // 21, 30 and 41, each set carries Left 10, Right 40, Top 21 and Bottom 62 and differs
            // only in VerificationType.
            FrameworkElement element = (FrameworkElement)this.Targets[PrimaryTargetKey];
            Rectangle rect = Rectangle.Round(element.GetRectangle());
            valuesCollection.AddPairs(
                "VerificationType", LocationVerificationType.Left,
                "Left", rect.Left,
                "Right", rect.Right,
                "Top", rect.Top,
                "Bottom", rect.Bottom);
            valuesCollection.AddPairs(
                "VerificationType", LocationVerificationType.Right,
                "Left", rect.Left,
                "Right", rect.Right,
                "Top", rect.Top,
                "Bottom", rect.Bottom);
            valuesCollection.AddPairs(
                "VerificationType", LocationVerificationType.Top,
                "Left", rect.Left,
                "Right", rect.Right,
                "Top", rect.Top,
                "Bottom", rect.Bottom);
            valuesCollection.AddPairs(
                "VerificationType", LocationVerificationType.Bottom,
                "Left", rect.Left,
                "Right", rect.Right,
                "Top", rect.Top,
                "Bottom", rect.Bottom);
        }

        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        /// <summary>
        /// Hides all four edge parameters. Both callers then reveal only the edge that matches the
        /// chosen type.
        /// </summary>
        void HideSides(Sentence context)
        {
            context.Params["Left"].IsVisible = false;
            context.Params["Top"].IsVisible = false;
            context.Params["Right"].IsVisible = false;
            context.Params["Bottom"].IsVisible = false;
        }

        /// <summary>
        /// Reacts only to VerificationType; changes to any other parameter are ignored.
        /// </summary>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            // Handle verification type change
            if (param.Property.Name == "VerificationType")
            {
                // Get the size of the live target element
                Rectangle rect = Rectangle.Empty;
                // With a live descriptor, edges the user has not set are filled from the target's
                // current integer rectangle, so whichever edge becomes visible shows a real
                // coordinate. Values the user has already set are never overwritten.
                if (context.HasLiveDescriptor)
                {
                    rect = ((FrameworkElement)context.Descriptor.Targets[context.Descriptor.PrimaryTargetKey]).GetIntRectangle();
                    if (!context.Params["Left"].IsSet)
                        context.Params["Left"].Value = rect.Left;

                    if (!context.Params["Top"].IsSet)
                        context.Params["Top"].Value = rect.Top;

                    if (!context.Params["Right"].IsSet)
                        context.Params["Right"].Value = rect.Right;

                    if (!context.Params["Bottom"].IsSet)
                        context.Params["Bottom"].Value = rect.Bottom;
                }

                // Comparison is shown and defaulted to Equal only when it is unset; otherwise its
                // visibility is left as it is.
                if (!context.Params["Comparison"].IsSet)
                {
                    context.Params["Comparison"].IsVisible = true;
                    context.Params["Comparison"].Value = IntegerComparer.Equal;
                }

                // Hide all values
                HideSides(context);
                // Display only the verfication value hide the rest
                switch ((LocationVerificationType)param.Value)
                {
                    case LocationVerificationType.Bottom:
                        context.Params["Bottom"].IsVisible = true;
                        break;
                    case LocationVerificationType.Left:
                        context.Params["Left"].IsVisible = true;
                        break;
                    case LocationVerificationType.Right:
                        context.Params["Right"].IsVisible = true;
                        break;
                    case LocationVerificationType.Top:
                        context.Params["Top"].IsVisible = true;
                        break;
                }
            }
        }

        public void OnSentenceLoad(Sentence context)
        {
            // Hide all the unnecessary params. We use the verification
            // type to determine which params to show
            HideSides(context);
            // When the sentence loads with a type, the comparison and the matching edge are shown.
            // Otherwise the comparison and all four edges stay hidden until OnParameterChanged
            // handles a type choice.
            if (context.Params["VerificationType"].IsSet)
            {
                context.Params["Comparison"].IsVisible = true;

                // Hide all values
                HideSides(context);
                // Display only the verfication value hide the rest
                switch ((LocationVerificationType)context.Params["VerificationType"].Value)
                {
                    case LocationVerificationType.Bottom:
                        context.Params["Bottom"].IsVisible = true;
                        break;
                    case LocationVerificationType.Left:
                        context.Params["Left"].IsVisible = true;
                        break;
                    case LocationVerificationType.Right:
                        context.Params["Right"].IsVisible = true;
                        break;
                    case LocationVerificationType.Top:
                        context.Params["Top"].IsVisible = true;
                        break;
                }
            }
            else
            {
                context.Params["Comparison"].IsVisible = false;
            }
        }
        /// <summary>
        /// Writes exactly one entry, keyed by the edge name, which is the same key Verify reads for
        /// that type.
        /// </summary>
        public void GetExtractDataVerificationType(DescriptorValueStore dataStore, Rectangle rect)
        {
            switch (this._verificationType)
            {
                case LocationVerificationType.Bottom:
                    dataStore.Add("Bottom", rect.Bottom);
                    break;
                case LocationVerificationType.Left:
                    dataStore.Add("Left", rect.Left);
                    break;
                case LocationVerificationType.Right:
                    dataStore.Add("Right", rect.Right);
                    break;
                case LocationVerificationType.Top:
                    dataStore.Add("Top", rect.Top);
                    break;
                default:
                    // An unknown type writes nothing to the store and only shows the dialog.
                    MessageBoxes.ShowErrorDialog(string.Format("Please report this error to Example Tools, Corp.: LVD.ED '{0}'", this._verificationType), MessageBoxButtons.OK);
                    break;
            }
        }

        public IQuickTask[] GetQuickTasks()
        {
            // Offers only left and top tasks. The right and bottom edges are reached by changing
            // VerificationType on a created step.
            return new IQuickTask[] {
                new LeftSideQuickTask(),
                new TopSideQuickTask()
            };
        }
    }
}
