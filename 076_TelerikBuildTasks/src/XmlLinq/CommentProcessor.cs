/*
 * Emits only comments marked as public and reports every other comment as consumed. Non-comment
 * input returns false and is left to other processors.
 */
using System;
using System.Xml.Linq;

namespace Telerik.BuildTasks.XmlLinq
{
    internal sealed class CommentProcessor : Processor<XObject>
    {
        protected internal override bool Process(XObject input, XNode output)
        {
            var commentInput = input as XComment;
            if (commentInput != null)
            {
                var comment = commentInput.Value.Trim();
                if (comment.StartsWith("PUBLIC:"))
                {
                    // For example "PUBLIC:  note " becomes the comment text " note ", with exactly
                    // one space on each side.
                    string publicComment = string.Format(" {0} ", comment.Substring("PUBLIC:".Length).Trim());
                    XComment output_comment = new XComment(publicComment);
                    Context.Output(output_comment, output);
                }

                return true;
            }

            return false;
        }
    }
}
