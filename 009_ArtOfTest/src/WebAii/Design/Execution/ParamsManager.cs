namespace ArtOfTest.WebAii.Design.Execution
{
    /// <summary>
    /// The test parameters of the runs on one thread (ExecutionContext.Params, shared by every
    /// context on the thread and replaced through ExecutionContext.SetParamManager). The
    /// command-line runner loads its run settings from a parameter file through it.
    /// </summary>
    public class ParamsManager
    {
        /// <summary>
        /// The run settings of the last parameter file loaded; null until one loads.
        /// </summary>
        public ArtOfTest.WebAii.Core.Settings Settings { get; private set; }

        /// <summary>
        /// Loads the run settings saved in filePath (a settings file as the project's files are
        /// written). False when no path is given, the file is missing or it does not parse.
        /// </summary>
        public bool LoadFromFile(string filePath)
        {
            if (string.IsNullOrEmpty(filePath) || !System.IO.File.Exists(filePath))
                return false;
            try
            {
                Settings = new ArtOfTest.Common.Design.FileHandler<ArtOfTest.WebAii.Core.Settings>().LoadFromDisk(filePath);
            }
            catch (System.Exception)
            {
                return false;
            }
            return Settings != null;
        }
    }
}
