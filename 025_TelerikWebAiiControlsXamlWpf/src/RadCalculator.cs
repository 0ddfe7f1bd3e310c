namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	using System;
	using ArtOfTest.WebAii.Controls.HtmlControls;
	using ArtOfTest.WebAii.Core;
	using ArtOfTest.WebAii.Silverlight;
	using ArtOfTest.WebAii.Silverlight.UI;
	using Wpf = ArtOfTest.WebAii.Controls.Xaml.Wpf;

	/// <summary>
	/// Represents the RadCalculator control.
	/// </summary>
	public class RadCalculator : ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentControl, IRadCalculator
	{
		/// <summary>
		/// Constructs a RadCalculator instance.
		/// </summary>
		public RadCalculator()
		{
		}
		#region Parts

		/// <summary>
		/// Gets a RadButton instance corresponding to the Input0_Button element.
		/// </summary>
		public RadButton Input0Button
		{
			get { return this.Find.ByName<RadButton>("input0_Button"); }
		}

		/// <summary>
		/// Gets a RadButton instance corresponding to the Input1_Button element.
		/// </summary>
		public RadButton Input1Button
		{
			get { return this.Find.ByName<RadButton>("input1_Button"); }
		}

		/// <summary>
		/// Gets a RadButton instance corresponding to the Input2_Button element.
		/// </summary>
		public RadButton Input2Button
		{
			get { return this.Find.ByName<RadButton>("input2_Button"); }
		}

		/// <summary>
		/// Gets a RadButton instance corresponding to the Input3_Button element.
		/// </summary>
		public RadButton Input3Button
		{
			get { return this.Find.ByName<RadButton>("input3_Button"); }
		}

		/// <summary>
		/// Gets a RadButton instance corresponding to the Input4_Button element.
		/// </summary>
		public RadButton Input4Button
		{
			get { return this.Find.ByName<RadButton>("input4_Button"); }
		}

		/// <summary>
		/// Gets a RadButton instance corresponding to the Input5_Button element.
		/// </summary>
		public RadButton Input5Button
		{
			get { return this.Find.ByName<RadButton>("input5_Button"); }
		}

		/// <summary>
		/// Gets a RadButton instance corresponding to the Input6_Button element.
		/// </summary>
		public RadButton Input6Button
		{
			get { return this.Find.ByName<RadButton>("input6_Button"); }
		}

		/// <summary>
		/// Gets a RadButton instance corresponding to the Input7_Button element.
		/// </summary>
		public RadButton Input7Button
		{
			get { return this.Find.ByName<RadButton>("input7_Button"); }
		}

		/// <summary>
		/// Gets a RadButton instance corresponding to the Input8_Button element.
		/// </summary>
		public RadButton Input8Button
		{
			get { return this.Find.ByName<RadButton>("input8_Button"); }
		}

		/// <summary>
		/// Gets a RadButton instance corresponding to the Input9_Button element.
		/// </summary>
		public RadButton Input9Button
		{
			get { return this.Find.ByName<RadButton>("input9_Button"); }
		}

		/// <summary>
		/// Gets a RadButton instance corresponding to the FloatingPoint_Button element.
		/// </summary>
		public RadButton DecimalSeparatorButton
		{
			get { return this.Find.ByName<RadButton>("FloatingPoint_Button"); }
		}

		/// <summary>
		/// Gets a RadButton instance corresponding to the Add_Button element.
		/// </summary>
		public RadButton AddButton
		{
			get { return this.Find.ByName<RadButton>("Add_Button"); }
		}

		/// <summary>
		/// Gets a RadButton instance corresponding to the Subtract_Button element.
		/// </summary>
		public RadButton SubtractButton
		{
			// The template part name is spelled "Substract", and lookups must use that spelling to
			// find the button.
			get { return this.Find.ByName<RadButton>("Substract_Button"); }
		}

		/// <summary>
		/// Gets a RadButton instance corresponding to the Multiply_Button element.
		/// </summary>
		public RadButton MultiplyButton
		{
			get { return this.Find.ByName<RadButton>("Multiply_Button"); }
		}

		/// <summary>
		/// Gets a RadButton instance corresponding to the Divide_Button element.
		/// </summary>
		public RadButton DivideButton
		{
			get { return this.Find.ByName<RadButton>("Divide_Button"); }
		}

		/// <summary>
		/// Gets a RadButton instance corresponding to the Equals_Button element.
		/// </summary>
		public RadButton EqualButton
		{
			get { return this.Find.ByName<RadButton>("Equals_Button"); }
		}

		/// <summary>
		/// Gets a RadButton instance corresponding to the Reciprocal_Button element.
		/// </summary>
		public RadButton ReciprocalButton
		{
			get { return this.Find.ByName<RadButton>("Reciprocal_Button"); }
		}

		/// <summary>
		/// Gets a RadButton instance corresponding to the Percent_Button element.
		/// </summary>
		public RadButton PercentButton
		{
			get { return this.Find.ByName<RadButton>("Percent_Button"); }
		}

		/// <summary>
		/// Gets a RadButton instance corresponding to the Delete_Button element.
		/// </summary>
		public RadButton DeleteButton
		{
			get { return this.Find.ByName<RadButton>("Delete_Button"); }
		}

		/// <summary>
		/// Gets a RadButton instance corresponding to the ClearInput_Button element.
		/// </summary>
		public RadButton ClearInputButton
		{
			get { return this.Find.ByName<RadButton>("ClearInput_Button"); }
		}

		/// <summary>
		/// Gets a RadButton instance corresponding to the ClearEverything_Button element.
		/// </summary>
		public RadButton ClearButton
		{
			// The ClearButton property maps to the clear-everything part, while ClearInputButton
			// clears only the current entry.
			get { return this.Find.ByName<RadButton>("ClearEverything_Button"); }
		}

		/// <summary>
		/// Gets a RadButton instance corresponding to the Negate_Button element.
		/// </summary>
		public RadButton NegateButton
		{
			get { return this.Find.ByName<RadButton>("Negate_Button"); }
		}

		/// <summary>
		/// Gets a RadButton instance corresponding to the SquareRoot_Button element.
		/// </summary>
		public RadButton SquareRootButton
		{
			get { return this.Find.ByName<RadButton>("SquareRoot_Button"); }
		}

		/// <summary>
		/// Gets a RadButton instance corresponding to the Mc_Button element.
		/// </summary>
		public RadButton MemoryClearButton
		{
			get { return this.Find.ByName<RadButton>("Mc_Button"); }
		}

		/// <summary>
		/// Gets a RadButton instance corresponding to the Mr_Button element.
		/// </summary>
		public RadButton MemoryRecallButton
		{
			get { return this.Find.ByName<RadButton>("Mr_Button"); }
		}

		/// <summary>
		/// Gets a RadButton instance corresponding to the Ms_Button element.
		/// </summary>
		public RadButton MemoryStoreButton
		{
			get { return this.Find.ByName<RadButton>("Ms_Button"); }
		}

		/// <summary>
		/// Gets a RadButton instance corresponding to the Mplus_Button element.
		/// </summary>
		public RadButton MemoryPlusButton
		{
			get { return this.Find.ByName<RadButton>("Mplus_Button"); }
		}

		/// <summary>
		/// Gets a RadButton instance corresponding to the Mminus_Button element.
		/// </summary>
		public RadButton MemoryMinusButton
		{
			get { return this.Find.ByName<RadButton>("Mminus_Button"); }
		}

		/// <summary>
		/// Gets the text of the DisplayTextBox element.
		/// </summary>
		public string DisplayText
		{
			get
			{
				// A missing display gives an empty string rather than an exception, unlike the
				// button lookups in Perform.
				Wpf.TextBox textBox = this.Find.ByName<Wpf.TextBox>("DisplayTextBox");
				return textBox == null ? String.Empty : textBox.Text;
			}
		}

		/// <summary>
		/// Gets the text of the HistoryTextBox element.
		/// </summary>
		public string HistoryText
		{
			get
			{
				// Same empty-string fallback as DisplayText when the history box is absent.
				Wpf.TextBox textBox = this.Find.ByName<Wpf.TextBox>("HistoryTextBox");
				return textBox == null ? String.Empty : textBox.Text;
			}
		}

		#endregion Parts

		#region Methods

		/// <summary>
		/// Performs a calculator operation by pressing its corresponding button.
		/// </summary>
		/// <param name="operation">The CalculatorOperation to perform.</param>
		public void Perform(CalculatorOperation operation)
		{
			// Stays null both for an enum value with no case and for a case whose button is
			// missing from the template; both end in the same exception.
			FrameworkElement button = null;

			switch (operation)
			{
				#region Inputs

				case CalculatorOperation.Input_0:
					button = this.Input0Button;
					break;

				case CalculatorOperation.Input_1:
					button = this.Input1Button;
					break;

				case CalculatorOperation.Input_2:
					button = this.Input2Button;
					break;

				case CalculatorOperation.Input_3:
					button = this.Input3Button;
					break;

				case CalculatorOperation.Input_4:
					button = this.Input4Button;
					break;

				case CalculatorOperation.Input_5:
					button = this.Input5Button;
					break;

				case CalculatorOperation.Input_6:
					button = this.Input6Button;
					break;

				case CalculatorOperation.Input_7:
					button = this.Input7Button;
					break;

				case CalculatorOperation.Input_8:
					button = this.Input8Button;
					break;

				case CalculatorOperation.Input_9:
					button = this.Input9Button;
					break;

				case CalculatorOperation.DecimalSeparator:
					button = this.DecimalSeparatorButton;
					break;

				#endregion Inputs

				#region Operations

				case CalculatorOperation.Add:
					button = this.AddButton;
					break;

				case CalculatorOperation.Subtract:
					button = this.SubtractButton;
					break;

				case CalculatorOperation.Multiply:
					button = this.MultiplyButton;
					break;

				case CalculatorOperation.Divide:
					button = this.DivideButton;
					break;

				case CalculatorOperation.Equal:
					button = this.EqualButton;
					break;

				case CalculatorOperation.Reciprocal:
					button = this.ReciprocalButton;
					break;

				case CalculatorOperation.Percent:
					button = this.PercentButton;
					break;

				#endregion Operations

				#region Clears

				case CalculatorOperation.Delete:
					button = this.DeleteButton;
					break;
				case CalculatorOperation.ClearInput:
					button = this.ClearInputButton;
					break;
				// Clear maps to the clear-everything button, not the clear-input one.
				case CalculatorOperation.Clear:
					button = this.ClearButton;
					break;

				#endregion Clears

				#region Misc

				case CalculatorOperation.Negate:
					button = this.NegateButton;
					break;
				case CalculatorOperation.SquareRoot:
					button = this.SquareRootButton;
					break;

				#endregion Misc

				#region MemoryOperations

				case CalculatorOperation.MemoryClear:
					button = this.MemoryClearButton;
					break;
				case CalculatorOperation.MemoryRecall:
					button = this.MemoryRecallButton;
					break;
				case CalculatorOperation.MemoryStore:
					button = this.MemoryStoreButton;
					break;
				case CalculatorOperation.MemoryPlus:
					button = this.MemoryPlusButton;
					break;
				case CalculatorOperation.MemoryMinus:
					button = this.MemoryMinusButton;
					break;

				#endregion MemoryOperations
			}

			// Covers both an unknown operation and a template without the matching button part.
			if (button == null)
			{
				throw new NotSupportedException(String.Format("Unsupported calculator operation {0}!", operation));
			}

			// Clicks through simulated user input, so the calculator must be visible and enabled.
			button.User.Click();
		}

		#endregion Methods

		#region HelperMethods

		/// <summary>
		/// The explicit interface members only forward to the public ones so both access paths
		/// behave the same.
		/// </summary>
		void IRadCalculator.Perform(CalculatorOperation operation)
		{
			Perform(operation);
		}

		IRadButton IRadCalculator.Input0Button
		{
			get { return this.Input0Button; }
		}

		IRadButton IRadCalculator.Input1Button
		{
			get { return this.Input1Button; }
		}

		IRadButton IRadCalculator.Input2Button
		{
			get { return this.Input2Button; }
		}

		IRadButton IRadCalculator.Input3Button
		{
			get { return this.Input3Button; }
		}

		IRadButton IRadCalculator.Input4Button
		{
			get { return this.Input4Button; }
		}

		IRadButton IRadCalculator.Input5Button
		{
			get { return this.Input5Button; }
		}

		IRadButton IRadCalculator.Input6Button
		{
			get { return this.Input6Button; }
		}

		IRadButton IRadCalculator.Input7Button
		{
			get { return this.Input7Button; }
		}

		IRadButton IRadCalculator.Input8Button
		{
			get { return this.Input8Button; }
		}

		IRadButton IRadCalculator.Input9Button
		{
			get { return this.Input9Button; }
		}

		IRadButton IRadCalculator.DecimalSeparatorButton
		{
			get { return this.DecimalSeparatorButton; }
		}

		IRadButton IRadCalculator.AddButton
		{
			get { return this.AddButton; }
		}

		IRadButton IRadCalculator.SubtractButton
		{
			get { return this.SubtractButton; }
		}

		IRadButton IRadCalculator.MultiplyButton
		{
			get { return this.MultiplyButton; }
		}

		IRadButton IRadCalculator.DivideButton
		{
			get { return this.DivideButton; }
		}

		IRadButton IRadCalculator.EqualButton
		{
			get { return this.EqualButton; }
		}

		IRadButton IRadCalculator.ReciprocalButton
		{
			get { return this.ReciprocalButton; }
		}

		IRadButton IRadCalculator.PercentButton
		{
			get { return this.PercentButton; }
		}

		IRadButton IRadCalculator.DeleteButton
		{
			get { return this.DeleteButton; }
		}

		IRadButton IRadCalculator.ClearInputButton
		{
			get { return this.ClearInputButton; }
		}

		/// <summary>
		/// Returns the clear-everything button, as the public ClearButton does.
		/// </summary>
		IRadButton IRadCalculator.ClearButton
		{
			get { return this.ClearButton; }
		}

		IRadButton IRadCalculator.NegateButton
		{
			get { return this.NegateButton; }
		}

		IRadButton IRadCalculator.SquareRootButton
		{
			get { return this.SquareRootButton; }
		}

		IRadButton IRadCalculator.MemoryClearButton
		{
			get { return this.MemoryClearButton; }
		}

		IRadButton IRadCalculator.MemoryRecallButton
		{
			get { return this.MemoryRecallButton; }
		}

		IRadButton IRadCalculator.MemoryStoreButton
		{
			get { return this.MemoryStoreButton; }
		}

		IRadButton IRadCalculator.MemoryPlusButton
		{
			get { return this.MemoryPlusButton; }
		}

		IRadButton IRadCalculator.MemoryMinusButton
		{
			get { return this.MemoryMinusButton; }
		}

		/// <summary>
		/// Inherits the empty-string fallback of DisplayText.
		/// </summary>
		string IRadCalculator.DisplayText
		{
			get { return this.DisplayText; }
		}

		string IRadCalculator.HistoryText
		{
			get { return this.HistoryText; }
		}

		#endregion HelperMethods
	}
}
