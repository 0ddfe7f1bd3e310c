using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Data;

using System.Runtime.Serialization;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.ProjectModel;
using System.CodeDom;
using ArtOfTest.WebAii.Design.Extensions;
using ArtOfTest.WebAii.Design.CodeGeneration;
using ArtOfTest.WebAii.Design.Data;
using System.Reflection;
using ArtOfTest.WebAii.Design.UI.TypeEditors;

namespace ArtOfTest.WebAii.Design.Extensibility.Descriptors
{
    /// <summary>
    /// Base class that represents all step types in Test Studio. Usually will have an 
    /// associated step type executor that operates on this object.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = TestProject.TypesNamespace)]
    public abstract class AutomationDescriptor : INotifyPropertyChanged, ICustomTypeDescriptor, IExtensibleDataObject
    {

        #region Protected Members
        #region Constructors
        /// <summary>
        /// Use a default constructor because we need to create new ones when
        /// reading from file and we do set the target elements and such later.
        /// </summary>
        public AutomationDescriptor()
        {
            // The dictionaries are created here and again in OnDeserializing because the data
            // contract serializer skips constructors; members that read them assume they are never
            // null.
            _targets = new Dictionary<string, Element>();
            _elementDescriptors = new Dictionary<string, ElementDescriptor>();
            _dataBindingExpressions = new Dictionary<string, string>();
            _dynamicReadOnlyProperties = new Dictionary<string, bool>();
            _targetsCustomControlTypes = new Dictionary<string, Type>();

            // Cast once so HasQuickTasks and QuickTasks need no cast later; true only when a
            // derived type implements IQuickTasks.
            _quickTasks = this as IQuickTasks;
            if (_quickTasks != null)
            {
                _hasQuickTask = true;
            }

            // Every descriptor starts in the Verification role; a verification descriptor used as
            // a wait calls InitType again with another role.
            InitType(VerificationDescriptorRole.Verification);
        }

        /// <summary>
        /// Creates a descriptor with a single named target.
        /// </summary>
        /// <param name="name">The name of the target</param>
        /// <param name="target">The target element</param>
        public AutomationDescriptor(string name, Element target)
            : this()
        {
            _targets.Add(name, target);
        }

        /// <summary>
        /// Creates a descriptor with several targets. The names are passed as a
        /// comma separated list in the same order as the elements.
        /// </summary>
        /// <param name="names">Comma separated target names</param>
        /// <param name="targets">The target elements</param>
        public AutomationDescriptor(string names, params Element[] targets)
            : this()
        {
            // Names and elements pair up by position, so "a,b" with two elements maps a to the
            // first and b to the second. Empty entries are dropped, so "a,,b" counts as two names.
            // Names are not trimmed, so "a, b" gives the key " b".
            string[] targetNames = names.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            // A count mismatch is rejected before anything is added, so a descriptor is never left
            // with only some of its targets.
            if (targetNames.Length != targets.Length)
            {
                throw new ArgumentException(string.Format("The number of names provided '{0}' does not equal the number of elements provided '{1}'",
                    targetNames.Length, targets.Length));
            }

            for (int i = 0; i < targetNames.Length; i++)
            {
                // A repeated name throws from Dictionary.Add partway through the loop, leaving the
                // earlier targets added.
                _targets.Add(targetNames[i], targets[i]);
            }
        }
        #endregion

        #region Protected Serialization/Deserialization Methods
        /// <summary>
        /// Make sure to set the default dynamic properties
        /// </summary>
        /// <param name="sc"></param>
        [OnDeserializing]
        void OnDeserializing(StreamingContext sc)
        {
            // The data contract serializer does not run constructors, so this repeats the
            // constructor's setup before members are read. Dictionaries that are data members,
            // such as ElementDescriptors and DataBindingExpressions, are replaced by the
            // deserialized ones; Targets and the other non-serialized state stay empty.
            _targets = new Dictionary<string, Element>();
            _elementDescriptors = new Dictionary<string, ElementDescriptor>();
            _dataBindingExpressions = new Dictionary<string, string>();
            _dynamicReadOnlyProperties = new Dictionary<string, bool>();
            _targetsCustomControlTypes = new Dictionary<string, Type>();

            _quickTasks = this as IQuickTasks;
            if (_quickTasks != null)
            {
                _hasQuickTask = true;
            }
            // Restores the default step type and read-only flags; a serialized StepType read after
            // this overwrites the step type.
            InitType(VerificationDescriptorRole.Verification);
        }
        #endregion

        #region protected Members
        /// <summary>
        /// Timeout to use to wait for elements to exist if WaitOnElements=true
        /// </summary>
        [CLSCompliant(false)]
        protected int _waitOnElementsExistTimeout = 10000;
        
        /// <summary>
        /// Whether to wait for the step's elements to exist before executing it. Set to true by default.
        /// </summary>
        [CLSCompliant(false)]
        protected bool _waitOnElementsExistFirst = true;
        
        
        /// <summary>
        /// The element descriptors of this descriptor's targets, keyed by target name.
        /// </summary>
        [CLSCompliant(false)]
        protected Dictionary<string, ElementDescriptor> _elementDescriptors = null;

        /// <summary>
        /// Stores the data bindings for properties against the datasource used
        /// in the test.  eg:  "Text" : "<<Payee 1>>"
        /// </summary>
        [CLSCompliant(false)]
        protected Dictionary<string, string> _dataBindingExpressions = null;

        /// <summary>
        /// Controls the descriptor type (action, verification, wait)
        /// </summary>
        [CLSCompliant(false)]
        protected AutomationDescriptorType _type;

        /// <summary>
        /// Defines the browsers that this step descriptor can run against.
        /// </summary>
        [CLSCompliant(false)]
        protected BrowserConstraints _runsAgainst;

        /// <summary>
        /// Defines whether whetehr a step should pause during execution
        /// </summary>
        [CLSCompliant(false)]
        protected StepPauseType _pauseType;

        #region Runtime Info Fields
        /// <summary>
        /// Represents the CodeDom of the step. This will be modified during Code View commits
        /// </summary>
        [CLSCompliant(false)]
        [NonSerialized]
        protected System.CodeDom.CodeMemberMethod _testMethod;

