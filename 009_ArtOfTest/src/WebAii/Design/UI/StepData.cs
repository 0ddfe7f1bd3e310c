/*
 * Serializable value type describing one step: its AutomationStep, a data index, a list of view
 * indices, flags for recorder selection and for removing or retrieving code-behind, an image
 * stream and an optional custom description.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Xml.Serialization;
using System.Windows;

namespace ArtOfTest.WebAii.Design.UI
{
    [Serializable]
    public struct StepData
    {
        public ArtOfTest.WebAii.Design.ProjectModel.AutomationStep AutomationStep;
        public int DataIndex;
        public List<int> ViewIndices;
        public bool SetAsCurrentRecorder;
        public MemoryStream Image;
        public bool RemoveCodeBehind;
        public bool RetrieveCodeBehind;
        public string CustomDescription;

        /// <summary>
        /// A struct constructor must assign every field, so CustomDescription is set to null here
        /// and the longer overload overwrites it after chaining.
        /// </summary>
        public StepData(ArtOfTest.WebAii.Design.ProjectModel.AutomationStep automationStep, int dataIndex, List<int> viewIndices, bool setAsCurrentRecorder, MemoryStream image, bool removeCodeBehind, bool retrieveCodeBehind)
        {
            this.AutomationStep = automationStep;
            this.DataIndex = dataIndex;
            // The list is stored by reference, so copies of this struct share one ViewIndices list
            // and each sees changes made through another.
            this.ViewIndices = viewIndices;
            this.SetAsCurrentRecorder = setAsCurrentRecorder;
            this.Image = image;
            this.RemoveCodeBehind = removeCodeBehind;
            this.RetrieveCodeBehind = retrieveCodeBehind;
            this.CustomDescription = null;
        }

        public StepData(ArtOfTest.WebAii.Design.ProjectModel.AutomationStep automationStep, int dataIndex, List<int> viewIndices,
            bool setAsCurrentRecorder, MemoryStream image, bool removeCodeBehind, bool retrieveCodeBehind, string customDescription)
            : this(automationStep, dataIndex, viewIndices, setAsCurrentRecorder, image, removeCodeBehind, retrieveCodeBehind)
        {
            this.CustomDescription = customDescription;
        }
        /// <summary>
        /// Index-only form: AutomationStep and Image are null and all three flags are false.
        /// </summary>
        public StepData(int dataIndex, List<int> viewIndices)
            : this(null, dataIndex, viewIndices, false, null, false, false)
        {
        }
    }
}
