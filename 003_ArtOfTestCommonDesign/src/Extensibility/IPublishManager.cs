using System;
using System.Collections.Generic;

namespace ArtOfTest.Common.Design.Extensibility
{
    /// <summary>
    /// The interface for implementing a custom test result publish manager 
    /// </summary>
    public interface IPublishManager
    {
        /// <summary>
        /// Create  trx  output result xml file which Team Build could process
        /// </summary>
        /// <param name="runResult">Object of class RunResult</param>
        /// <param name="outputPath">The directory to put trx file</param>
        bool CreateTRX(object runResult, string outputPath);

        /// <summary>
        /// Publish the result to a predefined server
        /// </summary>
        /// <param name="publishInfo">The information the sever needed for authentication and finding the specific data repository.</param>
        void PublishToServer(Dictionary<string, string> publishInfo);


    }
}