        /// <summary>
        /// Provide child classes with information about the data row of the current data driven iteration
        /// This will be null if the test is not data driven.
        /// </summary>
        [NonSerialized]
        [CLSCompliant(false)]
        protected DataRow _data;

        /// <summary>
        /// Will store a cached value of this step's editor type to use during design time. This will
        /// be cached here or in the DescriptorStore Dictionary
        /// </summary>
        [CLSCompliant(false)]
        [NonSerialized]
        protected Type _editorType;

        /// <summary>
        /// The mode for which to perform codegen (coded step, keyword step)
        /// </summary>
        [NonSerialized]
        private CodeGenMode _codeGenMode;

        /// <summary>
        /// Flags whether this object supports QT
        /// </summary>
        [NonSerialized]
        [CLSCompliant(false)]
        protected IQuickTasks _quickTasks;

        /// <summary>
        /// Objects of this type must have targets
        /// </summary>
        [CLSCompliant(false)]
        [NonSerialized]
        protected Dictionary<string, Element> _targets;

        /// <summary>
        /// If this object supports quick tasks. Allows us to limit number of 
        /// casts.
        /// </summary>
        [NonSerialized]
        [CLSCompliant(false)]
        protected bool _hasQuickTask;


        /// <summary>
        /// Holds a list of read/only tags and values that would determine wether a property is read only
        /// </summary>
        [NonSerialized]
        [CLSCompliant(false)]
        protected Dictionary<string, bool> _dynamicReadOnlyProperties;

        /// <summary>
        /// Backer for OwnerTest (only used inside this class now)
        /// </summary>
        [NonSerialized]
        private Test _ownerTest;

        /// <summary>
        /// Backer for OwnerStep (only used inside this class now)
        /// </summary>
        [NonSerialized]
        private AutomationStep _ownerStep;

        /// <summary>
        /// Keeps a count of any Element descriptors that need to be instantiated with
        /// non-base UI.Element types
        /// </summary>
        [NonSerialized]
        private Dictionary<string, Type> _targetsCustomControlTypes;

        /// <summary>
        /// Keeps track of the target code language to use when generating code
        /// </summary>
        private CodeGenerationLanguage _codeGenLang;
        #endregion
        #endregion
        #endregion

        #region Public Members

        #region Protected Methods
        /// <summary>
        /// Generates code for this descriptor. Does nothing by default.
        /// </summary>
        public virtual void ToCode()
        {
        }

        /// <summary>
        /// Returns true if the given property has a data binding expression.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        protected bool IsDataBound(string propertyName)
        {
            // Only the presence of a key counts; an empty expression still marks the property as
            // bound.
            return _dataBindingExpressions.ContainsKey(propertyName);
        }

        /// <summary>
        /// Returns the value of a property, resolved against the current data row
        /// when the property is data bound.
        /// </summary>
        /// <typeparam name="T">The type of the value to return</typeparam>
        /// <param name="propertyName">The name of the property</param>
        /// <returns>The bound or actual value of the property</returns>
        protected virtual T BindData<T>(string propertyName)
        {
            string expression = string.Empty;
            // The property is looked up by name on the runtime type, so a property of a derived
            // class can be bound as well.
            PropertyInfo property = GetType().GetProperty(propertyName);
            if (property == null)
            {
                throw new ArgumentException(string.Format("The property name '{0}' does not exist on this class '{1}",
                    propertyName, GetType().ToString()));
            }

            // Bindings apply only while a data row is set for the current iteration; otherwise the
            // property's own value is returned.
            if (_data != null && _dataBindingExpressions.TryGetValue(propertyName, out expression))
            {
                // String properties get the expression with its placeholders filled in from the
                // row, so text around them is kept. This cast only works when T is string.
                if (property.PropertyType == typeof(string))
                {
                    return (T)(object)DataResolver.GetMatchString(expression, _data);
                }

                // Non-string properties take a single value from the row, converted to T.
                object value = DataResolver.GetAtomicValue(expression, _data);
                // A null from the row falls through to the property's own value rather than giving
                // a default T.
                if (value != null)
                {
                    try
                    {
                        return (T)Convert.ChangeType(value, typeof(T));
                    }
                    catch (Exception ex)
                    {
                        throw new FormatException(string.Format("Unable to convert the value '{0}' for propertyName '{1}' to data type '{2}'",
                            value.ToString(), propertyName, typeof(T).ToString()), ex);
                    }
                }
            }

            // Throws InvalidCastException when T does not match the property type, since unboxing
            // requires the exact type.
            return (T)property.GetValue(this, null);
        }

        /// <summary>
        /// Returns a DataBound or NonBound object for the given property to be used during code generation.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        protected virtual object BindDataCode(string propertyName)
        {
            PropertyInfo property = GetType().GetProperty(propertyName);
            if (property != null)
            {
                return BindDataCode(propertyName, property);
            }

            throw new ArgumentException(string.Format("The property name '{0}' does not exist on this class '{1}",
                propertyName, GetType().ToString()));
        }

        /// <summary>
        /// Returns a DataBound or NonBound object for the given property to be used during code generation,
        /// binding against the passed in property.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="customPropertyToBind"></param>
        /// <returns></returns>
        protected virtual object BindDataCode(string propertyName, PropertyInfo customPropertyToBind)
        {
            string expression = string.Empty;
            if (customPropertyToBind == null)
            {
                throw new ArgumentNullException("customPropertyToBind", "PropertyInfo passed in is null");
            }

            // A bound property makes a DataBound, which carries the parsed matches so generated
            // code can read the value from the data source at run time.
            if (_dataBindingExpressions.TryGetValue(propertyName, out expression))
            {
                return new DataBound(DataResolver.GetMatches(expression), expression,
                    customPropertyToBind.Name, customPropertyToBind.PropertyType);
            }

            // The value is read from the property named propertyName, while the NonBound records
            // customPropertyToBind; the two can be different properties. A name that is not a
            // property here gives a NullReferenceException.
            object value = GetType().GetProperty(propertyName).GetValue(this, null);
            return new NonBound(value, customPropertyToBind);
        }

