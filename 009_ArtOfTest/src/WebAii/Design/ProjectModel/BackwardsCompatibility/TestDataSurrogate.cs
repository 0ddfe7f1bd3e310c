/*
 * Reads test and user-settings XML written under older WebAiiDesignCanvas schemas and turns it
 * into the current Test, AutomationStepBase, ElementDescriptor and UserSettings objects. The
 * classes marked with DataContract copy the old element names and namespaces, so
 * DataContractSerializer can fill them from old files. TestSurrogate and UserSettingsSurrogate11
 * are IDataContractSurrogate implementations. Once either is given to a serializer, its
 * GetDataContractType swaps a current type for an old-layout data class before reading. Its
 * GetDeserializedObject then builds the current object from that filled data class.
 * UserSettingsLoader checks the first element of a settings document and adds the settings
 * surrogate only for the old root.
 */
using System;
using System.Collections.Generic;

using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.ProjectModel.BackwardsCompatibility;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Translation;

using System.Collections.ObjectModel;

using System.CodeDom;
using System.Runtime.Serialization;
using System.Reflection;

using ArtOfTest.Common.Design.ProjectModel.Elements;
using ArtOfTest.Common.Design.Data;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.ProjectModel.TestLinks;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel.Elements;

namespace ArtOfTest.WebAii.Design.ProjectModel.BackwardsCompatibility
{
    #region BackwardsCompatibleTestData_2012_1

