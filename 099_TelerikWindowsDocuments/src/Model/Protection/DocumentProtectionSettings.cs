using System;
using System.ComponentModel;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Whether a document is protected and enforced, in which mode, and the salt, hash, algorithm and spin count of its
    /// password; a change raises PropertyChanged.
    /// </summary>
    public class DocumentProtectionSettings : INotifyPropertyChanged
    {
        private bool enableDocumentProtection;
        private bool enforce;
        private DocumentProtectionMode protectionMode;
        private HashingAlgorithm hashingAlgorithm;
        private int hashingSpinCount;
        private string salt;
        private string passwordHash;

        public DocumentProtectionSettings()
        {
        }

        public DocumentProtectionSettings(DocumentProtectionSettings other)
        {
            this.enableDocumentProtection = other.enableDocumentProtection;
            this.enforce = other.enforce;
            this.protectionMode = other.protectionMode;
            this.hashingAlgorithm = other.hashingAlgorithm;
            this.hashingSpinCount = other.hashingSpinCount;
            this.salt = other.salt;
            this.passwordHash = other.passwordHash;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public bool EnableDocumentProtection
        {
            get { return this.enableDocumentProtection; }
            set { this.Set(ref this.enableDocumentProtection, value, "EnableDocumentProtection"); }
        }

        public bool Enforce
        {
            get { return this.enforce; }
            set { this.Set(ref this.enforce, value, "Enforce"); }
        }

        public DocumentProtectionMode ProtectionMode
        {
            get { return this.protectionMode; }
            set { this.Set(ref this.protectionMode, value, "ProtectionMode"); }
        }

        public HashingAlgorithm HashingAlgorithm
        {
            get { return this.hashingAlgorithm; }
            set { this.Set(ref this.hashingAlgorithm, value, "HashingAlgorithm"); }
        }

        public int HashingSpinCount
        {
            get { return this.hashingSpinCount; }
            set { this.Set(ref this.hashingSpinCount, value, "HashingSpinCount"); }
        }

        public string Salt
        {
            get { return this.salt; }
            set { this.Set(ref this.salt, value, "Salt"); }
        }

        public string PasswordHash
        {
            get { return this.passwordHash; }
            set { this.Set(ref this.passwordHash, value, "PasswordHash"); }
        }

        /// <summary>
        /// Whether the password can be checked: the algorithm is one the protection helper computes.
        /// </summary>
        public bool IsHashingAlgorithmSupported
        {
            get { return Enum.IsDefined(typeof(HashingAlgorithm), this.hashingAlgorithm); }
        }

        private void Set<T>(ref T field, T value, string propertyName)
        {
            if (!object.Equals(field, value))
            {
                field = value;
                PropertyChangedEventHandler handler = this.PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
