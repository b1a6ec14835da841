/*
 * Static quaternion, vector and matrix helpers that work on plain double arrays to build, combine,
 * interpolate and propagate attitude quaternions and to turn them into Euler angles or rotation
 * matrices. Array sizes, loop bounds, component positions and most numeric constants are fetched
 * at call time through EmbeddedResources.ReadInt and ReadDouble, so the component layout is set by
 * those reads. Higher-level methods chain the lower ones: Normalize wraps Norm;
 * QuaternionRelative, PropagateAttitude, QuaternionPower and QuaternionPowerByMode build small
 * quaternions and combine them with QuaternionMultiply before normalizing. No state is shared
 * between calls, and array results are newly allocated. Failures appear as exceptions from
 * indexing, from the dimension checks in the matrix helpers or from Math.Sign on NaN, or as NaN
 * and infinity from division and inverse trigonometry.
 */
using System;

namespace App
{
  /// <summary>
  /// Vectors and quaternions are double[] and matrices double[,], so lengths are only checked where
  /// the code compares GetLength values or derives its bounds from an input's Length.
  /// </summary>
  internal static class AttitudeMath
  {
    /// <summary>
    /// Equals 180/π, so multiplying radians by it gives degrees; for example, 0.5235987755982988 ×
    /// 57.29577951308232 ≈ 30.
    /// </summary>
    internal const double DegreesPerRadian = 57.29577951308232;

    internal const double SmallThreshold = 0.1;

    /// <summary>
    /// Thirty degrees expressed in radians: 30 / DegreesPerRadian = 0.5235987755982988, which is
    /// π/6.
    /// </summary>
    internal const double ThirtyDegrees = 0.5235987755982988;

    /// <summary>
    /// Returns Math.Sqrt of a read starting value plus the Math.Pow terms of the elements the loop
    /// visits. The bound is vector.Length, so any length is accepted, and an empty array yields the
    /// square root of the starting value alone.
    /// </summary>
    internal static double Norm(double[] vector)
    {
      int length = vector.Length;
      double sum = EmbeddedResources.ReadDouble(53730);
      for (int i = EmbeddedResources.ReadInt(53738);
        i < length;
        i += EmbeddedResources.ReadInt(53750))
      {
        sum += Math.Pow(vector[i], EmbeddedResources.ReadDouble(53742));
      }
      return Math.Sqrt(sum);
    }

    /// <summary>
    /// Divides each visited element by Norm(vector) and writes the result into a new array of the
    /// same length, so the input is left unchanged and skipped elements stay 0.0. A zero norm
    /// produces IEEE results instead of an exception: NaN for 0/0 and ±Infinity otherwise.
    /// </summary>
    internal static double[] Normalize(double[] vector)
    {
      int length = vector.Length;
      double norm = Norm(vector);
      double[] result = new double[length];
      for (int i = EmbeddedResources.ReadInt(53754);
        i < length;
        i += EmbeddedResources.ReadInt(53758))
      {
        result[i] = vector[i] / norm;
      }
      return result;
    }

    /// <summary>
    /// Unlike AddVectors, both the output length and the loop bound are fixed read values rather
    /// than taken from the inputs. Either operand shorter than that bound therefore throws
    /// IndexOutOfRangeException, and elements beyond it are ignored.
    /// </summary>
    internal static double[] Sum(double[] left, double[] right)
    {
      double[] result = new double[EmbeddedResources.ReadInt(53762)];
      for (int i = EmbeddedResources.ReadInt(53766);
        i < EmbeddedResources.ReadInt(53774);
        i += EmbeddedResources.ReadInt(53770))
      {
        result[i] = left[i] + right[i];
      }
      return result;
    }

    /// <summary>
    /// First forms left − right. If the Norm of that difference exceeds a read threshold, each slot
    /// the second loop visits is rewritten as (−left) − right, which is the difference taken
    /// against the negated left operand. Only the first difference is tested; the rewritten one is
    /// returned without being compared to it.
    /// </summary>
    internal static double[] QuaternionDelta(double[] left, double[] right)
    {
      double[] result = new double[EmbeddedResources.ReadInt(53778)];
      for (int i = EmbeddedResources.ReadInt(53782);
        i < EmbeddedResources.ReadInt(53790);
        i += EmbeddedResources.ReadInt(53786))
      {
        result[i] = left[i] - right[i];
      }
      if (Norm(result) > EmbeddedResources.ReadDouble(53794))
      {
        for (int i = EmbeddedResources.ReadInt(53802);
          i < EmbeddedResources.ReadInt(53810);
          i += EmbeddedResources.ReadInt(53806))
        {
          result[i] = -left[i] - right[i];
        }
      }
      return result;
    }

    /// <summary>
    /// Each output slot is a signed sum of four left × right products, and the slots and operand
    /// positions are all read values. The sign pattern differs from slot to slot. Callers such as
    /// QuaternionRelative, PropagateAttitude and QuaternionPower pass their operands in a fixed
    /// order that their results depend on.
    /// </summary>
    internal static double[] QuaternionMultiply(double[] left, double[] right)
    {
      double[] result = new double[EmbeddedResources.ReadInt(53814)];
      result[EmbeddedResources.ReadInt(53818)] =
        left[EmbeddedResources.ReadInt(53822)] * right[EmbeddedResources.ReadInt(53826)] -
        left[EmbeddedResources.ReadInt(53830)] * right[EmbeddedResources.ReadInt(53834)] -
        left[EmbeddedResources.ReadInt(53838)] * right[EmbeddedResources.ReadInt(53842)] -
        left[EmbeddedResources.ReadInt(53846)] * right[EmbeddedResources.ReadInt(53850)];
      result[EmbeddedResources.ReadInt(53854)] =
        left[EmbeddedResources.ReadInt(53858)] * right[EmbeddedResources.ReadInt(53862)] +
        left[EmbeddedResources.ReadInt(53866)] * right[EmbeddedResources.ReadInt(53870)] +
        left[EmbeddedResources.ReadInt(53874)] * right[EmbeddedResources.ReadInt(53878)] -
        left[EmbeddedResources.ReadInt(53882)] * right[EmbeddedResources.ReadInt(53886)];
      result[EmbeddedResources.ReadInt(53890)] =
        left[EmbeddedResources.ReadInt(53894)] * right[EmbeddedResources.ReadInt(53898)] -
        left[EmbeddedResources.ReadInt(53902)] * right[EmbeddedResources.ReadInt(53906)] +
        left[EmbeddedResources.ReadInt(53910)] * right[EmbeddedResources.ReadInt(53914)] +
        left[EmbeddedResources.ReadInt(53918)] * right[EmbeddedResources.ReadInt(53922)];
      result[EmbeddedResources.ReadInt(53926)] =
        left[EmbeddedResources.ReadInt(53930)] * right[EmbeddedResources.ReadInt(53934)] +
        left[EmbeddedResources.ReadInt(53938)] * right[EmbeddedResources.ReadInt(53942)] -
        left[EmbeddedResources.ReadInt(53946)] * right[EmbeddedResources.ReadInt(53950)] +
        left[EmbeddedResources.ReadInt(53954)] * right[EmbeddedResources.ReadInt(53958)];
      return result;
    }

