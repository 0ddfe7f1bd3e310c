namespace Telerik.JustMock.Portable.ProxyGenerator
{
    using System;
    using Mono.Cecil;

    /// <summary>
    /// The weaver that the build host finds by its name: the host sets ModuleDefinition and
    /// LogError, calls Execute, and writes the module back unless an error was logged.
    /// </summary>
    public class ModuleWeaver
    {
        /// <summary>
        /// The weaver currently running, through which the emitters log.
        /// </summary>
        internal static ModuleWeaver Instance { get; private set; }

        public ModuleDefinition ModuleDefinition { get; set; }

        public Action<string> LogError { get; set; }

        public ModuleWeaver()
        {
            this.LogError = message => { };
        }

        public void Execute()
        {
            Instance = this;
            new ProxyWeaver { Module = this.ModuleDefinition }.Execute();
        }
    }
}
