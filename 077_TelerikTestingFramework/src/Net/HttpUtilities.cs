/*
 * Helpers for raw HTTP data: copying streams, matching cookie domains, splitting Set-Cookie style
 * text, parsing cookie timestamps, splitting and joining query strings, applying or removing a
 * Content-Encoding on a MemoryStream, and writing and reading multipart form-data. The methods
 * share no state. The only static fields are a precompiled regex and the month table used by
 * ParseCookieTime. CopyStream does the byte copying for both encoding methods.
 * WriteMultipartFormContent writes parts in the same shape that ParseMultipartFormContent stores
 * them, so a parsed dictionary can be written back out.
 */
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Mime;
using System.Text;
using System.Text.RegularExpressions;
using Telerik.TestingFramework.Extensions;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Web;

namespace Telerik.TestingFramework.Net
{
  /// <summary>
  /// Various Http related utility methods organized as an impure static class.
  /// </summary>
  public static class HttpUtilities
  {
    /// <summary>
    /// Internal utility method to simplify code <paramref name="from"/> one stream and <paramref name="to"/> another.
    /// </summary>
    /// <param name="from">the stream to read content from</param>
    /// <param name="to">the to store the content to</param>
    public static void CopyStream(Stream from, Stream to)
    {
      int bytesRead = 0;
      // Copies in 4096-byte chunks. Reading starts at the source's current position and stops when
      // Read returns 0; neither stream is rewound, flushed or closed here.
      byte[] buffer = new byte[4096];

      do
      {
        bytesRead = from.Read(buffer, 0, buffer.Length);
        // A zero-length read marks the end of the stream. Writing only bytesRead bytes matters
        // because the final chunk is usually shorter than the buffer.
        if (bytesRead > 0)
        {
          to.Write(buffer, 0, bytesRead);
        }
      } while (bytesRead > 0);
    }

    /// <summary>
    /// Determines whether an Http <see cref="Cookie"/> can be passed from a <paramref name="strHost"/>
    /// given its specified <paramref name="strCookieDomain"/>.
    /// </summary>
    /// <param name="strHost">the current host</param>
    /// <param name="strCookieDomain">the cookie domain</param>
    /// <returns>true if the host can use the cookie, false otherwise</returns>
    public static bool CanHostUseCookie(string strHost, string strCookieDomain)
    {
      // A missing domain means a host-only cookie, so any host is allowed.
      if (string.IsNullOrWhiteSpace(strCookieDomain)) return true;

      // cookie domain names can start with a dot to indicate subdomain usage
      if (strCookieDomain.Length > 1 && strCookieDomain.StartsWith(".")) strCookieDomain = strCookieDomain.Substring(1);

      // The suffix test ignores case, as host names do. The check below then requires a label
      // boundary in front of the suffix.
      if (!strHost.EndsWith(strCookieDomain, StringComparison.OrdinalIgnoreCase)) return false;

      // An exact match, such as host "host.test" against domain "host.test", is allowed. This test
      // also keeps the index below from reaching -1.
      if (strHost.Length == strCookieDomain.Length) return true;

      return (strHost[strHost.Length - strCookieDomain.Length - 1] == '.');
    }
    
    /// <summary>
    /// Parses a vanilla string to obtain cookies.
    /// </summary>
    /// <param name="strHeaderBody">the string format for the cookie</param>
    /// <returns>a list of <see cref="Cookie"/> objects</returns>
    public static List<Cookie> ParseCookies(string strHeaderBody)
    {
      // Every ';' segment becomes its own entry. Attribute segments such as "path=/" or
      // "expires=..." in a Set-Cookie header are therefore returned as cookies next to the real
      // name/value pair.
      List<string> pairs = strHeaderBody.Split(';').WithoutWhiteSpace().AsList();
      List<Cookie> cookies = new List<Cookie>();

      for (int i = 0; i < pairs.Count; i++)
      {
        string nameValue = pairs[i];
        // Only the first '=' splits name from value, so "a=b=c" yields name "a" and value "b=c".
        int next = nameValue.IndexOf("=");
        string name, value;

        if (next != -1)
        {
          name = nameValue.Left(next).Trim();
          value = nameValue.Substring(next + 1).Trim();
        }
        else
        {
          // A segment without '=' becomes a cookie with an empty value; here the name is used
          // without trimming.
          name = nameValue;
          value = "";
        }

        Cookie cookie = new Cookie();
        // Cookies with unsuppported names mean we just completely ignore the cookie, following the Debug (Internet Explorer) behavior.
        try
        {
          // System.Net.Cookie throws CookieException for names it rejects, such as an empty name.
          // The cookie is then never added, and parsing moves on to the next segment.
          cookie.Name = name;
          cookie.Value = value;
    
          cookies.Add(cookie);
        }
        catch
        {
        }
      }

      return cookies;
    }