    /// <summary>
    /// Accumulates Math.Pow of left's visited entries into normSquared, builds four signed product
    /// sums with a sign pattern different from QuaternionMultiply's, and divides the visited slots
    /// by normSquared. Only left's entries feed the divisor, so a left that drives normSquared to
    /// zero makes those slots infinite or NaN.
    /// </summary>
    internal static double[] QuaternionProductNormalized(double[] left, double[] right)
    {
      double[] result = new double[EmbeddedResources.ReadInt(53962)];
      double normSquared = EmbeddedResources.ReadDouble(53966);
      for (int i = EmbeddedResources.ReadInt(53974);
        i < EmbeddedResources.ReadInt(53990);
        i += EmbeddedResources.ReadInt(53986))
      {
        normSquared += Math.Pow(left[i], EmbeddedResources.ReadDouble(53978));
      }
      result[EmbeddedResources.ReadInt(53994)] =
        left[EmbeddedResources.ReadInt(53998)] * right[EmbeddedResources.ReadInt(54002)] +
        left[EmbeddedResources.ReadInt(54006)] * right[EmbeddedResources.ReadInt(54010)] +
        left[EmbeddedResources.ReadInt(54014)] * right[EmbeddedResources.ReadInt(54018)] +
        left[EmbeddedResources.ReadInt(54022)] * right[EmbeddedResources.ReadInt(54026)];
      result[EmbeddedResources.ReadInt(54030)] =
        left[EmbeddedResources.ReadInt(54034)] * right[EmbeddedResources.ReadInt(54038)] -
        left[EmbeddedResources.ReadInt(54042)] * right[EmbeddedResources.ReadInt(54046)] -
        left[EmbeddedResources.ReadInt(54050)] * right[EmbeddedResources.ReadInt(54054)] +
        left[EmbeddedResources.ReadInt(54058)] * right[EmbeddedResources.ReadInt(54062)];
      result[EmbeddedResources.ReadInt(54066)] =
        left[EmbeddedResources.ReadInt(54070)] * right[EmbeddedResources.ReadInt(54074)] +
        left[EmbeddedResources.ReadInt(54078)] * right[EmbeddedResources.ReadInt(54082)] -
        left[EmbeddedResources.ReadInt(54086)] * right[EmbeddedResources.ReadInt(54090)] -
        left[EmbeddedResources.ReadInt(54094)] * right[EmbeddedResources.ReadInt(54098)];
      result[EmbeddedResources.ReadInt(54102)] =
        left[EmbeddedResources.ReadInt(54106)] * right[EmbeddedResources.ReadInt(54110)] -
        left[EmbeddedResources.ReadInt(54114)] * right[EmbeddedResources.ReadInt(54118)] +
        left[EmbeddedResources.ReadInt(54122)] * right[EmbeddedResources.ReadInt(54126)] -
        left[EmbeddedResources.ReadInt(54130)] * right[EmbeddedResources.ReadInt(54134)];
      for (int i = EmbeddedResources.ReadInt(54138);
        i < EmbeddedResources.ReadInt(54146);
        i += EmbeddedResources.ReadInt(54142))
      {
        result[i] /= normSquared;
      }
      return result;
    }

    /// <summary>
    /// Math.Abs discards the sign of the dot product, and Math.Min caps it at a read bound before
    /// Math.Acos, which returns NaN for arguments above 1. The Acos result, in radians, is then
    /// multiplied by a read factor.
    /// </summary>
    internal static double QuaternionAngle(double[] left, double[] right)
    {
      return Math.Acos(Math.Min(Math.Abs(Dot(left, right)), EmbeddedResources.ReadDouble(54150))) *
        EmbeddedResources.ReadDouble(54158);
    }

    /// <summary>
    /// Performs the same per-element division as ScaleVector, but the output length and bound are
    /// fixed read values rather than vector.Length. A zero divisor yields infinities or NaN, not an
    /// exception.
    /// </summary>
    internal static double[] DivideByScalar(double[] vector, double divisor)
    {
      double[] result = new double[EmbeddedResources.ReadInt(54166)];
      for (int i = EmbeddedResources.ReadInt(54170);
        i < EmbeddedResources.ReadInt(54178);
        i += EmbeddedResources.ReadInt(54174))
      {
        result[i] = vector[i] / divisor;
      }
      return result;
    }

    /// <summary>
    /// Sums products over a fixed read range, starting from a read initial value, so entries beyond
    /// that range contribute nothing. DotQuaternion has the same shape with its own reads.
    /// </summary>
    internal static double Dot(double[] left, double[] right)
    {
      double sum = EmbeddedResources.ReadDouble(54182);
      for (int i = EmbeddedResources.ReadInt(54190);
        i < EmbeddedResources.ReadInt(54198);
        i += EmbeddedResources.ReadInt(54194))
      {
        sum += left[i] * right[i];
      }
      return sum;
    }

    /// <summary>
    /// Normalizes copies of both inputs, takes their DotQuaternion, and tests it against two read
    /// thresholds before any other work. No logarithm is taken. The general result is built from
    /// the three ComplexProduct values and the dot, then normalized.
    /// </summary>
    internal static double[] QuaternionLogarithmicMean(double[] first, double[] second)
    {
      double[] firstUnit = Normalize(first);
      double[] secondUnit = Normalize(second);
      double dot = DotQuaternion(firstUnit, secondUnit);
      // The upper test runs first, so if a dot satisfied both thresholds this branch would win.
      // The returned array has only one read slot set; the rest stay 0.0.
      if (dot > EmbeddedResources.ReadDouble(54202))
      {
        double[] identity = new double[EmbeddedResources.ReadInt(54210)];
        identity[EmbeddedResources.ReadInt(54214)] = EmbeddedResources.ReadDouble(54218);
        return identity;
      }
      if (dot < EmbeddedResources.ReadDouble(54226))
      {
        double[] opposite = new double[EmbeddedResources.ReadInt(54234)];
        opposite[EmbeddedResources.ReadInt(54238)] = EmbeddedResources.ReadDouble(54242);
        return opposite;
      }
      // Copied into result at a read offset, so the offset decides which slots hold the
      // cross-shaped values.
      double[] cross = ComplexProduct(firstUnit, secondUnit);
      double[] result = new double[EmbeddedResources.ReadInt(54250)];
      for (int i = EmbeddedResources.ReadInt(54254);
        i < EmbeddedResources.ReadInt(54266);
        i += EmbeddedResources.ReadInt(54262))
      {
        result[EmbeddedResources.ReadInt(54258) + i] = cross[i];
      }
      // This write comes after the copy loop, so if the offset placed a copied value in this slot,
      // the read constant plus dot replaces it.
      result[EmbeddedResources.ReadInt(54270)] = EmbeddedResources.ReadDouble(54274) + dot;
      result = Normalize(result);
      return result;
    }

    /// <summary>
    /// Uses the same sum-of-products pattern as Dot but with its own read range and initial value.
    /// QuaternionLogarithmicMean and ProjectOnto use this one, so changing Dot does not affect
    /// them.
    /// </summary>
    internal static double DotQuaternion(double[] first, double[] second)
    {
      double sum = EmbeddedResources.ReadDouble(54282);
      for (int i = EmbeddedResources.ReadInt(54290);
        i < EmbeddedResources.ReadInt(54298);
        i += EmbeddedResources.ReadInt(54294))
      {
        sum += first[i] * second[i];
      }
      return sum;
    }

    /// <summary>
    /// Builds three slots, each a difference of two left × right products at read positions, which
    /// is the shape of a three-component cross product.
    /// </summary>
    internal static double[] ComplexProduct(double[] left, double[] right)
    {
      double[] result = new double[EmbeddedResources.ReadInt(54302)];
      result[EmbeddedResources.ReadInt(54306)] =
        left[EmbeddedResources.ReadInt(54310)] * right[EmbeddedResources.ReadInt(54314)] -
        left[EmbeddedResources.ReadInt(54318)] * right[EmbeddedResources.ReadInt(54322)];
      result[EmbeddedResources.ReadInt(54326)] =
        left[EmbeddedResources.ReadInt(54330)] * right[EmbeddedResources.ReadInt(54334)] -
        left[EmbeddedResources.ReadInt(54338)] * right[EmbeddedResources.ReadInt(54342)];
      result[EmbeddedResources.ReadInt(54346)] =
        left[EmbeddedResources.ReadInt(54350)] * right[EmbeddedResources.ReadInt(54354)] -
        left[EmbeddedResources.ReadInt(54358)] * right[EmbeddedResources.ReadInt(54362)];
      return result;
    }

