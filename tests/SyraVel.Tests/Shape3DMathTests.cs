using System;
using System.Collections.Generic;
using SyraVel;
using Xunit;

public class Shape3DMathTests
{
	[Fact]
	public void FindCircleFitsAKnownArcInATiltedPlane()
	{
		// A 270 degree arc of the circle with centre (3, 4) and radius 5, which starts at the
		// origin, turned 30 degrees about X so that the fit has to find the plane first.
		double tilt = Math.PI / 6;
		double start = Math.Atan2(-4, -3);
		List<double[]> points = new List<double[]>();
		for (int k = 0; k < 12; k++)
		{
			double a = start + k * 1.5 * Math.PI / 11;
			double x = 3 + 5 * Math.Cos(a);
			double y = 4 + 5 * Math.Sin(a);
			points.Add(new double[] { x, y * Math.Cos(tilt), y * Math.Sin(tilt) });
		}

		CircleInfo circle = Shape3DMath.FindCircle(points);

		Assert.Equal(5.0, circle.Radius, 6);
		Assert.Equal(270.0, circle.ArcAngle, 4);
		Assert.Equal(5 * Math.Sqrt(2), circle.ChordLength, 6);
	}
}
