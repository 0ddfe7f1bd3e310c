/*
 * Installs the framework's assembly resolver so it runs before any AssemblyResolve handlers
 * already on an AppDomain. InjectAssemblyResolver reads the event's private backing field by
 * reflection and copies its invocation list into _eventHandlers. It detaches each copied handler
 * through the public event, registers BaseDependencyLoader's resolver, then re-adds the copies in
 * their old order. The new resolver therefore comes first in the delegate chain. Every failure is
 * reported and ends in a plain registration, so the resolver is always registered.
 */
using System;
using System.Collections.Generic;
using ArtOfTest.Common;
using ArtOfTest.Core.Common;
using BaseDependencyLoader = ArtOfTest.Core.Common.BaseDependencyLoader;
using System.Reflection;

namespace Telerik.TestingFramework.WpfExtension
{
    internal class AssemblyResolveUtils
    {
        /// <summary>
        /// Snapshot of the handlers found on the domain; rebuilt on each InjectAssemblyResolver
        /// call and emptied again before it returns.
        /// </summary>
        List<Delegate> _eventHandlers;
        private readonly AppDomain _domain;

        public AssemblyResolveUtils(AppDomain domain)
        {
            _domain = domain;
        }

        /// <summary>
        /// We are facing a problem that we can't access the App_Code areas, because there is no file
        /// so compiled, because the code for a page reside in App_Web_ and there is a need to add next
        /// text for raising the resolve event:
        /// "App_Web_kuruujbx, Version=0.0.0.0, Culture=neutral, PublicKeyToken=null" and only then we'll
        /// enter into the module.ResolveAssebmly method.
        /// To solve this, we remove all existing handler, insert our new handler and restore the old list 
        /// after that
        /// </summary>
        public void InjectAssemblyResolver()
        {
            _eventHandlers = new List<Delegate>();
            // False when the backing field is missing, holds no handlers, or reading it throws;
            // there is nothing to reorder then, so the resolver is simply appended.
            if (!ExtractHandlers())
            {
                BaseDependencyLoader.RegisterResolver();
                return;
            }
            //3. Disable all handlers if we can't succeed doing that we will leave the function without adding our handler
            if (!RemoveAllHandlers())
            {
                // Removal may have stopped partway, so the snapshot is dropped rather than
                // re-added and the resolver is just appended to whatever remains.
                _eventHandlers.Clear();
                BaseDependencyLoader.RegisterResolver();
                return;
            }

            //4. Add our own handler
            BaseDependencyLoader.RegisterResolver();
            //5. Re insert all of our previous handlers
            ReAttachHandlers();
            // Releases the references to the other handlers once they are back on the event.
            _eventHandlers.Clear();
        }

        /// <summary>
        /// Reattach all previously detached handlers
        /// </summary>
        private void ReAttachHandlers()
        {
            try
            {
                EventInfo eventInfo = _domain.GetType().GetEvent("AssemblyResolve", BindingFlags.Public | BindingFlags.Instance);

                // Re-adding in snapshot order keeps the earlier handlers' relative order behind
                // the newly registered resolver.
                foreach (Delegate eventHandler in _eventHandlers)
                {
                    eventInfo.AddEventHandler(_domain, eventHandler);
                }
            }
            catch (Exception e)
            {
                // Failures are only reported, so a handler that failed to re-attach stays detached
                // and InjectAssemblyResolver still completes.
                TraceInfo.Framework.ReportException(e);
            }
        }

        /// <summary>
        /// Extract the handlers through the field
        /// </summary>
        private bool ExtractHandlers()
        {
            try
            {
                // Reads the field on the runtime type of the domain object, not on AppDomain
                // itself; a runtime without this field yields null and takes the fallback path.
                FieldInfo assemblyEvent = _domain.GetType().GetField("_AssemblyResolve", BindingFlags.NonPublic | BindingFlags.Instance);
                if (assemblyEvent == null)
                {
                    return false;
                }
                ResolveEventHandler assemblyValue = (ResolveEventHandler)assemblyEvent.GetValue(_domain);

                if (assemblyValue == null)
                {
                    return false;
                }

                // GetInvocationList splits a multicast delegate into its single handlers, so each
                // can be removed and re-added one by one.
                _eventHandlers.AddRange(assemblyValue.GetInvocationList());

                return true;
            }
            catch (Exception e)
            {
                TraceInfo.Framework.ReportException(e);
                return false;
            }
        }

        /// <summary>
        /// Remove all of the registered handlers in a execution domain 
        /// </summary>
        private bool RemoveAllHandlers()
        {
            try
            {
                EventInfo eventInfo = _domain.GetType().GetEvent("AssemblyResolve", BindingFlags.Public | BindingFlags.Instance);

                foreach (Delegate eventHandler in _eventHandlers)
                {
                    // Removal goes through the public event, so the domain's own add/remove logic
                    // runs rather than the field being overwritten.
                    eventInfo.RemoveEventHandler(_domain, eventHandler);
                }

                return true;
            }
            catch (Exception e)
            {
                TraceInfo.Framework.ReportException(e);
                return false;
            }
        }
    }
}
