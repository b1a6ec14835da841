using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using App;
using Xunit;

public class CurveFitterTests
{
	// Shape3DMath.FindCircle reaches AttitudeMath, which reads the missing embedded resources, so
	// the fitter is driven here with a circle model of the same shape as Shape3DMath's.
	[Fact]
	public void FitFindsTheCentreAndRadiusOfAKnownArc()
	{
		List<double[]> points = new List<double[]>();
		for (int k = 0; k < 12; k++)
		{
			double a = k * 1.5 * Math.PI / 11;
			points.Add(new double[] { 3 + 5 * Math.Cos(a), 4 + 5 * Math.Sin(a) });
		}
		MPFitLib.mp_func circle = (p, fvec, dvec, prv) =>
		{
			for (int i = 0; i < points.Count; i++)
			{
				fvec[i] = Math.Sqrt(Math.Pow(points[i][0] - p[0], 2) + Math.Pow(points[i][1] - p[1], 2)) - p[2];
			}
			return 0;
		};
		double[] x = { 1, 1, 1 };
		SimulationState res = new SimulationState(3);

		int status = CurveFitter.Fit(circle, points.Count, 3, x, null, null, null, ref res, null);

		Assert.True(status > 0);
		Assert.Equal(3.0, x[0], 6);
		Assert.Equal(4.0, x[1], 6);
		Assert.Equal(5.0, x[2], 6);
		Assert.True(res.Mean < 1e-12);
	}

	// A parameter pushed against its limit stays there while the others go on to their best fit.
	// WorkingState's initialisers read the missing embedded resources, so its arrays are set here.
	[Fact]
	public void FitGoesOnWithTheOthersWhenAParameterReachesItsLimit()
	{
		MPFitLib.mp_func line = (p, fvec, dvec, prv) =>
		{
			for (int i = 0; i < 5; i++)
			{
				fvec[i] = p[0] * i + p[1] - (2 * i + 1);
			}
			return 0;
		};
		WorkingState slope = (WorkingState)RuntimeHelpers.GetUninitializedObject(typeof(WorkingState));
		slope.Indices = new[] { 0, 1 };
		slope.Values = new[] { 0, 1.5 };
		double[] x = { 0, 0 };
		SimulationState res = new SimulationState(2);

		int status = CurveFitter.Fit(line, 5, 2, x, new[] { slope, null }, null, null, ref res, null);

		Assert.InRange(status, 1, 4);
		Assert.Equal(1.5, x[0], 9);
		Assert.Equal(2.0, x[1], 6);
		Assert.Equal(2.5, res.Mean, 6);
	}

	[Fact]
	public void FitRefusesFewerResidualsThanParameters()
	{
		SimulationState res = new SimulationState(3);
		Assert.Equal(0, CurveFitter.Fit((p, f, d, v) => 0, 2, 3, new double[3], null, null, null, ref res, null));
	}
}
