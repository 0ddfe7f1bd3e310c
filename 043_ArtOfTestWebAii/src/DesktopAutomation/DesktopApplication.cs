/*
 * Tracks the top-level windows and popups of one running process through UI Automation. Refresh
 * runs under a lock and searches from the desktop root. It keeps the existing wrapper for any
 * element that points to the same native element, creates wrappers for new ones, swaps in new
 * arrays and raises events for windows that were added or removed. Once the process has exited,
 * Refresh clears everything and removes the application from the manager. WaitForWindow and
 * WaitForPopup call Refresh on each poll. Detach and Quit can kill the process and then refresh
 * before unregistering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.DesktopAutomation.Controls;
using ArtOfTest.Common;
using Telerik.TestingFramework.Interop.Win32;

namespace ArtOfTest.WebAii.DesktopAutomation
{
    public class DesktopApplication
    {
        /// <summary>
        /// Both events are raised only from Refresh, after the new window array is in place.
        /// Removed also fires for every known window when the process is found to have exited.
        /// </summary>
        internal event Action<DesktopApplicationWindow> DesktopApplicationWindowAdded;
        internal event Action<DesktopApplicationWindow> DesktopApplicationWindowRemoved;

        Process process;
        Manager manager;
        DesktopApplicationWindow mainWindow;
        /// <summary>
        /// These arrays start empty, so the getters return empty copies before the first Refresh.
        /// Refresh always assigns new arrays instead of editing the old ones, so a reader sees
        /// either the old set or the new set, never a mix.
        /// </summary>
        DesktopApplicationWindow[] windows = new DesktopApplicationWindow[0];
        DesktopApplicationPopup[] popups = new DesktopApplicationPopup[0];
        /// <summary>
        /// Serializes Refresh calls, which can come from callers and from the wait loops at the
        /// same time. The getters do not take this lock.
        /// </summary>
        object refreshLock = new object();
        string applicationUserModelId;
        string processMainModulePath;

        internal DesktopApplication(Process process, Manager manager)
        {
            this.process = process;
            this.manager = manager;            
        }

        internal DesktopApplication(Process process, Manager manager, string applicationUserModelId) 
            : this(process, manager)
        {
            this.applicationUserModelId = applicationUserModelId;
        }

        public Manager Manager
        {
            get
            {
                return manager;
            }
        }

        public DesktopApplicationWindow MainWindow
        {
            get
            {
                return mainWindow;
            }
        }

        public DesktopApplicationWindow[] Windows
        {
            get
            {
                return windows.ToArray();
            }
        }

        public DesktopApplicationPopup[] Popups
        {
            get
            {
                return popups.ToArray();
            }
        }

        internal string ApplicationUserModelId
        {
            get
            {
                return applicationUserModelId;
            }
        }

        /// <summary>
        /// The path is found on first use and cached. A null result is not cached, so every later
        /// access tries the lookup again.
        /// </summary>
        internal string ProcessMainModulePath
        {
            get
            {
                if (processMainModulePath == null)
                    processMainModulePath = GetProcessMainModulePath();

                return processMainModulePath;
            }
        }


        string GetProcessMainModulePath()
        {
            try
            {
                string moduleFilename = null;
                // GetModuleFileNameEx needs both query and VM-read rights. With a default module
                // handle it returns the path of the process executable, up to 1024 characters. Any
                // failure gives null.
                HANDLE processHandle = KERNEL32.OpenProcess(
                    ProcessAccessRights.PROCESS_QUERY_INFORMATION | ProcessAccessRights.PROCESS_VM_READ,
                    false,
                    (uint)Process.Id);

                if (processHandle != HANDLE.NULL)
                {
                    moduleFilename = KERNEL32.GetModuleFileNameEx(processHandle, default(HINSTANCE), 1024);
                    KERNEL32.CloseHandle(processHandle);
                }

                return moduleFilename;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// A popup is an element of this process that reports neither the window pattern nor the
        /// transform pattern as available. true.Equals treats null or any non-boolean property
        /// value as not available. Any exception, for example from an element that has gone away,
        /// gives false.
        /// </summary>
        private bool IsPopupElement(DesktopElement de)
        {
            try
            {
                if (de.ProcessId != this.process.Id)
                    return false;

                var nativeControl = de.NativeElement;
                return nativeControl != null && 
                    (!true.Equals(nativeControl.GetCurrentPropertyValue(Interop.UIAutomationClient.UIA_PropertyIds.UIA_IsWindowPatternAvailablePropertyId))) &&
                    (!true.Equals(nativeControl.GetCurrentPropertyValue(Interop.UIAutomationClient.UIA_PropertyIds.UIA_IsTransformPatternAvailablePropertyId)));
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// An element counts as top-level when it belongs to this process and its parent does not.
        /// A null parent makes parent?.ProcessId null, which differs from the id, so an element
        /// with no parent also counts.
        /// </summary>
        private bool IsTopLevelApplicationElement(DesktopElement de)
        {
            try
            {
                if (de.ProcessId != this.process.Id)
                    return false;

                var parent = de.GetParent();
                return parent?.ProcessId != this.process.Id;
            }
            catch
            {
            }

            return false;
        }

        private DesktopWindow SafeCastToWindow(DesktopElement de)
        {
            try
            {
                // Checks the element and up to five of its ancestors for a window. Elements with
                // no window in that range give null, and Refresh filters those out.
                return de.CastIncludingAncestors<DesktopWindow>(5); // this will always be at upper level
            }
            catch
            {
                // Ignore cast errors since the children can be of different type
                return null;
            }
        }

        /// <summary>
        /// depth limits the search for windows only. Popups are always searched one level below the
        /// desktop root.
        /// </summary>
        public void Refresh(int depth = 2)
        {
            lock (refreshLock)
            {
                try
                {
                    if (process.HasExited)
                    {
                        // Takes the old array before clearing the fields so the removed event can
                        // still fire for each window.
                        var existing = this.windows;
                        this.mainWindow = null;
                        this.windows = new DesktopApplicationWindow[0];
                        this.popups = new DesktopApplicationPopup[0];

                        foreach (var win in existing)
                            DesktopApplicationWindowRemoved?.Invoke(win);

                        manager.RemoveDesktopApplication(this);

                        return;
                    }

                    var source = DesktopElement.FromDesktopRoot();

                    var winControls = source.Find
                       .AllByMatch(IsTopLevelApplicationElement, depth)
                       .Select(SafeCastToWindow)
                       .Where(de => de != null)
                       .ToArray();

                    // This snapshot is used both for matching and for finding removed windows, so
                    // Refresh does not depend on fields that change during the loop.
                    var existingWindows = this.windows.ToArray();
                    var windows = new DesktopApplicationWindow[winControls.Length];

                    var newWindows = new List<DesktopApplicationWindow>();

                    for (int ii = 0; ii < winControls.Length; ii++)
                    {
                        // Windows are matched by PointsToSameAs, so a surviving window keeps its
                        // wrapper object and its CreationDate across refreshes.
                        var existingWindow = existingWindows
                            .FirstOrDefault(daw => daw.Element.PointsToSameAs(winControls[ii].Element));

                        if (existingWindow != null)
                        {
                            windows[ii] = existingWindow;
                        }
                        else
                        {
                            // (var element) could be null, this will blow the constructor
                            try
                            {
                                // If the constructor throws, the slot stays null. The line that
                                // follows the loop drops such slots, and no added event is raised
                                // for them.
                                var winctrl = new DesktopApplicationWindow(this, winControls[ii]);
                                windows[ii] = winctrl;
                                newWindows.Add(winctrl);                  
                            }
                            catch
                            {

                            }
                        }
                    }

                    this.windows = windows.Where(win => win != null).ToArray();
                    // The main window is simply the first match in search order. It is null when
                    // the process has no top-level window.
                    this.mainWindow = this.windows.Length > 0 ? this.windows[0] : null;

                    // Only direct children of the desktop root are checked for popups, whatever
                    // depth was passed.
                    var popupElements = source.Find.AllByMatch(IsPopupElement, 1).ToArray();
                    var popups = new DesktopApplicationPopup[popupElements.Length];
                    var existingPopups = this.popups.ToArray();

                    for (int ii = 0; ii < popupElements.Length; ii++)
                    {
                        // Popups are matched in the same way as windows, but no event is raised
                        // when popups are added or removed.
                        var existingPopup = existingPopups
                          .FirstOrDefault(daw => daw.Element.PointsToSameAs(popupElements[ii]));

                        if (existingPopup != null)
                        {
                            popups[ii] = existingPopup;
                        }
                        else
                        {
                            // (var element) could be null, this will blow the constructor
                            try
                            {
                                var popup = new DesktopApplicationPopup(this, popupElements[ii]);
                                popups[ii] = popup;
                            }
                            catch
                            {

                            }
                        }
                    }

                    this.popups = popups.Where(pu => pu != null).ToArray();

                    // This compares the old snapshot with the local array that can still hold null
                    // slots. Any old window not found there is reported as removed.
                    foreach (var deletedWindow in existingWindows.Except(windows))
                        DesktopApplicationWindowRemoved?.Invoke(deletedWindow);

                    // Added events fire after all removals, and only for wrappers built during
                    // this Refresh.
                    foreach (var createdWindow in newWindows)
                        DesktopApplicationWindowAdded?.Invoke(createdWindow);

                }
                catch (Exception ex)
                {
                    // Exceptions are traced and swallowed. If one is thrown partway, the windows
                    // may already be updated while the popups still hold the previous set.
                    TraceInfo.Framework.WriteException(ex, "DesktopApplication.Refresh");
                }
            }
        }

        /// <summary>
        /// A name starting with "~" matches windows whose name contains the rest, ignoring case. A
        /// name starting with "#" is a case-sensitive regular expression. Any other name must equal
        /// the window name, ignoring case. For example, "~save" matches a window named "Save As".
        /// When several windows match, the one with the latest CreationDate is chosen.
        /// </summary>
        public DesktopApplicationWindow WaitForWindow(string name, int delay = 500, int timeout = 15000)
        {            
            DesktopApplicationWindow window =  null;

            DesktopWait.For(
                () =>
                {
                    Refresh(2);

                    string normalizedName = name;

                    if (normalizedName.StartsWith("~"))
                    {
                        normalizedName = normalizedName.Substring(1);

                        // Sorting by CreationDate and then taking LastOrDefault picks the most
                        // recently wrapped window that matches.
                        window = this.Windows.OrderBy(win => win.CreationDate)
                            .LastOrDefault(w => w.Name.IndexOf(normalizedName, StringComparison.InvariantCultureIgnoreCase) != -1);
                    }
                    else if (normalizedName.StartsWith("#"))
                    {
                        normalizedName = normalizedName.Substring(1);
                        // The regex is rebuilt on every poll from the text after "#".
                        var regex = new System.Text.RegularExpressions.Regex(normalizedName);
                        window = this.Windows.OrderBy(win => win.CreationDate)
                            .LastOrDefault(w => regex.IsMatch(w.Name));
                    }
                    else
                    {
                        window = this.Windows.OrderBy(win => win.CreationDate)
                            .LastOrDefault(w => w.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase));
                    }

                    return window != null;
                },
                delay,
                timeout);           

            return window;
        }

        /// <summary>
        /// Matches on class name instead of window name. It accepts only the "~" substring form or
        /// an exact match ignoring case; "#" has no special meaning here. The newest popup that
        /// matches is chosen.
        /// </summary>
        public DesktopApplicationPopup WaitForPopup(string className, int delay = 500, int timeout = 15000)
        {
            DesktopApplicationPopup popup = null;

            DesktopWait.For(
                () =>
                {
                    Refresh(2);

                    string normalizedClassName = className;

                    if (normalizedClassName.StartsWith("~"))
                    {
                        normalizedClassName = normalizedClassName.Substring(1);

                        popup = this.Popups.OrderBy(pop => pop.CreationDate)
                            .LastOrDefault(p => p.ClassName.IndexOf(normalizedClassName, StringComparison.InvariantCultureIgnoreCase) != -1);
                    }
                    else
                    {
                        popup = this.Popups.OrderBy(pop => pop.CreationDate)
                            .LastOrDefault(p => p.ClassName.Equals(className, StringComparison.InvariantCultureIgnoreCase));
                    }

                    return popup != null;
                },
                delay,
                timeout);

            return popup;
        }

        public Process Process
        {
            get { return process; }
        }

        /// <summary>
        /// Indicates that the application handled by this instance will be automatically closed 
        /// when the manager is detached or disposed
        /// </summary>
        public bool QuitOnDetach { get; set; }

        /// <summary>
        /// Uses QuitOnDetach to decide whether to kill the process.
        /// </summary>
        public void Detach()
        {
            this.Detach(this.QuitOnDetach);
        }

        /// <summary>
        /// Waits up to 5000 ms for the process to exit after Kill. Any failure is only traced.
        /// </summary>
        void KillApplicationProcess()
        {
            try
            {
                if (process != null && !process.HasExited)
                {
                    process.Kill();
                    process.WaitForExit(5000);
                }
            }
            catch
            {
                TraceInfo.Framework.WriteLine("Could not kill desktop application process.");
            }
        }

        /// <summary>
        /// When the kill succeeds, the Refresh after it takes the exited path, which raises removed
        /// events and clears the windows before the application is unregistered.
        /// </summary>
        public void Detach(bool quitOnDetach)
        {
            if (quitOnDetach)
            {
                KillApplicationProcess();
                Refresh(); // This will indicate the debugger that the process is exited
            }

            manager.RemoveDesktopApplication(this);
        }

        /// <summary>
        /// Unlike Detach, this always kills the process, whatever QuitOnDetach is set to.
        /// </summary>
        public void Quit()
        {
            KillApplicationProcess();
            Refresh(); // This will indicate the debugger that the process is exited
            manager.RemoveDesktopApplication(this);
        }
    }
}
