/*
 * Measurement modes numbered consecutively from 0x00 to 0x10, seventeen in all; the explicit
 * values fix each mode's number.
 */
namespace Bravodex.Classes {
	public enum BravodexModeEnum {
		SmallObject	 		= 0x00,
		LargeObject 		= 0x01,
		SmallSpace 			= 0x02,
		LargeSpace 			= 0x03,
		HeightDifference 	= 0x04,
		Angle 				= 0x05,
		InclineAngle 		= 0x06,
		Level 				= 0x07,
		PlumbLine 			= 0x08,
		Gradient 			= 0x09,
		DistanceLevel 		= 0x0A,
		DistancePlumb 		= 0x0B,
		Box3D 				= 0x0C,
		PipeRun 			= 0x0D,
		Circle				= 0x0E,
		WallThickness		= 0x0F,
		Area2D 				= 0x10
	}
}
