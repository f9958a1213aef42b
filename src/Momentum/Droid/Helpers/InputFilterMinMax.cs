/*
 * Filters edits so the resulting text must parse as an integer between Min and Max, given in
 * either order.
 */
using System;
using Android.Text;
using Java.Lang;

namespace Momentum.Droid.Helpers
{
	public class InputFilterMinMax : Java.Lang.Object, IInputFilter
	{

		public int Min { get; protected set; }
		public int Max { get; protected set; }

		public InputFilterMinMax(int min, int max){
			Min = min;
			Max = max;
		}

		public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
		{
			try
			{
				string prefix = dest.ToString().Substring(0, dstart);
				string inserted = source.ToString();
				string suffix = dest.ToString().Substring(dend);
				string result = prefix + inserted + suffix;
				// Empty or non-numeric text throws here and falls through to the empty return.
				int input = Integer.ParseInt(result);
				if (isInRange(Min, Max, input))
				{
					return null;
				}
			}
			catch (NumberFormatException)
			{
			}
			// An empty result drops the inserted text, while the null returned in range keeps the
			// edit unchanged.
			return (ICharSequence)(new Java.Lang.String(string.Empty));
		}

		private bool isInRange(int first, int second, int value)
		{
			if (second > first){
				return value >= first && value <= second;
			} else { 
				return value >= second && value <= first;
			}
		}
	}
}
