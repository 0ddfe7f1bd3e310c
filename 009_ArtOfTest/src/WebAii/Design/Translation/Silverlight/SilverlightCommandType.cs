/*
 * Describes Silverlight commands and always reports Silverlight as their technology. The
 * parameterless constructor uses the Silverlight category, and the other constructor accepts any
 * category.
 */
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design;
using ArtOfTest.Common.Design.Translation;

namespace ArtOfTest.WebAii.Design.Translation.Silverlight
{
    public class SilverlightCommandType : CommandTypeBase
    {
        public SilverlightCommandType()
            : base(CommandCategoryType.Silverlight)
        {
        }

        public SilverlightCommandType(CommandCategoryType category)
            : base(category)
        {
        }

       

        public override TechnologyType TechnologyType
        {
            get { return TechnologyType.Silverlight; }
        }
    }
}
