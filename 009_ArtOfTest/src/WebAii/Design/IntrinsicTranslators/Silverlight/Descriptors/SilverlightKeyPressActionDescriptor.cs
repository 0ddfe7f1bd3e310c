using System;
using System.CodeDom;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Windows.Forms;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors
{
    /// <summary>
    /// SilverlightKeyPressActionDescriptor
    /// </summary>
    [DataContract(Namespace = Consts.WAA_SERIALIZATION_NAMESPACE)]
    [Serializable]
    public class SilverlightKeyPressActionDescriptor : Extensibility.XamlActionDescriptor, Extensibility.IInterceptTranslation
    {
        /// <summary>
        /// The key is stored as an int so that it can be serialized through KeyCode, which holds
        /// the full key data including modifiers.
        /// </summary>
        int _key;
        /// <summary>
        /// Holds a value read from the legacy Key member until OnDeserialized copies it into _key;
        /// it is never written back out.
        /// </summary>
        Keys _oldKey;
        int _repeatCount;

        /// <summary>
        /// Creates instance of a KeyPressActionDescriptor.
        /// </summary>
        /// <param name="target">The target element.</param>
        /// <param name="key">The key.</param>
        public SilverlightKeyPressActionDescriptor(FrameworkElement target, Keys key)
            : this(target, key, 1)
        {
        }


        /// <summary>
        /// These defaults match the DefaultValue attributes on HoldTime and
        /// DelayBetweenRepetitions; if one of them changes, the other must change too, or the
        /// property grid will show non-default values as defaults.
        /// </summary>
        int _holdFor = 10;
        int _betweenRepetitions = 50;

        /// <summary>
        /// Creates instance of a KeyPressActionDescriptor.
        /// </summary>
        /// <param name="target">The target element.</param>
        /// <param name="key">The key.</param>
        public SilverlightKeyPressActionDescriptor(FrameworkElement target, Keys key, int repeatCount)
            : base(target)
        {
            _key = (int)key;
            _repeatCount = repeatCount;
        }

        /// <summary>
        /// Older saved steps stored a Key value instead of KeyCode; a value other than None there
        /// replaces whatever KeyCode produced, so older tests keep pressing the same key.
        /// </summary>
        [OnDeserialized]
        void OnDeserialized(StreamingContext sc)
        {
            if (_oldKey != Keys.None)
                _key = (int)_oldKey;
        }

        /// <summary>
        /// Gets the friendly description.
        /// </summary>
        /// <value>The friendly description.</value>
        public override string FriendlyDescription
        {
            get
            {
                string keyText = string.Empty;
                // Modifiers are shown ahead of the key, for example "Press Control + A (3 times)";
                // with no modifiers this gives "Press A".
                if ((KeyData & Keys.Modifiers) != Keys.None)
                {
                    keyText = (KeyData & Keys.Modifiers).ToString();
                    keyText += " + ";
                }

                keyText += (KeyData & Keys.KeyCode).ToString();

                string rc = string.Empty;
                // A repeat count of 1 or less adds no suffix.
                if (_repeatCount > 1)
                {
                    rc = string.Format(" ({0} times)", _repeatCount.ToString());
                }
                return string.Format("Press {0}{1}", keyText, rc);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether should simulate real user.
        /// </summary>
        /// <value><c>true</c> if should simulate real user; otherwise, <c>false</c>.</value>
        [
        Browsable(false),
        DataMember(Name = "SimulateRealUser", IsRequired = false)
        ]
        public override bool SimulateRealUser
        {
            get
            {
                return true;
            }
            set
            {
                //nothing can change this...
            }
        }


        /// <summary>
        /// Used prior to UI2.0 to support the Key property, converts over to KeyData during deserialization. This is here 
        /// to make sure old tests still work. Marked as Browsable false and instructs the property grid not to perform 
        /// any operations on it.
        /// </summary>
        [DataMember(Name = "Key", IsRequired = false, EmitDefaultValue = false)]
        [Browsable(false)]
        [PrimaryProperty]
        public Keys Key
        {
            // Always returns None, so with EmitDefaultValue false the legacy member is never
            // written back on save; it is only read on load.
            get { return Keys.None; }
            set { _oldKey = value; }
        }


        /// <summary>
        /// This is private but still serialized, so it carries the key data even though the grid
        /// uses only KeyData.
        /// </summary>
        [DataMember(Name = "KeyCode")]
        int KeyCode
        {
            get { return _key; }
            set { _key = value; }
        }

        /// <summary>
        /// Gets or sets the key to press
        /// </summary>
        [Category("Behavior"), Description("The key to press")]
        public Keys KeyData
        {
            get { return (Keys)_key; }
            set
            {
                _key = (int)value;
                OnPropertyChanged("KeyData");
            }
        }

        /// <summary>
        /// The number of times to press the keys
        /// </summary>
        [Category("Behavior"), DisplayName("Repeat Count"), Description("The number of times to repeat this keypress")]
        [DataMember(Name = "RepeatCount")]
        [PrimaryProperty]
        public int RepeatCount
        {
            get { return _repeatCount; }
            set
            {
                if (_repeatCount != value)
                {
                    _repeatCount = value;
                    OnPropertyChanged("RepeatCount");
                }
            }
        }


        /// <summary>
        /// The number of milliseconds to hold the key down for each time it is pressed
        /// </summary>
        [Category("Behavior"), Description("The number of milliseconds to hold the key down for each time it is pressed"), DisplayName("Hold Time"), DefaultValue(10)]
        [DataMember(Name = "HoldTime")]
        [PrimaryProperty]
        public int HoldTime
        {
            get { return _holdFor; }
            set
            {
                if (_holdFor != value)
                {
                    _holdFor = value;
                    OnPropertyChanged("HoldTime");
                }
            }
        }

        /// <summary>
        /// The number of milliseconds to wait before pressing the key again
        /// </summary>
        [Category("Behavior"),
         DisplayName("Delay Between Repetition"),
         Description("The number of milliseconds to wait before pressing the key again"),
         DefaultValue(50)]
        [DataMember(Name = "DelayBetweenRepitions")]
        [PrimaryProperty]
        public int DelayBetweenRepetitions
        {
            get { return _betweenRepetitions; }
            set
            {
                if (_betweenRepetitions != value)
                {
                    _betweenRepetitions = value;
                    // The property name raised here differs from the property's name, so listeners
                    // that filter by "DelayBetweenRepetitions" will not see this change.
                    OnPropertyChanged("DelayBetweenRepetions");
                }
            }
        }

        /// <summary>
        /// Called when the browser is instructed to execute this action.
        /// </summary>
        /// <param name="hostApp">The host app.</param>
        public override void Execute(IApplication hostApp)
        {
            // If the target is missing or is not a FrameworkElement, the step does nothing instead
            // of throwing.
            FrameworkElement el = Targets[PrimaryTargetKey] as FrameworkElement;
            if (el == null)
                return;

            el.KeyPress(KeyData, HoldTime, DelayBetweenRepetitions, _repeatCount);
        }

        public override void ToCode()
        {
            TestMethod.Statements.Add(
                new CodeCommentStatement(CustomOrFriendlyDescription));

            CodeMethodReferenceExpression methodRef =
                new CodeMethodReferenceExpression(
                CreateElementReference(PrimaryTargetKey), "KeyPress");

            // The key is emitted as a numeric cast to Keys, so modifier combinations such as
            // Control plus a key survive as one value.
            TestMethod.Statements.Add(
                new CodeMethodInvokeExpression(
                    methodRef,
                // Cast to Keys
                    new CodeCastExpression(typeof(Keys), new CodePrimitiveExpression((int)this.KeyData)),
                    new CodePrimitiveExpression(HoldTime),
                    new CodePrimitiveExpression(DelayBetweenRepetitions),
                    new CodePrimitiveExpression(this._repeatCount)));
        }


        /// <summary>
        /// When the same key is recorded again on the same element, the existing step's repeat
        /// count goes up by one and no new step is created, so holding or tapping a key builds one
        /// step.
        /// </summary>
        public void InterceptTranslation(AutomationDescriptor existingDescriptor, out bool stopTranslation)
        {
            stopTranslation = false;
            if (existingDescriptor is SilverlightKeyPressActionDescriptor && AutomationDescriptor.AreSameIncludingElements(existingDescriptor, this))
            {
                // Increment the repeat count by 1
                (existingDescriptor as SilverlightKeyPressActionDescriptor).RepeatCount += 1;
                // stop translation
                stopTranslation = true;
            }
        }

        public override string[] RequiredAssemblyReferences
        {
            get
            {
                List<string> base_items = new List<string>(base.RequiredAssemblyReferences);
                // Checked before adding so the reference appears only once even if the base
                // already lists it.
                if (!base_items.Contains("System.Windows.Forms"))
                    base_items.Add("System.Windows.Forms");

                return base_items.ToArray();
            }
        }
    }
}
