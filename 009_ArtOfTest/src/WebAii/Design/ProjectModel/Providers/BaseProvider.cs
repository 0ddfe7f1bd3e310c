/*
 * Base class for providers that load one kind of project item, of type T, from a project folder
 * and pass each item to listeners. Load records the folder in ProjectLocation. Derived loaders
 * raise ItemLoaded for each item through OnItemLoaded and LoadCompleted at the end through
 * OnLoadCompleted. AppContainer must be set before ProgressReporter or the read-only prompt is
 * used, because both resolve services from it. InvokeOnUIThread moves work onto the WPF dispatcher
 * when there is one, and RemoveReadOnlyAttribute uses it to ask the user before clearing a file's
 * read-only flag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel.Channels;
using System.Windows.Controls;
using Autofac;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using ArtOfTest.WebAii.Design.ProjectModel.Providers.Reporting;

namespace ArtOfTest.WebAii.Design.ProjectModel.Providers
{
    public abstract class BaseProvider<T>
    {
        private Project _project = null;

        public abstract bool TryUpdateItem(T item);
        public abstract T GetItem(Guid id);
        public abstract void Clear();

        /// <summary>
        /// Raised by OnItemLoaded, once for each item a loader passes to it.
        /// </summary>
        public event Action<T> ItemLoaded;
        public event Action LoadCompleted;

        /// <summary>
        /// Project the provider is part of
        /// </summary>
        public virtual Project Project
        {
            get { return _project; }
            internal set { _project = value; }
        }

        private ILifetimeScope _appContainer;
        public ILifetimeScope AppContainer
        {
            get { return _appContainer; }
            set { _appContainer = value; }
        }

        public IDataProgressReportingService ProgressReporter
        {
            get
            {
                if (_appContainer != null)
                {
                    // Resolves again on every get, by the name GetReporterKey returns, so a
                    // provider that overrides that method selects its own registered reporter.
                    return AppContainer.ResolveNamed<IDataProgressReportingService>(GetReporterKey());
                }

                // With no container there is nothing to resolve from, so callers must handle null.
                return null;
            }
        }

        /// <summary>
        /// Each provider will have to keep somewhere of their own what project they loaded.
        /// </summary>
        public string ProjectLocation { get; protected set; }

        /// <summary>
        /// proivder unique key that can be used for lookups
        /// </summary>
        public virtual string Key { get { return GetType().FullName; } }

        /// <summary>
        /// Loads the project itesm.
        /// </summary>
        /// <param name="location">directory of the WebAii project</param>
        public virtual void Load(string location)
        {
            // Only records the folder. DataSourcesProvider calls this before it reads its Data
            // folder, so ProjectLocation is set before any item is built.
            ProjectLocation = location;
         }

        public virtual void Load(string location, string vsSolutionPath, string vsProjectPath)
        {
        }

        public virtual void UpdateProjectLocation(string newLocation)
        {
            ProjectLocation = newLocation;
        }

        protected virtual void OnItemLoaded(T item)
        {
            if (ItemLoaded != null)
            {
                ItemLoaded(item);
            }
        }

        protected virtual void OnLoadCompleted()
        {
            if (LoadCompleted != null)
            {
                LoadCompleted();
            }
        }

        protected virtual string GetReporterKey()
        {
            return string.Empty;
        }

        /// <summary>
        /// Runs the action at once when there is no WPF application or dispatcher, or when the
        /// caller is already on the dispatcher thread. Otherwise Invoke blocks until the action has
        /// run, and BeginInvoke queues it and returns.
        /// </summary>
        public virtual void InvokeOnUIThread(Action action, bool wait = true)
        {
            if ((System.Windows.Application.Current == null) || (System.Windows.Application.Current.Dispatcher == null))
            {
                action();
                return;
            }

            if (System.Windows.Application.Current.Dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                if (wait)
                {
                    System.Windows.Application.Current.Dispatcher.Invoke(action);
                }
                else
                {
                    System.Windows.Application.Current.Dispatcher.BeginInvoke(action);
                }
            }
        }

        /// <summary>
        /// Fills in the VS project language only while it is still NotSet, judging by which
        /// code-behind file sits next to the test. Checks run in this order: .tstest.cs, .aii.cs,
        /// .tstest.vb, .aii.vb. The first match wins, and no match leaves the language unchanged.
        /// </summary>
        protected virtual void EnsureProjectLanguage(string testPath)
        {
            if (Project.ProjectLanguage != ArtOfTest.Common.Design.CodeGeneration.CodeGenerationLanguage.NotSet)
            {
                return;
            }

            // Drops only the last extension, so "Tests/Login.tstest" becomes "Tests/Login", and
            // the first check is "Tests/Login.tstest.cs".
            string path = Path.Combine(Path.GetDirectoryName(testPath), Path.GetFileNameWithoutExtension(testPath));

            if (File.Exists(path + ".tstest.cs"))
            {
                Project.VsProjectLanguage = ProjectLanguage.CSharp.ToString();
            }
            else if (File.Exists(path + ".aii.cs"))
            {
                Project.VsProjectLanguage = ProjectLanguage.CSharp.ToString();
            }
            else if (File.Exists(path + ".tstest.vb"))
            {
                Project.VsProjectLanguage = ProjectLanguage.VB.ToString();
            }
            else if (File.Exists(path + ".aii.vb"))
            {
                Project.VsProjectLanguage = ProjectLanguage.VB.ToString();
            }
        }

        /// <summary>
        /// Returns true when the file is missing, is not read-only, or the user allows the
        /// override. Returns false, and leaves the flag in place, when the user answers No or
        /// Cancel.
        /// </summary>
        internal bool RemoveReadOnlyAttribute(string path, bool promptToOverride = true)
        {
            bool overrideFiles = true;
            if (File.Exists(path))
            {
                FileAttributes attribute = File.GetAttributes(path);

                //Remove the read only flag
                if ((attribute & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    if (promptToOverride)
                    {
                        // The default wait of true makes this run to completion before
                        // overrideFiles is read below.
                        InvokeOnUIThread(() =>
                        {
                            var request = new Prompt()
                            {
                                Message = String.Format("File '{0}' is write-protected. \n\r Do you want to override it?", path)
                            };

                            var userInteractionService = AppContainer.Resolve<IUserInteractionService>();
                            userInteractionService.TriggerPromptRequest(request);

                            if (request.Option == InteractionOptions.No || request.Option == InteractionOptions.Cancel)
                            {
                                overrideFiles = false;
                            }
                        });
                    }

                    if (overrideFiles)
                    {
                        // Masks out only the ReadOnly bit, so the file's other attributes are
                        // kept.
                        File.SetAttributes(path, File.GetAttributes(path) & ~FileAttributes.ReadOnly);
                    }
                }
            }

            return overrideFiles;
        }

        /// <summary>
        /// Flattens a tree of serialized steps, depth-first: each step is added first, then the
        /// steps of every branch it has. For example, step A whose branch holds B and C gives A, B,
        /// C. It expects each step to follow the __value/Step/__value path.
        /// </summary>
        protected List<JToken> PopulateStepsRecursive(List<JToken> allTestSteps)
        {
            List<JToken> res = new List<JToken>();
            allTestSteps.ForEach((js) =>
            {
                res.Add(js);
                if (js["__value"]["Step"]["__value"]["Branches"] != null)
                {
                    js["__value"]["Step"]["__value"]["Branches"].ToList<JToken>().ForEach((branch) =>
                    {
                        // The step list is read from the branch's last child token and flattened
                        // recursively, so nested branches at any depth are included.
                        res.AddRange(PopulateStepsRecursive(branch.Last["__value"]["StepList"]["__value"].ToList<JToken>()));
                    });
                }
            });

            return res;
        }
    }
}
