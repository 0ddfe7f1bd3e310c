/*
 * A request that Send carries out, returning a success flag, with its resulting text read through
 * Output.
 */
using System.Diagnostics.CodeAnalysis;

namespace Telerik.TestStudio.Interfaces.Communication
{
    [SuppressMessageAttribute( "Telerik.Documentation", "TDOC0001:DocumentMustHaveSourceReferenceOrDerivedFromType", Justification = "Telerik.Documentation is broken." )]
    public interface ICommunicationRequest
    {
        bool Send();

        string Output { get; }
    }
}