    #region Date and Time Parsing

    /// <summary>
    /// The regex used to parse the cookie timestamps.  This could have been the Internet date/time format per RFC822, but this
    /// just allows us to support all the weird timestamp formats that Google and other web sites use.
    /// </summary>
    private static readonly Regex s_cookieTimestampRegex = new Regex(@"(?<dayofweek>[^\s]+), (?<day>\d+)[-\s](?<month>[^\s]+)[-\s](?<year>\d+) (?<hours>\d+):(?<minutes>\d+):(?<seconds>\d+) GMT", RegexOptions.Compiled | RegexOptions.Singleline);

    /// <summary>
    /// The three-letter month lookup table.
    /// </summary>
    static readonly string[] s_months = new string[12] { "jan", "feb", "mar", "apr", "may", "jun", "jul", "aug", "sep", "oct", "nov", "dec" };

    /// <summary>
    /// Converts a timestamp from the Internet/Cookie timestamp format to .NET DateTime using invariant culture.
    /// </summary>
    /// <param name="strDateTime">timestamp in the internet date/time format</param>
    /// <returns>a <see cref="DateTime"/> equivalent to the supplied string</returns>
    public static DateTime ParseCookieTime(string strDateTime)
    {
      // The pattern expects a weekday token, a comma, then day, month token and year separated by
      // '-' or a space, then hh:mm:ss and the literal "GMT". Any input without that shape throws
      // ArgumentException.
      var match = s_cookieTimestampRegex.Match(strDateTime);
      if (!match.Success)
        throw new ArgumentException("strDateTime");

      var month = match.Groups["month"].Value.ToLower();
      // The month token is lowercased before the lookup, so "Jan" or "JAN" gives index 0 and month
      // 1. Full names such as "January" do not match the three-letter table.
      int iMonth = 1 + s_months.IndexOf(str => str == month);
      // The year is taken as written, so a two-digit year "14" becomes year 14 and is not
      // expanded. Digit runs too long for an int make Int32.Parse throw OverflowException.
      int iYear = Int32.Parse(match.Groups["year"].Value);
      int iDay = Int32.Parse(match.Groups["day"].Value);
      int iHours = Int32.Parse(match.Groups["hours"].Value);
      int iMinutes = Int32.Parse(match.Groups["minutes"].Value);
      int iSeconds = Int32.Parse(match.Groups["seconds"].Value);

      // The DateTime constructor throws ArgumentOutOfRangeException for parts out of range, such
      // as hour 24 or day 31 in a 30-day month. The result is marked UTC because the pattern
      // requires GMT.
      return new DateTime(iYear, iMonth, iDay, iHours, iMinutes, iSeconds, 0, DateTimeKind.Utc);
    }

    #endregion
    #region Content manipulation

    /// <summary>
    /// Extracts any and all request parameters from the supplied <paramref name="strUri"/> providing a <see cref="Dictionary{TKey,TValue}" />
    /// with <see cref="string"/> typed names and values.
    /// </summary>
    /// <param name="strUri">the URI from which to extract request parameters</param>
    /// <returns>an empty dictionary if no parameters were found, or <see cref="Dictionary{TKey,TValue}"/> with <see cref="string"/> typed names and values</returns>
    public static Dictionary<string, string> ExtractUriParameters(string strUri)
    {
      var final = new Dictionary<string, string>();

      // maybe parse an existing query string from the URL
      int query = strUri.IndexOf('?');
      // Everything after the first '?' is the query. A string without '?' is parsed whole, so a
      // bare "a=1&b=2" works too.
      if (query != -1) strUri = strUri.Substring(query + 1);

      // split main parameters, omitting empty to support extraneous delimiters
      string[] parameters = strUri.Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries);

      // exit early if nothing to do, empty <query> is equal to no <query>
      if (!parameters.Any()) return final;