        /// <summary>
        /// Replaces the target with the given name by the passed in descriptor. The old
        /// descriptor becomes independent in the owner test.
        /// </summary>
        /// <param name="descriptor"></param>
        /// <param name="targetName"></param>
        protected void ChangeTarget(ElementDescriptor descriptor, string targetName)
        {
            // The step's own target is dropped; a missing name is not an error.
            if (Targets.ContainsKey(targetName))
            {
                Targets.Remove(targetName);
            }

            if (ElementDescriptors.ContainsKey(targetName))
            {
                // The replaced descriptor is kept as an independent descriptor in the owner test,
                // not discarded. OwnerTest must be set whenever a descriptor exists under this
                // name.
                ElementDescriptor oldDescriptor = ElementDescriptors[targetName];
                ElementDescriptors.Remove(targetName);
                oldDescriptor.IsIndependent = true;
                OwnerTest.IndependentDescriptors.Add(oldDescriptor);
            }

            // A null descriptor just removes the target.
            if (descriptor != null)
            {
                // The new descriptor takes the target name as its key and joins this step's owner
                // step and test.
                descriptor.Name = targetName;
                descriptor.OwnerStep = OwnerStep;
                descriptor.OwnerTest = OwnerTest;
                ElementDescriptors.Add(targetName, descriptor);
            }
        }

        // Uses CodeDom.
        /// <summary>
        /// Creates an element reference
        /// Generated code:
        /// 		SampleControl sampleControl = this.AASampleProject.PageUri1.SampleContainer.SampleControlName;
        /// </summary>
        /// <param name="controlReference">The CodeDom reference object for the element</param>
        /// <param name="controlType">The TYPE of element to create for generation</param>
        /// <returns>A variable reference to the newly created reference to the element</returns>
        protected virtual CodeVariableReferenceExpression CreateElementReference(string elementKey, Type controlType)
        {
            CodeExpression initializer = null;
            //lets make sure we have a friendly name, if not, lets get an alias for it.
            String elementName = GetValidVariableName(ElementDescriptors[elementKey].FindInfo.FriendlyName);

            // The Pages path is used when there is no orchestrator, when the project asks for page
            // elements, or for coded steps. Keyword steps in other projects find the element by
            // friendly name through Elements[...].
            if (Orchestrator.Current == null 
                || Orchestrator.Current.ScenarioExplorer.CurrentTest.Project.UserSettings.GeneratedElementIdentificationType == GeneratedElementIdentificationType.PageElements
                || _codeGenMode == CodeGenMode.CodedStep)
            {
                initializer = CreatePagesInitializer(elementKey, controlType);
            }
            else
            {
                initializer = CreateFindParamAttributeInitializer(elementKey, controlType);
            }

            // The declared type uses only the short type name, so the generated code needs that
            // type's namespace imported.
            CodeVariableDeclarationStatement controlRefStatement = new CodeVariableDeclarationStatement(new CodeTypeReference(controlType.Name),
                                                                                                    elementName,
                                                                                                    initializer);

            // Create the reference now.
            CodeVariableReferenceExpression controlReference = new CodeVariableReferenceExpression(elementName);

            // Check to make sure we do not redeclare existing variable names.
            if (_codeGenMode == CodeGenMode.KeywordStep)
            {
                foreach (CodeStatement statement in TestMethod.Statements)
                {
                    if (statement is CodeVariableDeclarationStatement &&
                        (statement as CodeVariableDeclarationStatement).Name == controlRefStatement.Name)
                    {
                        // The early return also skips the coded-step wait below; this path only
                        // runs for keyword steps, whose waits come from InvokeMethod and
                        // SetProperty.
                        return controlReference;
                    }
                }
            }

            TestMethod.Statements.Add(controlRefStatement);


            //Do we need to make sure the element is visible before we attempt interacting with it
            //We only do this when Generating for a Custom Coded step.
            //See InvokeMethod() where we do the same for Keyword driven steps.
            if (WaitOnElements && _codeGenMode == CodeGenMode.CodedStep)
            {
                // Coded steps get the wait right after the declaration; keyword steps add it
                // later, before their first use of the element.
                InvokeWaitForExistsMethod(controlReference);
            }

            return controlReference;
        }


        /// <summary>
        /// Will parse a string which is not a valid variable name and return a valid variable name
        /// </summary>
        /// <param name="currentName"></param>
        /// <returns></returns>
        protected virtual String GetValidVariableName(String currentName)
        {
            return CodeGenerator.GetValidVariableName(currentName);
        }

        /// <summary>
        /// Gets an element reference and invokes an operation on it.
        /// 
        /// // Uses CodeDom.
        //Invoke action on sampleControl
        //sampleControl.Click();
        //This function returns the expression statement after invoking it
        /// </summary>
        /// <param name="controlReference"></param>
        /// <param name="methodName"></param>
        /// <param name="parameters"></param>
        protected virtual CodeExpression InvokeMethod(string elementKey, Type controlType, bool invokeMethod, string methodName, params object[] parameters)
        {
            CodeVariableReferenceExpression controlRefexp = CreateElementReference(elementKey, controlType);
            return InvokeMethod(controlRefexp, invokeMethod, methodName, parameters);
        }

        /// <summary>
        /// The fully qualified form is used for arguments so the generated code does not depend on
        /// a using directive. Only the last dot-separated part of FullName is kept otherwise, so a
        /// nested enum "Outer+Inner" gives "Outer+Inner.Value".
        /// </summary>
        private string FormatEnum(Type eType, object value, bool fullyQualified)
        {
            string fullName = eType.FullName.ToString();
            if (fullyQualified)
            {
                return fullName + "." + value.ToString();
            }
            else
            {
                string[] values = fullName.Split(new char[] { '.' });
                return values[values.Length - 1] + "." + value.ToString();
            }
        }

        /// <summary>
        /// Invokes a method on an arbitrary object.
        /// </summary>
        /// <param name="objectName">Object's name String based.</param>
        /// <param name="methodName">Name of method to invoke</param>
        /// <param name="parameters">Parameters required by the method</param>
        /// <returns>The CodeDom statement.</returns>
        protected virtual CodeExpression InvokeMethod(string objectName, string methodName, params object[] parameters)
        {
            return InvokeMethod(objectName, true, methodName, parameters);
        }