    /// <summary>
    /// Works on normalized copies, so from and to are never modified even though start may be
    /// negated below. Fractions under the lower read bound or over the upper one return those
    /// copies directly and skip the trigonometry.
    /// </summary>
    internal static double[] SphericalInterpolate(double[] from,
      double[] to, double fraction)
    {
      double[] start = Normalize(from);
      double[] end = Normalize(to);
      if (fraction < EmbeddedResources.ReadDouble(54366))
      {
        return start;
      }
      if (fraction > EmbeddedResources.ReadDouble(54374))
      {
        return end;
      }
      double cosine = Dot(start, end);
      double startWeight;
      double endWeight;
      // A cosine below the read threshold negates every visited slot of start and the cosine
      // itself. The blend then runs between end and the sign-flipped start.
      if (cosine < EmbeddedResources.ReadDouble(54382))
      {
        for (int i = EmbeddedResources.ReadInt(54390);
          i < EmbeddedResources.ReadInt(54398);
          i += EmbeddedResources.ReadInt(54394))
        {
          start[i] = -start[i];
        }
        cosine = -cosine;
      }
      // Above the read cosine threshold the weights become the linear pair (read constant −
      // fraction, fraction). This avoids dividing by a sine that shrinks toward zero as the inputs
      // coincide.
      if (cosine > EmbeddedResources.ReadDouble(54402))
      {
        startWeight = EmbeddedResources.ReadDouble(54410) - fraction;
        endWeight = fraction;
      }
      else
      {
        // sine comes from the cosine through Math.Sqrt of a read constant minus cosine squared,
        // and angle from Atan2(sine, cosine). For instance, Atan2(1, 0) is π/2, and at fraction
        // 0.5 endWeight is Math.Sin(π/4) ≈ 0.7071 times inverseSine.
        double sine = Math.Sqrt(EmbeddedResources.ReadDouble(54418) - cosine * cosine);
        double angle = Math.Atan2(sine, cosine);
        double inverseSine = EmbeddedResources.ReadDouble(54426) / sine;
        startWeight = Math.Sin((EmbeddedResources.ReadDouble(54434) - fraction) * angle) * inverseSine;
        endWeight = Math.Sin(fraction * angle) * inverseSine;
      }
      // Four slots are blended independently from start and end at read positions, and the blend
      // is returned without renormalizing.
      double[] result = new double[EmbeddedResources.ReadInt(54442)];
      result[EmbeddedResources.ReadInt(54446)] =
        startWeight * start[EmbeddedResources.ReadInt(54450)] +
        endWeight * end[EmbeddedResources.ReadInt(54454)];
      result[EmbeddedResources.ReadInt(54458)] =
        startWeight * start[EmbeddedResources.ReadInt(54462)] +
        endWeight * end[EmbeddedResources.ReadInt(54466)];
      result[EmbeddedResources.ReadInt(54470)] =
        startWeight * start[EmbeddedResources.ReadInt(54474)] +
        endWeight * end[EmbeddedResources.ReadInt(54478)];
      result[EmbeddedResources.ReadInt(54482)] =
        startWeight * start[EmbeddedResources.ReadInt(54486)] +
        endWeight * end[EmbeddedResources.ReadInt(54490)];
      return result;
    }

    /// <summary>
    /// Builds the conjugate by copying one read slot of quaternion and negating the slots the loop
    /// visits. Embeds vector into pure, with one slot set to a read value and the rest copied from
    /// vector at a read offset. Multiplies these in the chosen order, then returns the slice of the
    /// product at another read offset.
    /// </summary>
    internal static double[] QuaternionRelative(double[] vector,
      double[] quaternion, bool inverse = false)
    {
      double[] conjugate = new double[EmbeddedResources.ReadInt(54494)];
      conjugate[EmbeddedResources.ReadInt(54498)] =
        quaternion[EmbeddedResources.ReadInt(54502)];
      for (int i = EmbeddedResources.ReadInt(54506);
        i < EmbeddedResources.ReadInt(54514);
        i += EmbeddedResources.ReadInt(54510))
      {
        conjugate[i] = -quaternion[i];
      }
      double[] pure = new double[EmbeddedResources.ReadInt(54518)];
      pure[EmbeddedResources.ReadInt(54522)] = EmbeddedResources.ReadDouble(54526);
      for (int i = EmbeddedResources.ReadInt(54534);
        i < EmbeddedResources.ReadInt(54546);
        i += EmbeddedResources.ReadInt(54542))
      {
        // Reads vector at i minus a read offset, so vector only needs to cover the shifted range.
        // An offset that walks past either array throws IndexOutOfRangeException.
        pure[i] = vector[i - EmbeddedResources.ReadInt(54538)];
      }
      double[] rotated;
      // The two branches differ only in which side quaternion and conjugate take: the default is
      // quaternion × (pure × conjugate), and inverse is conjugate × (pure × quaternion).
      if (!inverse)
      {
        double[] partial = QuaternionMultiply(pure, conjugate);
        rotated = QuaternionMultiply(quaternion, partial);
      }
      else
      {
        double[] partial = QuaternionMultiply(pure, quaternion);
        rotated = QuaternionMultiply(conjugate, partial);
      }
      double[] result = new double[EmbeddedResources.ReadInt(54550)];
      for (int i = EmbeddedResources.ReadInt(54554);
        i < EmbeddedResources.ReadInt(54566);
        i += EmbeddedResources.ReadInt(54562))
      {
        result[i] = rotated[i + EmbeddedResources.ReadInt(54558)];
      }
      return result;
    }

    /// <summary>
    /// The length comes from first, so extra elements of second are ignored and a shorter second
    /// throws IndexOutOfRangeException. Compare Sum, which uses a fixed read length.
    /// </summary>
    internal static double[] AddVectors(double[] first,
      double[] second)
    {
      int length = first.Length;
      double[] result = new double[length];
      for (int i = EmbeddedResources.ReadInt(54570);
        i < length;
        i += EmbeddedResources.ReadInt(54574))
      {
        result[i] = first[i] + second[i];
      }
      return result;
    }

    /// <summary>
    /// The length comes from first, as in AddVectors, and each visited slot is first minus second.
    /// </summary>
    internal static double[] SubtractVectors(double[] first,
      double[] second)
    {
      int length = first.Length;
      double[] result = new double[length];
      for (int i = EmbeddedResources.ReadInt(54578);
        i < length;
        i += EmbeddedResources.ReadInt(54582))
      {
        result[i] = first[i] - second[i];
      }
      return result;
    }

    /// <summary>
    /// Each visited element is divided by divisor, not multiplied. To scale up, pass the
    /// reciprocal: a divisor of 0.5 doubles every value.
    /// </summary>
    internal static double[] ScaleVector(double[] vector,
      double divisor)
    {
      int length = vector.Length;
      double[] result = new double[length];
      for (int i = EmbeddedResources.ReadInt(54586);
        i < length;
        i += EmbeddedResources.ReadInt(54590))
      {
        result[i] = vector[i] / divisor;
      }
      return result;
    }

    /// <summary>
    /// Normalizes direction, takes DotQuaternion of vector with that unit direction, and returns
    /// that scalar times each element of the unit direction. The result is sized to vector.Length,
    /// so unitDirection must be at least that long or the fill loop throws.
    /// </summary>
    internal static double[] ProjectOnto(double[] vector,
      double[] direction)
    {
      double[] unitDirection = Normalize(direction);
      Normalize(vector);
      double length = DotQuaternion(vector, unitDirection);
      int count = vector.Length;
      double[] result = new double[count];
      for (int i = EmbeddedResources.ReadInt(54594);
        i < count;
        i += EmbeddedResources.ReadInt(54598))
      {
        result[i] = length * unitDirection[i];
      }
      return result;
    }

    /// <summary>
    /// Extension method called as matrix.MultiplyByVector(v). Row and column counts come from
    /// GetLength with read dimension indices, and a column count that differs from vector.Length
    /// throws with message 1422 from EmbeddedStrings.
    /// </summary>
    internal static double[] MultiplyByVector(this double[,] matrix,
      double[] vector)
    {
      int rows = matrix.GetLength(EmbeddedResources.ReadInt(54602));
      int columns = matrix.GetLength(EmbeddedResources.ReadInt(54606));
      int length = vector.Length;
      if (columns != length)
      {
        throw new Exception(EmbeddedStrings.ReadString(1422));
      }
      double[] result = new double[rows];
      for (int i = EmbeddedResources.ReadInt(54610);
        i < rows;
        i += EmbeddedResources.ReadInt(54622))
      {
        for (int j = EmbeddedResources.ReadInt(54614);
          j < columns;
          j += EmbeddedResources.ReadInt(54618))
        {
          // Relies on new double[] starting every slot at 0.0, so each result[i] ends as the sum
          // of that row's products with vector.
          result[i] += matrix[i, j] * vector[j];
        }
      }
      return result;
    }