    /// <summary>
    /// This class assumes multiple frames on the Dom States
    /// </summary>
    [DataContract(Name = "WebAiiTest", Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/2.0.0")]
    [KnownType(typeof(TestBase))]
    [KnownType(typeof(CustomizableDataTable))]
    [ArtOfTest.Common.Design.OmitFromLoaderKnownTypes]
    // 2012.1 backwards comp
    internal class BackwardsCompatibleTestData_2012_1
    {
        /// <summary>
        /// Members with Order 0 are expected before every Order 1 member. Within one Order value,
        /// DataContractSerializer sorts members alphabetically by their Name, so the XML element
        /// names fix the sequence, not the declaration order here.
        /// </summary>
        [DataMember(Name = "IndependentDescriptors", Order = 0)]
        public List<ElementDescriptor> IndependentDescriptors { get; set; }

        [DataMember(Name = "Name", Order = 0)]
        public string Name { get; set; }

        [DataMember(Name = "Steps", Order = 0)]
        public AutomationStepList Steps { get; set; }

        [DataMember(Name = "Description", Order = 0)]
        public string Description { get; set; }

        /// <summary>
        /// DataMember also works on internal members, so DataInfo, Version and the other internal
        /// properties are read from the XML like the public ones.
        /// </summary>
        [DataMember(Name = "DataInfo", Order = 0)]
        internal DataInfo DataInfo { get; set; }

        [DataMember(Name = "Version", Order = 0)]
        internal int Version { get; set; }

        [DataMember(Name = "QcId", Order = 0)]
        public int QcId { get; set; }

        [DataMember(Name = "QcFilePath", Order = 0)]
        public string QcFilePath { get; set; }

        /// <summary>
        /// The XML element is QcTestVersionStamp but the property is QcVersionStamp. Only the Name
        /// in DataMember has to match the file.
        /// </summary>
        [DataMember(Name = "QcTestVersionStamp", Order = 0)]
        public int QcVersionStamp { get; set; }

        // 2011.1 Changes        
        [DataMember(Name = "DomStatesCounter", Order = 1)]
        internal Dictionary<string, int> DomStatesCounter { get; set; }

        [DataMember(Name = "WebKitExecutionDelay", Order = 1)]
        public int WebKitExecutionDelay { get; set; }

        [DataMember(Name = "ReuseAppWindow", Order = 1)]
        public int ReuseAppWindow { get; set; }

        [DataMember(Name = "ProfilerResultsDirectory", Order = 1)]
        public string ProfilerResultsDirectory { get; set; }

        [DataMember(Name = "ProfilerServerName", Order = 1)]
        public string ProfilerServerName { get; set; }

        [DataMember(Name = "ProfilerBenchmarkResultsFilePath", Order = 1)]
        public string ProfilerBenchmarkResultsFilePath { get; set; }

        [DataMember(Name = "ProfilerBenchmarkResultsId", Order = 1)]
        public Guid ProfilerBenchmarkResultsId { get; set; }

        [DataMember(Name = "ProfilerConfigurationFilePath", Order = 1)]
        public string ProfilerConfigurationFilePath { get; set; }

        [DataMember(Name = "ProfilerConfigurationId", Order = 1)]        
        public Guid ProfilerConfigurationId { get; set; }

        /// <summary>
        /// This class has no OnDeserializing callback and the serializer runs no constructor. When
        /// this element is absent, the dictionary therefore stays null rather than empty.
        /// </summary>
        [DataMember(Name = "ProfilerConfigurations", IsRequired = false, Order = 1)]
        public Dictionary<string, byte[]> ProfilerConfigurations { get; set; }

        [DataMember(Name = "TestLinks", Order = 1)]
        public ObservableCollection<TestLinkBase> TestLinks { get; set; }

        [DataMember(Name = "CurrentReferences", Order = 1)]
        public List<string> CurrentReferences { get; set; }

        /// <summary>
        /// With EmitDefaultValue = false, a false value is not written on output, and an absent
        /// element reads back as false.
        /// </summary>
        [DataMember(Name = "DisableDialogMonitoring", IsRequired = false, EmitDefaultValue = false, Order = 1)]
        public bool DisableDialogMonitoring { get; set; }

        [DataMember(Name = "HtmlDescription", Order = 1)]
        public string HtmlDescription { get; set; }
               
        [DataMember(Name = "Path", Order = 1)]
        public string Path { get; set; }

        [DataMember(Name = "SilverlightEnabled", Order = 1)]
        public bool SilverlightEnabled { get; set; }

        [DataMember(Name = "IsSilverlightApp", IsRequired = false, Order = 1)]
        public bool IsSilverlightApp { get; set; }

        [DataMember(Name = "SilverlightAppWebUrl", IsRequired = false, Order = 1)]
        public string SilverlightAppWebUrl { get; set; }

        [DataMember(Name = "SilverlightAppLocalDirectory", IsRequired = false, Order = 1)]
        public string SilverlightAppLocalDirectory { get; set; }

        [DataMember(Name = "SilverlightAppRecordLocal", IsRequired = false, Order = 1)]
        public bool SilverlightAppRecordLocal { get; set; }

        [DataMember(Name = "SilverlightAppOriginUri", IsRequired = false, Order = 1)]
        public string SilverlightAppOriginUri { get; set; }

        // WPF
        [DataMember(Name = "WpfAppPath", IsRequired = false, Order = 1)]
        public string WpfAppPath { get; set; }

        [DataMember(Name = "UseDefaultWpfAppPath", IsRequired = false, Order = 1)]
        public bool UseDefaultWpfAppPath { get; set; }
                
        // 2011.1 end changes                 
                
        [DataMember(Name = "TestAssembly", Order = 1)]
        internal string TestAssembly { get; set; }

        [DataMember(Name = "TestAssemblyPath", Order = 1)]
        internal string TestAssemblyPath { get; set; }

        [DataMember(Name = "TestClass", Order = 1)]
        internal string TestClass { get; set; }

        [DataMember(Name = "TestType", IsRequired = false, Order = 1)]
        public TestType TestType { get; set; }

        
        [DataMember(Name = "IsManual", Order = 1)]
        public bool IsManual { get; set; }

        [DataMember(Name = "ResourceFilePath", Order = 1)]
        internal string ResourceFilePath { get; set; }

        [DataMember(Name = "HasCodeBehind", Order = 1)]
        public bool HasCodeBehind { get; set; }

        /// <summary>
        /// The element is read from VSProperties, the name used in the XML, even though the
        /// property is called CustomProperties.
        /// </summary>
        [DataMember(Name = "VSProperties", Order = 1)]
        internal Dictionary<string, string> CustomProperties { get; set; }

        [DataMember(Name = "DeploymentItems", Order = 1)]
        internal List<string> DeploymentItems { get; set; }

        [DataMember(Name = "IsTestFragment", IsRequired = false, Order = 1)]
        public bool IsTestFragment { get; set; }

        [DataMember(Name = "Owner", IsRequired = false, Order = 1)]
        public string Owner { get; set; }

        [DataMember(Name = "Priority", IsRequired = false, Order = 1)]
        public int Priority { get; set; }

        [DataMember(Name = "StopTestListOnFailure", IsRequired = false, Order = 1)]
        public bool StopTestListOnFailure { get; set; }

        [DataMember(Name = "InheritParentDataSource", IsRequired = false, Order = 1)]
        public bool InheritParentDataSource { get; set; }

        [DataMember(Name = "BrowserType", IsRequired = false, Order = 1)]
        public BrowserExecutionType BrowserType { get; set; }

        /// <summary>
        /// If the file has no UniqueId element, the property stays Guid.Empty, because nothing in
        /// this class assigns a value.
        /// </summary>
        [DataMember(Name = "UniqueId", IsRequired = false, Order = 1)]
        public Guid UniqueId { get; set; }

        // 2016.1 changes 
        [DataMember(Name = "CustomProperty1", IsRequired = false, EmitDefaultValue = false, Order = 1)]
        public string CustomProperty1 { get; set; }
        /// <summary>
        /// Like CustomProperty1 and CustomProperty3, this uses EmitDefaultValue = false. A null
        /// string is left out of the output instead of being written as a nil element.
        /// </summary>
        [DataMember(Name = "CustomProperty2", IsRequired = false, EmitDefaultValue = false, Order = 1)]
        public string CustomProperty2 { get; set; }
        [DataMember(Name = "CustomProperty3", IsRequired = false, EmitDefaultValue = false, Order = 1)]
        public string CustomProperty3 { get; set; }

    }

    #endregion

    #region BackwardsCompatibleElementDescriptorData

    /// <summary>
    /// Layout of an ElementDescriptor element in the 1.0.0 namespace.
    /// TestSurrogate.GetDeserializedObject turns each instance into an ElementDescriptor and passes
    /// the fields on to its constructor.
    /// </summary>
    [DataContract(Name = "ElementDescriptor", Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
    [ArtOfTest.Common.Design.OmitFromLoaderKnownTypes]
    internal class BackwardsCompatibleElementDescriptorData
    {
        [DataMember(Name = "Name")]
        public String Name;
        [DataMember(Name = "Region")]
        public Region Region;
        [DataMember(Name = "Page")]
        public PageUri Page;
        [DataMember(Name = "Frame")]
        public Frame Frame;
        /// <summary>
        /// Older form of the find logic. It is converted with ToFindExpressionElement when Version
        /// is 0, and for every entry in the list and dictionary branches of TestSurrogate.
        /// </summary>
        [DataMember(Name = "FindInfo")]
        public FindParamElement FindInfo;
        [DataMember(Name = "FindExpression")]
        public FindExpressionElement FindExpression;
        [DataMember(Name = "HtmlControlType")]
        public string HtmlControlType;
        [DataMember(Name = "IsIndependent")]
        public bool IsIndependent;
        [DataMember(Name = "DomStateKey")]
        public string DomStateKey;

        // Added to later version. 0 means it wasn't found in file
        [DataMember(Name = "Version")]
        public int Version = 0;
    }

    #endregion

    #region BackwardsCompatbleTestData

    /// <summary>
    /// Layout of a WebAiiTest element in the 1.0.0 namespace. TestSurrogate maps Test to this type
    /// and hands the filled instance to the Test constructor. None of its members set an Order, so
    /// the expected element order is alphabetical by Name.
    /// </summary>
    [DataContract(Name = "WebAiiTest", Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
    [ArtOfTest.Common.Design.OmitFromLoaderKnownTypes]
    // 2009.2 backwards comp
    public class BackwardsCompatibleTestData
    {
        /// <summary>
        /// DataContractSerializer creates this object without running a constructor or field
        /// initializers. This callback runs before any member is read and gives these members
        /// non-null starting values. An element found in the XML replaces the value set here; an
        /// absent one leaves an empty instance instead of null.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext sc)
        {
            // Each deserialized object gets its own new instances here, so two tests read from
            // separate files never share a list.
            Steps = new AutomationStepList();
            DataInfo = new DataInfo();
            DeploymentItems = new List<string>();
            IndependentDescriptors = new List<ElementDescriptor>();
            DeploymentItemsManuallyManaged = new List<String>();
        }
        
        // 2011.1 Changes        
        [DataMember(Name = "DomStatesCounter")]
        public Dictionary<string, int> DomStatesCounter;

        [DataMember(Name = "Name")]
        public String Name;

        [DataMember(Name = "Steps")]
        public AutomationStepList Steps;

        [DataMember(Name = "IndependentDescriptors")]
        public List<ElementDescriptor> IndependentDescriptors;

        [DataMember(Name = "Description")]
        public String Description;
               
        [DataMember(Name = "Path")]
        public String Path;
        
        [DataMember(Name = "TestAssembly")]
        public string TestAssembly;

        [DataMember(Name = "TestAssemblyPath")]
        public string TestAssemblyPath;

        [DataMember(Name = "TestClass")]
        public string TestClass;

        [DataMember(Name = "ResourceFilePath")]
        public string ResourceFilePath;

        [DataMember(Name = "HasCodeBehind")]
        public bool HasCodeBehind;

        [DataMember(Name = "DataInfo")]
        public DataInfo DataInfo;

        [DataMember(Name = "VSProperties")]
        public Dictionary<string, string> VSProperties;

        [DataMember(Name = "DeploymentItemsManuallyManaged")]
        public List<string> DeploymentItemsManuallyManaged;

        [DataMember(Name = "DeploymentItems")]
        public List<string> DeploymentItems;        
    }

    #endregion

    #region BackwardsCompatibleUsersettingsData

    /// <summary>
    /// Layout of a UserSettings element in the 1.0.0 namespace. UserSettingsSurrogate11 maps
    /// UserSettings to this type and passes the filled object to the UserSettings constructor.
    /// </summary>
    [DataContract(Name = "UserSettings", Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
    // 2009.2.0 Changes
    internal class BackwardsCompatibleUserSettingsData11
    {
        //// 2009.2.0
        [DataMember(Name = "BaseClassName")]
        public string BaseClassName { get; set; }

        [DataMember(Name = "DefaultRecordingSurface")]
        public RecordingSurfaceType DefaultRecordingSurface { get; set; }

        [DataMember(Name = "ShowHighestLevelTranslatorContextMenu")]
        public bool ShowHighestLevelTranslatorContextMenu { get; set; }

        [DataMember(Name = "UrlRecordMode")]
        public PageUriCompareMode UrlRecordMode { get; set; }

        /// <summary>
        /// Several properties have names that differ from their XML elements. For example,
        /// HighlightInflationWidth is read into InflationWidth and OverlaySurfaceTransparency into
        /// BackgroundTransparency. The DataMember Name must keep the element name exactly as it
        /// appears in the files.
        /// </summary>
        [DataMember(Name = "HighlightInflationWidth")]
        public int InflationWidth { get; set; }

        [DataMember(Name = "HighlightDropShadowSize")]
        public int DropShadowSize { get; set; }

        [DataMember(Name = "HighlightDropShadowTransparency")]
        public int DropShadowTransparency { get; set; }

        [DataMember(Name = "OverlaySurfaceTransparency")]
        public int BackgroundTransparency { get; set; }

        [DataMember(Name = "HighlightBorderColor")]
        public int HighlightBorderColor { get; set;}

        [DataMember(Name = "HighlightBorderSize")]
        public int HighlightBorderSize { get; set; }

        [DataMember(Name = "CodeGenerationElementIdentificationType")]
        public GeneratedElementIdentificationType GeneratedElementIdentificationType { get; set; }

        [DataMember(Name = "UrlHistory")]
        public List<Uri> UrlHistory { get; set; }

        [DataMember(Name = "AbsoluteDragDropRecording")]
        public bool AbsoluteDragDrop { get; set; }

        [DataMember(Name = "ImageScalePercentage")]
        public int ImageScalePercentage { get; set; }

        /// <summary>
        /// The DataMember name must match the element letter for letter, including the spelling
        /// SelectedIdentificaitonScheme. Any other spelling would leave this property null.
        /// </summary>
        [DataMember(Name = "SelectedIdentificaitonScheme")]
        public string SelectedIdentificationScheme { get; set; }

        /// <summary>
        /// No OnDeserializing default is set for this dictionary, so it stays null when the element
        /// is absent.
        /// </summary>
        [DataMember(Name = "IdentificationSchemes")]
        public Dictionary<string, IdentificationOptionsScheme> IdentificationOptionSchemes { get; set; }

        [DataMember(Name = "UnitTypeTypeGeneration")]
        public UnitTestType UnitTestTypeCodeGeneration { get; set; }

        [DataMember(Name = "DebugMode")]
        public bool DebugMode { get; set; }

        /// <summary>
        /// Runs before any member is read. A file with no UrlHistory element therefore still yields
        /// an empty list instead of null.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext sc)
        {
            UrlHistory = new List<Uri>();
        }
    }

    #endregion

    #region TestSurrogate

    /// <summary>
    /// Swaps Test, AutomationStepBase, ElementDescriptor and the List and Dictionary of
    /// ElementDescriptor for old-layout data classes, then rebuilds the current objects after
    /// reading. Only GetDataContractType and GetDeserializedObject do this mapping; the other
    /// members return fixed values.
    /// </summary>
    public class TestSurrogate : IDataContractSurrogate
    {
        /// <summary>
        /// Schema-export hook. Returning null attaches no custom data to the exported type.
        /// </summary>
        public object GetCustomDataToExport(Type clrType, Type dataContractType)
        {
            return null;
        }

        public object GetCustomDataToExport(MemberInfo memberInfo, Type dataContractType)
        {
            return null;
        }

        /// <summary>
        /// Checks run in order and the first match wins. IsAssignableFrom also matches subclasses,
        /// so a type derived from Test is read with the BackwardsCompatibleTestData layout. For
        /// example, Dictionary&lt;string, ElementDescriptor&gt; becomes Dictionary&lt;string,
        /// BackwardsCompatibleElementDescriptorData&gt;, while string matches none of the checks
        /// and is returned unchanged.
        /// </summary>
        public Type GetDataContractType(Type type)
        {
            if (typeof(Test).IsAssignableFrom(type))
            {
                return typeof(BackwardsCompatibleTestData);
            }
            else if (typeof(AutomationStepBase).IsAssignableFrom(type))
            {
                return typeof(BackwardsCompatibleAutomationStepData);
            }
            else if (typeof(ElementDescriptor).IsAssignableFrom(type))
            {
                return typeof(BackwardsCompatibleElementDescriptorData);
            }
            else if (typeof(List<ElementDescriptor>).IsAssignableFrom(type))
            {
                return typeof(List<BackwardsCompatibleElementDescriptorData>);
            }
            else if (typeof(Dictionary<string, ElementDescriptor>).IsAssignableFrom(type))
            {
                return typeof(Dictionary<string, BackwardsCompatibleElementDescriptorData>);
            }

            return type;
        }

        /// <summary>
        /// Receives each object the serializer has read, plus the type it wanted. Every branch
        /// converts only when targetType is exactly the current type, such as Test. With any other
        /// pairing, including a subclass as targetType, obj is returned as it was read.
        /// </summary>
        public object GetDeserializedObject(object obj, Type targetType)
        {
            if (obj is BackwardsCompatibleTestData && targetType == typeof(Test))
            {
                return new Test((BackwardsCompatibleTestData) obj);
            }
            else if (obj is BackwardsCompatibleAutomationStepData && targetType == typeof(AutomationStepBase))
            {
                BackwardsCompatibleAutomationStepData data = (BackwardsCompatibleAutomationStepData) obj;

                // Version 0 means it wasn't there.
                if (data.Version == 0)
                {
                    // An absent Version element leaves the int at 0, since the serializer runs no
                    // initializers. Any stored nonzero value takes the AutomationStepBase branch
                    // instead.
                    return new AutomationStep(data);
                }
                else // Otherwise create new AutomationStepBase class
                {
                    return new AutomationStepBase(data);
                }
            }
            else if (obj is BackwardsCompatibleElementDescriptorData && targetType == typeof(ElementDescriptor))
            {
                BackwardsCompatibleElementDescriptorData backData =
                    (BackwardsCompatibleElementDescriptorData) obj;

                // Version 0 means it wasn't there: FindInfo is then converted with
                // ToFindExpressionElement and the stored FindExpression member is not passed to
                // the constructor. Later versions pass the stored FindExpression.
                return new ElementDescriptor(
                    backData.Name,
                    backData.Region,
                    backData.Page,
                    backData.Frame,
                    backData.Version == 0 ? backData.FindInfo.ToFindExpressionElement() : backData.FindExpression,
                    backData.HtmlControlType,
                    backData.IsIndependent,
                    backData.DomStateKey);
            }
            else if (obj is List<BackwardsCompatibleElementDescriptorData> && 
                targetType == typeof(List<ElementDescriptor>))
            {
                // Each entry is built from FindInfo through ToFindExpressionElement, whatever its
                // Version; the stored FindExpression is not read here. Entries keep their order,
                // so index 0 of the old list becomes index 0 of the new one.
                List<BackwardsCompatibleElementDescriptorData> lst = (List<BackwardsCompatibleElementDescriptorData>)obj;
                List<ElementDescriptor> descL = new List<ElementDescriptor>();

                foreach (var data in lst)
                {
                    descL.Add(new ElementDescriptor(data.Name, data.Region, data.Page, data.Frame, data.FindInfo.ToFindExpressionElement(), data.HtmlControlType, data.IsIndependent, data.DomStateKey));
                }

                return descL;
            }

            else if (obj is Dictionary<string, BackwardsCompatibleElementDescriptorData> && targetType == typeof(Dictionary<string, ElementDescriptor>))
            {
                // Keys are copied unchanged from the deserialized dictionary, so they are already
                // distinct and Add does not meet a duplicate. Values are rebuilt from FindInfo, as
                // in the list branch.
                Dictionary<string, BackwardsCompatibleElementDescriptorData> lst = (Dictionary<string, BackwardsCompatibleElementDescriptorData>)obj;
                Dictionary<string, ElementDescriptor> descL = new Dictionary<string, ElementDescriptor>();

                foreach (var entry in lst)
                {
                    BackwardsCompatibleElementDescriptorData data = entry.Value;

                    descL.Add(entry.Key, new ElementDescriptor(data.Name, data.Region, data.Page, data.Frame, data.FindInfo.ToFindExpressionElement(), data.HtmlControlType, data.IsIndependent, data.DomStateKey));
                }

                return descL;
            }
            else
            {
                // Any object that none of the branches above converted passes through unchanged.
                // This includes values that GetDataContractType returned with their own type.
                return obj;
            }
        }

        /// <summary>
        /// Adds no types, leaving customDataTypes as the serializer passed it.
        /// </summary>
        public void GetKnownCustomDataTypes(Collection<Type> customDataTypes)
        {
            return;
        }

        /// <summary>
        /// The serializer calls this hook only when writing. It returns null for every object and
        /// target type.
        /// </summary>
        public object GetObjectToSerialize(object obj, Type targetType)
        {
            return null;
        }

        /// <summary>
        /// Used only during schema import, where it maps every referenced type to object.
        /// </summary>
        public Type GetReferencedTypeOnImport(string typeName, string typeNamespace, object customData)
        {
            return typeof(object);
        }

        public CodeTypeDeclaration ProcessImportedType(CodeTypeDeclaration typeDeclaration, CodeCompileUnit compileUnit)
        {
            return null;
        }
    }

#endregion

    #region UserSettingsLoader

    /// <summary>
    /// Chooses how a user-settings document is read, based on its first element.
    /// </summary>
    internal static class UserSettingsLoader
    {
        /// <summary>
        /// IsStartElement moves the reader to content and tests the local name and namespace
        /// without reading past that start element, so the returned serializer still begins there.
        /// A 1.0.0 UserSettings root gets UserSettingsSurrogate11, an object-graph limit of
        /// int.MaxValue, extension data kept and object references not preserved. Any other root
        /// gets a plain serializer with the known types from Loader.LoadedTypes.
        /// </summary>
        public static DataContractSerializer GetSerializer(System.Xml.XmlReader reader)
        {
            if (reader.IsStartElement("UserSettings", "http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0"))
            {
                return new DataContractSerializer(typeof (UserSettings), Loader.LoadedTypes, int.MaxValue, false, false,
                    new UserSettingsSurrogate11());
            }
            else
            {
                return new DataContractSerializer(typeof (UserSettings), Loader.LoadedTypes);
            }
        }
    }

#endregion

    #region UserSettingsSurrogate11

    // 2009.2 Changes
    internal class UserSettingsSurrogate11 : IDataContractSurrogate
    {
        public object GetCustomDataToExport(Type clrType, Type dataContractType)
        {
            return null;
        }

        public object GetCustomDataToExport(MemberInfo memberInfo, Type dataContractType)
        {
            return null;
        }

        /// <summary>
        /// UserSettings and any subclass are read with the BackwardsCompatibleUserSettingsData11
        /// layout. Every other type keeps its own contract.
        /// </summary>
        public Type GetDataContractType(Type type)
        {
            if (typeof(UserSettings).IsAssignableFrom(type))
            {
                return typeof(BackwardsCompatibleUserSettingsData11);
            }

            return type;
        }

        /// <summary>
        /// Builds UserSettings from the old-layout data only when the serializer asked for exactly
        /// UserSettings. Anything else is returned as read.
        /// </summary>
        public object GetDeserializedObject(object obj, Type targetType)
        {
            if (obj is BackwardsCompatibleUserSettingsData11 && targetType == typeof(UserSettings))
            {
                return new UserSettings((BackwardsCompatibleUserSettingsData11)obj);
            }

            return obj;            
        }

        public void GetKnownCustomDataTypes(Collection<Type> customDataTypes)
        {
            return;
        }

        /// <summary>
        /// Write-side hook that returns null for every object.
        /// </summary>
        public object GetObjectToSerialize(object obj, Type targetType)
        {
            return null;
        }

        public Type GetReferencedTypeOnImport(string typeName, string typeNamespace, object customData)
        {
            // Schema-import hook. Unlike TestSurrogate, which returns typeof(object), this returns
            // null for every referenced type.
            return null;
        }

        /// <summary>
        /// Schema-import hook that returns null for every imported type declaration.
        /// </summary>
        public CodeTypeDeclaration ProcessImportedType(CodeTypeDeclaration typeDeclaration, CodeCompileUnit compileUnit)
        {
            return null;
        }
    }

#endregion

}
