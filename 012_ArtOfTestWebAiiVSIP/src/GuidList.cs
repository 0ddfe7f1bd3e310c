 /*
  * Declares fixed GUIDs as string constants and parses each into a matching Guid field when the
  * class is first used. The string forms are compile-time constants, so they can go where the
  * language demands a constant, such as attribute arguments; the Guid fields serve code that needs
  * the parsed value.
  */
 using System;

namespace ArtOfTest.WebAiiVSIP
{
    static class GuidList
    {
        internal const string guidWebAiiVSIPPkgString           = "d5edec6d-8025-40cf-987c-b8eaba2c7451";
        internal const string guidWebAiiVSIPCmdSetString        = "64d07fa8-b5ed-4fae-864d-45e7a339c942";
        internal const string guidToolWindowPersistanceString   = "19415b5f-f78a-45e0-8f7a-7b5abf5685f8";
        internal const string guidWebAiiVSIPEditorFactoryString = "6fbb158f-74cf-4d72-a037-7f73e82482e7";

        // Tool window GUIDs
        internal const string RecordingSurfaceWindowGuidString  = "583190A3-047A-4315-AEC2-F238A6C7CED1";
        internal const string DomExplorerWindowGuidString       = "8C6894BB-A905-4396-8F70-2E2172D7A50F";
        internal const string ScenarioExplorerWindowGuidString  = "522AAE89-C9D0-4d6e-AA63-324305CA537F";
        internal const string ElementExplorerWindowGuidString   = "45945B78-3AAA-4638-8055-1E7F50C698AE";

        /// <summary>
        /// These are parsed in the static initializer, so a malformed string would make the first
        /// access to the class throw a TypeInitializationException.
        /// </summary>
        internal static readonly Guid guidWebAiiVSIPPkg           = new Guid(guidWebAiiVSIPPkgString );
        internal static readonly Guid guidWebAiiVSIPCmdSet        = new Guid(guidWebAiiVSIPCmdSetString );
        internal static readonly Guid guidToolWindowPersistance   = new Guid(guidToolWindowPersistanceString );
        internal static readonly Guid guidWebAiiVSIPEditorFactory = new Guid(guidWebAiiVSIPEditorFactoryString);
        internal static readonly Guid RecordingSurfaceWindowGuid  = new Guid(RecordingSurfaceWindowGuidString);
        internal static readonly Guid DomExplorerWindowGuid       = new Guid(DomExplorerWindowGuidString);
        internal static readonly Guid ScenarioExplorerWindowGuid  = new Guid(ScenarioExplorerWindowGuidString);
        internal static readonly Guid ElementExplorerWindowGuid   = new Guid(ElementExplorerWindowGuidString);
    };
}