    /// <summary>
    /// Requires left's column count to equal right's row count; otherwise the same message as
    /// MultiplyByVector is thrown. For example, if left reports 2 rows and 3 columns and right 3
    /// and 4, the result has 2 rows and 4 columns.
    /// </summary>
    internal static double[,] MultiplyByMatrix(this double[,] left,
      double[,] right)
    {
      int leftRows = left.GetLength(EmbeddedResources.ReadInt(54626));
      int leftColumns = left.GetLength(EmbeddedResources.ReadInt(54630));
      int rightRows = right.GetLength(EmbeddedResources.ReadInt(54634));
      int rightColumns = right.GetLength(EmbeddedResources.ReadInt(54638));
      if (leftColumns != rightRows)
      {
        throw new Exception(EmbeddedStrings.ReadString(1422));
      }
      // The result comes from CreateMatrix, so the += below accumulates onto whatever value
      // CreateMatrix filled in, unlike MultiplyByVector's fresh array.
      double[,] result = CreateMatrix(leftRows, rightColumns);
      for (int i = EmbeddedResources.ReadInt(54642);
        i < leftRows;
        i += EmbeddedResources.ReadInt(54662))
      {
        for (int j = EmbeddedResources.ReadInt(54646);
          j < rightColumns;
          j += EmbeddedResources.ReadInt(54658))
        {
          for (int k = EmbeddedResources.ReadInt(54650);
            k < leftColumns;
            k += EmbeddedResources.ReadInt(54654))
          {
            result[i, j] += left[i, k] * right[k, j];
          }
        }
      }
      return result;
    }

    /// <summary>
    /// Fills each visited cell with one read value. AddMatrices and Transpose overwrite the cells
    /// they visit, while MultiplyByMatrix adds onto the fill. A negative size throws
    /// OverflowException from the array allocation.
    /// </summary>
    internal static double[,] CreateMatrix(int rows,
      int columns)
    {
      double[,] result = new double[rows, columns];
      for (int i = EmbeddedResources.ReadInt(54666);
        i < rows;
        i += EmbeddedResources.ReadInt(54686))
      {
        for (int j = EmbeddedResources.ReadInt(54670);
          j < columns;
          j += EmbeddedResources.ReadInt(54682))
        {
          result[i, j] = EmbeddedResources.ReadDouble(54674);
        }
      }
      return result;
    }

    /// <summary>
    /// Both the row and the column counts must match, or the exception with message 1505 is thrown.
    /// Each visited cell is then assigned the sum, so CreateMatrix's fill value survives only in
    /// cells the loops skip.
    /// </summary>
    internal static double[,] AddMatrices(double[,] left,
      double[,] right)
    {
      int leftRows = left.GetLength(EmbeddedResources.ReadInt(54690));
      int leftColumns = left.GetLength(EmbeddedResources.ReadInt(54694));
      int rightRows = right.GetLength(EmbeddedResources.ReadInt(54698));
      int rightColumns = right.GetLength(EmbeddedResources.ReadInt(54702));
      if (leftColumns != rightColumns || leftRows != rightRows)
      {
        throw new Exception(EmbeddedStrings.ReadString(1505));
      }
      double[,] result = CreateMatrix(leftRows, leftColumns);
      for (int i = EmbeddedResources.ReadInt(54706);
        i < leftRows;
        i += EmbeddedResources.ReadInt(54718))
      {
        for (int j = EmbeddedResources.ReadInt(54710);
          j < leftColumns;
          j += EmbeddedResources.ReadInt(54714))
        {
          result[i, j] = left[i, j] + right[i, j];
        }
      }
      return result;
    }

    /// <summary>
    /// Allocates a columns × rows matrix through CreateMatrix and writes result[j, i] = matrix[i,
    /// j], so a 2×3 input yields a 3×2 output.
    /// </summary>
    internal static double[,] Transpose(double[,] matrix)
    {
      int rows = matrix.GetLength(EmbeddedResources.ReadInt(54722));
      int columns = matrix.GetLength(EmbeddedResources.ReadInt(54726));
      double[,] result = CreateMatrix(columns, rows);
      for (int i = EmbeddedResources.ReadInt(54730);
        i < rows;
        i += EmbeddedResources.ReadInt(54742))
      {
        for (int j = EmbeddedResources.ReadInt(54734);
          j < columns;
          j += EmbeddedResources.ReadInt(54738))
        {
          result[j, i] = matrix[i, j];
        }
      }
      return result;
    }

    /// <summary>
    /// Every ellipsoid, gravity and rotation parameter is a local read value. latitude is divided
    /// by degreesPerRadian before any Math.Sin, so callers pass it in the unit that divisor
    /// converts from. height enters the result linearly and through one power term.
    /// </summary>
    internal static double[] ComputeEllipsoidTerms(double latitude,
      double height)
    {
      double[] result = new double[EmbeddedResources.ReadInt(54746)];
      double semiMajorAxis = EmbeddedResources.ReadDouble(54750);
      double semiMinorAxis = EmbeddedResources.ReadDouble(54758);
      double eccentricity = EmbeddedResources.ReadDouble(54766);
      double flattening = EmbeddedResources.ReadDouble(54774);
      double gravitationalConstant = EmbeddedResources.ReadDouble(54782);
      double angularVelocity = EmbeddedResources.ReadDouble(54790);
      double degreesPerRadian = EmbeddedResources.ReadDouble(54798);
      latitude /= degreesPerRadian;
      double sinSquared = Math.Pow(Math.Sin(latitude),
        EmbeddedResources.ReadDouble(54806));
      // normalGravity scales a read constant by (a + b·sinSquared) / √(c −
      // eccentricity²·sinSquared), so it varies with latitude only through sinSquared.
      double normalGravity = EmbeddedResources.ReadDouble(54814) *
        (EmbeddedResources.ReadDouble(54822) +
         EmbeddedResources.ReadDouble(54830) * sinSquared) /
        Math.Sqrt(EmbeddedResources.ReadDouble(54838) -
                  eccentricity * eccentricity * sinSquared);
      // This slot is a read factor times height times Math.Sin of a read multiple of latitude, so
      // it is 0 at zero height. The next slot is a fixed read value.
      result[EmbeddedResources.ReadInt(54846)] =
        EmbeddedResources.ReadDouble(54850) *
        height * Math.Sin(EmbeddedResources.ReadDouble(54858) * latitude);
      result[EmbeddedResources.ReadInt(54866)] =
        EmbeddedResources.ReadDouble(54870);
      // Multiplies normalGravity by a bracket made of three parts: a constant; a term linear in
      // height whose coefficient combines flattening, sinSquared, angularVelocity, semiMajorAxis,
      // semiMinorAxis and gravitationalConstant; and a power of height over a power of
      // semiMajorAxis.
      result[EmbeddedResources.ReadInt(54878)] = normalGravity * (EmbeddedResources.ReadDouble(54882) -
        EmbeddedResources.ReadDouble(54890) / semiMajorAxis *
        (EmbeddedResources.ReadDouble(54898) +
         flattening * (EmbeddedResources.ReadDouble(54906) - EmbeddedResources.ReadDouble(54914) * sinSquared) +
         Math.Pow(angularVelocity, EmbeddedResources.ReadDouble(54922)) *
         Math.Pow(semiMajorAxis, EmbeddedResources.ReadDouble(54930)) *
         semiMinorAxis / gravitationalConstant) *
        height +
        EmbeddedResources.ReadDouble(54938) *
        Math.Pow(height, EmbeddedResources.ReadDouble(54946)) /
        Math.Pow(semiMajorAxis, EmbeddedResources.ReadDouble(54954)));
      return result;
    }

    /// <summary>
    /// Divides each of three angles by a read divisor, then builds four slots. Each slot is a
    /// triple cosine-and-sine product plus or minus its complementary triple. Math.Cos and Math.Sin
    /// take radians, so the angles must be in radians after that division.
    /// </summary>
    internal static double[] EulerToQuaternion(double[] angles)
    {
      double[] result = new double[EmbeddedResources.ReadInt(54962)];
      double halfYaw = angles[EmbeddedResources.ReadInt(54966)] /
        EmbeddedResources.ReadDouble(54970);
      double halfPitch = angles[EmbeddedResources.ReadInt(54978)] /
        EmbeddedResources.ReadDouble(54982);
      double halfRoll = angles[EmbeddedResources.ReadInt(54990)] /
        EmbeddedResources.ReadDouble(54994);
      result[EmbeddedResources.ReadInt(55002)] =
        Math.Cos(halfYaw) * Math.Cos(halfPitch) * Math.Cos(halfRoll) +
        Math.Sin(halfYaw) * Math.Sin(halfPitch) * Math.Sin(halfRoll);
      result[EmbeddedResources.ReadInt(55006)] =
        Math.Cos(halfYaw) * Math.Cos(halfPitch) * Math.Sin(halfRoll) -
        Math.Sin(halfYaw) * Math.Sin(halfPitch) * Math.Cos(halfRoll);
      result[EmbeddedResources.ReadInt(55010)] =
        Math.Cos(halfYaw) * Math.Sin(halfPitch) * Math.Cos(halfRoll) +
        Math.Sin(halfYaw) * Math.Cos(halfPitch) * Math.Sin(halfRoll);
      result[EmbeddedResources.ReadInt(55014)] =
        Math.Sin(halfYaw) * Math.Cos(halfPitch) * Math.Cos(halfRoll) -
        Math.Cos(halfYaw) * Math.Sin(halfPitch) * Math.Sin(halfRoll);
      return result;
    }

