/*
 * An HTML action step that runs a stored piece of script. Execute runs it against a live browser,
 * and ToCode emits the equivalent Actions.InvokeScript call. The script is also exposed as a
 * data-contract property, so it is serialized and can be edited.
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Core;
using System.ComponentModel;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.Common;

#pragma warning disable 1591

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    [Serializable]
    [DataContract(Namespace="http://schemas.example/WebAiiDesignCanvas/1.0.0")]
    internal class InvokeScriptActionDescriptor : HtmlActionDescriptor
    {
        /// <summary>
        /// Starts empty, so a default-constructed descriptor runs an empty script rather than null.
        /// </summary>
        string _scriptToInvoke = string.Empty;

        #region Constructors
        /// <summary>
        /// Default constructor
        /// </summary>
        public InvokeScriptActionDescriptor() 
        {
        }

        /// <summary>
        /// Create a new descriptor with the given script
        /// </summary>
        /// <param name="scriptToInvoke">javascript code to execute</param>
        public InvokeScriptActionDescriptor(string scriptToInvoke)
        {
            _scriptToInvoke = scriptToInvoke;
        }
        #endregion

        #region AutomationDescriptor Inherited Members
        public override void Execute(Browser browser)
        {
            // The script is passed through as stored, with no checking here.
            browser.Actions.InvokeScript(_scriptToInvoke);
        }

        public override void ToCode()
        {
            // InvokeMethod comes from the base class and writes the code for a call to
            // Actions.InvokeScript with the script text.
            InvokeMethod("Actions", "InvokeScript", _scriptToInvoke);
        }
        #endregion

        #region Public Properties
        [Description("Name of script to invoke.")]
        [DataMember(Name="ScriptToInvoke")]
        public string ScriptToInvoke
        {
            get { return _scriptToInvoke; }
            // Raises the change notification after the value is stored, so listeners read the new
            // script.
            set { _scriptToInvoke = value; OnPropertyChanged("ScriptToInvoke"); }
        }
        #endregion
    }

}