      // Example "/p?a=1&&b=&c=x%20y": the empty segment is dropped, and "b=" splits to just ["b"]
      // because empty pieces are removed. The result is a→"1", b→"", c→"x y". Only the first two
      // '='-separated pieces count, so "k=v=w" gives k→"v" and "=v" gives key "v" with an empty
      // value.
      final = parameters

        // split each parameter into name and value
        .Select(str => str.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries))

        // remove empty splits due to odd-syntax
        .Where(split => split != null && split.Any())

        // return newly encoded <Key,Value> pair of strings, URL decoded 
        // handles special parameter case where name exists with no value
        .Select(pair => pair.Count() != 1
                          ? new KeyValuePair<string, string>(HttpUtility.UrlDecode(pair[0]), HttpUtility.UrlDecode(pair[1]))
                          : new KeyValuePair<string, string>(HttpUtility.UrlDecode(pair[0]), string.Empty))

        // remove duplicate parameter names using only member Key of type string in final decode
        .Distinct(kvp => kvp.Key)

        // finally evaluate and push pairs into dictionary
        .AsDictionary();

      // Repeated names are reduced to one entry by the Distinct step before the dictionary is
      // built, so a query such as "a=1&a=2" does not produce two entries for "a".
      return final;
    }

    /// <summary>
    /// Combines a <see cref="Dictionary{TKey,TValue}" /> of request parameter names and values into an 
    /// encoded, ampersand delimited query string suitable for URL use.
    /// </summary>
    /// <param name="nameValues">an <see cref="object" /> type typed dictionary of name value pairs</param>
    /// <returns>a <see cref="string"/> containing a complete query string</returns>
    static string CombineUriParameters(IDictionary<string, string> nameValues)
    {
      // HttpUtility.UrlEncode writes a space as '+' and '&' as "%26", so {"a b": "c&d"} becomes
      // "a+b=c%26d". No leading '?' is added.
      return nameValues
        .Select(kvp => HttpUtility.UrlEncode(kvp.Key) + "=" + HttpUtility.UrlEncode(kvp.Value))
        .Join("&");
    }

    /// <summary>
    /// 
    /// Entered form <see cref="MemoryStream"/> to simplify HTTP manipulation.
    /// 
    /// Decodes an HTTP <B>Content-Encoding</B> type <b>gzip</b>, <b>deflate</b> or <b>plain</b> on a supplied HTTP entity-body.
    /// 
    /// </summary>
    /// <param name="strContentEncoding">the HTTP <b>Content-Encoding</b> value, e.g. <c>"gzip"</c>, <c>"deflate"</c> or , <c>"plain"</c></param>
    /// <param name="inputStream">the <see cref="MemoryStream"/> input, probably from an HTTP response entity-body</param>
    /// <returns>the output <see cref="MemoryStream"/>, position sought to beginning</returns>
    public static MemoryStream DecodeHttpContent(string strContentEncoding, MemoryStream inputStream)
    {
      // Rewinding a seekable stream that sits at a nonzero position lets callers pass a stream
      // they have just finished writing.
      if (inputStream.CanSeek && inputStream.Position != 0L)
      {
        // potential problem spot - older deprecated SL API DownloadStringAsync() doesn't seek position of MemoryStream
        inputStream.Seek(0L, SeekOrigin.Begin);
      }

      MemoryStream outputStream = new MemoryStream();
      // Lowercasing makes header values such as "GZIP" match the cases below. "x-gzip" is treated
      // exactly like gzip.
      string encoding = strContentEncoding.TrimToEmpty().ToLower();
      switch (encoding)
      {
        case "x-gzip":
        case "gzip":
          // This GZipStream constructor does not leave the inner stream open, so disposing it also
          // closes inputStream. The input cannot be reused after a gzip or deflate decode.
          using (GZipStream geezip = new GZipStream(inputStream, CompressionMode.Decompress))
          {
            CopyStream(geezip, outputStream);
          }

          // Rewinding lets the caller read the decompressed bytes from the start.
          outputStream.Seek(0L, SeekOrigin.Begin);
          break;

        case "deflate":
          using (DeflateStream puppy = new DeflateStream(inputStream, CompressionMode.Decompress))
          {
            CopyStream(puppy, outputStream);
            outputStream.Seek(0L, SeekOrigin.Begin);
          }
          break;
        // pass through content, return incoming stream 
        case "identity":
        case "":
          // identity and empty encodings return the same instance, already rewound above, rather
          // than a copy. The new MemoryStream created earlier is left unused.
          outputStream = inputStream;
          break;

        case "compress":
        case "x-compress":
        // compress/x-compress not supported in .NET 4.0 or Silverlight (probably due to COM legacy dependecy)
        default:
          // Any other value, including compress and x-compress, throws NotImplementedException
          // carrying the header text as given.
          throw new NotImplementedException("Content-Encoding type \"{0}\" is not supported.".FormatWith(strContentEncoding));
      }

      return outputStream;
    }

    /// <summary>
    /// Entered form <see cref="MemoryStream"/> to simplify HTTP manipulation.
    /// <see cref="MemoryStream"/> to simplify HTTP manipulation.
    /// 
    /// Encodes en HTTP <B>Content-Encoding</B> type <b>gzip</b>, <b>deflate</b> or <b>plain</b> on a supplied HTTP entity-body.
    /// 
    /// NOTES:
    ///   1. Deprecated Encoding type <code>compress</code> or <code>x-compress</code> are not supported.
    ///   2. Apache/IE will *DECLINE* gzip Content-Encoding, returning identity encoding on an HTTP GET unless the URL ends in a '.' or '/'
    ///      to indicate a directory.
    ///   3. Content-Encoding on an HTTP POST is always honored by Apache/IE.
    /// 
    /// </summary>
    /// <param name="strContentEncoding">the HTTP <b>Content-Encoding</b> value, e.g. <c>"gzip"</c>, <c>"deflate"</c> or , <c>"plain"</c></param>
    /// <param name="inputStream">the <see cref="MemoryStream"/> input, probably from an HTTP response entity-body</param>
    /// <returns>the output <see cref="MemoryStream"/>, position sought to beginning</returns>
    public static MemoryStream EncodeHttpContent(string strContentEncoding, MemoryStream inputStream)
    {
      // Unlike decoding, this method does not rewind the input. Compression reads from
      // inputStream's current position, so callers must position it at the start; a stream left at
      // its end yields an empty compressed body.
      MemoryStream outputStream = new MemoryStream();
      string encoding = strContentEncoding.TrimToEmpty().ToLower();
      switch (encoding)
      {
        case "x-gzip":
        case "gzip":
          // leaveOpen true keeps outputStream usable after the compressor is disposed. Disposing
          // at the end of the using block writes the final compressed block, which is why the seek
          // comes after it.
          using (GZipStream geezip = new GZipStream(outputStream, CompressionMode.Compress, true))
          {
            CopyStream(inputStream, geezip);
          }

          outputStream.Seek(0L, SeekOrigin.Begin);
          break;

        case "deflate":
          using (DeflateStream puppy = new DeflateStream(outputStream, CompressionMode.Compress, true))
          {
            // The deflate path follows the same order as gzip: copy, dispose the compressor so its
            // last block reaches outputStream, then rewind.
            CopyStream(inputStream, puppy);
          }

          outputStream.Seek(0L, SeekOrigin.Begin);
          break;

        // pass through content, return incoming stream 
        case "identity":
        case "":
          // identity and empty encodings return the input instance unchanged and without
          // rewinding.
          outputStream = inputStream;
          break;

        // compress/x-compress not supported in .NET 4.0 or Silverlight (probably due to COM legacy dependecy) 
        case "compress":
        case "x-compress":
        default:
          throw new NotImplementedException("Content-Encoding type \"{0}\" is not supported.".FormatWith(strContentEncoding));
      }

      return outputStream;
    }

    /// <summary>
    /// Writes a successful request hashtable by name value into a multipart HTTP Content-Body POST format.
    /// </summary>
    /// <param name="formContent">the form parts to write, keyed by name</param>
    /// <param name="boundary">the <B>Content-Type</B> <i>boundary=</i> value</param>
    /// <returns>the multipart content, position sought to beginning</returns>
    static MemoryStream WriteMultipartFormContent(Dictionary<string, string> formContent, string boundary)
    {
      MemoryStream memoryStream = new MemoryStream();
      // The writer is flushed but never disposed, because disposing a StreamWriter closes the
      // MemoryStream returned below. new StreamWriter(stream) writes UTF-8 without a byte order
      // mark.
      StreamWriter formBuilder = new StreamWriter(memoryStream);

      formBuilder.Write("--" + boundary);
      // Only values are written and keys are ignored. Each value must therefore already hold its
      // own part headers, blank line and body, which is the form ParseMultipartFormContent stores.
      foreach (string value in formContent.Values)
      {
        formBuilder.WriteLine();
        formBuilder.WriteLine(value);
        formBuilder.Write("--" + boundary);
      }

      // add terminator boundary value
      formBuilder.WriteLine("--");
      // Example with one value "X" and boundary "B": the output is "--B", newline, "X", newline,
      // "--B--", newline. An empty dictionary gives just "--B--" and a newline.
      formBuilder.Flush();

      memoryStream.Seek(0L, SeekOrigin.Begin);
      return memoryStream;
    }

    /// <summary>
    /// <remarks><b>Reference: </b>http://www.ietf.org/rfc/rfc2388.txt</remarks>
    /// 
    /// Parses multipart HTTP Content-Body POST content into its form parts by name.
    /// 
    /// </summary>
    /// <param name="originalContent">the raw multipart content</param>
    /// <param name="boundary">the <B>Content-Type</B> <i>boundary=</i> value</param>
    /// <returns>the form parts keyed by name, with any unnamed content under an empty key</returns>
    static Dictionary<string, string> ParseMultipartFormContent(string originalContent, string boundary)
    {
      Dictionary<string, string> formContent = new Dictionary<string, string>();
      StringBuilder extraContent = new StringBuilder();

      // Splitting on "--" + boundary with empty pieces removed turns "--B\r\nX\r\n--B--\r\n" into
      // "\r\nX\r\n" and "--\r\n". Any text before the first boundary becomes a part of its own.
      string[] parts = originalContent.Split(new string[] { "--" + boundary }, StringSplitOptions.RemoveEmptyEntries);
      // split using "--boundary" from Content-Type header 

      foreach (string part in parts)
      {
        // trap epilogue beginning with "--" and run to end of string = file content
        if (part.StartsWith("--")) break;

        // The "--" piece that follows the closing boundary has already ended the loop, so nothing
        // after it is read.
        int start = 0;
        int end = part.Length;

        // remove newline from start of each part, complicated because multiple RFCs differ
        if (part.StartsWith("\r\n")) start += 2;

        // remove newline from end of each part, complicated because multiple RFCs differ
        if (part.EndsWith("\r\n")) end -= 2;

        // Removing one CRLF from each end turns "\r\nX\r\n" into "X". Only a single pair is
        // removed, and bare LF line endings are kept.
        string data = part.Substring(start, end - start);

        // extract headers
        using (StringReader strReader = new StringReader(data))
        {
          string s = strReader.ReadLine();
          NameValueCollection headers = new NameValueCollection();
          // Header lines are read until the first empty line or the first line without ':'. Each
          // line is split at its first ':' only, so values that contain colons survive.
          while (!string.IsNullOrEmpty(s) && s.Contains(':'))
          {
            string[] pair = s.Split(new char[] { ':' }, 2);
            headers.Add(pair[0].Trim(), pair[1].Trim());

            s = strReader.ReadLine();
          }

          // add form data header section to list
          if (headers["Content-Disposition"] != null)
          {
            // ContentDisposition parses a value such as form-data; name="field". It throws
            // FormatException on text it cannot parse, and that exception reaches the caller.
            ContentDisposition headerContent = new ContentDisposition(headers["Content-Disposition"]);
            if (string.Equals(headerContent.DispositionType, "form-data", StringComparison.OrdinalIgnoreCase)
              && !string.IsNullOrEmpty(headerContent.Parameters["name"]))
            {
              string name = headerContent.Parameters["name"], prior;
              // The stored value is the whole part, headers included, not just the body. A
              // repeated name is appended after "\r\n--" + boundary + "\r\n", so writing it back
              // with WriteMultipartFormContent reproduces both parts.
              formContent[name] = formContent.TryGetValue(name, out prior)
                ? prior + "\r\n--" + boundary + "\r\n" + data
                : data;
              // Named form-data parts skip the extra-content collection below.
              continue;
            }
          }
        }

        // add any epilogue segments as "" to distinguish, should be terminator boundary = "--"
        if (extraContent.Length > 0)
        {
          // Parts without a form-data name, such as a preamble, are collected and rejoined with
          // the boundary between them.
          extraContent.AppendLine("\r\n--" + boundary);
        }
        extraContent.Append(data);
      }

      // The empty key cannot collide with a form field, because parts with an empty name are never
      // stored under a name.
      if (extraContent.Length > 0) formContent.Add(string.Empty, extraContent.ToString());

      return formContent;
    }
    #endregion
  }
}
