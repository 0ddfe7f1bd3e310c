using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility;


namespace ArtOfTest.WebAii.Design.ProjectModel.Providers
{
    /// <summary>
    /// Rewrites a stored test in the newer format in place. The outcome is reported through
    /// args.State rather than by throwing.
    /// </summary>
    public static class TestUpgrader
    {
        public static TestsProvider TestsProvider { get; set; }

        public static void ConvertTestToJson(ConvertTestArgs args)
        {
            try
            {
                FileOpenResult result;
                TestBase test = TestFileHandler.LoadFromDisk(args.TestPath, out result);

                if(test == null)
                {
                    TraceInfo.TestStudio.WriteLine(string.Format("Could not load test '{0}' for upgrade.", args.TestPath));
                    args.State = ConvertTestState.FailedConversion;
                    return;
                }

                test.Project = args.Project;
                if (test.TestType == TestType.Load)
                {
                    test.LoadResources();
                }

                // Only a fully or deserialization-completed open is saved; any other result marks
                // the conversion as failed without writing.
                if (result == FileOpenResult.Completed || result == FileOpenResult.DeserializationCompleted)
                {
                    //Attempt to fix any readonly files!
                    //Check if we are checking in OR we were read write already
                    //In this case it means that the file is either already CheckedOut or
                    //we are offline and we need to localy make it read write
                    if (TestsProvider != null)
                    {
                        // The second argument is the negation of RemoveReadOnly.
                        TestsProvider.TryFixReadOnlyFiles(args.TestPath, !args.RemoveReadOnly);
                    }

                    string savePath = null;
                    //Save our test BUT we need to bypass the locked status since ml is holding a lock on this test while we are running
                    if (TestFileHandler.SaveToDisk(test, out savePath, args.TestPath, test.TestType == TestType.Load))
                    {
                        args.State = ConvertTestState.SuccessfulConversion;
                    }
                    else
                    {
                        args.State = ConvertTestState.FailedConversion;
                    }
                }
                else
                {
                    args.State = ConvertTestState.FailedConversion;
                }




            }
            catch (Exception ex)
            {
                args.State = ConvertTestState.FailedConversion;
                TraceInfo.TestStudio.ReportException(ex);
            }
        }
    }
}
