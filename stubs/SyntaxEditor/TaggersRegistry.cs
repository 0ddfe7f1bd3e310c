// Stands in for the tagger registry of the WPF control suite's syntax editor: it keeps the taggers
// registered for each tag type.
using System;
using System.Collections.Generic;

using Telerik.Windows.SyntaxEditor.Core.Tagging;

namespace Telerik.Windows.Controls.SyntaxEditor.Tagging
{
    public class TaggersRegistry
    {
        private readonly Dictionary<Type, List<object>> taggers = new Dictionary<Type, List<object>>();

        public void RegisterTagger<T>(ITagger<T> tagger) where T : ITag
        {
            List<object> list;
            if (!this.taggers.TryGetValue(typeof(T), out list))
            {
                list = new List<object>();
                this.taggers.Add(typeof(T), list);
            }

            if (!list.Contains(tagger))
            {
                list.Add(tagger);
            }
        }
    }
}
