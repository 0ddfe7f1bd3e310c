namespace DistributionValidator.HelperClasses
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Parses placeholders in command arguments into a Key-Value pair.
    /// </summary>
    internal class PlaceholdersParser
    {
        #region Fields
        /// <summary>
        /// Placehorders in command arguments.
        /// </summary>
        private readonly IList<string> versions;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="PlaceholdersParser"/> class.
        /// </summary>
        /// <param name="versions">Placeholders in command arguments.</param>
        public PlaceholdersParser(IList<string> versions)
        {
            this.versions = versions;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Parses placeholders in command arguments into a Key-Value pair.
        /// </summary>
        /// <returns>Key-Value pair of place holder names and their respective values.</returns>
        public IDictionary<string,string> Parse()
        {
            var result = new Dictionary<string, string>();
            foreach (string version in this.versions)
            {
                // Each entry must be "key=value"; an entry without '=' throws on kvp[1], and text
                // after a second '=' is dropped.
                string[] kvp = version.Split('=');
                string key = kvp[0];
                string value = kvp[1];
                // Add throws on a repeated key, so each placeholder may be given only once.
                result.Add(key, value);
            }

            return result;
        }

        #endregion
    }
}
