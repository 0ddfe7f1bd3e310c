/*
 * Ties a find expression to a relative path from a target element. Validate walks the path from
 * the target and succeeds only when it reaches an element that the expression matches. A path is a
 * list of non-zero integers: a negative step climbs that many parents, and a positive step takes
 * that child, counting from one. Both constructors refuse an expression with a hierarchical
 * dependency. FindExpression calls Validate on each constraint once its clauses have matched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace ArtOfTest.Common
{
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/2.0.0")]
    public class HierarchyConstraint
    {
        /// <summary>
        /// Separates path steps. For example, "-1,2" means the parent, then that parent's second
        /// child.
        /// </summary>
        public const char PathSeparator = ',';

        private int[] _pathReference;
        private IFindExpression _expression;

        public HierarchyConstraint(IFindExpression expression, string pathReference)
        {
            _expression = expression;
            ParsePath(pathReference);
            ValidateExpression(_expression);
        }

        /// <summary>
        /// The array is stored as given, without the parsing checks that the string constructor
        /// applies.
        /// </summary>
        public HierarchyConstraint(IFindExpression expression, params int[] pathReference)
        {
            _expression = expression;
            _pathReference = pathReference;
            ValidateExpression(_expression);
        }

        private void ParsePath(string path)
        {
            string[] parts = path.Split(new char[] { HierarchyConstraint.PathSeparator });
            List<int> segments = new List<int>();
            int segment;

            foreach (string part in parts)
            {
                // Zero and non-numeric parts throw. This includes the empty part in "1,,2" and an
                // empty path string.
                if (int.TryParse(part, out segment) && (segment != 0))
                {
                    segments.Add(segment);
                }
                else
                {
                    throw new ArgumentException(string.Format(
                        "Invalid path string: {0} at {1}. Paths must consist of integers separated by a '{2}'. Zeros are not allowed",
                        path,
                        part,
                        HierarchyConstraint.PathSeparator));
                }
            }

            _pathReference = segments.ToArray();
        }

        public IFindExpression Expression
        {
            get { return _expression; }
        }

        [DataMember(Name = @"PathReference")]
        public int[] PathReference
        {
            get { return _pathReference; }
        }

        public bool Validate(ITargetElement target)
        {
            ITargetElement startingElement = HierarchyConstraint.GetElementFromPath(target, _pathReference);
            // A path that leaves the tree yields null, and the constraint then fails.
            return (startingElement != null) && _expression.Match(startingElement);
        }

        private static void ValidateExpression(IFindExpression expression)
        {
            if (expression.HasHierarchicalDependency)
            {
                throw new ArgumentException("Expressions in hierarchy constraints can't have hierarchical dependencies.");
            }
        }

        /// <summary>
        /// The walk stops at the first step that gives null. An empty path returns null, so
        /// Validate fails.
        /// </summary>
        private static ITargetElement GetElementFromPath(ITargetElement referenceNode, int[] pathReference)
        {
            ITargetElement result = null;
            ITargetElement currentNode = referenceNode;

            foreach (int path in pathReference)
            {
                result = HierarchyConstraint.GetNextNode(currentNode, path);
                
                if (result == null)
                {
                    break;
                }

                currentNode = result; 
            }

            return result;
        }

        private static ITargetElement GetNextNode(ITargetElement referenceNode, int path)
        {
            ITargetElement result = null;

            if (path < 0)
            {
                int steps = Math.Abs(path);
                result = referenceNode;

                // Climbing past the root gives null.
                while ((steps > 0) && (result != null))
                {
                    result = result.GetParent();
                    steps --;
                }
            }
            else
            {
                ITargetElement[] children = referenceNode.GetChildren();

                // Steps are one-based: step 2 takes children[1]. A step beyond the child count
                // gives null.
                if ((path - 1) < children.Length)
                {
                    result = children[path - 1];
                }
            }

            return result;
        }
    }
}
