using System;
using System.Collections.Generic;

namespace Telerik.Windows.Documents.Utils
{
    /// <summary>
    /// Counts nested BeginUpdate/EndUpdate pairs.
    /// </summary>
    internal class BeginEndCounter
    {
        public int BeginUpdateCounter { get; private set; }

        public bool IsUpdateInProgress
        {
            get
            {
                return this.BeginUpdateCounter > 0;
            }
        }

        public virtual void BeginUpdate()
        {
            this.BeginUpdateCounter++;
        }

        /// <summary>
        /// Ends one level; an EndUpdate without a BeginUpdate throws.
        /// </summary>
        public virtual void EndUpdate()
        {
            if (this.BeginUpdateCounter == 0)
            {
                throw new InvalidOperationException("EndUpdate without BeginUpdate.");
            }

            this.BeginUpdateCounter--;
        }
    }

    /// <summary>
    /// A BeginEndCounter that gives each open level its own identifier, so that what was recorded at a level
    /// can be told apart from what was recorded at an earlier level of the same depth.
    /// </summary>
    internal class BeginEndCounterWithLevelIdentifiers : BeginEndCounter
    {
        private readonly Stack<Guid> levelIds = new Stack<Guid>();

        /// <summary>
        /// The identifier of the innermost open level; Guid.Empty when none is open.
        /// </summary>
        public Guid LevelId
        {
            get
            {
                return this.levelIds.Count > 0 ? this.levelIds.Peek() : Guid.Empty;
            }
        }

        public override void BeginUpdate()
        {
            base.BeginUpdate();
            this.levelIds.Push(Guid.NewGuid());
        }

        public override void EndUpdate()
        {
            base.EndUpdate();
            this.levelIds.Pop();
        }
    }
}
