/*
 * Ties a file node to the test object it stores. A rename keeps the test's name in step with the
 * file name, and the file listing includes the resource files that go with the test file.
 */
using System.Collections.Generic;
using System.IO;
using ArtOfTest.Common.Design.Extensibility;

namespace ArtOfTest.WebAii.Design.ProjectModel
{
    public class TestNode : FileBasedNode
    {
        private ArtOfTest.Common.Design.ProjectModel.TestBase _test;

        #region constructor
        public TestNode(FileBasedNodeCollection parent, string path, ArtOfTest.Common.Design.ProjectModel.TestBase test)
            : base(parent, path)
        {
            _test = test;
        }
        #endregion

        #region public properties
        
        public ArtOfTest.Common.Design.ProjectModel.TestBase Test
        {
            get { return _test; }
            set { _test = value; }
        }

        public override string FriendlyName
        {
            get
            {
                return base.FriendlyName;
            }
            set
            {
                base.FriendlyName = value;
                // The test is renamed only when the file rename took effect, so a failed or
                // refused move leaves both names unchanged.
                if(base.FriendlyName == value)
                {
                    Test.Name = value;
                }
            }
        }
        #endregion

        #region public methods

        public override List<string> GetAllFiles(bool recursive = true)
        {
            List<string> files = new List<string>
            {
                FilePath
            };
            // Load tests list only their own file. Other tests add sibling .resx and .imgstore
            // paths, so "C:\P\Login.tstest" adds "C:\P\Login.resx" and "C:\P\Login.imgstore",
            // whether or not those files exist.
            if (_test.TestType != TestType.Load)
            {
                files.Add(Path.ChangeExtension(FilePath, ".resx"));
                files.Add(Path.ChangeExtension(FilePath, ".imgstore"));

            }

            return files;
        }
        #endregion

        public override bool DisplaysSourceControlStatus
        {
            get
            {
                // Overrides the base default of false, so test nodes show their source control
                // state.
                return true;
            }
        }
    }
}
