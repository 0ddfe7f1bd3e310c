/*
 * Records one step's reference to another test. It holds the file it was extracted from, the
 * step's id and order, and the referenced test's id, name and path. The source file is set in the
 * constructor and changes only through OverrideExtractedFrom. Equality depends on that source path
 * and the step id alone.
 */
using System;
using System.Diagnostics;

namespace ArtOfTest.WebAii.Design.ProjectModel
{
    [DebuggerDisplay("{RefPath}")]
    public sealed class LightTestAsStepReference : IEquatable<LightTestAsStepReference>
    {
        private string refPath;
        private Guid refId;
        private string refName;
        private string extractedFrom;
        private Guid stepId;

        public LightTestAsStepReference(string fromFilePath)
        {
            extractedFrom = fromFilePath;
        }

        public Guid StepId
        {
            get { return stepId;  }
            set { stepId = value; }
        }

        public int StepOrder
        {
            get;
            set;
        }

        public string RefName
        {
            get { return refName; }
            set { refName = value; }
        } 

        public string ExtractedFrom
        {
            get { return extractedFrom; }
        }

        public Guid RefId
        {
            get { return refId; }
            set { refId = value; }
        }

        public string RefPath
        {
            get { return refPath; }
            set { refPath = value; }
        }

        internal void OverrideExtractedFrom(string newPath)
        {
            // Changing the source path also changes which references this one compares equal to.
            extractedFrom = newPath;
        }

        public bool Equals(LightTestAsStepReference other)
        {
            // RefId, RefName, RefPath and StepOrder are ignored. Two references from the same file
            // and step with different targets compare equal. The paths are compared with ordinal,
            // case-sensitive string equality.
            if (extractedFrom == other.extractedFrom && stepId == other.stepId)
            {
                return true;
            }
            return false;
        }
    }
}
