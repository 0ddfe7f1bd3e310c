/*
 * Two contracts for objects that stand in for automation targets in a hosted application. The
 * converter turns a peer into the real object and fills a peer from one. The peer adds an
 * automation reference, string serialization and deserialization, a property bag and the name of
 * the real type.
 */
using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight.UI;

namespace ArtOfTest.WebAii.Silverlight {
    public interface IPeerConverter {
        object ToRealObject();

        void FromRealObject(object o);
    }

    /// <summary>
    /// Interface that ManagedProxy uses to communicate with the hosted application.
    /// </summary>
    public interface IAutomationPeer : IPeerConverter {
        void AssignReference(AutomationReference reference);

        string Serialize();

        object Deserialize(string objectString);

        AutomationReference                 Reference { get; set; }

        Dictionary<string, object>          PropertyBag { get; }

        string                              GetRealType();

    }
}
