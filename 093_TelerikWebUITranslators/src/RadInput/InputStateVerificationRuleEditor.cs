namespace Telerik.Web.UI.Translators.RadInput {
    
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Design.Extensibility.Editors;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.Web.UI.Translators.Common;
    
    
    /// <summary>
    /// Verification editor for a RadInput state rule. The user fills two slots, is/is not and a
    /// state, next to a fixed label.
    /// </summary>
    [System.CLSCompliantAttribute(false)]
    public class InputStateVerificationRuleEditor : RuleEditor<InputStateVerificationDescriptor> {
        
        /// <summary>
        /// Both editors are created in InitParams. InitDescriptor, SaveDescriptor and Validate
        /// therefore assume that InitParams has already run.
        /// </summary>
        private RuleParameterEditor<SimpleBooleanLogic> voperator;
        
        private RuleParameterEditor<InputState> verificationType;
        
        /// <summary>
        /// Gets the element targets key that can be used for this editor.
        /// </summary>
        public override string ElementTargetsKey {
            get {
                // Key that ties this editor to the "RadInput" element targets.
                return "RadInput";
            }
        }
        
        /// <summary>
        /// Copies the descriptor's values into the editors so that an existing rule opens with its
        /// saved choices.
        /// </summary>
        public override void InitDescriptor(InputStateVerificationDescriptor descriptor) {
            this.voperator.SelectedValue = descriptor.IsOrIsNot;
            this.verificationType.SelectedValue = descriptor.CurrentState;
        }
        
        /// <summary>
        /// Use this method to return the rule parameter editors to use for each parameter in the descriptor.
        /// </summary>
        /// <param name="element">The targeted element. This parameter will be null at design time. If you need
        /// to find elements at run-time, then use the IRuleParameterChanged listener mechanism to get
        /// notifications of the element changing
        /// </param>
        /// <param name="withoutElement">Determines if this should return rule editors that need elements or 
        /// ones that don't. When true, no elements should be required and it's upto the user to
        /// set any necessary elements on the descriptor by themselves (this mode is used when
        /// recording verifications without requiring control selection).
        /// </param>
        /// <returns>An array of rule parameter editors</returns>
        public override IRuleParameter[] InitParams(Element element, bool withoutElement) {
            // The fixed label is returned first and the editable slots follow, so the array order
            // is the order the parameters are shown. The element and withoutElement arguments are
            // not used, because neither slot needs an element.
            StaticStringParameter name = new StaticStringParameter("RadInput state");
            this.voperator = new RuleParameterEditor<SimpleBooleanLogic>("is/is not?", false);
            this.verificationType = new RuleParameterEditor<InputState>("state?", false);
            return new IRuleParameter[] {
                    name,
                    this.voperator,
                    this.verificationType};
        }
        
        /// <summary>
        /// The reverse of InitDescriptor: editor selections are written back into the descriptor.
        /// </summary>
        public override void SaveDescriptor(ref InputStateVerificationDescriptor descriptor) {
            descriptor.IsOrIsNot = this.voperator.SelectedValue;
            descriptor.CurrentState = this.verificationType.SelectedValue;
        }
        
        public override bool Validate(out string errorInfo) {
            errorInfo = string.Empty;
            // Both slots must be set. A single missing choice fails with one general message.
            if ((this.voperator.IsSet && this.verificationType.IsSet)) {
                return true;
            }
            errorInfo = "Please select a value!";
            return false;
        }
    }
}
