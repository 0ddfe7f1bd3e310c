/*
 * Defines the two recorded actions for the autocomplete box: deleting one of its items and typing
 * text into it. The translators in this document create them while recording. The item translator
 * creates the delete action on a left click inside a RadButton named "RemoveItemButton". The box
 * translator creates the input action on a SetText in a "radwatermarktextbox". On playback,
 * Execute casts the located control element and calls DeleteItem or TypeText, and ToCode emits a
 * call to the same method. The parameterless constructors set nothing, so the fields stay null
 * until the DataMember setters fill them.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Windows.Forms;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Design.Translators.Xaml.Properties;

namespace Telerik.WebAii.Design.Translators.Xaml.AutoCompleteBox
{
    #region ' AutoCompleteBoxItemDeleteAction '

    [Serializable]
    [DataContract(Name = "AutoCompleteBoxItemDeleteAction")]
    public class AutoCompleteBoxItemDeleteAction : RadControlActionDescriptor
    {
        /// <summary>
        /// Item text captured at record time; it only feeds Description and is never passed to
        /// DeleteItem.
        /// </summary>
        private string text;

        #region ' Constructors '

        public AutoCompleteBoxItemDeleteAction()
        { }

        /// <summary>
        /// The tag "radautocompleteboxitem" and IRadAutoCompleteBoxItem match the item translator's
        /// locator XamlTagBase=radautocompleteboxitem, so the base resolves the same kind of
        /// element at playback.
        /// </summary>
        public AutoCompleteBoxItemDeleteAction(
            FrameworkElement target, string itemText)
            : base("radautocompleteboxitem", typeof(IRadAutoCompleteBoxItem), target)
        {
            text = itemText;
        }
        #endregion

        #region ' Properties '

        [Category("Execution")]
        [Description("The item text value.")]
        [ReadOnly(true)]
        [DataMember(Name = "ItemText")]
        public string ItemText
        {
            get { return text; }
            set { text = value; }
        }
        #endregion

        #region ' Overrides '

        protected override string Description
        {
            // ItemText "Apple" gives "delete item 'Apple' action."; a null ItemText leaves the
            // quotes empty, because string.Format renders null as an empty string.
            get { return string.Format("delete item '{0}' action.", ItemText); }
        }
        public override void Execute(IApplication appHost)
        {
            // CastAs is applied to the element the base resolved from the tag and type given in
            // the constructor.
            IRadAutoCompleteBoxItem element = ControlElement.CastAs<IRadAutoCompleteBoxItem>();
            
            element.DeleteItem();
        }

        public override void ToCode()
        {
            // The generated call has no arguments, so generated code deletes whichever item the
            // target resolves to.
            ToCodeTargetInvokeMethod("DeleteItem");
        }
        #endregion
    }
    #endregion
    #region ' AutoCompleteBoxInputTextAction '

    [Serializable]
    [DataContract(Name = "AutoCompleteBoxInputTextAction")]
    public class AutoCompleteBoxInputTextAction : RadControlActionDescriptor
    {
        private string text;
        /// <summary>
        /// Holds the target's XamlTagBase, which Description uses as the key into
        /// ElementDescriptors.
        /// </summary>
        private string name;

        #region ' Constructors '

        public AutoCompleteBoxInputTextAction()
        { }

        public AutoCompleteBoxInputTextAction(
            FrameworkElement target, string inputText)
            : base("radautocompletebox", typeof(IRadAutoCompleteBox), target)
        {
            text = inputText;
            // Reads target at once, so this constructor needs a non-null target.
            name = target.XamlTagBase;
        }
        #endregion

        #region ' Properties '

        [Category("Execution")]
        [Description("The input text value.")]
        [ReadOnly(true)]
        [DataMember(Name = "InputText")]
        public string InputText
        {
            get { return text; }
            set { text = value; }
        }

        [Category("Execution")]
        [Description("The name of the control.")]
        [ReadOnly(true)]
        [DataMember(Name = "Name")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        #endregion

        #region ' Overrides '

        protected override string Description
        {
            // InputText "ab" gives "Type 'ab' into " followed by the friendly name of the
            // descriptor stored under Name.
            get { return string.Format("Type '{0}' into {1}", this.InputText, ElementDescriptors[Name].FindExpressionInfo.FriendlyName); }
        }

        public override void Execute(IApplication appHost)
        {
            IRadAutoCompleteBox element = ControlElement.CastAs<IRadAutoCompleteBox>();
            // The whole recorded string is replayed in one TypeText call, not as separate
            // keystrokes.
            element.TypeText(this.InputText);
        }

        public override void ToCode()
        {
            // InputText becomes the single argument of the generated TypeText call.
            ToCodeTargetInvokeMethod("TypeText", InputText);
        }
        #endregion
    }
    #endregion

}