        protected virtual CodeExpression InvokeMethod(string objectName, bool invoke, string methodName, params object[] parameters)
        {
            //Params
            bool needsEditor;
            // The object name goes in as raw snippet text, so it must already be a valid
            // expression in the target language.
            CodeExpression[] ps = ParseParameters(parameters, out needsEditor);
            CodeExpression methodExp = new CodeMethodInvokeExpression(
                                                            new CodeSnippetExpression(objectName),
                                                            methodName, ps);

            CodeExpressionStatement expStatement =
            new CodeExpressionStatement(methodExp);

            // With invoke false the call expression is returned but not added, so the caller can
            // nest it inside another statement.
            if (invoke)
            {
                TestMethod.Statements.Add(expStatement);
            }
            return methodExp;
        }

        /// <summary>
        /// Generates CodeDom for invoking a method on a control with a control reference.
        /// // Uses CodeDom.
        /// controlReference.Method(parameters);
        /// </summary>
        /// <param name="controlReference">CodeDom handle to this control.</param>
        /// <param name="methodName">Name of method to invoke</param>
        /// <param name="parameters">Parameters required by the method</param>
        /// <returns>The CodeDom statement.</returns>
        protected virtual CodeExpression InvokeMethod(CodeVariableReferenceExpression controlReference, bool invoke, string methodName, params object[] parameters)
        {

            // WaitGenerated keeps a keyword step to one wait statement even when several calls go
            // through here. Nothing here resets it, so the flag lasts for the whole descriptor.
            if (WaitOnElements && _codeGenMode == CodeGenMode.KeywordStep && !WaitGenerated)
            {
                //Do we need to make sure the element is visible before we attempt interacting with it!
                //We only want to do this if not coming from a coded step, when coming from a keyword step
                InvokeWaitForExistsMethod(controlReference);
            }


            //Params
            bool needsEditor;
            CodeExpression[] ps = ParseParameters(parameters, out needsEditor);
            CodeExpression methodExp = new CodeMethodInvokeExpression(controlReference,
                                                            methodName, ps);
            CodeExpressionStatement expStatement =
            new CodeExpressionStatement(methodExp);

            if (invoke)
            {
                TestMethod.Statements.Add(expStatement);
            }

            return methodExp;
        }

        /// <summary>
        /// Generates code for invoking the Element.Wait.ForExists(..) method on the specified element
        /// </summary>
        protected virtual CodeExpression InvokeWaitForExistsMethod(CodeVariableReferenceExpression controlReference)
        {
            // The timeout is written as a literal taken from the value at generation time.
            CodeExpression[] ps = new CodeExpression[] { new CodePrimitiveExpression(WaitOnElementsTimeout) };
            CodeExpression methodExp = new CodeMethodInvokeExpression(controlReference,
                                                            "Wait.ForExists", ps);
            CodeExpressionStatement expStatement =
            new CodeExpressionStatement(methodExp);

            TestMethod.Statements.Add(expStatement);
            // Set after any wait, coded or keyword, which stops later keyword paths from adding
            // another wait.
            WaitGenerated = true;
            return methodExp;
        }

        /// <summary>
        /// Test order matters: DataBound and NonBound are handled before the primitive fallback,
        /// and Enum is tested before ICodeParameter so enums are always written as qualified names.
        /// </summary>
        private CodeExpression[] ParseParameters(object[] parameters, out bool isDataBound)
        {
            isDataBound = false;
            CodeExpression[] ps = new CodeExpression[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                //Data bound value, we will use the string bindings from now on to
                //generate code.
                if (parameters[i] is DataBound)
                {
                    // Reported to callers as needsEditor; InvokeWaitMethod passes 'this' instead
                    // of null when any argument is data bound.
                    isDataBound = true;
                    ps[i] = parameters[i].As<DataBound>().GetDataStatement(_codeGenMode);
                }
                else if (parameters[i] is CodeExpression)
                {
                    ps[i] = parameters[i].As<CodeExpression>();
                }
                else if (parameters[i] is Enum)
                {
                    ps[i] = new CodeSnippetExpression
                        (FormatEnum(parameters[i].GetType(),
                        parameters[i], true));
                }
                else if (parameters[i] is ICodeParameter)
                {
                    ps[i] = ((ICodeParameter)(parameters[i])).ToCode();
                }
                else if (parameters[i] is PropertyInfo)
                {
                    // A PropertyInfo argument is read from this descriptor now and written as a
                    // literal.
                    ps[i] = new CodePrimitiveExpression(parameters[i].As<PropertyInfo>().GetValue(this, null));
                }
                else if (parameters[i] is NonBound)
                {
                    ps[i] = new CodePrimitiveExpression(parameters[i].As<NonBound>().PropertyValue);
                }
                else
                {
                    // The fallback relies on CodePrimitiveExpression, which code generators accept
                    // only for primitives, strings and null.
                    ps[i] = new CodePrimitiveExpression(parameters[i]);
                }
            }
            return ps;
        }

        /// <summary>
        /// Invokes the Wait.For method passing in the specified lambdaLambdaStatement
        /// which is the statement to perform the wait upon
        /// </summary>
        /// <param name="controlReference"></param>
        /// <param name="timeOut"></param>
        /// <param name="checkInterval"></param>
        /// <param name="lambdaStatement"></param>
        /// <returns></returns>
        protected virtual CodeExpression InvokeWaitMethod(string elementKey, Type controlType, int timeOut, int checkInterval, CodeExpression lambdaStatement)
        {
            CodeVariableReferenceExpression controlReference = CreateElementReference(elementKey, controlType);

            // Produces Wait.For<ControlType>(lambda, element, timeout, interval, this).
            CodeMethodReferenceExpression methCodeTypeRef = new CodeMethodReferenceExpression(new CodeSnippetExpression("Wait"),
                "For", new CodeTypeReference(controlType.Name));

            //NOTE: The value returned by this method is controlin the language of the
            //      current project as defined by the vs project (e.g: cs, vb.vet, etc. )
            //      In many cases this is relevant since most projects we support have similar
            //      syntax conventions. For the lambda expression, C# and VB differ slightly and
            //      so we need to ensure that we generate the correct expression based
            //      on the test-studio project write-up language
            CodeGenerationLanguage descLanguage = GetDescriptorLanguage();

            string lambdaExpressionText = CodeGenerator.GenerateCodeFromExpression(descLanguage,
                                                        lambdaStatement);

            //Concatenate the lambda statement

            // C# has:
            // c => statement;
            if (descLanguage == CodeGenerationLanguage.CSharp)
            {
                // The lambda is pasted in as snippet text, so it is not translated again and must
                // already match the output language.
                lambdaExpressionText = "c => " + lambdaExpressionText;
            }
            else
            {
                // VB has:
                // Function(c) statement;
                lambdaExpressionText = "Function(c) " + lambdaExpressionText;
            }


            CodeSnippetExpression lambdaExpressionVariable = new CodeSnippetExpression(lambdaExpressionText);

            CodeMethodInvokeExpression codeArgs = new CodeMethodInvokeExpression(methCodeTypeRef,
                    new CodeExpression[] {
                       lambdaExpressionVariable,
                       controlReference ,
                      new CodePrimitiveExpression(timeOut),
                      new CodePrimitiveExpression(checkInterval),
                      new CodeThisReferenceExpression()
                                        }
              );


            TestMethod.Statements.Add(codeArgs);
            return codeArgs;
        }

