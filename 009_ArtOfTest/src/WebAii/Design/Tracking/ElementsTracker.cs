/*
 * Collects element names in memory and writes them, sorted, to a file whose path comes from a
 * registry-backed setting; tracking is on only when that path is non-empty. TrackElementName fills
 * the list and WriteElementNames flushes it, so names are added between flushes.
 */
using ArtOfTest.Common; 
using ArtOfTest.Common.Design.ProjectModel; 
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
namespace ArtOfTest.WebAii.Design.Tracking
{
    static class ElementsTracker
    {        
        #region Static Constructor
        /// <summary>
        /// The list is created only when the setting exists, so TrackElementName relies on callers
        /// checking ShouldTrackElementsList first.
        /// </summary>
        static ElementsTracker()
        {
            object objElementsFilePath = RegistryConstants.ElementsTrackerFilePath;
            if (objElementsFilePath != null)
            {
                _elementsFilePath = objElementsFilePath.ToString();
                _elementNames = new List<string>();
            }
        }
        #endregion

        #region Static Properties
        static string _elementsFilePath;
        static List<string> _elementNames;
        #endregion

        #region Internal Static Methods
        internal static bool ShouldTrackElementsList
        {
            get
            {
                return !String.IsNullOrEmpty(_elementsFilePath);
            }
        }

        internal static void WriteElementNames()
        {
            if (_elementNames == null || _elementNames.Count == 0)
            {
                return;
            }

            try
            {
                _elementNames.Sort();

                // Truncating first and then appending replaces earlier file contents with this
                // batch. Clear runs only after both writes succeed, so a failed write keeps the
                // names for the next attempt.
                File.WriteAllText(_elementsFilePath, String.Empty);
                File.AppendAllLines(_elementsFilePath, _elementNames);

                _elementNames.Clear();
            }
            catch (Exception ex)
            {
                TraceInfo.TestStudio.ReportException(ex);
            }
        }

        internal static void TrackElementName(string name)
        {
            _elementNames.Add(name);
        }
        #endregion
    }
}
