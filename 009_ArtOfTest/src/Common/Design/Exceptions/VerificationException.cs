/*
 * Exception raised when a verification fails. It keeps the verification result and the descriptor
 * value store in the inherited data provider and uses the result's error message as the exception
 * message. The main constructor, binary deserialization and XML loading write the two values, and
 * the Result and ValueStore properties read them back. A static helper builds a parameter report
 * from a verification descriptor and a value store, showing expected against actual values for
 * extracted parameters. Saving to XML always throws, so other serializers must write this
 * exception.
 */
using System;
using System.Runtime.Serialization;
using System.Text;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Exceptions;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Serialization;
using Newtonsoft.Json;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.Common.Design.Exceptions
{
    /// <summary>
    /// Exception associated with a failed verification
    /// </summary>
    [Serializable()]
    [JsonObject(MemberSerialization = MemberSerialization.OptIn)]
    public class VerificationException : ExecutionException
    {
        #region Keys
        /// <summary>
        /// Keys
        /// </summary>
        private static class DataKeys
        {
            /// <summary>
            /// These names equal the literal strings used in the constructors and serialization
            /// methods; a value written under one spelling is only found under that same spelling.
            /// </summary>
            public const string VerificationResult = "VerificationResult";
            public const string ValueStore = "ValueStore";
        }
        #endregion

        #region Ctor
        public VerificationException()
        {
        }

        /// <summary>
        /// VerificationException ctor
        /// </summary>
        /// <param name="result">The result returned</param>
        /// <param name="valueStore">The value store associated with this process</param>
        public VerificationException(IAutomationHostState hostState, VerificationResult result, DescriptorValueStore valueStore)
            : base(hostState, result.ErrorMessage)
        {
            // result is dereferenced in the base call, so a null result throws before these lines
            // run.
            DataProvider["VerificationResult"] = result;
            DataProvider["ValueStore"] = valueStore;
        }

        public VerificationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            DataProvider["VerificationResult"] = info.GetValue("VerificationResult", typeof(VerificationResult));
            DataProvider["ValueStore"] = info.GetValue("ValueStore", typeof(DescriptorValueStore));
        }

        #endregion

        #region Serialization

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // Reads through the properties, which fetch the same keys the deserializing
            // constructor restores.
            info.AddValue("VerificationResult", Result);
            info.AddValue("ValueStore", ValueStore);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Result associated with this Exception
        /// </summary>
        public VerificationResult Result
        {
            get { return DataProvider.Get<VerificationResult>("VerificationResult"); }
        }

        /// <summary>
        /// Value store associated with this Exception
        /// </summary>
        public DescriptorValueStore ValueStore
        {
            get { return DataProvider.Get<DescriptorValueStore>("ValueStore"); }
        }

        #endregion

        #region Utility Methods
        /// <summary>
        /// Returns back a user friendly message
        /// </summary>
        /// <returns></returns>
        public override string FriendlyMessage()
        {
            // When built by the main constructor, this is the verification result's error message.
            return Message;
        }

        public static string BuildFriendlyErrorMessage(
            VerificationDescriptor descriptor, DescriptorValueStore valueStore)
        {
            // Delegates with isExecutionContext set to false.
            return BuildFriendlyErrorMessage(descriptor, valueStore, false);
        }

        public static string BuildFriendlyErrorMessage(
            VerificationDescriptor descriptor, DescriptorValueStore valueStore, bool isExecutionContext)
        {
            StringBuilder sb = new StringBuilder();
            // With throwOnError false a sentence that cannot be built comes back null, which leads
            // to an empty report.
            Sentence sentence = Sentence.CreateNew(descriptor, throwOnError: false, isExecutionContext: isExecutionContext);

            if (sentence != null)
            {
                sentence.PopulateParamValues();


                // The original sentence keeps its own populated values as the expected side, while
                // the clone is filled from the value store and drives the loop.
                Sentence valueStoreSentence = sentence.Clone();
                valueStoreSentence.PopulateParamValues(valueStore, true);

                sb.AppendLine();
                sb.AppendLine("Parameters:");
                sb.AppendLine("-----------");


                // Example: a visible extracted parameter Text, expected Foo and stored Bar, gives
                // Text padded to 15 characters followed by "= Expected:[Foo] , Actual:[Bar]"; a
                // visible plain parameter gives "= 'Foo'" after the padded name.
                foreach (var param in valueStoreSentence.ParamsList)
                {
                    if (param.IsVisible)
                    {
                        if (param.IsExtractedValue && valueStore.ContainsProperty(param.Property.Name))
                        {
                            // The original sentence may key this parameter under its alternate
                            // name, so the lookup falls back to AlternatePropertyName when the
                            // property name is absent.
                            var propsName =
                                sentence.Params.ContainsKey(param.Property.Name)
                                    ? param.Property.Name
                                    : param.AlternatePropertyName;

                            sb.AppendLine(String.Format(
                                              "{0,-15} = Expected:[{1}] , Actual:[{2}]",
                                              param.Property.Name,
                                              sentence.Params[propsName].Value.ToString(),
                                              valueStore[param.Property.Name].ToString()));
                        }
                        else
                        {
                            // Visible parameters that have no property are left out of the report.
                            if (param.Property != null)
                                sb.AppendLine(String.Format("{0,-15} = '{1}'", param.Property.Name, param.Value.ToString()));
                        }
                    }
                }
            }
            // The report begins with a line break when a sentence exists and is empty otherwise.
            return sb.ToString();
        }
        #endregion

        #region Implement XmlPersistableHelper
        public override string RootName
        {
            get { return "VerificationException"; }
        }

        public override Version CurrentVersion
        {
            get { return new Version(VersionConstants.DesignerVersion); }
        }

        public override void SaveTo(XmlStoreNode store)
        {
            throw new SerializationException("This class should be serialized via DCS or JSON.net");
        }

        public override void LoadFrom(XmlStoreNode store)
        {
            // Base fields load first, then both values are read under the DataKeys names, which
            // match the strings used elsewhere.
            base.LoadFrom(store);
            DataProvider["VerificationResult"] =
                    store.GetValue<VerificationResult>(DataKeys.VerificationResult);
            DataProvider["ValueStore"] =
                    store.GetValue<DescriptorValueStore>(DataKeys.ValueStore);
        }
        #endregion
    }
}