    /// <summary>
    /// Two slots come from Math.Atan2 of a scaled product sum against a read constant minus two
    /// scaled squares, so they span the full circle. The middle slot comes from Math.Asin, which
    /// returns NaN if its argument lies outside [−1, 1].
    /// </summary>
    internal static double[] QuaternionToEuler(double[] quaternion)
    {
      double[] result = new double[EmbeddedResources.ReadInt(55018)];
      result[EmbeddedResources.ReadInt(55022)] =
        Math.Atan2(EmbeddedResources.ReadDouble(55026) *
                   (quaternion[EmbeddedResources.ReadInt(55034)] * quaternion[EmbeddedResources.ReadInt(55038)] +
                    quaternion[EmbeddedResources.ReadInt(55042)] * quaternion[EmbeddedResources.ReadInt(55046)]),
          EmbeddedResources.ReadDouble(55050) -
          EmbeddedResources.ReadDouble(55058) *
          Math.Pow(quaternion[EmbeddedResources.ReadInt(55066)], EmbeddedResources.ReadDouble(55070)) -
          EmbeddedResources.ReadDouble(55078) *
          Math.Pow(quaternion[EmbeddedResources.ReadInt(55086)], EmbeddedResources.ReadDouble(55090)));
      result[EmbeddedResources.ReadInt(55098)] = Math.Asin(
        EmbeddedResources.ReadDouble(55102) *
        (quaternion[EmbeddedResources.ReadInt(55110)] * quaternion[EmbeddedResources.ReadInt(55114)] -
         quaternion[EmbeddedResources.ReadInt(55118)] * quaternion[EmbeddedResources.ReadInt(55122)]));
      result[EmbeddedResources.ReadInt(55126)] =
        Math.Atan2(EmbeddedResources.ReadDouble(55130) *
                   (quaternion[EmbeddedResources.ReadInt(55138)] * quaternion[EmbeddedResources.ReadInt(55142)] +
                    quaternion[EmbeddedResources.ReadInt(55146)] * quaternion[EmbeddedResources.ReadInt(55150)]),
          EmbeddedResources.ReadDouble(55154) -
          EmbeddedResources.ReadDouble(55162) *
          Math.Pow(quaternion[EmbeddedResources.ReadInt(55170)], EmbeddedResources.ReadDouble(55174)) -
          EmbeddedResources.ReadDouble(55182) *
          Math.Pow(quaternion[EmbeddedResources.ReadInt(55190)], EmbeddedResources.ReadDouble(55194)));
      return result;
    }

    /// <summary>
    /// Three cells are signed sums of four Math.Pow terms, and six cells are a read factor times a
    /// sum or difference of two component products. Each cell is written at read positions, and any
    /// cell never written stays 0.0.
    /// </summary>
    internal static double[,] QuaternionToMatrix(double[] quaternion)
    {
      double[,] result = new double[EmbeddedResources.ReadInt(55202),
        EmbeddedResources.ReadInt(55206)];
      result[EmbeddedResources.ReadInt(55210), EmbeddedResources.ReadInt(55214)] =
        Math.Pow(quaternion[EmbeddedResources.ReadInt(55218)], EmbeddedResources.ReadDouble(55222)) +
        Math.Pow(quaternion[EmbeddedResources.ReadInt(55230)], EmbeddedResources.ReadDouble(55234)) -
        Math.Pow(quaternion[EmbeddedResources.ReadInt(55242)], EmbeddedResources.ReadDouble(55246)) -
        Math.Pow(quaternion[EmbeddedResources.ReadInt(55254)], EmbeddedResources.ReadDouble(55258));
      result[EmbeddedResources.ReadInt(55266), EmbeddedResources.ReadInt(55270)] =
        EmbeddedResources.ReadDouble(55274) *
        (quaternion[EmbeddedResources.ReadInt(55282)] * quaternion[EmbeddedResources.ReadInt(55286)] +
         quaternion[EmbeddedResources.ReadInt(55290)] * quaternion[EmbeddedResources.ReadInt(55294)]);
      result[EmbeddedResources.ReadInt(55298), EmbeddedResources.ReadInt(55302)] =
        EmbeddedResources.ReadDouble(55306) *
        (quaternion[EmbeddedResources.ReadInt(55314)] * quaternion[EmbeddedResources.ReadInt(55318)] -
         quaternion[EmbeddedResources.ReadInt(55322)] * quaternion[EmbeddedResources.ReadInt(55326)]);
      result[EmbeddedResources.ReadInt(55330), EmbeddedResources.ReadInt(55334)] =
        EmbeddedResources.ReadDouble(55338) *
        (quaternion[EmbeddedResources.ReadInt(55346)] * quaternion[EmbeddedResources.ReadInt(55350)] -
         quaternion[EmbeddedResources.ReadInt(55354)] * quaternion[EmbeddedResources.ReadInt(55358)]);
      result[EmbeddedResources.ReadInt(55362), EmbeddedResources.ReadInt(55366)] =
        Math.Pow(quaternion[EmbeddedResources.ReadInt(55370)], EmbeddedResources.ReadDouble(55374)) -
        Math.Pow(quaternion[EmbeddedResources.ReadInt(55382)], EmbeddedResources.ReadDouble(55386)) +
        Math.Pow(quaternion[EmbeddedResources.ReadInt(55394)], EmbeddedResources.ReadDouble(55398)) -
        Math.Pow(quaternion[EmbeddedResources.ReadInt(55406)], EmbeddedResources.ReadDouble(55410));
      result[EmbeddedResources.ReadInt(55418), EmbeddedResources.ReadInt(55422)] =
        EmbeddedResources.ReadDouble(55426) *
        (quaternion[EmbeddedResources.ReadInt(55434)] * quaternion[EmbeddedResources.ReadInt(55438)] +
         quaternion[EmbeddedResources.ReadInt(55442)] * quaternion[EmbeddedResources.ReadInt(55446)]);
      result[EmbeddedResources.ReadInt(55450), EmbeddedResources.ReadInt(55454)] =
        EmbeddedResources.ReadDouble(55458) *
        (quaternion[EmbeddedResources.ReadInt(55466)] * quaternion[EmbeddedResources.ReadInt(55470)] +
         quaternion[EmbeddedResources.ReadInt(55474)] * quaternion[EmbeddedResources.ReadInt(55478)]);
      result[EmbeddedResources.ReadInt(55482), EmbeddedResources.ReadInt(55486)] =
        EmbeddedResources.ReadDouble(55490) *
        (quaternion[EmbeddedResources.ReadInt(55498)] * quaternion[EmbeddedResources.ReadInt(55502)] -
         quaternion[EmbeddedResources.ReadInt(55506)] * quaternion[EmbeddedResources.ReadInt(55510)]);
      result[EmbeddedResources.ReadInt(55514), EmbeddedResources.ReadInt(55518)] =
        Math.Pow(quaternion[EmbeddedResources.ReadInt(55522)], EmbeddedResources.ReadDouble(55526)) -
        Math.Pow(quaternion[EmbeddedResources.ReadInt(55534)], EmbeddedResources.ReadDouble(55538)) -
        Math.Pow(quaternion[EmbeddedResources.ReadInt(55546)], EmbeddedResources.ReadDouble(55550)) +
        Math.Pow(quaternion[EmbeddedResources.ReadInt(55558)], EmbeddedResources.ReadDouble(55562));
      return result;
    }

