/*
 * Base class for test-step descriptors. Each descriptor holds its target elements, data-binding
 * expressions, wait settings and browser constraints, and it survives both a BinaryFormatter round
 * trip and data-contract serialization. Subclasses generate coded-test statements with the
 * protected helpers. CreateElementReference builds a Pages or Applications property path for an
 * element key. ParseParameters turns plain values, enums and DataBound or NonBound wrappers into
 * CodeDOM expressions. InvokeMethod, InvokeWaitMethod and SetProperty append statements to
 * TestMethod, which must be set first. DynamicReadOnlyProperties is filled by InitType from the
 * step's role and feeds both the property grid, through GetProperties, and the PrimaryProperties
 * list.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using ArtOfTest.Common.Design.BackwardsCompatibility;
using ArtOfTest.Common.Design.CodeGeneration;
using ArtOfTest.Common.Design.Data;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.ProjectModel.Elements;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.Common.Design.UI.TypeEditors;
using descConstraints = ArtOfTest.Common.Design.Extensibility.Descriptors.DescriptorConstraints;

namespace ArtOfTest.Common.Design.Extensibility.Descriptors
{
    /// <summary>
    /// Serializable is what lets Clone copy the object with BinaryFormatter, while the DataContract
    /// side persists only the members marked DataMember. KnownType admits the constraints object in
    /// data-contract streams.
    /// </summary>
    [Serializable, KnownType(typeof(DescriptorConstraints))]
    [DataContract(Namespace = "http://designer.example/schemas/WebAiiDesignCanvas/1.0.0")]
    public abstract class AutomationDescriptor : INotifyPropertyChanged, ICustomTypeDescriptor, IExtensibleDataObject
    {
        #region Fields

        /// <summary>
        /// Backing store for Constraints. RunsAgainst, RunsAgainstVersion and
        /// RunsAgainstVersionCompare have no fields of their own; they read and write string values
        /// in this object by key.
        /// </summary>
        private descConstraints _constraints = new descConstraints();
        [CLSCompliant(false)]
        protected bool _waitOnElementsExistFirst = true;
        [CLSCompliant(false)]
        protected int _waitOnElementsExistTimeout = 10000;
        [CLSCompliant(false)]
        protected Dictionary<string, ElementDescriptor> _elementDescriptors;
        [CLSCompliant(false)]
        protected Dictionary<string, string> _dataBindingExpressions;
        [CLSCompliant(false)]
        protected AutomationDescriptorType _type;
        private bool _useStepWaitOnElementsTimeout;
        private SearchElementOrderType _searchByImageFirst;
        [CLSCompliant(false)]
        protected StepPauseType _pauseType;

        /// <summary>
        /// The generated method that every statement-emitting helper appends to. It is not
        /// serialized, so a clone or deserialized copy has none until TestMethod is assigned again.
        /// </summary>
        [NonSerialized]
        [CLSCompliant(false)]
        protected CodeMemberMethod _testMethod;
        /// <summary>
        /// The data row that BindData resolves binding expressions against. It is not serialized,
        /// so a clone starts without one.
        /// </summary>
        [NonSerialized]
        [CLSCompliant(false)]
        protected DataRow _data;
        [NonSerialized]
        [CLSCompliant(false)]
        protected Type _editorType;
        /// <summary>
        /// Selects the coded-step behaviour: reusing an existing variable declaration, skipping
        /// variable numbering, and inserting Wait.ForExists statements.
        /// </summary>
        [NonSerialized]
        private CodeGenMode _codeGenMode;
        /// <summary>
        /// Holds this instance cast to IQuickTasks. It is null for subclasses that don't implement
        /// the interface, and _hasQuickTask mirrors that.
        /// </summary>
        [NonSerialized]
        [CLSCompliant(false)]
        protected IQuickTasks _quickTasks;
        /// <summary>
        /// Not serialized. Clone re-adds the entries by reference, so the copy shares the target
        /// objects with the source.
        /// </summary>
        [NonSerialized]
        [CLSCompliant(false)]
        protected Dictionary<string, ITargetElement> _targets;
        [NonSerialized]
        [CLSCompliant(false)]
        protected bool _hasQuickTask;
        /// <summary>
        /// Property name to read-only flag, decided at run time. A true value makes the property
        /// read-only in the grid and removes it from PrimaryProperties. It is not serialized, so
        /// InitType rebuilds it after deserialization.
        /// </summary>
        [NonSerialized]
        [CLSCompliant(false)]
        protected Dictionary<string, bool> _dynamicReadOnlyProperties;
        /// <summary>
        /// While this is null, BindData never resolves bindings and GetProjectLanguage falls back
        /// to CodeGenLang.
        /// </summary>
        [NonSerialized]
        private WebAii.Design.ProjectModel.Test _ownerTest;
        [NonSerialized]
        private AutomationStepBase _ownerStep;
        /// <summary>
        /// Starts empty rather than null, so readers of LogMessageOnFailure get a string even when
        /// nothing was set.
        /// </summary>
        private string _logMessageOnFailure = string.Empty;
        [NonSerialized]
        private Dictionary<string, Type> _targetsCustomControlTypes;

        /// <summary>
        /// Cache behind PropertiesInfo, filled on first read. Being non-serialized, a clone
        /// rebuilds it.
        /// </summary>
        [NonSerialized]
        private PropertyInfo[] _propertiesInfo;

        #endregion Fields

        #region Constants

        /// <summary>
        /// Root of the generated element path in GetParentsReference. Wpf elements start from
        /// WpfClassName and every other technology starts from this one.
        /// </summary>
        internal const string WebClassName = "Pages";
        internal const string WpfClassName = "Applications";

        /// <summary>
        /// The key of the element a text step acts on or reads (set text, content verification; the content
        /// verification's rule editor finds its element under the same key).
        /// </summary>
        protected const string KEYACTIONTARGET = "textTarget";

        #endregion

        #region Constructor

        /// <summary>
        /// All dictionaries exist before InitType runs, because InitType writes into
        /// DynamicReadOnlyProperties. The Verification role applied here makes a
        /// VerificationDescriptor's StepType Verification until InitType is called with another
        /// role.
        /// </summary>
        public AutomationDescriptor()
        {
            _targets = new Dictionary<string, ITargetElement>();
            _elementDescriptors = new Dictionary<string, ElementDescriptor>();
            _dataBindingExpressions = new Dictionary<string, string>();
            _dynamicReadOnlyProperties = new Dictionary<string, bool>();
            _targetsCustomControlTypes = new Dictionary<string, Type>();
            // Implementing IQuickTasks is all a subclass needs to do to be reported by
            // HasQuickTasks and QuickTasks.
            _quickTasks = this as IQuickTasks;
            if (_quickTasks != null)
            {
                this._hasQuickTask = true;
            }
            // Called from the base constructor, so the type checks in InitType already see the
            // concrete subclass, even though that subclass's constructor body has not run yet.
            InitType(VerificationDescriptorRole.Verification);
        }

        /// <summary>
        /// Deserialization runs no constructor, so this rebuilds what the constructor would have
        /// made: the non-serialized dictionaries, a fresh constraints object, quick-task detection
        /// and the default role. Serialized members then overwrite these values; a member missing
        /// from a data-contract stream keeps the empty collection made here instead of being null.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext sc)
        {
            _targets = new Dictionary<string, ITargetElement>();
            _elementDescriptors = new Dictionary<string, ElementDescriptor>();
            _dataBindingExpressions = new Dictionary<string, string>();
            _dynamicReadOnlyProperties = new Dictionary<string, bool>();
            _targetsCustomControlTypes = new Dictionary<string, Type>();

            // Field initializers don't run on deserialization. Without this line, Constraints
            // would be null whenever a stream carries no Constraints member, and the RunsAgainst
            // getters would then fail.
            _constraints = new DescriptorConstraints();
            _quickTasks = this as IQuickTasks;
            if (_quickTasks != null)
            {
                this._hasQuickTask = true;
            }
            InitType(VerificationDescriptorRole.Verification);
        }

        /// <summary>
        /// The role itself is not stored, only StepType, which is already restored when this runs.
        /// For a VerificationDescriptor the stored type is mapped back to its role and InitType
        /// re-applies that role's flags. For example, a stored Wait step makes Timeout and
        /// CheckInterval editable again and WaitOnElements read-only. Other subclasses keep the
        /// flags set in OnDeserializing.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext sc)
        {
            if (this is VerificationDescriptor)
            {
                if (this._type == AutomationDescriptorType.Extraction)
                {
                    InitType(VerificationDescriptorRole.Extraction);
                }
                else if (this._type == AutomationDescriptorType.Wait)
                {
                    InitType(VerificationDescriptorRole.Wait);
                }
                else if (this._type == AutomationDescriptorType.Verification)
                {
                    InitType(VerificationDescriptorRole.Verification);
                }
            }
        }

        /// <summary>
        /// The dictionary is new at this point, so the Add cannot collide with an existing name.
        /// </summary>
        public AutomationDescriptor(string name, ITargetElement target)
            : this()
        {
            _targets.Add(name, target);
        }

        /// <summary>
        /// The key is read through the virtual PrimaryTargetKey, so a subclass that overrides it
        /// gets its own key here.
        /// </summary>
        public AutomationDescriptor(ITargetElement target)
            : this()
        {
            _targets.Add(PrimaryTargetKey, target);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Pairs with CanGenerateCustomEditor. Both defer to DefaultCustomEditor unless a subclass
        /// overrides them together.
        /// </summary>
        public virtual ICustomEditor GenerateCustomEditor(IStepViewModel stepViewModel)
        {
            return new DefaultCustomEditor(stepViewModel);
        }

        public virtual bool CanGenerateCustomEditor(IStepViewModel stepViewModel)
        {
            return DefaultCustomEditor.CanGenerate(stepViewModel);
        }

        public virtual void ToCode()
        {
        }

        public virtual void OnBeforeElementDescriptorAdded(string key, ITargetElement targetElement, FindExpressionElement generatedElement)
        {
        }

        public virtual void OnBeforeConfirmRecording(object data)
        {
        }

        /// <summary>
        /// Once the descriptor belongs to a test, the project's language wins, and CodeGenLang is
        /// only the fallback for a detached descriptor. Every overload of InvokeMethod,
        /// InvokeWaitMethod, SetProperty and GenerateLambdaExpression that takes no language
        /// argument goes through here.
        /// </summary>
        public CodeGenerationLanguage GetProjectLanguage()
        {
            if (OwnerTest == null)
            {
                return CodeGenLang;
            }
            else
            {
                return OwnerTest.Project.ProjectLanguage;
            }
        }

        /// <summary>
        /// Deep copy through a binary serialization round trip, which runs OnDeserializing and
        /// OnDeserialized on the copy. Non-serialized state is not carried over: test method, data
        /// row, owner test and step, editor type, extension data and PropertyChanged subscribers.
        /// So the copy is detached and has no listeners. Targets and custom control types are then
        /// re-added by reference.
        /// </summary>
        public AutomationDescriptor Clone()
        {
            MemoryStream stream = new MemoryStream();
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(stream, this);
            stream.Position = 0;
            AutomationDescriptor descriptor = (AutomationDescriptor)formatter.Deserialize(stream);
            // Targets are not serialized, so without this copy the clone would hold only the empty
            // dictionary created in OnDeserializing.
            descriptor._targets = new Dictionary<string, ITargetElement>();
            foreach (string key in this._targets.Keys)
            {
                descriptor._targets.Add(key, _targets[key]);
            }
            foreach (string key in this._targetsCustomControlTypes.Keys)
            {
                // The copy's dictionary starts empty after OnDeserializing, so these Adds cannot
                // hit a duplicate key.
                descriptor._targetsCustomControlTypes.Add(key, _targetsCustomControlTypes[key]);
            }
            stream.Dispose();
            return descriptor;
        }

        /// <summary>
        /// Checks only that an expression is registered. BindData additionally needs an owner test
        /// with data enabled before it uses the expression.
        /// </summary>
        protected bool IsDataBound(string propertyName)
        {
            return _dataBindingExpressions.ContainsKey(propertyName);
        }

        /// <summary>
        /// Gets the value from BindData and converts it. A null value gives default(T), such as 0,
        /// false or null. Enums are parsed from their text; other types go through
        /// Convert.ChangeType. For example, a bound column value "5000" read as int gives 5000,
        /// while "abc" raises a FormatException naming the value, property and type, with the
        /// original error inside.
        /// </summary>
        protected virtual T BindData<T>(string propertyName)
        {
            object bindedData = BindData(propertyName);
            if (bindedData == null)
            {
                return default(T);
            }
            try
            {
                // An enum is read from the column's text, as a coded test reads it.
                return typeof(T).IsEnum ? (T)Enum.Parse(typeof(T), bindedData.ToString()) : (T)Convert.ChangeType(bindedData, typeof(T));
            }
            catch (Exception e)
            {
                throw new FormatException(string.Format("Unable to convert the value '{0}' for propertyName '{1}' to data type '{2}'",
                    bindedData.ToString(), propertyName, typeof(T).ToString()), e);
            }
        }

        /// <summary>
        /// Looks the property up by reflection. It returns the property's own value unless there is
        /// an owner test, that test is data-enabled and an expression is registered. In that case
        /// the expression is resolved against _data: string properties through
        /// DataResolver.GetMatchString, all others through GetAtomicValue. An unknown property name
        /// raises ArgumentException.
        /// </summary>
        protected object BindData(string propertyName)
        {
            string bindExp = string.Empty;

            PropertyInfo prop;
            try
            {
                // GetProperty by name throws AmbiguousMatchException when more than one public
                // property has that name, as when a subclass hides a base property. The retry
                // keeps only properties declared on the runtime type itself.
                prop = GetType().GetProperty(propertyName);
            }
            catch (AmbiguousMatchException)
            {
                prop = GetType().GetProperty(propertyName, BindingFlags.DeclaredOnly
                    | BindingFlags.Instance | BindingFlags.Public);
            }

            if (prop != null)
            {
                // All three conditions are required. A detached descriptor, or a test without
                // data, returns the design-time value even when a binding is registered.
                if (_ownerTest != null && _ownerTest.IsDataEnabled && _dataBindingExpressions.TryGetValue(propertyName, out bindExp))
                {

                    if (prop.PropertyType == typeof(string))
                    {
                        return DataResolver.GetMatchString(bindExp, _data, true);
                    }
                    else
                    {
                        return DataResolver.GetAtomicValue(bindExp, _data, true);
                    }
                }
                else
                {
                    return prop.GetValue(this, null);
                }
            }
            else
            {
                throw new ArgumentException(string.Format("The property name '{0}' does not exist on this class '{1}",
                   propertyName, this.GetType().ToString()));
            }
        }

        /// <summary>
        /// Code-generation counterpart of BindData. It finds the property the same way, then
        /// returns a DataBound or NonBound wrapper that ParseParameters and SetProperty turn into
        /// code. It looks only at whether an expression is registered, not at IsDataEnabled or
        /// _data.
        /// </summary>
        protected virtual object BindDataCode(string propertyName)
        {
            PropertyInfo prop;
            try
            {
                prop = GetType().GetProperty(propertyName);
            }
            catch (AmbiguousMatchException)
            {
                prop = GetType().GetProperty(propertyName, BindingFlags.DeclaredOnly
                    | BindingFlags.Instance | BindingFlags.Public);
            }

            if (prop != null)
            {
                return BindDataCode(propertyName, prop);
            }
            else
            {
                throw new ArgumentException(string.Format("The property name '{0}' does not exist on this class '{1}",
                   propertyName, this.GetType().ToString()));
            }
        }

        /// <summary>
        /// Uses the property's own name and type as the control property, so the descriptor
        /// property and the control property share a name here.
        /// </summary>
        protected virtual object BindDataCode(string propertyName, PropertyInfo customPropertyToBind)
        {
            if (customPropertyToBind != null)
            {
                return BindDataCode(propertyName, customPropertyToBind.Name, customPropertyToBind.PropertyType);
            }
            else
            {
                throw new ArgumentNullException("customPropertyToBind", "PropertyInfo passed in is null");
            }
        }

        /// <summary>
        /// If the descriptor property is bound, DataBound carries the matches DataResolver extracts
        /// from the expression, the expression itself, and the control property's name and type.
        /// Otherwise NonBound carries the descriptor's current value under the control property
        /// name, and SetProperty assigns that value to the property with that name.
        /// </summary>
        protected virtual object BindDataCode(string descriptorPropertyName, string controlPropertyName, Type controlPropertyType)
        {
            string dataBinding = string.Empty;
            if (_dataBindingExpressions.TryGetValue(descriptorPropertyName, out dataBinding))
            {
                return new DataBound(DataResolver.GetMatches(dataBinding), dataBinding, controlPropertyName, controlPropertyType);
            }
            else
            {
                object val = GetType().GetProperty(descriptorPropertyName).GetValue(this, null);
                return new NonBound(val, controlPropertyName, controlPropertyType);
            }
        }

        /// <summary>
        /// Replaces the element stored under targetName. Replacing an existing element needs a
        /// non-null descriptor of the same TechnologyType. The old element is not dropped: it is
        /// marked independent and moved to OwnerTest.IndependentDescriptors, so OwnerTest must be
        /// set. The new element takes the key as its name, along with this descriptor's owners.
        /// When no element exists under the key, null is accepted and only the Targets entry is
        /// cleared.
        /// </summary>
        protected void ChangeTarget(ElementDescriptor descriptor, string targetName)
        {
            //if can't add, dont do the necessary removes first.
            if (ElementDescriptors.ContainsKey(targetName) && descriptor == null)
            {
                throw new ArgumentNullException("This descriptor requires a target element. Please select one.");
            }
            // Example: replacing a Web element with a Wpf one raises ArgumentException naming the
            // Web type that is required.
            if (ElementDescriptors.ContainsKey(targetName) && ElementDescriptors[targetName].TechnologyType != descriptor.TechnologyType)
            {
                throw new ArgumentException(string.Format("The target element must be of technology type '{0}'", ElementDescriptors[targetName].TechnologyType));
            }
            if (Targets.ContainsKey(targetName))
            {
                Targets.Remove(targetName);
            }
            if (ElementDescriptors.ContainsKey(targetName))
            {
                ElementDescriptor tmp = ElementDescriptors[targetName];
                ElementDescriptors.Remove(targetName);
                tmp.IsIndependent = true;
                this.OwnerTest.IndependentDescriptors.Add(tmp);
            }

            if (descriptor != null)
            {
                descriptor.Name = targetName;
                descriptor.OwnerStep = OwnerStep;
                descriptor.OwnerTest = OwnerTest;
                ElementDescriptors.Add(targetName, descriptor);
            }
        }

        /// <summary>
        /// Builds the expression path that leads to an element. It starts at Pages or Applications,
        /// then the page, then the region or frame; when both exist, the frame comes first and then
        /// the region. Each segment is a friendly name passed through GetValidVariableName. For
        /// example, a Web element with a frame and a region gives Pages.page.frame.region, while
        /// one with only a region gives Pages.page.region.
        /// </summary>
        protected internal CodeExpression GetParentsReference(ElementDescriptor descriptor)
        {
            CodeExpression parentReference = new CodeSnippetExpression(descriptor.TechnologyType == TechnologyType.Wpf ? WpfClassName : WebClassName);
            string expected = CodeGenerator.GetValidVariableName(descriptor.PageUri.FriendlyName);
            parentReference = new CodePropertyReferenceExpression(parentReference, expected);
            if (descriptor.Region != null && descriptor.Frame == null)
            {
                parentReference = new CodePropertyReferenceExpression(parentReference, CodeGenerator.GetValidVariableName(descriptor.Region.FriendlyName));
            }
            if (descriptor.Frame != null)
            {
                parentReference = new CodePropertyReferenceExpression(parentReference, CodeGenerator.GetValidVariableName(descriptor.Frame.FriendlyName));
            }
            if (descriptor.Region != null && descriptor.Frame != null)
            {
                parentReference = new CodePropertyReferenceExpression(parentReference, CodeGenerator.GetValidVariableName(descriptor.Region.FriendlyName));
            }
            // With more than one find expression, the path goes one level further. It follows the
            // first child down the branch from GetBranch to the deepest node and appends the name
            // of that node's parent.
            if (descriptor.FindExpressionInfo.FindExpressions.Count > 1)
            {
                ElementNode ep = descriptor.GetBranch();
                while (ep.Children.Count > 0)
                {
                    ep = ep.Children[0];
                }
                string epname = ep.Parent.Name;
                parentReference = new CodePropertyReferenceExpression(parentReference, epname);
            }
            return parentReference;
        }

        /// <summary>
        /// The base class throws here. Only subclasses that override this method can use the
        /// three-argument CreateElementReference.
        /// </summary>
        protected virtual CodeExpression CreateElementFindExpression(string elementKey)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns the stored variable reference when the find expression is set to use it.
        /// Otherwise it returns the parent path plus a property named after the element's friendly
        /// name, such as Pages.page.element. An unknown key fails in the dictionary lookup.
        /// </summary>
        protected internal virtual CodeExpression CreateElementReference(string elementKey)
        {
            ElementDescriptor descriptor = _elementDescriptors[elementKey];
            if (descriptor.FindExpressionInfo.UseVarRefAsElementRef
                && descriptor.FindExpressionInfo.VariableReference != null)
            {
                return descriptor.FindExpressionInfo.VariableReference;
            }

            CodeExpression parentReference = GetParentsReference(descriptor);

            CodeExpression elementRef;
            elementRef = new CodePropertyReferenceExpression(parentReference, CodeGenerator.GetValidVariableName(descriptor.FindExpressionInfo.FriendlyName));

            return elementRef;
        }

        /// <summary>
        /// Emits parent.Get&lt;T&gt;(find, waitForExistsState, waitForExistsTimeout). This is a
        /// generic call built from the element's HtmlControlType and the subclass's find
        /// expression, not a property lookup.
        /// </summary>
        protected virtual CodeExpression CreateElementReference(string elementKey, bool waitForExistsState, int waitForExistsTimeout)
        {
            ElementDescriptor descriptor = _elementDescriptors[elementKey];
            CodeExpression parentReference = GetParentsReference(descriptor);
            Type controlTypeToUse = ElementDescriptors[elementKey].HtmlControlType;
            CodeExpression findExpression = CreateElementFindExpression(elementKey);

            CodeMethodReferenceExpression createMethod = new CodeMethodReferenceExpression(parentReference, "Get", new CodeTypeReference[] { new CodeTypeReference(controlTypeToUse) });
            CodeMethodInvokeExpression elementRef = new CodeMethodInvokeExpression(createMethod, findExpression, new CodePrimitiveExpression(waitForExistsState), new CodePrimitiveExpression(waitForExistsTimeout));

            return elementRef;
        }

        /// <summary>
        /// We recommend using CreateElementReference(string key) instead, but this method is still usable
        /// </summary>
        [Obsolete("We recommend using CreateElementReference(string key) instead, but this method is still usable")]
        protected virtual CodeVariableReferenceExpression CreateElementReference(string elementKey, Type controlType)
        {
            // Declares a local of controlType, named from the element's friendly name and
            // initialized with the element reference, then returns a reference to that local. In
            // CodedStep mode an existing top-level declaration with the same name is reused, so a
            // second call for the same element emits nothing. In other modes each call adds a
            // declaration. InvokeWaitMethod relies on this method.
            CodeExpression elementExp = CreateElementReference(elementKey);
            string variableName = GetValidVariableName(ElementDescriptors[elementKey].FindExpressionInfo.FriendlyName);

            // The type is written by its short Name, so the generated code must be able to resolve
            // that name without qualification.
            CodeVariableDeclarationStatement debugBlock = new CodeVariableDeclarationStatement(new CodeTypeReference(controlType.Name), variableName, elementExp);
            CodeVariableReferenceExpression ializeMatch = new CodeVariableReferenceExpression(variableName);

            if (this.CodeGenMode == CodeGenMode.CodedStep)
            {
                foreach (CodeStatement stmt in TestMethod.Statements)
                {
                    if (stmt is CodeVariableDeclarationStatement && ((CodeVariableDeclarationStatement)stmt).Name == debugBlock.Name)
                    {
                        return ializeMatch;
                    }
                }
            }
            this.TestMethod.Statements.Add(debugBlock);

            // Runs only for a newly added declaration in CodedStep mode, so the wait follows the
            // declaration in TestMethod.
            if (WaitOnElements && _codeGenMode == CodeGenMode.CodedStep)
            {
                InvokeWaitForExistsMethod(ializeMatch);
            }
            return ializeMatch;
        }

        /// <summary>
        /// Virtual so that a subclass can change how names are made valid. By default it defers to
        /// CodeGenerator.
        /// </summary>
        protected virtual string GetValidVariableName(string currentName)
        {
            return CodeGenerator.GetValidVariableName(currentName);
        }

        /// <summary>
        /// In CodedStep mode the name is returned unchanged. In other modes, if TestMethod already
        /// declares the name, a numeric suffix is added or increased, recursively, until the name
        /// is free. For example, "button" taken gives "button_0", then "button_1"; "item2" taken
        /// gives "item2_0", because the suffix needs an underscore before the digits.
        /// </summary>
        protected virtual string GetNumberedVariableName(string baseName)
        {
            if (this.CodeGenMode == CodeGenMode.CodedStep)
            {
                return baseName;
            }
            bool match = false;
            foreach (CodeStatement stmt in TestMethod.Statements)
            {
                if (stmt is CodeVariableDeclarationStatement && ((CodeVariableDeclarationStatement)stmt).Name == baseName)
                {
                    match = true;
                    break;
                }
            }

            if (!match)
            {
                return baseName;
            }
            else
            {
                // Group 1 is the text up to and including the underscore before the trailing
                // digits, and group 2 is the digits. For "x_9", group 1 is "x_" and group 2 is
                // "9", giving "x_10".
                System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(baseName, @"([_\w]+_)(\d+)$");
                if (m.Success)
                {
                    int i = 0;
                    if (int.TryParse(m.Groups[2].Value, out i))
                    {
                        return GetNumberedVariableName(m.Groups[1].Value + (i + 1).ToString());
                    }
                }
                // Reached when there is no numeric suffix, or when the digits don't fit in an int;
                // for example, "x_99999999999" becomes "x_99999999999_0".
                return GetNumberedVariableName(baseName + "_0");
            }
        }

        /// <summary>
        /// Example: FileMode.Open gives "System.IO.FileMode.Open" when fullyQualified is set and
        /// "FileMode.Open" otherwise. ParseParameters and SetProperty always ask for the qualified form.
        /// </summary>
        private string FormatEnum(Type eType, object value, bool fullyQualified)
        {
            string result = eType.FullName.ToString();

            if (fullyQualified)
            {
                return result + "." + value.ToString();
            }
            else
            {
                // The short form keeps only the text after the last dot of the type's full name.
                string[] split = result.Split('.');
                return split[split.Length - 1] + "." + value.ToString();
            }
        }

        /// <summary>
        /// Defaults to appending the call to TestMethod and to the project's language.
        /// </summary>
        protected virtual CodeExpression InvokeMethod(string objectName, string methodName, params object[] parameters)
        {
            return InvokeMethod(objectName, true, methodName, GetProjectLanguage(), parameters);
        }

        protected virtual CodeExpression InvokeMethod(string objectName, string methodName, CodeGenerationLanguage language, params object[] parameters)
        {
            return InvokeMethod(objectName, true, methodName, language, parameters);
        }

        protected virtual CodeExpression InvokeMethod(string elementKey, Type controlType, bool invokeMethod, string methodName, params object[] parameters)
        {
            return InvokeMethod(elementKey, controlType, invokeMethod, methodName, GetProjectLanguage(), parameters);
        }

        /// <summary>
        /// The call goes on the element's property-path reference from the one-argument
        /// CreateElementReference, not on a declared variable.
        /// </summary>
        protected virtual CodeExpression InvokeMethod(string elementKey, Type controlType, bool invokeMethod, string methodName, CodeGenerationLanguage language, params object[] parameters)
        {
            CodeExpression ele = CreateElementReference(elementKey);
            return InvokeMethod(ele, invokeMethod, methodName, language, parameters);
        }

        protected virtual CodeExpression InvokeMethod(string objectName, bool invoke, string methodName, params object[] parameters)
        {
            return InvokeMethod(objectName, invoke, methodName, GetProjectLanguage(), parameters);
        }

        /// <summary>
        /// The returned expression is objectName.methodName(args). When invoke is set, the same
        /// call is also appended to TestMethod as a statement; either way the expression is
        /// returned so it can be nested in another call.
        /// </summary>
        protected virtual CodeExpression InvokeMethod(string objectName, bool invoke, string methodName, CodeGenerationLanguage language, params object[] parameters)
        {
            bool isDataBound;
            CodeExpression[] parsedParameters = ParseParameters(parameters, out isDataBound, language);

            // objectName is inserted as raw snippet text, so it must already be valid code in the
            // target language.
            CodeExpression miCe = new CodeMethodInvokeExpression(new CodeSnippetExpression(objectName), methodName, parsedParameters);
            CodeExpressionStatement miCes = new CodeExpressionStatement(miCe);
            if (invoke)
            {
                TestMethod.Statements.Add(miCes);
            }
            return miCe;
        }

        protected virtual CodeExpression InvokeMethod(CodeExpression controlReference, bool invoke, string methodName, params object[] parameters)
        {
            return InvokeMethod(controlReference, invoke, methodName, GetProjectLanguage(), parameters);
        }

        /// <summary>
        /// Same as the string form, except the target is a ready-made expression, such as one from
        /// CreateElementReference.
        /// </summary>
        protected virtual CodeExpression InvokeMethod(CodeExpression controlReference, bool invoke, string methodName, CodeGenerationLanguage language, params object[] parameters)
        {
            bool isDataBound;
            CodeExpression[] parsedParameters = ParseParameters(parameters, out isDataBound, language);
            CodeExpression miCe = new CodeMethodInvokeExpression(controlReference, methodName, parsedParameters);
            CodeExpressionStatement miCes = new CodeExpressionStatement(miCe);
            if (invoke)
            {
                TestMethod.Statements.Add(miCes);
            }
            return miCe;
        }

        /// <summary>
        /// Emits control.Wait.ForExists(timeout) using WaitOnElementsTimeout, with the method name
        /// given as the dotted text Wait.ForExists. It sets WaitGenerated so that SetProperty does
        /// not add another wait.
        /// </summary>
        protected virtual CodeExpression InvokeWaitForExistsMethod(CodeExpression controlReference)
        {
            CodeExpression[] waitParameters = new CodeExpression[]{
                new CodePrimitiveExpression(WaitOnElementsTimeout)
            };

            CodeExpression miCe = new CodeMethodInvokeExpression(controlReference, "Wait.ForExists", waitParameters);
            CodeExpressionStatement miCes = new CodeExpressionStatement(miCe);
            TestMethod.Statements.Add(miCes);
            this.WaitGenerated = true;

            return miCe;
        }

        /// <summary>
        /// The order of the checks decides the outcome. DataBound comes first, then a ready-made
        /// CodeExpression, an enum (fully qualified snippet), ICodeParameter, a PropertyInfo (read
        /// from this descriptor), NonBound (its raw value), and finally any other value as a
        /// literal. For example, (5, FileMode.Open, "x") becomes 5, System.IO.FileMode.Open and
        /// "x", and a null element becomes a null literal. isDataBound reports whether any
        /// DataBound was seen.
        /// </summary>
        protected CodeExpression[] ParseParameters(object[] parameters, out bool isDataBound, CodeGenerationLanguage language)
        {
            isDataBound = false;
            CodeExpression[] parsedParameters = new CodeExpression[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                if (parameters[i] is DataBound)
                {
                    isDataBound = true;
                    parsedParameters[i] = ((DataBound)parameters[i]).GetDataStatement(this._codeGenMode, language);
                }
                else if (parameters[i] is CodeExpression)
                {
                    parsedParameters[i] = (CodeExpression)parameters[i];
                }
                else if (parameters[i] is Enum)
                {
                    parsedParameters[i] = new CodeSnippetExpression(FormatEnum(parameters[i].GetType(), parameters[i], true));
                }
                else if (parameters[i] is ICodeParameter)
                {
                    parsedParameters[i] = ((ICodeParameter)parameters[i]).ToCode();
                }
                else if (parameters[i] is PropertyInfo)
                {
                    parsedParameters[i] = new CodePrimitiveExpression(((PropertyInfo)parameters[i]).GetValue(this, null));
                }
                else if (parameters[i] is NonBound)
                {
                    parsedParameters[i] = new CodePrimitiveExpression(((NonBound)parameters[i]).PropertyValue);
                }
                else
                {
                    parsedParameters[i] = new CodePrimitiveExpression(parameters[i]);
                }
            }
            return parsedParameters;
        }

        protected virtual CodeExpression InvokeWaitMethod(string elementKey, Type controlType, int timeOut, int checkInterval, CodeExpression lambdaStatement)
        {
            return InvokeWaitMethod(elementKey, controlType, timeOut, checkInterval, lambdaStatement, GetProjectLanguage());
        }

        /// <summary>
        /// Declares the element variable first, so its declaration, and any Wait.ForExists, comes
        /// before the emitted Wait.For&lt;T&gt;(lambda, element, timeOut). The condition must refer
        /// to the control as c, because GetLambdaExpression fixes that parameter name.
        /// </summary>
        protected virtual CodeExpression InvokeWaitMethod(string elementKey, Type controlType, int timeOut, int checkInterval, CodeExpression lambdaStatement, CodeGenerationLanguage language)
        {
            CodeVariableReferenceExpression elementRef = CreateElementReference(elementKey, controlType);

            CodeMethodReferenceExpression waitCmreExpr = new CodeMethodReferenceExpression(new CodeSnippetExpression("Wait"), "For", new CodeTypeReference[]
                { new CodeTypeReference(controlType.Name) });

            CodeSnippetExpression lambdaExpr = new CodeSnippetExpression(GetLambdaExpression(language, lambdaStatement));

            CodeMethodInvokeExpression waitCmiExpr = new CodeMethodInvokeExpression(waitCmreExpr, new CodeExpression[]
                { lambdaExpr, elementRef, new CodePrimitiveExpression(timeOut)});

            // Adding an expression to the statement collection wraps it in an expression
            // statement.
            TestMethod.Statements.Add(waitCmiExpr);
            return waitCmiExpr;
        }

        /// <summary>
        /// Lambda parameter names are "a_" for a single parameter and "a_" plus an index otherwise;
        /// index 2 gives "a_2".
        /// </summary>
        protected internal CodeVariableReferenceExpression GenerateLambdaVariableRef()
        {
            return new CodeVariableReferenceExpression("a_");
        }

        protected internal CodeVariableReferenceExpression GenerateLambdaVariableRef(int index)
        {
            if (index < 0)
            {
                throw new ArgumentException("index must be non-negative", "index");
            }
            return new CodeVariableReferenceExpression("a_" + index.ToString());
        }

        /// <summary>
        /// Wraps the single parameter in an array so that one code path builds every lambda.
        /// </summary>
        protected internal CodeSnippetExpression GenerateLambdaExpression(CodeVariableReferenceExpression lambdaVarRef, CodeExpression lambdaValueExpr)
        {
            return GenerateLambdaExpression(new CodeVariableReferenceExpression[] { lambdaVarRef }, lambdaValueExpr);
        }

        /// <summary>
        /// For steps whose generated call takes a delegate: the lambda is always written in the
        /// language's lambda syntax (C# "=>", Visual Basic "Function"), which is what enforceRealLambda asks.
        /// </summary>
        protected internal CodeSnippetExpression GenerateLambdaExpression(CodeVariableReferenceExpression lambdaVarRef, CodeExpression lambdaValueExpr, bool enforceRealLambda)
        {
            return GenerateLambdaExpression(new CodeVariableReferenceExpression[] { lambdaVarRef }, lambdaValueExpr);
        }

        protected internal CodeSnippetExpression GenerateLambdaExpression(CodeVariableReferenceExpression[] lambdaVarRefs, CodeExpression lambdaValueExpr, bool enforceRealLambda)
        {
            return GenerateLambdaExpression(lambdaVarRefs, lambdaValueExpr);
        }

        /// <summary>
        /// The value is rendered as text in the project's language, so the snippet is only valid
        /// when the whole method is generated in that same language.
        /// </summary>
        protected internal CodeSnippetExpression GenerateLambdaExpression(CodeVariableReferenceExpression[] lambdaVarRefs, CodeExpression lambdaValueExpr)
        {
            CodeGenerationLanguage language = GetProjectLanguage();

            string lambdaValueSnippet = CodeGenerator.GenerateCodeFromExpression(language, lambdaValueExpr);
            return GenerateLambdaSnippet(language, lambdaVarRefs, lambdaValueSnippet);
        }

        /// <summary>
        /// For C# this gives "(cond ? a : b)". For Visual Basic it gives "If(cond, a, b)", whose If
        /// operator evaluates only the branch it picks. Any other language raises
        /// InvalidOperationException.
        /// </summary>
        protected internal CodeSnippetExpression GenerateTernaryExpression(CodeExpression condition, CodeExpression trueExpr, CodeExpression falseExpr)
        {
            string ternarySnippet;
            CodeGenerationLanguage language = GetProjectLanguage();
            switch (language)
            {
                case CodeGenerationLanguage.CSharp:
                    ternarySnippet = "(" + CodeGenerator.GenerateCodeFromExpression(language, condition)
                    + " ? " + CodeGenerator.GenerateCodeFromExpression(language, trueExpr)
                    + " : " + CodeGenerator.GenerateCodeFromExpression(language, falseExpr)
                    + ")";
                    break;
                case CodeGenerationLanguage.VisualBasic:
                    ternarySnippet = "If(" + CodeGenerator.GenerateCodeFromExpression(language, condition)
                    + ", " + CodeGenerator.GenerateCodeFromExpression(language, trueExpr)
                    + ", " + CodeGenerator.GenerateCodeFromExpression(language, falseExpr)
                    + ")";
                    break;
                default:
                    throw new InvalidOperationException();

            }
            return new CodeSnippetExpression(ternarySnippet);
        }

        /// <summary>
        /// Parameters are joined with ", ". For example, a_0 and a_1 with the value "a_0 + a_1"
        /// give "(a_0, a_1) =&gt; a_0 + a_1" in C# and "Function(a_0, a_1) a_0 + a_1" in Visual
        /// Basic. An empty array gives "() =&gt; x". Any other language raises
        /// NotSupportedException.
        /// </summary>
        private CodeSnippetExpression GenerateLambdaSnippet(CodeGenerationLanguage language, CodeVariableReferenceExpression[] lambdaVars, string snippet)
        {
            string lambdaExpr;
            StringBuilder sb = new StringBuilder();
            int i;
            for (i = 0; i < lambdaVars.Length; i++)
            {
                sb.Append(lambdaVars[i].VariableName);
                if (i + 1 < lambdaVars.Length)
                {
                    sb.Append(", ");
                }
            }
            switch (language)
            {
                case CodeGenerationLanguage.CSharp:
                    lambdaExpr = string.Format("({0}) => {1}", sb, snippet);
                    break;
                case CodeGenerationLanguage.VisualBasic:
                    lambdaExpr = string.Format("Function({0}) {1}", sb, snippet);
                    break;
                default:
                    throw new NotSupportedException("Unsupported language for code generation: " + language.ToString());
            }
            return new CodeSnippetExpression(lambdaExpr);
        }

        /// <summary>
        /// The same name "c" that GetLambdaExpression and InvokeWaitMethod write into their
        /// lambdas.
        /// </summary>
        protected virtual CodeVariableReferenceExpression GetLambdaVariableReference()
        {
            return new CodeVariableReferenceExpression("c");
        }

        /// <summary>
        /// C# gets the arrow form and every other language gets the Function form. For example, an
        /// expression rendering as c.IsEnabled becomes "c =&gt; c.IsEnabled" or "Function(c)
        /// c.IsEnabled".
        /// </summary>
        protected virtual string GetLambdaExpression(CodeGenerationLanguage language, CodeExpression expression)
        {
            string wait = CodeGenerator.GenerateCodeFromExpression(language, expression);
            if (language == CodeGenerationLanguage.CSharp)
            {
                wait = "c => " + wait;
            }
            else
            {
                wait = "Function(c) " + wait;
            }
            return wait;
        }

        /// <summary>
        /// The lambda of a wait whose condition must be true or, when isTrue is false, false: the
        /// condition is then negated (!(...) in C#, Not (...) in Visual Basic).
        /// </summary>
        protected virtual string GetLambdaExpression(CodeGenerationLanguage language, CodeExpression expression, bool isTrue)
        {
            // Example: a condition rendering as c.IsVisible with isTrue false gives "c =>
            // !(c.IsVisible)" in C#, or "Function(c) Not (c.IsVisible)".
            string condition = CodeGenerator.GenerateCodeFromExpression(language, expression);
            if (language == CodeGenerationLanguage.CSharp)
            {
                return "c => " + (isTrue ? condition : "!(" + condition + ")");
            }
            return "Function(c) " + (isTrue ? condition : "Not (" + condition + ")");
        }

        protected virtual CodeExpression InvokeWaitMethod(string elementKey, Type controlType, int timeOut, int checkInterval, string methodName, params object[] parameters)
        {

            return InvokeWaitMethod(elementKey, controlType, timeOut, checkInterval, methodName, GetProjectLanguage(), parameters);
        }


        /// <summary>
        /// Parameters are parsed before the element variable is declared. The inner call
        /// c.methodName(args) is rendered to text and prefixed with the lambda head, so a method M
        /// with argument 3 gives "c =&gt; M(3)" on c, written as "c =&gt; c.M(3)". The result is
        /// emitted as Wait.For&lt;T&gt;(lambda, element, timeOut).
        /// </summary>
        protected virtual CodeExpression InvokeWaitMethod(string elementKey, Type controlType, int timeOut, int checkInterval, string methodName, CodeGenerationLanguage language, params object[] parameters)
        {
            bool isDataBound;
            CodeExpression[] parsedParameters = ParseParameters(parameters, out isDataBound, language);

            CodeVariableReferenceExpression elementRef = CreateElementReference(elementKey, controlType);

            //There is no other way to access the control variable from the wait.For lambda method.
            CodeVariableReferenceExpression controlReference = new CodeVariableReferenceExpression("c");

            CodeMethodInvokeExpression waitCmieInner = new CodeMethodInvokeExpression(controlReference, methodName, parsedParameters);

            CodeMethodReferenceExpression waitCmreExpr = new CodeMethodReferenceExpression(new CodeSnippetExpression("Wait"), "For", new CodeTypeReference[]
                { new CodeTypeReference(controlType.Name) });

            string wait = CodeGenerator.GenerateCodeFromExpression(language, waitCmieInner);
            if (language == CodeGenerationLanguage.CSharp)
            {
                wait = "c => " + wait;
            }
            else
            {
                wait = "Function(c) " + wait;
            }

            CodeSnippetExpression lambdaExpr = new CodeSnippetExpression(wait);

            CodeMethodInvokeExpression waitCmiExpr = new CodeMethodInvokeExpression(waitCmreExpr, new CodeExpression[]
                {
                    lambdaExpr, elementRef, new CodePrimitiveExpression(timeOut)
                });

            TestMethod.Statements.Add(waitCmiExpr);
            return waitCmiExpr;
        }

        /// <summary>
        /// Writes to the element's property-path reference in the project's language.
        /// </summary>
        protected virtual void SetProperty(string elementKey, Type controlType, object propertyName)
        {
            SetProperty(elementKey, controlType, propertyName, GetProjectLanguage());
        }

        protected virtual void SetProperty(string elementKey, Type controlType, object propertyName, CodeGenerationLanguage language)
        {
            SetProperty(CreateElementReference(elementKey), propertyName, language);
        }

        protected virtual void SetProperty(CodeExpression controlReference, object propertyName)
        {
            SetProperty(controlReference, propertyName, GetProjectLanguage());
        }

        /// <summary>
        /// Emits control.Property = value. In CodedStep mode with WaitOnElements set, a
        /// Wait.ForExists goes first if this descriptor has not emitted one yet. WaitGenerated is a
        /// single flag on the descriptor, so after the first wait, later calls add none, whichever
        /// control they target.
        /// </summary>
        protected virtual void SetProperty(CodeExpression controlReference, object propertyName, CodeGenerationLanguage language)
        {
            if (WaitOnElements && _codeGenMode == CodeGenMode.CodedStep && !this.WaitGenerated)
            {
                InvokeWaitForExistsMethod(controlReference);
            }
            CodeExpression rhs = null;
            CodePropertyReferenceExpression lhs = null;

            // A DataBound becomes its data statement. A NonBound enum becomes a fully qualified
            // enum snippet; for example, Mode set to FileMode.Open gives control.Mode =
            // System.IO.FileMode.Open. Another NonBound becomes a literal. Anything else must be a
            // PropertyInfo, whose value is read from this descriptor and assigned to the control
            // property of the same name; any other object fails the cast.
            if (propertyName is DataBound)
            {
                rhs = ((DataBound)propertyName).GetDataStatement(_codeGenMode, language);
                lhs = new CodePropertyReferenceExpression(controlReference, propertyName.ToString());
            }
            else if (propertyName is NonBound && ((NonBound)propertyName).PropertyValue is Enum)
            {
                rhs = new CodeSnippetExpression(FormatEnum(((NonBound)propertyName).PropertyValue.GetType(), ((NonBound)propertyName).PropertyValue, true));
                lhs = new CodePropertyReferenceExpression(controlReference, ((NonBound)propertyName).Name);
            }
            else if (propertyName is NonBound)
            {
                rhs = new CodePrimitiveExpression(((NonBound)propertyName).PropertyValue);
                lhs = new CodePropertyReferenceExpression(controlReference, ((NonBound)propertyName).Name);
            }
            else
            {
                rhs = new CodePrimitiveExpression(((PropertyInfo)propertyName).GetValue(this, null));
                lhs = new CodePropertyReferenceExpression(controlReference, ((PropertyInfo)propertyName).Name);
            }

            CodeStatement csa = new CodeAssignStatement(lhs, rhs);

            TestMethod.Statements.Add(csa);
        }

        /// <summary>
        /// First marks Timeout, CheckInterval and DataBindVariableName read-only, then adjusts by
        /// subclass and role. Action and Logical descriptors ignore the role. A Verification keeps
        /// the defaults. A Wait makes Timeout and CheckInterval editable and locks WaitOnElements
        /// and WaitOnElementsTimeout. An Extraction makes DataBindVariableName editable.
        /// Non-verification descriptors of any other kind get StepType None.
        /// </summary>
        internal void InitType(VerificationDescriptorRole role)
        {
            DynamicReadOnlyProperties["Timeout"] = true;
            DynamicReadOnlyProperties["CheckInterval"] = true;
            DynamicReadOnlyProperties["DataBindVariableName"] = true;

            if (this is ActionDescriptor)
            {
                this.StepType = AutomationDescriptorType.Action;
            }
            else if (this is LogicalDescriptor)
            {
                this.StepType = AutomationDescriptorType.Logical;
            }
            else
            {
                VerificationDescriptor vd = this as VerificationDescriptor;
                if (vd != null)
                {
                    if (role == VerificationDescriptorRole.Verification)
                    {
                        StepType = AutomationDescriptorType.Verification;
                    }
                    else if (role == VerificationDescriptorRole.Wait)
                    {
                        DynamicReadOnlyProperties["WaitOnElements"] = true;
                        DynamicReadOnlyProperties["WaitOnElementsTimeout"] = true;
                        DynamicReadOnlyProperties["Timeout"] = false;
                        DynamicReadOnlyProperties["CheckInterval"] = false;
                        StepType = AutomationDescriptorType.Wait;
                    }
                    else
                    {
                        StepType = AutomationDescriptorType.Extraction;
                        DynamicReadOnlyProperties["DataBindVariableName"] = false;
                    }
                }
                else
                {
                    StepType = AutomationDescriptorType.None;
                }
            }

            // Applied after the role, so it overrides the Wait lock. For example, a Wait step with
            // UseStepWaitOnElementsTimout on ends with WaitOnElementsTimeout editable.
            if (this.UseStepWaitOnElementsTimout)
            {
                DynamicReadOnlyProperties["WaitOnElementsTimeout"] = false;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Public instance properties of the runtime type, inherited ones included, read once and
        /// then cached.
        /// </summary>
        [Browsable(false)]
        internal PropertyInfo[] PropertiesInfo
        {
            get
            {
                if (_propertiesInfo == null)
                {
                    _propertiesInfo = GetType().GetProperties(BindingFlags.Instance
                    | BindingFlags.Public | BindingFlags.FlattenHierarchy);
                }
                return _propertiesInfo;
            }
        }

        /// <summary>
        /// A property is yielded only when all of these hold. It has PrimaryProperty. It has no
        /// ReadOnly(true) and no Browsable(false). No PrimaryProperty attribute on it excludes the
        /// current StepType. It is not flagged read-only in DynamicReadOnlyProperties. The sequence
        /// is lazy, so each enumeration reflects StepType and the flags as they are at that moment.
        /// </summary>
        [Browsable(false)]
        public IEnumerable<PropertyInfo> PrimaryProperties
        {
            get
            {
                foreach (PropertyInfo pi in PropertiesInfo)
                {
                    object[] atts = pi.GetCustomAttributes(typeof(PrimaryPropertyAttribute), false);
                    if (atts.Length > 0
                        && pi.GetCustomAttributes(typeof(ReadOnlyAttribute), false).All(r => !((ReadOnlyAttribute)r).IsReadOnly)
                        && pi.GetCustomAttributes(typeof(BrowsableAttribute), false).All(o => ((BrowsableAttribute)o).Browsable))
                    {
                        bool yieldMatch = true;
                        foreach (PrimaryPropertyAttribute att in atts)
                        {
                            // NonAllowedTypes is treated as a bit mask against StepType: a zero
                            // AND means this step type is allowed. For example,
                            // WaitOnElementsTimeout drops out for a Wait step until
                            // UseStepWaitOnElementsTimout unlocks it.
                            yieldMatch &= (att.NonAllowedTypes & StepType) == 0;
                            yieldMatch &= !DynamicReadOnlyProperties.ContainsKey(pi.Name) || !DynamicReadOnlyProperties[pi.Name].Equals(true);
                        }
                        if (yieldMatch)
                        {
                            yield return pi;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// No extra assembly references by default; subclasses list the ones their generated code
        /// needs.
        /// </summary>
        [Browsable(false)]
        public virtual string[] RequiredAssemblyReferences
        {
            get
            {
                return new string[] { };
            }
        }

        [Browsable(false)]
        public virtual bool SupportsConvertToCode
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// PrimaryTarget, the single-target constructor and KEYACTIONTARGET-style lookups all key
        /// elements by string. Overriding this changes where PrimaryTarget reads and writes.
        /// </summary>
        [Browsable(false)]
        public virtual string PrimaryTargetKey
        {
            get
            {
                return "TargetKey1";
            }
        }

        [Browsable(false)]
        public virtual string SecondaryTargetKey
        {
            get
            {
                return "TargetKey2";
            }
        }

        [Category("Execution")]
        [DefaultValue(StepPauseType.None)]
        [DataMember(Name = "Pause")]
        [Description("Controls whether to pause the step while execution. This property is only respected when running tests from the Test Explorer otherwise it is ignored (i.e VSTS Execution).")]
        public StepPauseType Pause
        {
            get
            {
                return _pauseType;
            }
            set
            {
                _pauseType = value;
                OnPropertyChanged("PauseType");
            }
        }

        [Browsable(false)]
        public virtual bool DontUseDomState
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// This value is written into generated Wait.ForExists calls. InitType and
        /// UseStepWaitOnElementsTimout decide whether it is editable.
        /// </summary>
        [Category("Execution")]
        [DataMember(Name = "WaitOnElementsTimeout")]
        [Description("The timeout to use to wait for elements to exist if 'WaitOnElements' is set")]
        [PrimaryProperty]
        [DefaultValue(10000)]
        public virtual int WaitOnElementsTimeout
        {
            get { return _waitOnElementsExistTimeout; }
            set
            {
                _waitOnElementsExistTimeout = value;
                OnPropertyChanged("WaitOnElementsTimeout");
            }
        }

        [Category("Execution")]
        [RefreshProperties(RefreshProperties.All)]
        [DefaultValue(false)]
        [Description("When set, will use the step's WaitOnElementsTimeout instead of the global Settings.ElementWaitTimeout.")]
        [PrimaryProperty]
        [DataMember(Name = "UseStepWaitOnElementsTimout", IsRequired = false)]
        public virtual bool UseStepWaitOnElementsTimout
        {
            get
            {
                return _useStepWaitOnElementsTimeout;
            }
            set
            {
                // Turning this on makes WaitOnElementsTimeout editable, and turning it off makes
                // it read-only. RefreshProperties.All makes the grid re-read GetProperties, so the
                // change shows at once.
                _useStepWaitOnElementsTimeout = value;
                DynamicReadOnlyProperties["WaitOnElementsTimeout"] = !_useStepWaitOnElementsTimeout;
                OnPropertyChanged("UseStepWaitOnElementsTimout");
            }
        }

        [Category("Execution")]
        [DefaultValue(SearchElementOrderType.ParentSetting)]
        [Description("Whether the step searches its elements by their images before their find expressions (ParentSetting: as the project's settings say).")]
        [DataMember(Name = "SearchByImageFirst", IsRequired = false)]
        public virtual SearchElementOrderType SearchByImageFirst
        {
            get
            {
                return _searchByImageFirst;
            }
            set
            {
                _searchByImageFirst = value;
                OnPropertyChanged("SearchByImageFirst");
            }
        }

        [Category("Execution")]
        [DefaultValue(true)]
        [DataMember(Name = "WaitOnElements")]
        [Description("When set, will wait on step's elements to exist on the page before executing it.")]
        public virtual bool WaitOnElements
        {
            get
            {
                return _waitOnElementsExistFirst;
            }
            set
            {
                _waitOnElementsExistFirst = value;
                OnPropertyChanged("WaitOnElements");
            }
        }

        [DataMember(Name = "RunsAgainst", EmitDefaultValue = false)]
        [Description("The browsers that this step can run against.")]
        public BrowserConstraints RunsAgainst
        {
            get
            {
                // Stored as the enum's ToString text and parsed back with Enum.Parse. When nothing
                // is stored, the value is AllBrowsers.
                string bc = this.Constraints.GetValue("RunsAgainst");
                if (!string.IsNullOrEmpty(bc))
                {
                    return (BrowserConstraints)Enum.Parse(typeof(BrowserConstraints), bc);
                }
                else
                {
                    return BrowserConstraints.AllBrowsers;
                }
            }
            set
            {
                this.Constraints.Add("RunsAgainst", value.ToString());
                OnPropertyChanged("RunsAgainst");
            }
        }

        [DataMember(Name = "RunsAgainstVersion", EmitDefaultValue = false)]
        [Description("The browser version that this step can run against.")]
        public string RunsAgainstVersion
        {
            get
            {
                // Never returns null: a missing or empty value comes back as string.Empty.
                string bv = this.Constraints.GetValue("RunsAgainstVersion");
                if (!string.IsNullOrEmpty(bv))
                {
                    return bv;
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                this.Constraints.Add("RunsAgainstVersion", value);
                OnPropertyChanged("RunsAgainstVersion");
            }
        }

        [DataMember(Name = "RunsAgainstVersionCompare", EmitDefaultValue = false)]
        [Description("The compare type of the browser version that this step can run against.")]
        public NumberCompareType RunsAgainstVersionCompare
        {
            get
            {
                // A missing value gives default(NumberCompareType), which is the enum's zero
                // value.
                string bv = this.Constraints.GetValue("RunsAgainstVersionCompare");
                if (!string.IsNullOrEmpty(bv))
                {
                    return (NumberCompareType)Enum.Parse(typeof(NumberCompareType), bv);
                }
                else
                {
                    return default(NumberCompareType);
                }
            }
            set
            {
                this.Constraints.Add("RunsAgainstVersionCompare", value.ToString());
                OnPropertyChanged("RunsAgainstVersionCompare");
            }
        }

        [DataMember(Name = "Constraints")]
        [Browsable(false)]
        public descConstraints Constraints
        {
            get
            {
                return _constraints;
            }
            // The private setter lets data-contract deserialization assign the stored constraints
            // object.
            private set
            {
                _constraints = value;
            }
        }

        /// <summary>
        /// The Target property indicates the element that will be manipulated by the AutomationDescriptor derived class.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, ITargetElement> Targets
        {
            get
            {
                // Recreated if null, for example after null was assigned through the setter, so
                // readers always get a dictionary.
                if (_targets == null)
                {
                    _targets = new Dictionary<string, ITargetElement>();
                }
                return _targets;
            }
            set
            {
                _targets = value;
            }
        }

        [Browsable(false)]
        public virtual string FriendlyDescription
        {
            get
            {
                // The runtime type's name unless a subclass overrides it;
                // CustomOrFriendlyDescription falls back to it.
                return this.GetType().Name;
            }
        }

        /// <summary>
        /// The description the user gave the step, or the friendly description when there is none.
        /// </summary>
        [Browsable(false)]
        public string CustomOrFriendlyDescription
        {
            get
            {
                if (OwnerStep != null && !string.IsNullOrEmpty(OwnerStep.CustomDescription))
                {
                    return OwnerStep.CustomDescription;
                }
                return FriendlyDescription;
            }
        }

        /// <summary>
        /// Called when one of the test's element descriptors was renamed; descriptors that cache an
        /// element's name refresh it here.
        /// </summary>
        public virtual void NotifyElementNameChange(ElementDescriptor elementDescriptor)
        {
        }

        /// <summary>
        /// Gets or sets the Dictionary of element descriptors for this descriptors.
        /// </summary>
        [DataMember(Name = "Elements")]
        [Browsable(false)]
        [NotifyParentProperty(true)]
        public Dictionary<string, ElementDescriptor> ElementDescriptors
        {
            get
            {
                return _elementDescriptors;
            }
            // Assigning a new dictionary does not set the owners of its entries. The OwnerTest and
            // OwnerStep setters propagate to whatever entries exist when they run.
            set
            {
                _elementDescriptors = value;
            }
        }

        [Browsable(false)]
        public bool HasQuickTasks
        {
            get
            {
                return this._hasQuickTask;
            }
        }

        [Browsable(false)]
        public IQuickTasks QuickTasks
        {
            get
            {
                return this._quickTasks;
            }
        }

        /// <summary>
        /// Type of the step descriptor. This value is read only and is determined by the specific AutomationDescriptor;
        /// </summary>
        [DataMember(Name = "StepType")]
        [ReadOnly(true)]
        [RefreshProperties(RefreshProperties.All)]
        [Description("Type of the step descriptor. (ReadOnly)")]
        public AutomationDescriptorType StepType
        {
            set
            {
                // Setting the same value again raises no PropertyChanged.
                if (this._type != value)
                {
                    this._type = value;
                    OnPropertyChanged("StepType");
                }
            }
            get
            {
                return this._type;
            }
        }


        [DataMember(Name = "LogMessageOnFailure")]
        [Description("Message to log as part of the log content when step fails")]
        public string LogMessageOnFailure
        {
            get { return this._logMessageOnFailure; }
            set
            {
                this._logMessageOnFailure = value;
                OnPropertyChanged("LogMessageOnFailure");
            }
        }

        /// <summary>
        /// Must be set before any statement-emitting helper runs; all of them add to
        /// TestMethod.Statements.
        /// </summary>
        [Browsable(false)]
        public CodeMemberMethod TestMethod
        {
            get { return _testMethod; }
            set { _testMethod = value; }
        }

        /// <summary>
        /// The row BindData resolves binding expressions against during execution.
        /// </summary>
        [Browsable(false)]
        public virtual DataRow Data
        {
            get
            {
                return _data;
            }
            set
            {
                _data = value;
            }
        }

        [Browsable(false)]
        public Type EditorType
        {
            get
            {
                return this._editorType;
            }
            set
            {
                _editorType = value;
            }
        }

        [Browsable(false)]
        [DataMember(Name = "EditorType")]
        public string EditorTypeString
        {
            // The persisted form of EditorType: the assembly-qualified name, or an empty string
            // when there is no editor type.
            get
            {
                if (this.EditorType != null)
                {
                    return EditorType.AssemblyQualifiedName;
                }
                else
                {
                    return String.Empty;
                }
            }
            set
            {
                // An empty value or the literal text "null" leaves EditorType unchanged. Any other
                // value is resolved through SerializationUtils.TryGetType.
                if (value != "null" && !String.IsNullOrEmpty(value))
                {
                    EditorType = SerializationUtils.TryGetType(value);
                }
            }
        }

        /// <summary>
        /// Keys are descriptor property names and values are binding expressions. The grid shows
        /// this as "(Bindings)" and edits it with DataDrivenPropertyEditor.
        /// </summary>
        [DataMember(Name = "DataBindingExpressions")]
        [Description("Bind data driven properties against a datasource. Click the drop down to see properties that support data binding")]
        [Category("Data Driven")]
        [Browsable(true)]
        [DisplayName("(Bindings)")]
        [Editor(typeof(DataDrivenPropertyEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public Dictionary<string, string> DataBindingExpressions
        {
            get { return _dataBindingExpressions; }
            set { _dataBindingExpressions = value; }
        }

        [Browsable(false)]
        public Dictionary<string, bool> DynamicReadOnlyProperties
        {
            // Has no setter. InitType and UseStepWaitOnElementsTimout write into it, while
            // GetProperties and PrimaryProperties read it.
            get { return _dynamicReadOnlyProperties; }
        }

        /// <summary>
        /// The properties that a descriptor hides from the step property editor for now (false hides the row;
        /// RecordViewTemplateSelector reads it, as it reads DynamicReadOnlyProperties). Declared nowhere: written from it.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, bool> DynamicVisibilityProperties
        {
            // Created on first read. That also covers deserialized copies and clones, for which no
            // constructor or initializer runs.
            get { return _dynamicVisibilityProperties ?? (_dynamicVisibilityProperties = new Dictionary<string, bool>()); }
        }
        [NonSerialized]
        private Dictionary<string, bool> _dynamicVisibilityProperties;

        [Browsable(false)]
        public Dictionary<string, Type> TargetsCustomControlTypes
        {
            // Has no setter. Clone copies its entries into the copy.
            get { return _targetsCustomControlTypes; }
        }

        public virtual ElementDescriptor PrimaryTarget
        {
            // Returns null when there is no element under PrimaryTargetKey.
            get
            {
                if (ElementDescriptors.ContainsKey(PrimaryTargetKey))
                {
                    return ElementDescriptors[PrimaryTargetKey];
                }
                return null;
            }
            set
            {
                // Follows ChangeTarget's rules. Null is rejected while an element is present, and
                // the replaced element moves to the test's independent descriptors.
                ChangeTarget(value, PrimaryTargetKey);
                OnPropertyChanged("PrimaryKey");
            }
        }

        public virtual ElementDescriptor SecondaryTarget
        {
            // Returns null when there is no element under SecondaryTargetKey.
            get
            {
                if (ElementDescriptors.ContainsKey(SecondaryTargetKey))
                {
                    return ElementDescriptors[SecondaryTargetKey];
                }
                return null;
            }
            set
            {
                ChangeTarget(value, SecondaryTargetKey);

                OnPropertyChanged("SecondaryTarget");
            }
        }

        [Browsable(false)]
        public virtual TechnologyType TechnologyType
        {
            // Subclasses must override both accessors. Reading this on a subclass that doesn't
            // throws NotImplementedException, and writing throws NotSupportedException.
            get
            {
                throw new System.NotImplementedException("This descriptor has not yet implemented the retrieval of technology type.");
            }
            set
            {
                throw new System.NotSupportedException("This descriptor does not permit you to change the technology type.");
            }
        }

        [Browsable(false)]
        protected internal CodeGenMode CodeGenMode
        {
            get
            {
                return this._codeGenMode;
            }
            set
            {
                this._codeGenMode = value;
            }
        }

        /// <summary>
        /// The language used by GetProjectLanguage while OwnerTest is null.
        /// </summary>
        [Browsable(false)]
        internal CodeGenerationLanguage CodeGenLang
        {
            get;
            set;
        }

        /// <summary>
        /// Set by InvokeWaitForExistsMethod and checked by SetProperty. This class only ever sets
        /// it to true.
        /// </summary>
        [Browsable(false)]
        internal bool WaitGenerated
        {
            get;
            set;
        }

        [Browsable(false)]
        internal WebAii.Design.ProjectModel.Test OwnerTest
        {
            get
            {
                return _ownerTest;
            }
            // Setting this, including to null, passes the value on to every element descriptor
            // present at that moment.
            set
            {
                _ownerTest = value;
                foreach (ElementDescriptor desc in _elementDescriptors.Values)
                {
                    desc.OwnerTest = _ownerTest;
                }
            }
        }

        [Browsable(false)]
        internal AutomationStepBase OwnerStep
        {
            get
            {
                return _ownerStep;
            }
            // Works the same way as OwnerTest: each current element descriptor gets the same owner
            // step.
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

        #region Events

        /// <summary>
        /// Non-serialized, so Clone's binary round trip leaves subscribers behind and the copy
        /// starts with none.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler PropertyChangedHandler;
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { PropertyChangedHandler += value; }
            remove { PropertyChangedHandler -= value; }
        }

        /// <summary>
        /// Does nothing when there are no subscribers. The given string is the only property name
        /// that listeners receive.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChangedHandler != null)
            {
                PropertyChangedHandler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region ICustomTypeDescriptor Members

        /// <summary>
        /// These members pass true for noCustomTypeDesc, so TypeDescriptor reflects over the type
        /// directly instead of calling back into this ICustomTypeDescriptor implementation.
        /// </summary>
        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        /// <summary>
        /// Each property listed in DynamicReadOnlyProperties is wrapped in an
        /// AutomationPropertyDescriptor carrying its flag and a copy of its attributes; other
        /// properties pass through unchanged. Only this overload applies the dynamic flags; the
        /// parameterless GetProperties returns the plain reflected set. For example, for a Wait
        /// step Timeout is wrapped with false and WaitOnElements with true.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            PropertyDescriptorCollection orignalProperties = TypeDescriptor.GetProperties(this, attributes, true);
            List<PropertyDescriptor> descriptorList = new List<PropertyDescriptor>();

            foreach (PropertyDescriptor p in orignalProperties)
            {
                if (_dynamicReadOnlyProperties.ContainsKey(p.Name))
                {
                    System.Attribute[] propAtts = (Attribute[])new System.Collections.ArrayList(p.Attributes).ToArray(typeof(System.Attribute));
                    AutomationPropertyDescriptor newProp = new AutomationPropertyDescriptor(p, _dynamicReadOnlyProperties[p.Name], propAtts);
                    descriptorList.Add(newProp);
                }
                else
                {
                    descriptorList.Add(p);
                }
            }

            return new PropertyDescriptorCollection(descriptorList.ToArray());
        }

        public PropertyDescriptorCollection GetProperties()
        {
            return TypeDescriptor.GetProperties(this, true);
        }

        /// <summary>
        /// Every property descriptor acts on this instance itself.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        #endregion

        [Browsable(false)]
        public virtual ExtensionDataObject ExtensionData
        {
            // Through IExtensibleDataObject, data-contract members not known to this type are kept
            // here and written back on re-serialization. The field is non-serialized, so a binary
            // Clone drops them.
            get
            {
                return _extensionDataObject;
            }
            set
            {
                _extensionDataObject = value;
            }
        }

        [NonSerialized]
        private ExtensionDataObject _extensionDataObject;

        /// <summary>
        /// Returns true when both descriptors have the same runtime type and the same number of
        /// elements, and each element key of desc1 maps in desc2 to a find expression with an equal
        /// GetUniqueKey. With zero elements, the type alone decides. Any exception gives false
        /// instead of propagating, such as a null argument or a key that exists in desc1 but not in
        /// desc2.
        /// </summary>
        public static bool AreSameIncludingElements(AutomationDescriptor desc1, AutomationDescriptor desc2)
        {
            bool same = false;
            try
            {
                if (desc1.GetType() == desc2.GetType() && desc1.ElementDescriptors.Count == desc2.ElementDescriptors.Count)
                {
                    if (desc1.ElementDescriptors.Count == 0)
                    {
                        same = true;
                    }
                    else
                    {
                        foreach (string k in desc1.ElementDescriptors.Keys)
                        {
                            if (desc1.ElementDescriptors[k].FindExpressionInfo.GetUniqueKey() !=
                                desc2.ElementDescriptors[k].FindExpressionInfo.GetUniqueKey())
                            {
                                same = false;
                                break;
                            }
                            // Set after each matching element. A mismatch breaks out before this
                            // runs, so false stands.
                            same = true;
                        }
                    }
                }
            }
            catch
            {
                same = false;
            }
            return same;
        }

        /// <summary>
        /// Replays typed input over existing text. Each character 127 in added removes the
        /// builder's last character, and every other character is appended. For example, "abc" plus
        /// "d", 127, 127, "x" gives abcd, abc, ab, then "abx". A null original starts an empty
        /// builder.
        /// </summary>
        public static string ConsolidateText(string original, string added)
        {
            StringBuilder builder = new StringBuilder(original);
            char c;
            foreach (char t in added)
            {
                c = t;
                // The test is on original, not on the builder. With an empty original, 127 is
                // dropped, so "a" followed by 127 leaves "a".
                if (c == 127 && !string.IsNullOrEmpty(original))
                {
                    if (builder.Length > 0)
                    {
                        builder.Remove(builder.Length - 1, 1);
                    }
                }
                else if (c != 127)
                {
                    builder.Append(c);
                }
            }
            // This loop never appends a 127, so the trim only strips 127 characters that came at
            // the ends of the original text.
            return builder.ToString().Trim(new char[] { (char)127 });
        }

        public static string ConsolidateText(string original, string added, TextTypingInfo info)
        {
            // Example: original "ab", added "c" and ElementText "abd" give "abd" for a plain field
            // and "abc" for a text area.
            string consolidated = ConsolidateText(original, added);
            // Unless the element is a text area, prefer the element's actual text when it differs from the consolidated text.
            if (!info.IsTextArea && !consolidated.Equals(info.ElementText))
            {
                consolidated = info.ElementText;
            }

            return consolidated;
        }



        #region Object Overrides

        /// <summary>
        /// Displays the 'type' of Automation Descriptor
        /// </summary>
        public override string ToString()
        {
            // A Wait step gives "{AutomationDescriptor (Wait) Type:" followed by the runtime
            // type's full name and "}".
            string retVal = "{AutomationDescriptor (" + this._type.ToString() + ")";
            retVal += " Type:" + this.GetType().FullName;
            retVal += "}";
            return retVal;
        }

        #endregion
    }
}
