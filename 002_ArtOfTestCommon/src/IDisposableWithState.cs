namespace ArtOfTest.Common
{
    using System;

    /// <summary>
    /// An <see cref="IDisposable"/> interface that defines a way to get the state
    /// of the object being disposed of.
    /// </summary>
    /// <seealso cref="http://www.codeproject.com/KB/dotnet/DisposePattern.aspx"/>
    internal interface IDisposableWithState : IDisposable
    {
        /// <summary>
        /// Lets callers check the disposal state before use.
        /// </summary>
        bool Disposed { get; }
    }
}