    /// <summary>
    /// Reads four cells for two Atan2 calls and one cell for a negated Asin. The Asin slot stays
    /// within [−π/2, π/2], and a cell outside [−1, 1] gives NaN there.
    /// </summary>
    internal static double[] MatrixToEuler(double[,] rotation)
    {
      double[] result = new double[EmbeddedResources.ReadInt(55570)];
      result[EmbeddedResources.ReadInt(55574)] = Math.Atan2(
        rotation[EmbeddedResources.ReadInt(55578), EmbeddedResources.ReadInt(55582)],
        rotation[EmbeddedResources.ReadInt(55586), EmbeddedResources.ReadInt(55590)]);
      result[EmbeddedResources.ReadInt(55594)] = -Math.Asin(
        rotation[EmbeddedResources.ReadInt(55598), EmbeddedResources.ReadInt(55602)]);
      result[EmbeddedResources.ReadInt(55606)] = Math.Atan2(
        rotation[EmbeddedResources.ReadInt(55610), EmbeddedResources.ReadInt(55614)],
        rotation[EmbeddedResources.ReadInt(55618), EmbeddedResources.ReadInt(55622)]);
      return result;
    }

    /// <summary>
    /// Builds an orientation from a direction and a heading as a chain of quaternions: a tilt set
    /// by how far the unit direction leaves one read component, a turn from two components divided
    /// by horizontalNorm, an optional correction, and a heading applied last on the left. Each
    /// half-angle term uses a √((c ∓ value) / d) form with read constants.
    /// </summary>
    internal static double[] QuaternionPower(double[] direction,
      double heading)
    {
      double[] unit = Normalize(direction);
      double horizontalNorm = Math.Sqrt(EmbeddedResources.ReadDouble(55626) -
                                        unit[EmbeddedResources.ReadInt(55634)] *
                                        unit[EmbeddedResources.ReadInt(55638)]);
      // rotated starts from a read flag and is reassigned only inside the near-degenerate branch.
      // When it is set, the correction quaternion near the end is applied.
      bool rotated = (byte)EmbeddedResources.ReadInt(55642) != 0;
      // A horizontalNorm below the read threshold would make the later divisions by it explode. So
      // unit is first turned by a fixed matrix built from the cosine and sine of a read angle,
      // renormalized, and horizontalNorm is recomputed from the turned vector.
      if (horizontalNorm < EmbeddedResources.ReadDouble(55646))
      {
        rotated = ((byte)EmbeddedResources.ReadInt(55654) != 0);
        double[,] rotation = new double[EmbeddedResources.ReadInt(55658),
          EmbeddedResources.ReadInt(55662)];
        rotation[EmbeddedResources.ReadInt(55666), EmbeddedResources.ReadInt(55670)] =
          Math.Cos(EmbeddedResources.ReadDouble(55674));
        rotation[EmbeddedResources.ReadInt(55682), EmbeddedResources.ReadInt(55686)] =
          EmbeddedResources.ReadDouble(55690);
        rotation[EmbeddedResources.ReadInt(55698), EmbeddedResources.ReadInt(55702)] =
          Math.Sin(EmbeddedResources.ReadDouble(55706));
        rotation[EmbeddedResources.ReadInt(55714), EmbeddedResources.ReadInt(55718)] =
          EmbeddedResources.ReadDouble(55722);
        rotation[EmbeddedResources.ReadInt(55730), EmbeddedResources.ReadInt(55734)] =
          EmbeddedResources.ReadDouble(55738);
        rotation[EmbeddedResources.ReadInt(55746), EmbeddedResources.ReadInt(55750)] =
          EmbeddedResources.ReadDouble(55754);
        // This cell is the negation of one cell, and a later cell copies another. Both read cells
        // set above, so these two assignments must stay after the ones they copy from.
        rotation[EmbeddedResources.ReadInt(55762), EmbeddedResources.ReadInt(55766)] =
          -rotation[EmbeddedResources.ReadInt(55770), EmbeddedResources.ReadInt(55774)];
        rotation[EmbeddedResources.ReadInt(55778), EmbeddedResources.ReadInt(55782)] =
          EmbeddedResources.ReadDouble(55786);
        rotation[EmbeddedResources.ReadInt(55794), EmbeddedResources.ReadInt(55798)] =
          rotation[EmbeddedResources.ReadInt(55802), EmbeddedResources.ReadInt(55806)];
        unit = Normalize(MultiplyByVector(rotation, unit));
        horizontalNorm = Math.Sqrt(EmbeddedResources.ReadDouble(55810) -
                                   unit[EmbeddedResources.ReadInt(55818)] *
                                   unit[EmbeddedResources.ReadInt(55822)]);
      }
      // Math.Sign gives the tilt sine the sign of one unit component. A zero component zeroes
      // sinHalfTilt, and a NaN component makes Math.Sign throw ArithmeticException.
      double sinHalfTilt = Math.Sign(unit[EmbeddedResources.ReadInt(55826)]) *
                           Math.Sqrt((EmbeddedResources.ReadDouble(55830) - horizontalNorm) /
                                     EmbeddedResources.ReadDouble(55838));
      double cosHalfTilt = Math.Sqrt((EmbeddedResources.ReadDouble(55846) + horizontalNorm) /
                                     EmbeddedResources.ReadDouble(55854));
      double[] tiltQuaternion = new double[EmbeddedResources.ReadInt(55862)];
      tiltQuaternion[EmbeddedResources.ReadInt(55866)] = cosHalfTilt;
      tiltQuaternion[EmbeddedResources.ReadInt(55870)] = sinHalfTilt;
      // Divides two unit components by horizontalNorm. If horizontalNorm is still 0 after the
      // branch above, these become infinite or NaN.
      double sineTerm = -unit[EmbeddedResources.ReadInt(55874)] / horizontalNorm;
      double cosineTerm = -unit[EmbeddedResources.ReadInt(55878)] / horizontalNorm;
      // These defaults stay in place unless the read thresholds below fire. The sine and cosine
      // tests are independent, so one, both or neither may be overwritten.
      double sinHalfTurn = EmbeddedResources.ReadDouble(55882);
      double cosHalfTurn = EmbeddedResources.ReadDouble(55890);
      if (cosineTerm < EmbeddedResources.ReadDouble(55898))
      {
        // SignOrOne is used instead of Math.Sign so that a sineTerm of exactly zero takes the read
        // fallback sign rather than zeroing the sine.
        sinHalfTurn = SignOrOne(sineTerm) *
                      Math.Sqrt((EmbeddedResources.ReadDouble(55906) - cosineTerm) /
                                EmbeddedResources.ReadDouble(55914));
      }
      if (cosineTerm > EmbeddedResources.ReadDouble(55922))
      {
        cosHalfTurn = Math.Sqrt((EmbeddedResources.ReadDouble(55930) + cosineTerm) /
                                EmbeddedResources.ReadDouble(55938));
      }
      double[] turnQuaternion = new double[EmbeddedResources.ReadInt(55946)];
      turnQuaternion[EmbeddedResources.ReadInt(55950)] = cosHalfTurn;
      turnQuaternion[EmbeddedResources.ReadInt(55954)] = sinHalfTurn;
      // Multiplies tilt × turn in that order and normalizes. The correction is multiplied on the
      // right of this product and the heading on the left.
      double[] result = Normalize(QuaternionMultiply(tiltQuaternion, turnQuaternion));
      if (rotated)
      {
        double[] correction = new double[EmbeddedResources.ReadInt(55958)];
        correction[EmbeddedResources.ReadInt(55962)] =
          Math.Cos(EmbeddedResources.ReadDouble(55966));
        correction[EmbeddedResources.ReadInt(55974)] =
          Math.Sin(EmbeddedResources.ReadDouble(55978));
        result = Normalize(QuaternionMultiply(result, correction));
      }
      // heading is divided by a read value before Math.Sin and Math.Cos, so only that fraction of
      // it enters the heading quaternion.
      double sinHeading = Math.Sin(heading / EmbeddedResources.ReadDouble(55986));
      double cosHeading = Math.Cos(heading / EmbeddedResources.ReadDouble(55994));
      double[] headingQuaternion = new double[EmbeddedResources.ReadInt(56002)];
      headingQuaternion[EmbeddedResources.ReadInt(56006)] = cosHeading;
      headingQuaternion[EmbeddedResources.ReadInt(56010)] = sinHeading;
      return Normalize(QuaternionMultiply(headingQuaternion, result));
    }