        /// <summary>
        /// Returns a code variable reference to the "c" variable considered during
        /// waits with lambda statements.
        /// </summary>
        /// <returns></returns>
        protected virtual CodeVariableReferenceExpression GetLambdaVariableReference()
        {
            // Must match the "c" parameter name written into the lambdas by InvokeWaitMethod.
            return new CodeVariableReferenceExpression("c");
        }

        /// <summary>
        /// Any project language other than "CSharp" (case ignored) is treated as VB. CodeGenLang is
        /// used only when no orchestrator is running.
        /// </summary>
        private CodeGenerationLanguage GetDescriptorLanguage()
        {
            if (Orchestrator.Current == null)
            {
                return CodeGenLang;
            }

            if (!Orchestrator.Current.ScenarioExplorer.CurrentTest.Project.VsProjectLanguage
                .Equals("CSharp", StringComparison.OrdinalIgnoreCase))
            {
                return CodeGenerationLanguage.VisualBasic;
            }
            else
            {
                return CodeGenerationLanguage.CSharp;
            }
        }


        /// <summary>
        /// A shortcut to invoking a lambda wait method which just takes a string name of
        /// a method to wait on and the arguments for the method
        /// </summary>
        /// <param name="controlReference"></param>
        /// <param name="timeOut"></param>
        /// <param name="checkInterval"></param>
        /// <param name="lambdaStatement"></param>
        /// <returns></returns>
        protected virtual CodeExpression InvokeWaitMethod(string elementKey, Type controlType, int timeOut, int checkInterval, string methodName, params object[] parameters)
        {
            //Params
            bool needsEditor;
            // The arguments are converted first so needsEditor is known before the last argument
            // of Wait.For is chosen.
            CodeExpression[] ps = ParseParameters(parameters, out needsEditor);
            CodeVariableReferenceExpression controlReference = CreateElementReference(elementKey, controlType);

            CodeVariableReferenceExpression lambdaParam =
                new CodeVariableReferenceExpression("c");

            CodeMethodInvokeExpression methodExp = new CodeMethodInvokeExpression(lambdaParam,
                                                            methodName, ps);

            CodeMethodReferenceExpression methCodeTypeRef = new CodeMethodReferenceExpression(new CodeSnippetExpression("Wait"),
                "For", new CodeTypeReference(controlType.Name));


            CodeGenerationLanguage descLanguage = GetDescriptorLanguage();
            string lambdaExpressionText = CodeGenerator.GenerateCodeFromExpression(descLanguage,
                                                        methodExp);


            if (descLanguage == CodeGenerationLanguage.CSharp)
            {
                lambdaExpressionText = "c => " + lambdaExpressionText;
            }
            else
            {
                lambdaExpressionText = "Function(c) " + lambdaExpressionText;
            }

            CodeSnippetExpression lambdaExpressionVariable = new CodeSnippetExpression(lambdaExpressionText);

            CodeExpression useExistingSearchFlag = null;

            // Unlike the other overload, 'this' is passed only for data-bound arguments; otherwise
            // the last argument is null.
            if (needsEditor)
            {
                useExistingSearchFlag = new CodeThisReferenceExpression();
            }
            else
            {
                useExistingSearchFlag = new CodePrimitiveExpression(null);
            }

            CodeMethodInvokeExpression codeArgs = new CodeMethodInvokeExpression(methCodeTypeRef,
                    new CodeExpression[] {
                        lambdaExpressionVariable,
                        controlReference ,
                       new CodePrimitiveExpression(timeOut),
                       new CodePrimitiveExpression(checkInterval),
                       useExistingSearchFlag
              });

            TestMethod.Statements.Add(codeArgs);
            return codeArgs;
        }

        /// <summary>
        /// Set a property of a control. Creates a reference if necessary.
        /// </summary>
        /// <param name="controlReference">Reference to control.</param>
        /// <param name="propertyName">Property wished to modify</param>
        protected virtual void SetProperty(string elementKey, Type controlType, object propertyName)
        {
            CodeVariableReferenceExpression controlVarExp =
            CreateElementReference(elementKey, controlType);
            SetProperty(controlVarExp, propertyName);
        }


