/*
 * Holds find clauses that must all match an element and can split them into chained groups.
 * SplitToGroups cuts the clause list at the positions in ChainStops and takes any groupindex
 * clause as that group's Index, which defaults to -1.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.DesktopAutomation.FindExpressions;

namespace ArtOfTest.WebAii.DesktopAutomation.FindExpressions
{
	[Serializable()]
	[DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/2.0.0")]
	public class DesktopFindExpression : Common.FindExpression<DesktopFindClause>
	{
		internal DesktopFindExpressionGroup[] SplitToGroups()
		{
			var groups = new List<DesktopFindExpressionGroup>();
			var current = new List<string>();
			var index = -1;
			var position = 0;
			foreach (DesktopFindClause clause in FindClauses)
			{
				// Position counts every clause, groupindex ones included. For clauses A,
				// groupindex 1 and B with ChainStops {1}, A forms the first group with Index -1,
				// and B lands in the final group with Index 1.
				position++;
				if (clause.Name.StartsWith("groupindex", StringComparison.OrdinalIgnoreCase))
				{
					index = Int32.Parse(clause.Value);
				}
				else
				{
					current.Add(clause.Clause);
					if (ChainStops.Contains(position))
					{
						groups.Add(
							new DesktopFindExpressionGroup
							{
								Expression = new DesktopFindExpression(current.ToArray()),
								Index = index
							});
						current.Clear();
						index = -1;
					}
				}
			}

			// The trailing group is always added, so it is empty when the last clause closed a
			// chain.
			groups.Add(
				new DesktopFindExpressionGroup
				{
					Expression = new DesktopFindExpression(current.ToArray()),
					Index = index
				});

			return groups.ToArray();
		}

		internal virtual bool Matches(DesktopElement element)
		{
			// With no clauses the loop is skipped, and every element matches.
			foreach (DesktopFindClause clause in FindClauses)
			{
				if (!clause.Match(element))
				{
					return false;
				}
			}
			return true;
		}

		public override Type SupportedSearchType
		{
			get { return typeof(string); }
		}

		public override void AddClause(string clause)
		{
			var findClause = new DesktopFindClause(clause);
			FindClauses.Add(findClause);
		}

		public DesktopFindExpression(params string[] clauses) : base(clauses) { }
	}

	internal class DesktopFindExpressionGroup
	{
		public DesktopFindExpression Expression;
		public int Index;
	}
}