    /// <summary>
    /// Math.Sign(-3.2) gives -1, which is returned as is. Math.Sign(0.0) gives 0, which is replaced
    /// by a read value. A NaN input throws ArithmeticException from Math.Sign.
    /// </summary>
    internal static int SignOrOne(double value)
    {
      int sign = Math.Sign(value);
      if (sign == 0)
      {
        sign = EmbeddedResources.ReadInt(56014);
      }
      return sign;
    }

    /// <summary>
    /// A null vector returns null. Otherwise the scan sets hasNaN from a read value at the first
    /// NaN and stops. When the flag is set, the method returns null if returnNullOnNaN is true, or
    /// else a same-length array filled with one read value. Without the flag it returns Clone, so
    /// the caller's array is never handed back.
    /// </summary>
    internal static double[] SanitizeVector(double[] vector,
      bool returnNullOnNaN = true)
    {
      if (vector != null)
      {
        bool hasNaN = (byte)EmbeddedResources.ReadInt(56018) != 0;
        double[] values = vector;
        for (int i = EmbeddedResources.ReadInt(56022);
          i < values.Length;
          i += EmbeddedResources.ReadInt(56030))
        {
          if (double.IsNaN(values[i]))
          {
            hasNaN = (byte)EmbeddedResources.ReadInt(56026) != 0;
            break;
          }
        }
        if (hasNaN)
        {
          if (returnNullOnNaN)
          {
            return null;
          }
          int length = vector.Length;
          double[] result = new double[length];
          for (int i = EmbeddedResources.ReadInt(56034);
            i < length;
            i += EmbeddedResources.ReadInt(56046))
          {
            result[i] = EmbeddedResources.ReadDouble(56038);
          }
          return result;
        }
        return (double[])vector.Clone();
      }
      return null;
    }

    /// <summary>
    /// Optionally multiplies the rate by scale component-wise into a new array; otherwise it reads
    /// angularRate directly. It then forms a step quaternion from the rate's magnitude and axis and
    /// composes it onto attitude. interval scales the angle linearly: doubling it doubles each
    /// Math.Cos and Math.Sin argument.
    /// </summary>
    internal static double[] PropagateAttitude(double[] angularRate,
      double interval, double[] attitude,
      double[] scale = null)
    {
      double[] rate = angularRate;
      if (scale != null)
      {
        rate = new double[EmbeddedResources.ReadInt(56050)];
        for (int i = EmbeddedResources.ReadInt(56054);
          i < EmbeddedResources.ReadInt(56062);
          i += EmbeddedResources.ReadInt(56058))
        {
          rate[i] = angularRate[i] * scale[i];
        }
      }
      double magnitude = Norm(rate);
      double[] axis = new double[EmbeddedResources.ReadInt(56066)];
      // At or below the read threshold, axis stays the zero-filled array from new double[], so the
      // three axis-scaled slots of step are 0 and only the cosine slot carries value. This keeps
      // Normalize from dividing by a near-zero magnitude.
      if (Math.Abs(magnitude) > EmbeddedResources.ReadDouble(56070))
      {
        axis = Normalize(rate);
      }
      double[] step = new double[EmbeddedResources.ReadInt(56078)];
      step[EmbeddedResources.ReadInt(56082)] =
        Math.Cos(EmbeddedResources.ReadDouble(56086) * magnitude * interval);
      step[EmbeddedResources.ReadInt(56094)] =
        axis[EmbeddedResources.ReadInt(56098)] *
        Math.Sin(EmbeddedResources.ReadDouble(56102) * magnitude * interval);
      step[EmbeddedResources.ReadInt(56110)] =
        axis[EmbeddedResources.ReadInt(56114)] *
        Math.Sin(EmbeddedResources.ReadDouble(56118) * magnitude * interval);
      step[EmbeddedResources.ReadInt(56126)] =
        axis[EmbeddedResources.ReadInt(56130)] *
        Math.Sin(EmbeddedResources.ReadDouble(56134) * magnitude * interval);
      step = Normalize(step);
      // Composed as attitude × step in that order, then renormalized so the magnitude does not
      // drift as calls are repeated.
      return Normalize(QuaternionMultiply(attitude, step));
    }

    /// <summary>
    /// expected holds one read column of rotation scaled by −gravity, and the residual is measured
    /// minus expected. For example, with gravity 9.8 and a column entry of 1, expected is −9.8, and
    /// a measured 9.8 gives a residual of 19.6.
    /// </summary>
    internal static double[] ComputeResidual(double[] measured,
      double[,] rotation, double gravity)
    {
      double[] result = new double[EmbeddedResources.ReadInt(56142)];
      double[] expected = new double[EmbeddedResources.ReadInt(56146)];
      for (int i = EmbeddedResources.ReadInt(56150);
        i < EmbeddedResources.ReadInt(56162);
        i += EmbeddedResources.ReadInt(56158))
      {
        expected[i] = rotation[i, EmbeddedResources.ReadInt(56154)] * -gravity;
      }
      for (int i = EmbeddedResources.ReadInt(56166);
        i < EmbeddedResources.ReadInt(56174);
        i += EmbeddedResources.ReadInt(56170))
      {
        result[i] = measured[i] - expected[i];
      }
      return result;
    }

    /// <summary>
    /// Each output slot i sums three row entries times rotation entries taken from column i, so it
    /// multiplies a row vector by the matrix, whereas MultiplyByVector multiplies the matrix by a
    /// column. The row positions are read values.
    /// </summary>
    internal static double[] MultiplyRowByMatrix(double[] row,
      double[,] rotation)
    {
      double[] result = new double[EmbeddedResources.ReadInt(56178)];
      for (int i = EmbeddedResources.ReadInt(56182);
        i < EmbeddedResources.ReadInt(56214);
        i += EmbeddedResources.ReadInt(56210))
      {
        result[i] = row[EmbeddedResources.ReadInt(56186)] *
                    rotation[EmbeddedResources.ReadInt(56190), i] +
                    row[EmbeddedResources.ReadInt(56194)] *
                    rotation[EmbeddedResources.ReadInt(56198), i] +
                    row[EmbeddedResources.ReadInt(56202)] *
                    rotation[EmbeddedResources.ReadInt(56206), i];
      }
      return result;
    }

    /// <summary>
    /// Takes one explicit step, start + rate × interval; for example, start 2, rate 0.5 and
    /// interval 4 give 4.
    /// </summary>
    internal static double[] AddScaledVector(double[] rate,
      double interval, double[] start)
    {
      double[] result = new double[EmbeddedResources.ReadInt(56218)];
      for (int i = EmbeddedResources.ReadInt(56222);
        i < EmbeddedResources.ReadInt(56230);
        i += EmbeddedResources.ReadInt(56226))
      {
        result[i] = start[i] + rate[i] * interval;
      }
      return result;
    }

    /// <summary>
    /// Takes the same step as AddScaledVector, then overwrites one read slot with Norm(result).
    /// </summary>
    internal static double[] IntegrateVector(double[] rate,
      double interval, double[] start,
      double[] reference)
    {
      double[] result = new double[EmbeddedResources.ReadInt(56234)];
      for (int i = EmbeddedResources.ReadInt(56238);
        i < EmbeddedResources.ReadInt(56246);
        i += EmbeddedResources.ReadInt(56242))
      {
        result[i] = start[i] + rate[i] * interval;
      }
      // C# evaluates Norm(result) before the store, so the norm includes this slot's freshly
      // stepped value, not the value it gets here.
      result[EmbeddedResources.ReadInt(56250)] = Norm(result);
      return result;
    }

    /// <summary>
    /// Tests the absolute value of one read slot against minimumScalar first, then the
    /// root-sum-square of three other slots against maximumVectorNorm. It returns the read flag of
    /// whichever test fires first, or a third read flag. With the defaults, a slot of 0.9 fires the
    /// first test. A slot of 0.98 with three others of 0.1 gives √0.03 ≈ 0.173, below 0.2, so
    /// neither test fires.
    /// </summary>
    internal static bool IsNearSingularity(double[] quaternion,
      double minimumScalar = 0.95,
      double maximumVectorNorm = 0.2)
    {
      if (Math.Abs(quaternion[EmbeddedResources.ReadInt(56254)]) < minimumScalar)
      {
        return EmbeddedResources.ReadInt(56258) != 0;
      }
      if (Math.Sqrt(quaternion[EmbeddedResources.ReadInt(56262)] *
                    quaternion[EmbeddedResources.ReadInt(56266)] +
                    quaternion[EmbeddedResources.ReadInt(56270)] *
                    quaternion[EmbeddedResources.ReadInt(56274)] +
                    quaternion[EmbeddedResources.ReadInt(56278)] *
                    quaternion[EmbeddedResources.ReadInt(56282)]) > maximumVectorNorm)
      {
        return EmbeddedResources.ReadInt(56286) != 0;
      }
      return EmbeddedResources.ReadInt(56290) != 0;
    }

