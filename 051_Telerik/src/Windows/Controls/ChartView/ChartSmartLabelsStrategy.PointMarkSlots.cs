/*
 * Builds ordered lazy sequences of candidate rectangles where a data point's label may be placed
 * around its point mark. Every candidate keeps the width and height of the given label rectangle
 * and only moves it to offsets above, below, left or right of the mark, nearer offsets before
 * farther ones within each direction. The methods share no state. Three of them take one step size
 * from GetSmartStep and either build offsets from it or pass it on to helpers that produce the
 * sequences.
 */
using System.Collections.Generic;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
	public sealed partial class ChartSmartLabelsStrategy : ChartSmartLabelsStrategyBase
	{
		static IEnumerable<RadRect> GetShrinkedRects(RadRect pointMark, RadRect defaultLabelRect, double distance)
		{
			RadPoint pointCenter = pointMark.Center;
			double width = defaultLabelRect.Width;
			double height = defaultLabelRect.Height;
			// True when the default label lies wholly above the mark (its bottom is above the
			// mark's top), so the upward candidates come first.
			bool isLabelRectVertical = defaultLabelRect.Bottom < pointMark.Y;
			// Despite its name, this is true when the default label lies wholly left of the mark
			// (its right edge is before the mark's X), so the leftward candidates come first.
			bool isLabelRectToTheRight = defaultLabelRect.Right < pointMark.X;
			if (isLabelRectVertical)
			{
				//goUp
				yield return new RadRect(pointCenter.X - width * 0.5, pointMark.Y - 1 * distance - height, width, height);
				yield return new RadRect(pointCenter.X - width * 0.5, pointMark.Y - 2 * distance - height, width, height);
				yield return new RadRect(pointCenter.X - width * 0.5, pointMark.Y - 3 * distance - height, width, height);
			}

			if (isLabelRectToTheRight)
			{
				//go Out
				yield return new RadRect(pointMark.X - 1 * distance - width, pointCenter.Y - height * 0.5, width, height);
				yield return new RadRect(pointMark.X - 2 * distance - width, pointCenter.Y - height * 0.5, width, height);
				yield return new RadRect(pointMark.X - 3 * distance - width, pointCenter.Y - height * 0.5, width, height);
			}

			//goDown
			yield return new RadRect(pointCenter.X - width * 0.5, pointMark.Bottom + 1 * distance, width, height);
			yield return new RadRect(pointCenter.X - width * 0.5, pointMark.Bottom + 2 * distance, width, height);
			yield return new RadRect(pointCenter.X - width * 0.5, pointMark.Bottom + 3 * distance, width, height);

			//the other side
			yield return new RadRect(pointMark.Right + 1 * distance, pointCenter.Y - height * 0.5, width, height);
			yield return new RadRect(pointMark.Right + 2 * distance, pointCenter.Y - height * 0.5, width, height);
			yield return new RadRect(pointMark.Right + 3 * distance, pointCenter.Y - height * 0.5, width, height);

			// Yields the upward triple here only if it was not already yielded at the start, so no
			// direction repeats.
			if (!isLabelRectVertical)
			{
				//goUp
				yield return new RadRect(pointCenter.X - width * 0.5, pointMark.Y - 1 * distance - height, width, height);
				yield return new RadRect(pointCenter.X - width * 0.5, pointMark.Y - 2 * distance - height, width, height);
				yield return new RadRect(pointCenter.X - width * 0.5, pointMark.Y - 3 * distance - height, width, height);
			}

			if (!isLabelRectToTheRight)
			{
				//go Out
				yield return new RadRect(pointMark.X - 1 * distance - width, pointCenter.Y - height * 0.5, width, height);
				yield return new RadRect(pointMark.X - 2 * distance - width, pointCenter.Y - height * 0.5, width, height);
				yield return new RadRect(pointMark.X - 3 * distance - width, pointCenter.Y - height * 0.5, width, height);
			}
		}

		/// <summary>
		/// Yields rings of candidates on all four sides, sliding each candidate sideways along its
		/// side by i * largeStep. Each ring has up to eight rectangles: above and below shifted
		/// right and left, and right and left of the mark shifted up and down. A ring ends the
		/// sequence as soon as none of its candidates passes its closeness test.
		/// </summary>
		static IEnumerable<RadRect> GetShrinkedRects(RadRect pointMark, RadRect defaultLabelRect, int iteration, double smallStep, double largeStep)
		{
			RadPoint pointCenter = pointMark.Center;
			double width = defaultLabelRect.Width;
			double height = defaultLabelRect.Height;
			// Limit on how far a slid candidate may start past the mark's edge. For example,
			// iteration 0 with smallStep 5 gives distance 10, while the candidates sit (iteration
			// + 1) * smallStep, here 5, away from the mark.
			double distance = (iteration + 2) * smallStep;

			int i = 0;

			while (true)
			{
				bool hadEntry = false;

				//go Up
				double rectX = pointCenter.X - width / 2 + i * largeStep;
				double rectY = pointMark.Y - height - (iteration + 1) * smallStep;

				// Example: the mark has X 100 and width 10 (right edge 110), the label width is
				// 20, largeStep is 10 and distance is 10. Then rectX is 95, 105 and 115 for i = 0,
				// 1, 2, giving gaps of -15, -5 and 5, which pass. At i = 3 rectX is 125, the gap
				// is 15, and the candidate is dropped.
				if (rectX - pointMark.Right < distance)
				{
					yield return new RadRect(rectX, rectY, width, height);
					hadEntry = true;
				}

				//go Up
				rectX = pointCenter.X - width / 2 - i * largeStep;
				if (pointMark.X - (rectX + width) < distance)
				{
					yield return new RadRect(rectX, rectY, width, height);
					hadEntry = true;
				}

				//close to the middle
				rectX = pointMark.Right + (iteration + 1) * smallStep;
				rectY = pointCenter.Y - height / 2 - i * largeStep;

				if (pointMark.Y - (rectY + height) < distance)
				{
					yield return new RadRect(rectX, rectY, width, height);
					hadEntry = true;
				}

				//close to the middle
				rectY = pointCenter.Y - height / 2 + i * largeStep;
				if (rectY - pointMark.Bottom < distance)
				{
					yield return new RadRect(rectX, rectY, width, height);
					hadEntry = true;
				}

				//go down
				rectX = pointCenter.X - width / 2 + i * largeStep;
				rectY = pointMark.Bottom + (iteration + 1) * smallStep;
				if (rectX - pointMark.Right < distance)
				{
					yield return new RadRect(rectX, rectY, width, height);
					hadEntry = true;
				}

				//go down
				rectX = pointCenter.X - width / 2 - i * largeStep;
				if (pointMark.X - (rectX + width) < distance)
				{
					yield return new RadRect(rectX, rectY, width, height);
					hadEntry = true;
				}

				//close to the middle
				rectX = pointMark.X - (iteration + 1) * smallStep - width;
				rectY = pointCenter.Y - height / 2 - i * largeStep;

				if (pointMark.Y - (rectY + height) < distance)
				{
					yield return new RadRect(rectX, rectY, width, height);
					hadEntry = true;
				}

				//close to the middle
				rectY = pointCenter.Y - height * 0.5 + i * largeStep;
				if (rectY - pointMark.Bottom < distance)
				{
					yield return new RadRect(rectX, rectY, width, height);
					hadEntry = true;
				}

				// With a positive largeStep every shift grows with i, so each test eventually
				// fails and the loop ends once a ring yields nothing.
				if (hadEntry)
				{
					i++;
				}
				else
				{
					break;
				}
			}
		}

		static IEnumerable<RadRect> GetPreferedPointSlots(RadRect pointMark, RadRect label)
		{
			// The default label position is offered first, ahead of any computed slot.
			yield return label;

			double smartStep = GetSmartStep(pointMark, label);

			foreach (RadRect item in GetPreferedPointSlots(pointMark, label, smartStep))
			{
				yield return item;
			}

			int i = 0;
			// Caps the rings at 10 and keeps their radius within 50. With smartStep 5, i runs from
			// 0 to 5 (i * 10 <= 50). With smartStep 2, the cap of 10 stops it at 9.
			while (i < 10 && i * 2 * smartStep <= 50)
			{
				foreach (RadRect item in GetSlotsInRadius(pointMark, label, i, smartStep, 2 * smartStep))
				{
					yield return item;
				}

				i++;
			}
			// The default rectangle is yielded again, so the sequence both starts and ends with
			// it.
			yield return label;
		}

		static IEnumerable<RadRect> GetRelaxedPointMarkSlots(RadRect pointMark, RadRect label, ConnectorDirection direction)
		{
			double smartStep = GetSmartStep(pointMark, label);
			RadPoint pointCenter = pointMark.Center;

			if (direction == ConnectorDirection.TopRight)
			{
				// The sweep runs diagonally: for each iteration, vertical shifts go from high to
				// low while the horizontal offset grows by 3 steps per shift. For example,
				// iteration 1 yields right offsets of 1, 2 and 3 steps at 2 steps up, then 4, 5
				// and 6 steps at 1 step up. With smartStep 10, only iterations 0 and 1 pass the
				// limit, giving 9 rectangles.
				for (int iteration = 0; iteration < 20 && 3 * iteration * smartStep < 50; ++iteration)
				{
					for (int verticalShift = iteration; verticalShift >= 0; --verticalShift)
					{
						for (int horizontalShift = 1; horizontalShift < 4; ++horizontalShift)
						{
							yield return new RadRect(pointMark.Right + ((iteration - verticalShift) * 3 + horizontalShift) * smartStep, pointMark.Y - label.Height - (verticalShift + 1) * smartStep, label.Width, label.Height);
						}
					}
				}

				// After the sweep, the TopRight branch adds a last candidate one step right of the
				// mark and one step above its top.
				yield return new RadRect(pointMark.Right + smartStep, pointMark.Y - label.Height - smartStep, label.Width, label.Height);
			}

			if (direction == ConnectorDirection.BottomRight)
			{
				for (int iteration = 0; iteration < 20 && 3 * iteration * smartStep < 50; ++iteration)
				{
					for (int verticalShift = iteration; verticalShift >= 0; --verticalShift)
					{
						for (int horizontalShift = 1; horizontalShift < 4; ++horizontalShift)
						{
							yield return new RadRect(pointMark.Right + ((iteration - verticalShift) * 3 + horizontalShift) * smartStep, pointMark.Bottom + (verticalShift + 1) * smartStep, label.Width, label.Height);
						}
					}
				}

				yield return new RadRect(pointMark.Right + smartStep, pointMark.Bottom + smartStep, label.Width, label.Height);
			}

			// Every direction falls through to here; only TopRight and BottomRight get the corner
			// sweeps first. These are rightward candidates, vertically centred on the mark, at 1
			// to 4 steps out.
			for (int i = 1; i < 5 && i * smartStep < 50; ++i)
			{
				yield return new RadRect(pointMark.Right + i * smartStep, pointCenter.Y - label.Height / 2, label.Width, label.Height);
			}

			for (int i = 1; i < 30 && i * smartStep < 50; ++i)
			{
				// Integer division means offsets of 1 and 2 steps yield nothing here. From 3 steps
				// onward, each column adds one more vertical shift, each given as centred, raised
				// and lowered rectangles.
				for (int verticalShift = 0; verticalShift < i / 3; ++verticalShift)
				{
					yield return new RadRect(pointMark.Right + i * smartStep, pointCenter.Y - label.Height / 2, label.Width, label.Height);
					yield return new RadRect(pointMark.Right + i * smartStep, pointCenter.Y - label.Height / 2 - verticalShift * smartStep, label.Width, label.Height);
					yield return new RadRect(pointMark.Right + i * smartStep, pointCenter.Y - label.Height / 2 + verticalShift * smartStep, label.Width, label.Height);
				}
			}

			// Mirrors the rightward candidates on the left side, so each label's right edge sits i
			// steps left of the mark's X.
			for (int i = 1; i < 10 && i * smartStep < 50; ++i)
			{
				yield return new RadRect(pointMark.X - label.Width - i * smartStep, pointCenter.Y - label.Height / 2, label.Width, label.Height);
			}

			for (int i = 1; i < 20 && i * smartStep < 50; ++i)
			{
				for (int verticalShift = 0; verticalShift < i / 3; ++verticalShift)
				{
					yield return new RadRect(pointMark.X - label.Width - i * smartStep, pointCenter.Y - label.Height / 2, label.Width, label.Height);
					yield return new RadRect(pointMark.X - label.Width - i * smartStep, pointCenter.Y - label.Height / 2 - verticalShift * smartStep, label.Width, label.Height);
					yield return new RadRect(pointMark.X - label.Width - i * smartStep, pointCenter.Y - label.Height / 2 + verticalShift * smartStep, label.Width, label.Height);
				}
			}
		}

		static IEnumerable<RadRect> GetBarSeriesSlots(RadRect pointMark, RadRect label, bool isSeriesVertical)
		{
			// The step is computed once and handed to the vertical or horizontal bar helper,
			// chosen by the series orientation.
			double smartStep = GetSmartStep(pointMark, label);

			if (isSeriesVertical)
			{
				foreach (RadRect item in GetVerticalBarSeriesSlots(pointMark, label, smartStep))
				{
					yield return item;
				}
			}
			else
			{
				foreach (RadRect item in GetHorizontalBarSeriesSlots(pointMark, label, smartStep))
				{
					yield return item;
				}
			}
		}
	}
}