        /// <summary>
        /// Set a property of a control. Creates a reference if necessary.
        /// </summary>
        /// <param name="controlReference">Reference to control.</param>
        /// <param name="propertyName">Property wished to modify</param>
        protected virtual void SetProperty(CodeVariableReferenceExpression controlReference, object propertyName)
        {
            //Do we need to make sure the element is visible before we attempt interacting with it!
            if (WaitOnElements && _codeGenMode == CodeGenMode.KeywordStep && !WaitGenerated)
            {
                InvokeWaitForExistsMethod(controlReference);
            }

            CodeExpression codeExp = null;
            CodePropertyReferenceExpression propRefExp = null;

            // For a DataBound, ToString() supplies the property name on the control.
            if (propertyName is DataBound)
            {
                codeExp = propertyName.As<DataBound>().GetDataStatement(_codeGenMode);
                propRefExp = new
                    CodePropertyReferenceExpression(controlReference, propertyName.ToString());
            }
            else if (propertyName is NonBound)
            {
                // A NonBound writes its stored value as a literal to the property it records.
                codeExp = new CodePrimitiveExpression(propertyName.As<NonBound>().PropertyValue);
                propRefExp = new
                    CodePropertyReferenceExpression(controlReference, propertyName.As<NonBound>().PropertyInfo.Name);
            }
            else
            {
                // Any other argument must be a PropertyInfo; its current value on this descriptor
                // is written as a literal.
                codeExp = new CodePrimitiveExpression(propertyName.As<PropertyInfo>().GetValue(this, null));
                propRefExp = new
                 CodePropertyReferenceExpression(controlReference, propertyName.As<PropertyInfo>().Name);
            }

            CodeStatement codeSetStat = new CodeAssignStatement(
                        propRefExp,
                        codeExp);
            TestMethod.Statements.Add(codeSetStat);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Creates an initializer that looks up the element by its friendly name
        /// Generated code:
        /// 		Elements["SampleControlName"].As<SampleControl>()
        /// </summary>
        /// <param name="elementKey">The key of the element descriptor</param>
        /// <param name="controlType">The TYPE of element to create for generation</param>
        /// <returns>The initializer expression for the element</returns>
        private CodeExpression CreateFindParamAttributeInitializer(string elementKey, Type controlType)
        {
            ElementDescriptor elementDescriptor = ElementDescriptors[elementKey];
            CodeSnippetExpression elementsReference = new CodeSnippetExpression("Elements");

            CodeIndexerExpression elemAtExpression = new CodeIndexerExpression(elementsReference,
                    new CodeExpression[] { new CodePrimitiveExpression(elementDescriptor.FindInfo.FriendlyName) });

            CodeMethodReferenceExpression converterExpression = new CodeMethodReferenceExpression(elemAtExpression,
                    "As", new CodeTypeReference(controlType.Name));

            CodeMethodInvokeExpression initializer = new CodeMethodInvokeExpression(converterExpression);
            return initializer;
        }

        /// <summary>
        /// Creates generated code that references children elements via Pages.PageName.
        /// </summary>
        /// <param name="elementKey"></param>
        /// <param name="controlType"></param>
        /// <returns></returns>
        private CodeExpression CreatePagesInitializer(string elementKey, Type controlType)
        {
            ElementDescriptor elementDescriptor = ElementDescriptors[elementKey];
            CodeExpression initializer;

            // start with pages object
            CodeSnippetExpression pagesReference = new CodeSnippetExpression(ElementCodeGenerator.PagesClassName);
            initializer = pagesReference;

            // add each level: page, frame, region
            initializer = new CodePropertyReferenceExpression(
                initializer,
                CodeGenerator.GetValidVariableName(elementDescriptor.PageUri.FriendlyName));

            // Precedence of path parts: page, then frame, then region; a region comes before the
            // element only when there is no frame.
            if (elementDescriptor.Region != null && elementDescriptor.Frame == null)
            {
                initializer = new CodePropertyReferenceExpression(
                    initializer,
                    CodeGenerator.GetValidVariableName(elementDescriptor.Region.FriendlyName));
            }

            if (elementDescriptor.Frame != null)
            {
                initializer = new CodePropertyReferenceExpression(
                    initializer,
                    CodeGenerator.GetValidVariableName(elementDescriptor.Frame.FriendlyName));
            }

            // With both a frame and a region, the region goes under the frame, giving
            // Pages.Page.Frame.Region.Element.
            if (elementDescriptor.Region != null && elementDescriptor.Frame != null) // frame can't have both
            {
                initializer = new CodePropertyReferenceExpression(
                    initializer,
                    CodeGenerator.GetValidVariableName(elementDescriptor.Region.FriendlyName));
            }


            // wrap the last child element into another property
            initializer = new CodePropertyReferenceExpression(
                initializer,
                CodeGenerator.GetValidVariableName(elementDescriptor.FindInfo.FriendlyName));

            return initializer;
        }
        #endregion

        #endregion

        #region Internal Members
        /// <summary>
        /// InitType with Role
        /// </summary>
        /// <param name="role"></param>
        internal void InitType(VerificationDescriptorRole role)
        {
            // Timeout and CheckInterval start read-only and become editable only for descriptors
            // in a wait role.
            DynamicReadOnlyProperties["Timeout"] = true;
            DynamicReadOnlyProperties["CheckInterval"] = true;

            //For Action descriptors
            if (this is ActionDescriptor)
            {
                // ActionDescriptors are still acting on a page, so do not normalize
                StepType = AutomationDescriptorType.Action;
            }
            // For Verification descriptors (Waits for Element wait and Page wait)
            else if (this is VerificationDescriptor)
            {
                if (role == VerificationDescriptorRole.Verification)
                {
                    StepType = AutomationDescriptorType.Verification;
                }
                else
                {
                    // Normalize the DOM state on the element wait, since
                    // VerificationDescriptors are used for Element and Page Waits
                    DynamicReadOnlyProperties["Timeout"] = false;
                    DynamicReadOnlyProperties["CheckInterval"] = false;

                    StepType = AutomationDescriptorType.Wait;
                }
            }
            else
            {
                // Descriptors that are neither actions nor verifications get type None.
                StepType = AutomationDescriptorType.None;
            }
        }

        /// <summary>
        /// Controls whether to pause the step while execution. This property is only respected when
        /// running tests from the Test Explorer otherwise it is ignored (i.e VSTS Execution).
        /// </summary>
        [DefaultValue(StepPauseType.None)]
        [DataMember(Name = "Pause")]
        [Category("Execution")]
        [Description("Controls whether to pause the step while execution. This property is only respected when running tests from the Test Explorer otherwise it is ignored (i.e VSTS Execution).")]
        public StepPauseType Pause
        {
            get { return _pauseType; }
            set {
                _pauseType = value;
                // The event name "PauseType" is not the property name "Pause", so bindings
                // listening for "Pause" are not notified.
                OnPropertyChanged("PauseType");
            }
        }

        /// <summary>
        /// (Internal Only) Will force a normalization of the DOM State. We might want this in cases where the IsDOM property
        /// is InvalidOperation and we are using the mouse, thus this forces it to normalize and interact using the mouse. Mostly
        /// used in wait achors.
        /// </summary>
        [Browsable(false)]
        public virtual bool DontUseDomState
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The timeout to use to wait for elements to exist if 'WaitOnElements' is set
        /// </summary>
        [Category("Execution")]
        [Description("The timeout to use to wait for elements to exist if 'WaitOnElements' is set")]
        [DataMember(Name = "WaitOnElementsTimeout")]
        [DefaultValue(10000)]
        public virtual int WaitOnElementsTimeout
        {
            set
            {
                _waitOnElementsExistTimeout = value;
                OnPropertyChanged("WaitOnElementsTimeout");
            }
            get
            {
                return _waitOnElementsExistTimeout;
            }
        }

        /// <summary>
        /// Whether to wait on the step's elements to exist before executing it.
        /// </summary>
        [Description("When set, will wait on step's elements to exist on the page before executing it. If ValidatePageUrl=true for the element, will also wait on the page's CompareUrl to match.")]
        [DataMember(Name = "WaitOnElements")]
        [Category("Execution")]
        [DefaultValue(true)]
        public virtual bool WaitOnElements
        {
            set
            {
                _waitOnElementsExistFirst = value;
                OnPropertyChanged("WaitOnElements");
            }
            get
            {
                return _waitOnElementsExistFirst;
            }
        }

        /// <summary>
        /// The browsers that this step can run against.
        /// </summary>
        [DataMember(Name = "RunsAgainst")]
        [Description("The browsers that this step can run against.")]
        [Category("Execution")]
        [DefaultValue(BrowserConstraints.AllBrowsers)]
        public BrowserConstraints RunsAgainst
        {
            set
            {
                _runsAgainst = value;
                OnPropertyChanged("RunsAgainst");
            }
            get
            {
                return _runsAgainst;
            }
        }

        /// <summary>
        /// Targets for this descriptor
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, Element> Targets
        {
            get { return _targets; }
            set { _targets = value; }
        }

        /// <summary>
        /// Provides child classes with a friendly description for the Class
        /// The default is to return the type name
        /// </summary>
        [Browsable(false)]
        public virtual string FriendlyDescription
        {
            get { return this.GetType().Name; }
        }


        /// <summary>
        /// Maintains element properties to control how to identify each target of this descriptor. 
        /// MUST KEEP THE SERIALIZATION NAMESPACE TO MAINTAIN SERIALIZATION COMPATIBILITY WITH OLD SCHEMAS
        /// </summary>
        [DataMember(Name = "Elements")]
        [NotifyParentProperty(true)]
        [Browsable(false)]
        public Dictionary<string, ElementDescriptor> ElementDescriptors
        {
            get { return _elementDescriptors; }
            set { _elementDescriptors = value; }
        }


        /// <summary>
        /// Returns true if the descriptor supports quick tasks
        /// </summary>
        [Browsable(false)]
        public bool HasQuickTasks
        {
            get { return _hasQuickTask; }
        }

        /// <summary>
        /// Returns the quick task interface if supported.
        /// </summary>
        [Browsable(false)]
        public IQuickTasks QuickTasks
        {
            get { return _quickTasks; }
        }

        /// <summary>
        /// Controls the step descriptor type.
        /// </summary>
        [DataMember(Name = "StepType")]
        [RefreshProperties(RefreshProperties.All)]
        [Description("Type of the step descriptor. (ReadOnly)")]
        [ReadOnly(true)]
        public AutomationDescriptorType StepType
        {
            get { return _type; }
            set
            {
                _type = value;
                OnPropertyChanged("StepType");
            }
        }


        /// <summary>
        /// Represents CodeDom of this step. (Read/Write)
        /// </summary>
        [Browsable(false)]
        public CodeMemberMethod TestMethod
        {
            get { return _testMethod; }
            set { _testMethod = value; }
        }

        /// <summary>
        /// Provide child classes with info about the datarow if the test is datadriven
        /// This will be null if the test is not data driven. (Read/Write)
        /// </summary>
        [Browsable(false)]
        public DataRow Data
        {
            get { return _data; }
            set { _data = value; }
        }

        /// <summary>
        /// Returns the UI type editor that defines the current descriptor as well as the 
        /// UI for editing it. null when no editor is specified.
        /// </summary>
        [Browsable(false)]
        public Type EditorType
        {
            get { return _editorType; }
            set { 
                
                _editorType = value; }
        }

        /// <summary>
        /// Used for serialization of the EditorType
        /// </summary>
        [DataMember(Name = "EditorType")]
        [Browsable(false)]
        public string EditorTypeString
        {
            get
            {
                if (EditorType != null)
                {
                    return EditorType.FullName;
                }
                return string.Empty;
            }
            set
            {
                // The literal "null" and empty strings leave the current editor type unchanged. A
                // name that cannot be resolved sets EditorType to whatever
                // Serialization.TryGetType returns.
                if (value != "null" && !string.IsNullOrEmpty(value))
                {
                    EditorType = Serialization.TryGetType(value);
                }
            }
        }

        /// <summary>
        /// Will keep track of property names and their data bindings (target followed by path into data row)
        /// eg "Text","<<ColumnName>>"
        /// </summary>
        [Editor(typeof(DataDrivenPropertyEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Browsable(true)]
        [DataMember(Name = "DataBindingExpressions")]
        [Category("Data Driven")]
        [Description("Bind data driven properties against a datasource. Click the drop down to see properties that support data binding")]
        [DisplayName("(Bindings)")]
        public Dictionary<string, string> DataBindingExpressions
        {
            get { return _dataBindingExpressions; }
            set { _dataBindingExpressions = value; }
        }

        /// <summary>
        /// Property in charge of dynamically setting the visibility of custom properties. We will 
        /// add to this dictionary the keynames of the custom properties as keys and the value as true or false.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, bool> DynamicReadOnlyProperties
        {
            get { return _dynamicReadOnlyProperties; }
        }

        /// <summary>
        /// Keeps track of element targets that need non-base element types
        /// when instaniated
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, Type> TargetsCustomControlTypes
        {
            get
            {
                return _targetsCustomControlTypes;
            }
        }

        [Browsable(false)]
        internal CodeGenMode CodeGenMode
        {
            get { return _codeGenMode; }
            set { _codeGenMode = value; }
        }

        /// <summary>
        /// Determines the code that should be generated for this element
        /// </summary>
        [Browsable(false)]
        internal CodeGenerationLanguage CodeGenLang
        {
            get { return _codeGenLang; }
            set { _codeGenLang = value; }
        }

        [Browsable(false)]
        internal bool WaitGenerated
        {
            get;
            set;
        }

        [Browsable(false)]
        internal Test OwnerTest
        {
            get { return _ownerTest; }
            set
            {
                _ownerTest = value;
                // Owner changes are pushed to every element descriptor, so the dictionary must
                // exist before these setters run.
                foreach (ElementDescriptor desc in _elementDescriptors.Values)
                {
                    desc.OwnerTest = _ownerTest;
                }
            }
        }

        [Browsable(false)]
        internal AutomationStep OwnerStep
        {
            get { return _ownerStep; }
            set
            {
                _ownerStep = value;
                foreach (ElementDescriptor desc in _elementDescriptors.Values)
                {
                    desc.OwnerStep = _ownerStep;
                }
            }
        }
        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Raised when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Method to use to trigger the property changed event
        /// </summary>
        /// <param name="propertyName"></param>
        public virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
        #region ICustomTypeDescriptor Members

        /// <summary>
        /// From ICustomTypeDescriptor
        /// </summary>
        /// <returns></returns>
        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        /// <summary>
        /// From ICustomTypeDescriptor
        /// </summary>
        /// <returns></returns>
        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        /// <summary>
        /// From ICustomTypeDescriptor
        /// </summary>
        /// <returns></returns>
        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        /// <summary>
        /// From ICustomTypeDescriptor
        /// </summary>
        /// <returns></returns>
        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        /// <summary>
        /// From ICustomTypeDescriptor
        /// </summary>
        /// <returns></returns>
        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        /// <summary>
        /// From ICustomTypeDescriptor
        /// </summary>
        /// <returns></returns>
        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        /// <summary>
        /// From ICustomTypeDescriptor
        /// </summary>
        /// <param name="editorBaseType"></param>
        /// <returns></returns>
        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        /// <summary>
        /// From ICustomTypeDescriptor
        /// </summary>
        /// <param name="attributes"></param>
        /// <returns></returns>
        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        /// <summary>
        /// From ICustomTypeDescriptor
        /// </summary>
        /// <returns></returns>
        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        /// <summary>
        /// From ICustomTypeDescriptor
        /// </summary>
        /// <param name="attributes"></param>
        /// <returns></returns>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            PropertyDescriptorCollection properties =
            TypeDescriptor.GetProperties(this, attributes, true);

            List<PropertyDescriptor> newProps = new List<PropertyDescriptor>();
            foreach (PropertyDescriptor prop in properties)
            {
                if (_dynamicReadOnlyProperties.ContainsKey(prop.Name))
                {
                    // The attributes are copied so the wrapper can apply the read-only flag from
                    // DynamicReadOnlyProperties.
                    Attribute[] attrs = new ArrayList(prop.Attributes).ToArray(typeof(Attribute))
                        as Attribute[];

                    AutomationPropertyDescriptor autoProp =
                    new AutomationPropertyDescriptor(prop, _dynamicReadOnlyProperties[prop.Name], attrs);
                    newProps.Add(autoProp);
                }
                else
                {
                    newProps.Add(prop);
                }
            }

            return new PropertyDescriptorCollection(newProps.ToArray());
        }

        /// <summary>
        /// From ICustomTypeDescriptor.
        /// </summary>
        /// <returns></returns>
        public PropertyDescriptorCollection GetProperties()
        {
            // This overload returns the plain properties without the read-only wrappers; only the
            // overload that takes attributes applies them.
            return TypeDescriptor.GetProperties(this, true);
        }

        /// <summary>
        /// From ICustomTypeDescriptor
        /// </summary>
        /// <param name="pd"></param>
        /// <returns></returns>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        #endregion

        #region IExtensibleDataObject Members

        [NonSerialized]
        private ExtensionDataObject _extensionDataObject;

        [Browsable(false)]
        public virtual ExtensionDataObject ExtensionData
        {
            set { _extensionDataObject = value; }
            get { return _extensionDataObject; }
        }

        #endregion

        #region Overrides
        public override string ToString()
        {
            string str = "{AutomationDescriptor (" + _type.ToString() + ")";

            str += " Type:" + GetType().FullName;

            str += "}";
            return str;
        }
        #endregion

        #region Static Methods
        /// <summary>
        /// Will compare type and Elements (not their content, just the name of the elements)
        /// </summary>
        /// <param name="desc1"></param>
        /// <param name="desc2"></param>
        /// <returns></returns>
        public static bool AreSameIncludingElements(AutomationDescriptor desc1, AutomationDescriptor desc2)
        {
            bool ret = false;

            try
            {
                // If same type
                if (desc1.GetType() == desc2.GetType() &&
                    desc1.ElementDescriptors.Count == desc2.ElementDescriptors.Count)
                {
                    // Same type and no elements counts as equal.
                    if (desc1.ElementDescriptors.Count == 0)
                    {
                        //They have no elements but the same type, thus, they are the same.
                        ret = true;
                    }
                    else
                    {
                        // Continue to checking the Element descriptors
                        foreach (string elemName in desc1.ElementDescriptors.Keys)
                        {
                            // Each key must exist in both; a missing key throws and is swallowed
                            // by the catch below, giving false. A null argument also gives false.
                            if (desc1.ElementDescriptors[elemName].FindInfo.GetUniqueKey() !=
                                desc2.ElementDescriptors[elemName].FindInfo.GetUniqueKey())
                            {
                                // If any element is different, then 
                                // break and return false.
                                ret = false;
                                break;
                            }

                            // if we get here that all element descs are OK
                            ret = true; // return true.
                        }
                    }
                }
            }
            catch { }

            return ret;
        }

        /// <summary>
        /// Will apply the added keystroke to the original one that came from userActions to result in a new final keystroke as if
        /// a user had entered that in a Text Element.
        /// </summary>
        /// <param name="original"></param>
        /// <param name="added"></param>
        /// <returns></returns>
        public static string ConsolidateText(string original, string added)
        {
            StringBuilder newString = new StringBuilder(original);
            char ch;

            foreach (char c in added)
            {
                ch = (char)c;

                // if delete BACK and we already have a string
                if ((int)ch == 127 && newString.Length > 0)
                {
                    newString.Remove(newString.Length - 1, 1);
                }
                else if ((int)ch != 127)
                {
                    newString.Append(ch);
                }
            }

            return newString.ToString();
        }
        #endregion
    }
}
