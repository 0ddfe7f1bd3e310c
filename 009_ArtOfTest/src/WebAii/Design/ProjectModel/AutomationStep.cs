using System;
using System.IO;
using System.Runtime.Serialization;

using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.ProjectModel
{
    /// <summary>
    /// A step of a test: one automation descriptor (action, verification or logical step) with its
    /// description, order and state.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/3.0.0")]
    public class AutomationStep : AutomationStepBase
    {
        public AutomationStep()
        {
        }

        public AutomationStep(AutomationDescriptor autoStep, string description, Test test)
            : base(autoStep, description, test)
        {
        }

        public AutomationStep(AutomationDescriptor autoStep, string description, Test test, string imageKey)
            : base(autoStep, description, test, imageKey)
        {
        }

        /// <summary>
        /// A step read from an older (1.0.0) test file.
        /// </summary>
        internal AutomationStep(ArtOfTest.Common.Design.ProjectModel.BackwardsCompatibility.BackwardsCompatibleAutomationStepData data)
            : base(data)
        {
        }

        [NonSerialized]
        private byte[] _image;

        /// <summary>
        /// The image of the host captured for this step (the storyboard's and the step list's picture of it), or null.
        /// </summary>
        public Stream GetImage()
        {
            return _image == null ? null : new MemoryStream(_image, false);
        }

        /// <summary>
        /// Keeps the image in the stream (from its start) as the step's image.
        /// </summary>
        public void AddImageState(Stream image)
        {
            if (image == null)
                return;
            using (var copy = new MemoryStream())
            {
                image.Position = 0;
                image.CopyTo(copy);
                _image = copy.ToArray();
            }
        }

        /// <summary>
        /// Keeps the image of a captured host state (a run's or a recapture's) as the step's image.
        /// </summary>
        public void AddImageState(ArtOfTest.Common.IAutomationHostState state)
        {
            var hostState = state as AutomationHostState;
            if (hostState == null || hostState.Image == null)
                return;
            using (var copy = new MemoryStream())
            {
                hostState.Image.Save(copy, System.Drawing.Imaging.ImageFormat.Png);
                _image = copy.ToArray();
            }
        }

        public void RemoveImageState()
        {
            _image = null;
        }

        /// <summary>
        /// A copy of the step for another place in a test or for another test: its descriptor cloned, its descriptions,
        /// image key, image and flags; the copy has the same owner test (callers that copy to another test set it) and no
        /// id, state or order of its own yet.
        /// </summary>
        public AutomationStep Clone()
        {
            AutomationStep clone = new AutomationStep(AutoStep == null ? null : AutoStep.Clone(), Description, OwnerTest, StepImageKey);
            clone.CustomDescription = CustomDescription;
            clone.Enabled = Enabled;
            clone.ContinueOnFailure = ContinueOnFailure;
            clone.BreakOnExecution = BreakOnExecution;
            clone._image = _image;
            return clone;
        }

        /// <summary>
        /// Takes the elements of another step (by their target names) as this step's own, for a step that replaces it
        /// (a coded step made from a recorded one).
        /// </summary>
        public void CopyElementDescriptors(AutomationStep source)
        {
            if (source == null || source.AutoStep == null || AutoStep == null)
                return;

            foreach (System.Collections.Generic.KeyValuePair<string, ElementDescriptor> pair in source.AutoStep.ElementDescriptors)
            {
                pair.Value.OwnerStep = this;
                pair.Value.OwnerTest = OwnerTest;
                AutoStep.ElementDescriptors[pair.Key] = pair.Value;
            }
        }
    }
}
