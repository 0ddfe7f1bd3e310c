using System;
using System.CodeDom;
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.Common;

using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.Common.Design;



using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
    class CodedStepDescriptor : ActionDescriptor
    {
        private string _code;
        private bool _requiresSilverlight;

        /// <summary>
        /// Parameterless ctr is required if you plan to support serialization
        /// of the descriptor along with your own serialization code
        /// </summary>
        public CodedStepDescriptor() : base() { }

        /// <summary>
        /// Constructs the step for the given target element.
        /// </summary>
        /// <param name="target"></param>
        public CodedStepDescriptor(Element target) : base("target", target) { }

        public override void Execute(IAutomationHost autoHost)
        {
        }

        /// <summary>
        /// Instruct parent class to bypass trying to get the names
        /// of the targets from the DOM.
        /// </summary>
        public override bool DontUseDomState
        {
            // Target names are not read from the DOM, because a coded step has no element action
            // to describe.
            get { return true; }
        }

        /// <summary>
        /// Parses the CodeDomTranslator to code.
        /// </summary>
        public override void ToCode()
        {
            CodeCommentStatement comment = new
                CodeCommentStatement("Coded Step From Test");

            // The snippet is emitted as a statement, so it runs from the generated code.
            // Execute is empty: a run calls the step's method in the code-behind instead.
            CodeSnippetStatement code = new CodeSnippetStatement(_code);
            TestMethod.Statements.Add(comment);
            TestMethod.Statements.Add(code);
        }

        /// <summary>
        /// Use custom code snippet as a step in the test.
        /// </summary>
        [Browsable(false)]
        [DataMember(Name = "Code")]
        [Description("Code snippet of the step.")]
        public string Code
        {
            get { return _code; }
            set
            {
                // The change event is raised only when the text actually differs. Setting the same
                // string again raises nothing.
                if (_code != value)
                {
                    _code = value;
                    OnPropertyChanged("Code");
                }
            }
        }

        /// <summary>
        /// True if your step uses Silverlight features.
        /// </summary>
        [DataMember(Name = "RequiresSilverlight")]
        [Description("Whether this step requires Silverlight to be enabled")]
        [ReadOnly(true)]
        public bool RequiresSilverlight
        {
            get { return _requiresSilverlight; }
            set
            {
                // The change event is raised only on a real change, as with Code.
                if (_requiresSilverlight != value)
                {
                    _requiresSilverlight = value;
                    OnPropertyChanged("RequiresSilverlight");
                }
            }
        }

        /// <summary>
        /// This descriptor does not wait for elements.
        /// </summary>
        [Browsable(false)]
        public bool WaitOnElements
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the wait on elements timeout for this action. Always -1.
        /// </summary>
        [Browsable(false)]
        public int WaitOnElementsTimeout
        {
            // we won't really wait so we'll always return -1 for this property
            get
            {
                // -1 goes with WaitOnElements being false, since this step never waits for an
                // element.
                return -1;
            }
        }
        /// <summary>
        /// Gets or sets whether the action uses the step wait on elements timeout
        /// or the global timeout setting.
        /// </summary>
        [Browsable(false)]
        public override bool UseStepWaitOnElementsTimout
        {
            get { return base.UseStepWaitOnElementsTimout; }
            set { base.UseStepWaitOnElementsTimout = value; }
        }
        /// <summary>
        /// Gets whether to try to find the element by image first. Always False.
        /// </summary>
        [Browsable(false)]
        public ArtOfTest.Common.Design.Extensibility.Descriptors.SearchElementOrderType SearchByImageFirst
        {
            get
            {
                return ArtOfTest.Common.Design.Extensibility.Descriptors.SearchElementOrderType.False;
            }
        }

        /// <summary>
        /// Gets the technology type of the step.
        /// </summary>
        public override ArtOfTest.Common.TechnologyType TechnologyType
        {
            get
            {
                // The reported technology is decided only by RequiresSilverlight. It is
                // Silverlight when that flag is set and Html otherwise.
                if (RequiresSilverlight)
                {
                    return TechnologyType.Silverlight;
                }

                return TechnologyType.Html;
            }
        }
    }
}
