/*
 * Turns an HTTP error response into a typed exception by looking up its status code among sample
 * exceptions supplied at construction. Only each sample's runtime type is kept, and a fresh
 * instance is created for every response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;
using Telerik.TestStudio.Shared.Communication.Exceptions;
using Telerik.TestStudio.Shared.Communication.Interfaces;

namespace Telerik.TestStudio.Shared.Communication
{
  public class StatusCodeToExceptionMapper : IStatusCodeToExceptionMapper
  {
    private readonly IDictionary<int, Type> _knownExceptionTypes;

    public StatusCodeToExceptionMapper(IEnumerable<ServiceExecutionException> knownExceptions)
    {
      // ToDictionary throws ArgumentException if two samples share a status code, so each code
      // maps to exactly one exception type.
      _knownExceptionTypes = knownExceptions.ToDictionary((exception => ((int)exception.StatusCode)), (exception => exception.GetType()));
    }

    public async Task<Exception> GetExceptionFromResponse(HttpResponseMessage response)
    {
      var statusCode = (int)response.StatusCode;
      Type typeToHydrate;
      if (_knownExceptionTypes.TryGetValue(statusCode, out typeToHydrate))
      {
        HttpError newException = null;
        if (response.Content != null)
        {
          newException = await response.Content.ReadAsAsync<HttpError>();
        }
        // The mapped type must have a constructor that accepts an HttpError. That argument is null
        // when the response has no content.
        return Activator.CreateInstance(typeToHydrate, newException) as Exception;
      }
      // A status code that is not registered yields null instead of an exception.
      return null;
    }
  }
}
