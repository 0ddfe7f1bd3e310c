/*
 * Describes one test in a project: its paths, metadata, dirty and in-development flags, and links
 * to other items. The path it was loaded from is kept apart from the current Path, and
 * HasLocationChanged compares the two. Data-driving info and test links are not held as typed
 * fields. They live in the DynamicProperties bag as GenericJsonLightObject wrappers under the keys
 * "DataInfo" and "TestLinks" and are deserialized on demand. AddTestLink and RemoveTestLink edit
 * the stored "TestLinks" list in place and mark the test dirty, which raises DirtyStateChanged
 * when it was clean.
 */
using System;
using System.Linq;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Data;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design.ProjectModel.TestLinks;

namespace ArtOfTest.WebAii.Design.ProjectModel
{
    using System.Collections.Generic;

    public sealed class LightTest : LightProjectElement
    {
        /// <summary>
        /// Captured from the constructor's filePath and changed only by OverrideOriginalFilePath.
        /// It is the baseline for HasLocationChanged.
        /// </summary>
        private string originalFilePath;
        private string projectRootPath;
        private Guid id;
        private string owner;
        private string description;
        private bool isDirty;
        private TestType testType;
        private int priority;
        private bool isManual;
        private bool hasCodeBehind;
        private bool isDataDriven;
        private DataInfo dataInfo;
        private bool inDevelopment;

        public event Action<LightTest, bool> DirtyStateChanged;

        public event Action<LightTest, bool> InDevelopmentStateChanged;

        public LightTest(string providerKey, string filePath, string projectRootPath)
            : base(providerKey)
        {
            this.projectRootPath = projectRootPath;
            this.originalFilePath = filePath;
            // Path and originalFilePath start out equal, so a new instance reports
            // HasLocationChanged as false.
            this.Path = filePath;       
        }

        public override string ProjectRootPath
        {
            get
            {
                return projectRootPath;
            }

            set
            {
                projectRootPath = value;
            }
        }

        public bool IsDataDriven
        {
            get
            {
                return isDataDriven;
            }

            set
            {
                isDataDriven = value;
            }
        }

        public LightCodeFile LightCodeFile
        {
            get; set;
        }

        public override string RelativePath
        {
            get
            {
                // The root is removed from Path and then leading backslashes are trimmed. For
                // example, "C:\\Proj\\Tests\\A.tstest" with root "C:\\Proj" gives
                // "\\Tests\\A.tstest", which becomes "Tests\\A.tstest". Replace is case-sensitive
                // and removes every occurrence of the root, not only a prefix.
                return Path.Replace(projectRootPath, string.Empty).TrimStart(new[] { '\\' });
            }
        }

        internal string OriginalPath
        {
            get { return originalFilePath; }
        }


        internal string TestClass
        {
            get; set;
        }

        public bool HasLocationChanged
        {
            get
            {
                // Both sides are lowered first, so a change of letter case alone does not count as
                // a move.
                return originalFilePath.ToLower() != this.Path.ToLower();
            }
        }

        public bool HasCodeBehind
        {
            get
            {
                return hasCodeBehind;
            }
            set
            {
                hasCodeBehind = value;
            }
        }

        public bool IsManual
        {
            get
            {
                return isManual;
            }
            set
            {
                isManual = value;
            }
        }

        public int Priority
        {
            get
            {
                return priority;
            }
            set
            {
                priority = value;
            }
        }

        public string Name
        {
            get { return FriendlyName; }
        }

        public TestType TestType
        {
            get
            {
                return testType;
            }

            set
            {
                this.testType = value;
            }
        }
        public bool IsDirty
        {
            get
            {
                return isDirty;
            }

            set
            {
                // DirtyStateChanged fires only on an actual transition between clean and dirty.
                if (this.isDirty != value)
                {
                    this.isDirty = value;
                    OnDirtyStateChanged(value);
                }
            }
        }

        public string Description
        {
            get
            {
                return description;
            }

            set
            {
                description = value;
            }
        }

        public string Owner
        {
            get
            {
                return owner;
            }

            set
            {
                owner = value;
            }
        }

        public Guid Id
        {
            get
            {
                return id;
            }

            set
            {
                id = value;
            }
        }

