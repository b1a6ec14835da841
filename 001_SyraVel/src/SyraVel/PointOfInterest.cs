using System;

namespace SyraVel
{
    /// <summary>
    /// Point of interest. Often turns, changes in elevation.
    /// </summary>
	public class PointOfInterest
	{
		private int stepNumber;
		private SyraVel.PoIType type;

		/// <summary>
		/// Parameterless constructor leaves StepNumber at 0 and Type at the enum's default value
		/// until set.
		/// </summary>
		public PointOfInterest ()
		{
		}

		/// <summary>
		/// No range check; any int, including negative, is stored as given.
		/// </summary>
		public int StepNumber {
			get {
				return stepNumber;
			}
			set {
				stepNumber = value;
			}
		}

		public PoIType Type {
			get {
				return type;
			}
			set {
				type = value;
			}
		}
	}
}