    /// <summary>
    /// Splits the slots into two pairs and takes each pair's Euclidean length. With the defaults,
    /// first-pair values 0.96 and 0.2 give √0.9616 ≈ 0.981, which passes. Second-pair values 0.1
    /// and 0.12 give √0.0244 ≈ 0.156, above 0.15, so the first read flag is returned.
    /// </summary>
    internal static bool IsNearPole(double[] quaternion,
      double minimumNorm = 0.95,
      double maximumNorm = 0.15)
    {
      double firstNorm =
        Math.Sqrt(quaternion[EmbeddedResources.ReadInt(56294)] *
                  quaternion[EmbeddedResources.ReadInt(56298)] +
                  quaternion[EmbeddedResources.ReadInt(56302)] *
                  quaternion[EmbeddedResources.ReadInt(56306)]);
      double secondNorm =
        Math.Sqrt(quaternion[EmbeddedResources.ReadInt(56310)] *
                  quaternion[EmbeddedResources.ReadInt(56314)] +
                  quaternion[EmbeddedResources.ReadInt(56318)] *
                  quaternion[EmbeddedResources.ReadInt(56322)]);
      if (firstNorm < minimumNorm || secondNorm > maximumNorm)
      {
        return EmbeddedResources.ReadInt(56326) != 0;
      }
      return EmbeddedResources.ReadInt(56330) != 0;
    }

    /// <summary>
    /// Dispatches on mode. Mode 0 builds Euler angles from the direction and passes them to
    /// EulerToQuaternion. One read mode repeats QuaternionPower's tilt, turn and heading chain. Any
    /// other mode returns a fixed array.
    /// </summary>
    internal static double[] QuaternionPowerByMode(double[] direction,
      double heading, int mode)
    {
      if (mode == 0)
      {
        double[] angles = new double[EmbeddedResources.ReadInt(56334)];
        double[] unit = Normalize(direction);
        // heading goes into the angles unchanged here, while the other two angles come from
        // Math.Asin of unit components. The second divides by a square root that reaches zero when
        // the third component's power reaches the read constant.
        angles[EmbeddedResources.ReadInt(56338)] = heading;
        angles[EmbeddedResources.ReadInt(56342)] =
          Math.Asin(unit[EmbeddedResources.ReadInt(56346)]);
        angles[EmbeddedResources.ReadInt(56350)] =
          -Math.Asin(unit[EmbeddedResources.ReadInt(56354)] /
                     Math.Sqrt(EmbeddedResources.ReadDouble(56358) -
                               Math.Pow(unit[EmbeddedResources.ReadInt(56366)],
                                 EmbeddedResources.ReadDouble(56370))));
        // When this component is at or above the threshold, the angle in the read slot is replaced
        // by a read constant minus itself. The constant used depends on whether the angle exceeds
        // a read value.
        if (unit[EmbeddedResources.ReadInt(56378)] >= EmbeddedResources.ReadDouble(56382))
        {
          if (angles[EmbeddedResources.ReadInt(56390)] > EmbeddedResources.ReadDouble(56394))
          {
            angles[EmbeddedResources.ReadInt(56402)] =
              EmbeddedResources.ReadDouble(56406) -
              angles[EmbeddedResources.ReadInt(56414)];
          }
          else
          {
            angles[EmbeddedResources.ReadInt(56418)] =
              EmbeddedResources.ReadDouble(56422) -
              angles[EmbeddedResources.ReadInt(56430)];
          }
        }
        return EulerToQuaternion(angles);
      }
      if (mode == EmbeddedResources.ReadInt(56434))
      {
        double[] unit = Normalize(direction);
        double horizontalNorm =
          Math.Sqrt(EmbeddedResources.ReadDouble(56438) -
                    unit[EmbeddedResources.ReadInt(56446)] *
                    unit[EmbeddedResources.ReadInt(56450)]);
        bool rotated = (byte)EmbeddedResources.ReadInt(56454) != 0;
        // Instead of QuaternionPower's fixed pre-rotation, a small horizontalNorm restarts the
        // whole call with a read mode, passing the original direction rather than unit.
        if (horizontalNorm < EmbeddedResources.ReadDouble(56458))
        {
          return QuaternionPowerByMode(direction,
            heading,
            EmbeddedResources.ReadInt(56466));
        }
        double sinHalfTilt = Math.Sign(unit[EmbeddedResources.ReadInt(56470)]) *
                             Math.Sqrt((EmbeddedResources.ReadDouble(56474) - horizontalNorm) /
                                       EmbeddedResources.ReadDouble(56482));
        double cosHalfTilt = Math.Sqrt((EmbeddedResources.ReadDouble(56490) + horizontalNorm) /
                                       EmbeddedResources.ReadDouble(56498));
        double[] tiltQuaternion = new double[EmbeddedResources.ReadInt(56506)];
        tiltQuaternion[EmbeddedResources.ReadInt(56510)] = cosHalfTilt;
        tiltQuaternion[EmbeddedResources.ReadInt(56514)] = sinHalfTilt;
        double sineTerm = -unit[EmbeddedResources.ReadInt(56518)] / horizontalNorm;
        double cosineTerm = -unit[EmbeddedResources.ReadInt(56522)] / horizontalNorm;
        double sinHalfTurn = EmbeddedResources.ReadDouble(56526);
        double cosHalfTurn = EmbeddedResources.ReadDouble(56534);
        if (cosineTerm < EmbeddedResources.ReadDouble(56542))
        {
          sinHalfTurn = SignOrOne(sineTerm) *
                        Math.Sqrt((EmbeddedResources.ReadDouble(56550) - cosineTerm) /
                                  EmbeddedResources.ReadDouble(56558));
        }
        if (cosineTerm > EmbeddedResources.ReadDouble(56566))
        {
          cosHalfTurn = Math.Sqrt((EmbeddedResources.ReadDouble(56574) + cosineTerm) /
                                  EmbeddedResources.ReadDouble(56582));
        }
        double[] turnQuaternion = new double[EmbeddedResources.ReadInt(56590)];
        turnQuaternion[EmbeddedResources.ReadInt(56594)] = cosHalfTurn;
        turnQuaternion[EmbeddedResources.ReadInt(56598)] = sinHalfTurn;
        double[] result = Normalize(QuaternionMultiply(tiltQuaternion, turnQuaternion));
        // rotated is never reassigned in this branch, so whether this block runs depends only on
        // the read flag. The correction, with two slots set to −(c / √d), is multiplied on the
        // right without normalizing, and the normalization after the heading product covers it.
        if (rotated)
        {
          double component = EmbeddedResources.ReadDouble(56602) /
                             Math.Sqrt(EmbeddedResources.ReadDouble(56610));
          double[] correction = new double[EmbeddedResources.ReadInt(56618)];
          correction[EmbeddedResources.ReadInt(56622)] = -component;
          correction[EmbeddedResources.ReadInt(56626)] = -component;
          result = QuaternionMultiply(result, correction);
        }
        double sinHeading = Math.Sin(heading / EmbeddedResources.ReadDouble(56630));
        double cosHeading = Math.Cos(heading / EmbeddedResources.ReadDouble(56638));
        double[] headingQuaternion = new double[EmbeddedResources.ReadInt(56646)];
        headingQuaternion[EmbeddedResources.ReadInt(56650)] = cosHeading;
        headingQuaternion[EmbeddedResources.ReadInt(56654)] = sinHeading;
        result = Normalize(QuaternionMultiply(headingQuaternion, result));
        return result;
      }
      // Modes other than 0 and the read mode end here with a new array in which one read slot is
      // set and the rest stay 0.0.
      double[] identity = new double[EmbeddedResources.ReadInt(56658)];
      identity[EmbeddedResources.ReadInt(56662)] = EmbeddedResources.ReadDouble(56666);
      return identity;
    }
  }
}
