/*
 * Builds FrameworkElement trees from parsed XAML elements through the base builder, and hashes
 * tree text so VisualTree can send the last hash when asking for changes.
 */
using System;
using System.Text;
using ArtOfTest.Common;
using System.Security.Cryptography;
using ArtOfTest.WebAii.Xaml;

namespace ArtOfTest.WebAii.Silverlight
{
    class XamlTreeBuilder : BaseTreeBuilder<FrameworkElement>
    {
        static HashAlgorithm s_HashAlg = HashAlgorithm.Create("SHA1");
        static object s_lock = new object();

        public XamlTreeBuilder(IAutomationHost host) : base(host) { }

        public override FrameworkElement CreateNewElement(ParsedElement parsedElement, IAutomationHost host)
        {
            return new FrameworkElement(parsedElement, host);
        }

        public override void TestRegionDetected(FrameworkElement regionElement)
        {

        }

        public static string GenerateHash(string toHash)
        {
            lock (s_lock)
            {
                // Computes SHA1 over the UTF-8 bytes and returns it as Base64. The one shared
                // HashAlgorithm instance is used under a lock so concurrent callers do not share
                // it mid-computation.
                return Convert.ToBase64String(s_HashAlg.ComputeHash(Encoding.UTF8.GetBytes(toHash)));
            }
        }
    }
}
