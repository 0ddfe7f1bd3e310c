/*
 * Declares the WCF operations a host calls on a recording surface to push settings and
 * translator-group changes, locate or highlight elements, start mapping or image recording, add or
 * remove mapped elements, and toggle recording or highlighting. Most operations are one-way, so
 * the caller continues at once and gets no reply. The four without IsOneWay are request-reply and
 * block the caller until the other side answers.
 */
using System.ServiceModel;
using System.Collections.Generic;

using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ImageCapturing;

namespace ArtOfTest.WebAii.Design.UI.RecordingSurface
{
    /// <summary>
    /// WCF calls the static GetKnownTypes method on Loader to learn extra serializable types, so
    /// parameters declared as INodeData or ElementDescriptor can carry derived types this contract
    /// does not name.
    /// </summary>
    [ServiceKnownType(
         "GetKnownTypes", typeof(ArtOfTest.Common.Design.Loader))]
    public interface IHtmlRecorderHostEventCallbacks
    {
        #region Functions
        [OperationContract(IsOneWay = true)]
        void UserSettingsChanged(UserSettings settings);

        [OperationContract(IsOneWay = true)]
        void TranslatorGroupEnabledChanged(string groupName);

        [OperationContract(IsOneWay = true)]
        void LocateInDom(ElementDescriptor element, bool forceDomVisible);

        [OperationContract(IsOneWay = true)]
        void HighlightOnSurface(ElementDescriptor element);

        [OperationContract(IsOneWay = true)]
        void HighlightElementOnSurface(string[] findClauses, TechnologyType elementTechType);

        [OperationContract(IsOneWay = true)]
        void StartMapping(List<INodeData> dummyElements);

        [OperationContract(IsOneWay = true)]
        void StartImageRecording(ElementImageData data);

        [OperationContract(IsOneWay = true)]
        void LocateElementByImage(ElementImageData data);

        [OperationContract(IsOneWay = true)]
        void RemoveMappedElement(INodeData dummyElement);

        [OperationContract(IsOneWay = true)]
        void AddElementsForMapping(List<INodeData> dummyElements);

        [OperationContract(IsOneWay = true)]
        void ToggleRecording(bool enable);

        [OperationContract(IsOneWay = true)]
        void EnableHighlighting(bool enable);

        /// <summary>
        /// This is request-reply rather than one-way because a one-way operation cannot return a
        /// value.
        /// </summary>
        [OperationContract]
        bool IsRecording();

        [OperationContract]
        bool IsMapping();

        /// <summary>
        /// It returns void but is not one-way, so the caller waits until the other side has handled
        /// the call.
        /// </summary>
        [OperationContract]
        void ShowRecorderWindow(RecorderMode mode);

        [OperationContract]
        TechnologyType TechType();
        #endregion
    }
}