        public bool InDevelopment
        {
            get
            {
                return inDevelopment;
            }

            set
            {
                // There is no equality check here, so every assignment raises
                // InDevelopmentStateChanged, even one that repeats the current value.
                inDevelopment = value;
                OnInDevelopmentStateChanged(value);
            }
        }

        public Guid ProjectId
        {
            get; set;
        }

        internal void OverrideOriginalFilePath()
        {
            // Makes the current Path the new baseline, so HasLocationChanged reads false until
            // Path changes again.
            originalFilePath = Path;
        }

        protected void OnDirtyStateChanged(bool isDirty)
        {
            DirtyStateChanged?.Invoke(this, isDirty);
        }

        private void OnInDevelopmentStateChanged(bool inDevelopment)
        {
            InDevelopmentStateChanged?.Invoke(this, inDevelopment);
        }


        public DataInfo DataInfo
        {
            get
            {
                // Returns null whenever IsDataDriven is false, even if a cached value or a
                // "DataInfo" entry exists.
                if (!IsDataDriven)
                {
                    return null;
                }

                // The stored entry is deserialized once and cached. Later changes to the
                // "DataInfo" entry in DynamicProperties are not seen while the cache is non-null.
                if (dataInfo == null && DynamicProperties.ContainsKey("DataInfo"))
                {
                    dataInfo = (DynamicProperties["DataInfo"] as GenericJsonLightObject).GetObject<DataInfo>();
                }

                return dataInfo;
            }
            internal set
            {
                // Replaces the cache directly and bypasses the DynamicProperties entry.
                dataInfo = value;
            }
        }

        public bool HasPerformanceConfig { get; set; }

        public bool IsSilverlightApp { get; set; }


        public string CustomProperty1 { get; set; }
        public string CustomProperty2 { get; set; }
        public string CustomProperty3 { get; set; }

        /// <summary>
        /// Deserialized via dynamic properties. Gets an array of linked items
        /// or returns null if no links exist.
        /// </summary>
        public TestLinkBase[] TestLinks
        {
            get
            {
                if (!DynamicProperties.ContainsKey("TestLinks"))
                {
                    // A missing key yields null, not an empty array, so callers must check for
                    // null.
                    return null;
                }


                // Every entry is deserialized again on each read, so the array holds fresh
                // objects. Editing them does not change the stored links; use AddTestLink or
                // RemoveTestLink instead.
                return (DynamicProperties["TestLinks"] as List<GenericJsonLightObject>).Select(gl => gl.GetObject<TestLinkBase>()).ToArray();
            }
        }

        public string OriginalStoredTestPath { get; set; }

        public void AddTestLink(TestLinkBase link)
        {
            List<GenericJsonLightObject> links;
               
            //Normally the list should not be null, but just in case.      
            if (!DynamicProperties.ContainsKey("TestLinks"))
            {             
                links = new List<GenericJsonLightObject>();
                // The new list is stored in the bag so that later TestLinks reads and
                // RemoveTestLink calls find it.
                DynamicProperties["TestLinks"] = links;
            }
            else
            {
                links = DynamicProperties["TestLinks"] as List<GenericJsonLightObject>;
            }
           
            var jsonValue = new SerializerService().SerializeToJSON(link, false);         
            // The bag holds JSON wrappers rather than the link object itself, matching the form
            // that TestLinks deserializes.
            links.Add(new GenericJsonLightObject(jsonValue));

            // This raises DirtyStateChanged only if the test was clean before.
            this.IsDirty = true;
        }

        public void RemoveTestLink(TestLinkBase link)
        {
            //Normally the list should not be null, but just in case.                
            if (!DynamicProperties.ContainsKey("TestLinks"))
            {
                // With no stored list, the method returns without marking the test dirty.
                return;                
            }

            var links = DynamicProperties["TestLinks"] as List<GenericJsonLightObject>;           

            // Links are matched by value: Uri, Title and FriendlyName must all be equal. Only the
            // first match is removed, so duplicates need repeated calls.
            var testLink = links.FirstOrDefault(jo =>
            {
                var converted = jo.GetObject<TestLinkBase>();
                return converted.Uri == link.Uri && converted.Title == link.Title && converted.FriendlyName == link.FriendlyName;
            
            });

            if (testLink != null)
            {
                links.Remove(testLink);
            }

            // The test is marked dirty even when no stored link matched.
            this.IsDirty = true;
        }
    }
}
