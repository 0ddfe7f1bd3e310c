/*
 * Wraps a RunResultNode for display in a results pane. It exposes the node's friendly name, plus
 * an image and tooltip chosen by the result's PassedResult flag.
 */
using System;

using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.UI
	{
	public class ResultsPaneItem
		{
		private RunResultNode resultNode;
		internal ResultsPaneItem(RunResultNode resultNode)
			{
			this.resultNode = resultNode;
			}

        internal RunResultNode RunResultNode
			{
			get { return resultNode; }
			}

		public byte[] ResultImage
			{
			get
				{
				// Any result not marked passed gets the fail image. ToolTip uses the same test, so
				// the image and text always agree.
				if (!resultNode.RunResult.PassedResult)
					return RunResultNode.TestFailImageBytes;

				return RunResultNode.TestPassImageBytes;
				}
			}

		public string Name
			{
			get { return resultNode.FriendlyName; }
			}

		public string ToolTip
			{
			get
				{
				if (!resultNode.RunResult.PassedResult)
					return "Failed: Double-Click here for further information.";

				return "Passed: No further information is available.";
				}
			}
		}
	}
