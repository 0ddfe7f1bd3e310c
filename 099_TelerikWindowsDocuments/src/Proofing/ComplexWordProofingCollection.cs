/*
 * Hands out one complex-word proofer per two-letter language code, creating it on the first
 * request and reusing it afterwards.
 */
using System.Collections.Generic;
using System.Globalization;

namespace Telerik.Windows.Documents.Proofing
{
    class ComplexWordProofingCollection
    {
        private Dictionary<string, IComplexWordProofing> proofers;

        public ComplexWordProofingCollection()
        {
            this.proofers = new Dictionary<string, IComplexWordProofing>();
        }

        public IComplexWordProofing GetProofer(CultureInfo culture)
        {
            IComplexWordProofing proofer;
            // The cache key is TwoLetterISOLanguageName, so en-US and en-GB share one instance.
            if (!this.proofers.TryGetValue(culture.TwoLetterISOLanguageName, out proofer))
            {
                // French and Italian get the Romance proofer, but each code caches its own
                // instance. English and every unlisted language get the English proofer.
                switch (culture.TwoLetterISOLanguageName)
                {
                    case "en":
                        proofer = new EnComplexWordProofing();
                        break;
                    case "fr":
                    case "it":
                        proofer = new RomanceComplexWordProofing();
                        break;
                    default:
                        proofer = new EnComplexWordProofing();
                        break;
                }

                this.proofers.Add(culture.TwoLetterISOLanguageName, proofer);
            }

            return proofer;
        }
    }
}
