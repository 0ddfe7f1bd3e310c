using System.Collections.Generic;
using System.Linq;


namespace ArtOfTest.WebAii.Silverlight
{
    #region IAutomationPeer Interface

    /// <summary>
    /// An interface used by all UI Controls to implement access to their
    /// public properties and methods needed for automation.
    /// </summary>
    public interface IAutomationPeer : IPeerConverter
    {
        /// <summary>
        /// Used to restore the object reference information when deserializing from xml.
        /// </summary>
        void AssignReference(AutomationReference reference);

        /// <summary>
        /// This method will return the serialized xml 
        /// that represents this control.
        /// </summary>
        /// <returns>A string with the serialized xml.</returns>
        string Serialize();

        /// <summary>
        /// This method will return the 
        /// actual control from the xml string.
        /// </summary>
        /// <param name="objectString">
        /// An xml string that represents a control. This
        /// can be obtained by calling the Serialize() method
        /// on any control.
        /// </param>
        object Deserialize(string objectString);

        /// <summary>
        /// A string containing the reference information and the ID of this object.
        /// </summary>
        AutomationReference Reference { get; set; }

        /// <summary>
        /// Exposes the collection of properties set for this object.
        /// </summary>
        Dictionary<string, object> PropertyBag { get; }

        /// <summary>
        /// Gets the real type of the object. Is overridden in the
        /// generated wrappers.
        /// </summary>
        string GetRealType();
    }

    #endregion IAutomationPeer Interface
}
