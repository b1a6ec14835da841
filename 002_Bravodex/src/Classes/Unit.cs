/*
 * Plain data holder for one display unit's settings; LowerPrecisionId stays -1 unless a coarser
 * entry is linked.
 */
namespace Bravodex.Classes
{
	public class Unit
	{
		// BASIC UNIT
		public int Id { get; set; }
		public bool IsHighPrecision { get; set; }
		public string UserList { get; set; }
		public string Display { get; set; }
		public float Multiplier { get; set; }
		public int Digits { get; set; }
		public float Rounding { get; set; }
		public int LowerPrecisionId { get; set; } = -1;
	}
}
