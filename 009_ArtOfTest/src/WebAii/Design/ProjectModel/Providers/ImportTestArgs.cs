/*
 * Carries the source and destination paths for importing a test file, together with its companion
 * resource, image-store and code-behind files. The constructor checks the disk for each companion
 * beside the source and fills the matching destination path and flag only when that file exists.
 */
using System;
using System.IO;
using ArtOfTest.Common.Design.CodeGeneration;

namespace ArtOfTest.WebAii.Design.ProjectModel.Providers
{
    public class ImportTestArgs : EventArgs
    {
        public string FromPath
        {
            get;
            private set;
        }
        public string FromPathResx
        {
            get;
            private set;
        }
        public string FromPathImageStore
        {
            get;
            private set;
        }
        public string FromPathCodeBehind
        {
            get;
            private set;
        }
        public string ToPath
        {
            get;
            private set;
        }
        public string ToPathResx
        {
            get;
            private set;
        }
        public string ToPathImageStore
        {
            get;
            private set;
        }
        public string ToPathCodeBehind
        {
            get;
            private set;
        }
        public bool HasCodeBehind
        {
            get;
            private set;
        }
        public bool HasResourcesFile
        {
            get;
            private set;
        }
        public bool HasImageStoreFile
        {
            get;
            private set;
        }

        public ImportTestArgs(string fromPath, string toPath, bool hasCodeBehind, CodeGenerationLanguage projLanguage)
        {
            FromPath = fromPath;
            ToPath = toPath;
            HasCodeBehind = hasCodeBehind;
            // Keeps the test's own extension so the code-behind name is the full test file name
            // plus a language suffix; for example "a.x" with C# becomes "a.x.cs".
            string oldExtension = Path.GetExtension(fromPath);

            // Resource and image-store paths replace the test extension instead; their destination
            // paths stay null and flags false when the source companion is missing.
            FromPathResx = Path.ChangeExtension(fromPath, ".resx");
            if (File.Exists(FromPathResx))
            {
                HasResourcesFile = true;
                ToPathResx = Path.ChangeExtension(ToPath, ".resx");
            }

            FromPathImageStore = Path.ChangeExtension(fromPath, ".imgstore");
            if (File.Exists(FromPathImageStore))
            {
                HasImageStoreFile = true;
                ToPathImageStore = Path.ChangeExtension(ToPath, ".imgstore");
            }

            if (hasCodeBehind)
            {
                // For any language other than the two handled here, both code-behind paths stay
                // null, and File.Exists(null) returns false, so HasCodeBehind ends false.
                switch (projLanguage)
                {
                    case CodeGenerationLanguage.VisualBasic:
                        FromPathCodeBehind = Path.ChangeExtension(FromPath, oldExtension + ".vb");
                        ToPathCodeBehind = Path.ChangeExtension(ToPath, oldExtension + ".vb");
                        break;
                    case CodeGenerationLanguage.CSharp:
                        FromPathCodeBehind = Path.ChangeExtension(FromPath, oldExtension + ".cs");
                        ToPathCodeBehind = Path.ChangeExtension(ToPath, oldExtension + ".cs");
                        break;
                }
                // Replaces the caller's hasCodeBehind value with whether the source code-behind
                // file actually exists.
                HasCodeBehind = File.Exists(FromPathCodeBehind);
            }
        }
    }
}
