/*
 * Exception with a parameterless constructor and one taking a message and inner exception.
 */
using System;

namespace Telerik.TestingFramework.XamlExtension {
  public class ElementNotFoundException : Exception {
    public ElementNotFoundException() {
    }

    public ElementNotFoundException(string message, Exception innerException)
      : base(message, innerException) {
    }
  }
}
