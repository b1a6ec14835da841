/*
 * Builds a time-ordered list of AdaptiveFilter frames from gyro rate samples and derives attitude
 * quaternions and Euler angles from them. AddSample checks each sample, fills timing gaps with
 * interpolated frames, and hands frames to AppendSegment, which subtracts the running per-axis
 * offset, runs the filter sections, propagates attitude and records a stability verdict.
 * AddSegment, RegisterBias and ReprocessRange later re-estimate bias over index ranges, rewrite
 * stored rates and attitude fields, and re-propagate forward from there. They share the index
 * fields (_staticStopIndex, _rateStartIndex and others) with FitParameters, EvaluateModel and
 * GetDroppedCount, so those must run after the range has been registered. The query methods locate
 * frames by time through TimeToIndex and return null until the filter delay has passed the
 * requested time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using SyraVel;

namespace App
{
	/// <summary>
	/// Holds the frame list plus the offset, filter and index state that every correction pass
	/// reads and rewrites; not synchronized, so calls are expected from one thread.
	/// </summary>
	internal class GyroSegmentTracker
	{
		/// <summary>
		/// Sample-interval bounds built from SampleTime_Acc and DevModel.gyroDtTolerance; within
		/// this class only GyroDtUpper is read, by AddSample, to decide whether a gap is filled.
		/// </summary>
		internal double GyroDtLower;
		internal double GyroDtUpper;

		/// <summary>
		/// One frame per appended sample, in append order; every index field and every TimeToIndex
		/// result is a position in this list.
		/// </summary>
		private List<AdaptiveFilter> m_orientationFrames;

		private BravodexEngine engine;
		/// <summary>
		/// A stored value divided by SampleTime_Gyro; used as the Offset of a first frame and as
		/// the base of the GyroDt bounds.
		/// </summary>
		private double SampleTime_Acc { get; set; }
		/// <summary>
		/// Holds DevModel.SampleFreq_Gyro as read from the options.
		/// </summary>
		private double SampleTime_Gyro { get; set; }
		/// <summary>
		/// Filter sections from FilterBase.CreateFilters; one element's IsEnabled chooses whether
		/// the stability average is computed, and its Delay is the frame lag used for IsVoiced and
		/// for the query cut-off.
		/// </summary>
		private FilterBase[] _oriProfile_Gyro;
		/// <summary>
		/// Running per-axis offset: AppendSegment subtracts it from each new frame, and AddSegment,
		/// RegisterBias and ReprocessRange add their range means to it, so later frames arrive
		/// already corrected.
		/// </summary>
		private double[] _offset_Gyro;
		/// <summary>
		/// Parameter vector for AttitudePropagate calls; seeded from an EmbeddedResources block and
		/// overwritten by the solution of FitParameters.
		/// </summary>
		private double[] _LastOffset;

		/// <summary>
		/// Scaled form of DevModel.gyroStaticThresh passed to CheckStability for every frame.
		/// </summary>
		private double _gyroStaticThresh;

		private int _calStartIndex;
		private int _calStopIndex;
		private int _staticStartIndex;
		private int _staticStopIndex;
		private int _rateStartIndex;
		private int _rateStopIndex;
		/// <summary>
		/// Set only in Reset and returned by GetInterpolatedCount.
		/// </summary>
		private int _doneCount;

		/// <summary>
		/// Start and stop index pairs appended by AddSegment, one per call, cleared by Reset and
		/// Reinitialize.
		/// </summary>
		private List<IndexPair> _lastRateDetect;
		private bool _isGyroCalCorrected;

		/// <summary>
		/// Limit on a rate's magnitude in HasInvalidRates: DevModel.MaxGyroDPS times a ratio of two
		/// EmbeddedResources values.
		/// </summary>
		private double _maxGyroDt;

		/// <summary>
		/// Window length in frames for the stability average; assigned only when the profile
		/// section is disabled. Example: MinDurationFL 2 and MinDurationPL 1 with SampleTime_Acc
		/// 0.01 round to 200 and 100 frames, giving 100.
		/// </summary>
		private int _nMinStaticDuration;

		/// <summary>
		/// Reads the device model from the engine options once; Reinitialize repeats most of this
		/// when the options change.
		/// </summary>
		internal GyroSegmentTracker(BravodexEngine e)
		{
			_lastRateDetect = new List<IndexPair>();
			engine = e;
			m_orientationFrames = new List<AdaptiveFilter>();

			// Computed before SampleTime values because it depends only on the device model.
			_maxGyroDt = e.Options.DevModel.MaxGyroDPS * EmbeddedResources.ReadDouble(53629) / EmbeddedResources.ReadDouble(53637);

			SampleTime_Gyro = engine.Options.DevModel.SampleFreq_Gyro;
			// Must precede CreateFilters and the GyroDt bounds, which both use the sample timing.
			SampleTime_Acc = EmbeddedResources.ReadDouble(53645) / SampleTime_Gyro;

			_oriProfile_Gyro = FilterBase.CreateFilters(engine.Options, SampleTime_Gyro, EmbeddedResources.ReadInt(53653));
			if (!_oriProfile_Gyro[EmbeddedResources.ReadInt(53657)].IsEnabled)
			{
				// Converts the two minimum durations from seconds to frame counts by dividing by
				// SampleTime_Acc and rounding.
				int nDurationPL = (int)Math.Round(engine.Options.MinDurationPL / SampleTime_Acc);
				int nDurationFL = (int)Math.Round(engine.Options.MinDurationFL / SampleTime_Acc);
				_nMinStaticDuration = Math.Min(nDurationFL, nDurationPL);
			}

			// A fresh offset array, so all bias accumulation starts over from default values.
			_offset_Gyro = new double[EmbeddedResources.ReadInt(53661)];

			double[] lastOffset = new double[EmbeddedResources.ReadInt(53665)];
			// Copies a preset parameter block into the propagation parameters before any fit has
			// run.
			EmbeddedResources.CopyBlock(lastOffset, 53669);
			_LastOffset = lastOffset;

			// Upper and lower bounds widen symmetrically by the tolerance around two stored
			// factors, each scaled by SampleTime_Acc.
			GyroDtUpper = SampleTime_Acc * (EmbeddedResources.ReadDouble(53694) + engine.Options.DevModel.gyroDtTolerance);
			GyroDtLower = SampleTime_Acc * (EmbeddedResources.ReadDouble(53702) - engine.Options.DevModel.gyroDtTolerance);

			_gyroStaticThresh = engine.Options.DevModel.gyroStaticThresh * EmbeddedResources.ReadDouble(53710) / EmbeddedResources.ReadDouble(53718);

			_isGyroCalCorrected = EmbeddedResources.ReadInt(53726) != 0;
		}

		public bool FlagGyroError { get; private set; }

		internal int SegmentCount
		{
			get { return m_orientationFrames.Count; }
		}

		/// <summary>
		/// Empties the frame list and zeroes per-section filter state and offsets for reuse;
		/// _calStartIndex, _calStopIndex, _LastOffset and the GyroDt bounds are left as they are.
		/// </summary>
		internal void Reset()
		{
			m_orientationFrames.Clear();
			// TrimExcess releases the list's capacity, so a long recording does not keep its
			// memory after a reset.
			m_orientationFrames.TrimExcess();

			SampleTime_Acc = EmbeddedResources.ReadDouble(52001) / SampleTime_Gyro;
			for (int i = EmbeddedResources.ReadInt(52009); i < EmbeddedResources.ReadInt(52025); i += EmbeddedResources.ReadInt(52021))
			{
				// Each filter section and its matching offset entry are reset together inside the
				// same loop.
				_oriProfile_Gyro[i].Reset();
				_offset_Gyro[i] = EmbeddedResources.ReadDouble(52013);
			}
			_staticStartIndex = EmbeddedResources.ReadInt(52029);
			_staticStopIndex = EmbeddedResources.ReadInt(52033);
			_rateStartIndex = EmbeddedResources.ReadInt(52037);
			_rateStopIndex = EmbeddedResources.ReadInt(52041);
			_doneCount = EmbeddedResources.ReadInt(52045);
			_lastRateDetect.Clear();
			_lastRateDetect.TrimExcess();

			_isGyroCalCorrected = EmbeddedResources.ReadInt(52049) != 0;
			FlagGyroError = EmbeddedResources.ReadInt(52053) != 0;
		}

		/// <summary>
		/// Rebuilds the filters and offsets from the current options, then replays every existing
		/// frame through the new filters, recomputing stability and carrying HasPitch forward as
		/// AppendSegment would.
		/// </summary>
		internal void Reinitialize()
		{
			SampleTime_Gyro = engine.Options.DevModel.SampleFreq_Gyro;
			SampleTime_Acc = EmbeddedResources.ReadDouble(52057) / SampleTime_Gyro;
			_oriProfile_Gyro = FilterBase.CreateFilters(engine.Options, SampleTime_Gyro, EmbeddedResources.ReadInt(52065));
			_offset_Gyro = new double[EmbeddedResources.ReadInt(52069)];
			GyroDtUpper = SampleTime_Acc * (EmbeddedResources.ReadDouble(52073) + engine.Options.DevModel.gyroDtTolerance);
			GyroDtLower = SampleTime_Acc * (EmbeddedResources.ReadDouble(52081) - engine.Options.DevModel.gyroDtTolerance);

			_calStartIndex = EmbeddedResources.ReadInt(52089);
			_calStopIndex = EmbeddedResources.ReadInt(52093);
			_staticStartIndex = EmbeddedResources.ReadInt(52097);
			_staticStopIndex = EmbeddedResources.ReadInt(52101);
			_rateStartIndex = EmbeddedResources.ReadInt(52105);
			_rateStopIndex = EmbeddedResources.ReadInt(52109);
			_lastRateDetect.Clear();

			_isGyroCalCorrected = EmbeddedResources.ReadInt(52113) != 0;

			int index = EmbeddedResources.ReadInt(52117);
			// Frame properties are modified but the list itself is not, so enumerating with
			// foreach stays valid; index tracks the position of frame alongside.
			foreach (AdaptiveFilter frame in m_orientationFrames)
			{
				// ShiftHistory is called before ApplySections so the frame is re-filtered with the
				// new sections rather than on top of old history.
				frame.ShiftHistory();
				frame.ApplySections(_oriProfile_Gyro);

				double[] average = new double[EmbeddedResources.ReadInt(52121)];
				bool stable;
				if (!_oriProfile_Gyro[EmbeddedResources.ReadInt(52125)].IsEnabled)
				{
					// Averages Output over the count frames that come just before index; count is
					// capped by the frames available, and when it is zero or less the loop is
					// skipped and average keeps its default entries.
					for (int count = Math.Min(_nMinStaticDuration, index - EmbeddedResources.ReadInt(52129)), k = EmbeddedResources.ReadInt(52133); k < count; k += EmbeddedResources.ReadInt(52153))
					{
						for (int axis = EmbeddedResources.ReadInt(52137); axis < EmbeddedResources.ReadInt(52149); axis += EmbeddedResources.ReadInt(52145))
						{
							average[axis] += m_orientationFrames[index - EmbeddedResources.ReadInt(52141) - count + k].Output[axis] / count;
						}
					}
					for (int axis = EmbeddedResources.ReadInt(52157); axis < EmbeddedResources.ReadInt(52181); axis += EmbeddedResources.ReadInt(52177))
					{
						// Axis averages whose magnitude exceeds a stored limit are replaced by a
						// stored value before the stability check; AppendSegment passes its
						// average on without this step.
						if (Math.Abs(average[axis]) > EmbeddedResources.ReadDouble(52161))
						{
							average[axis] = EmbeddedResources.ReadDouble(52169);
						}
					}
				}
				stable = frame.CheckStability(_gyroStaticThresh, average);

				// The verdict computed at the current frame is written to the frame Delay
				// positions earlier, and only once that index exists.
				if (index - _oriProfile_Gyro[EmbeddedResources.ReadInt(52185)].Delay >= EmbeddedResources.ReadInt(52189))
				{
					m_orientationFrames[index - _oriProfile_Gyro[EmbeddedResources.ReadInt(52193)].Delay].IsVoiced = stable;
				}
				// HasPitch is copied from the preceding frame, so a flag set by SetStationaryFrom
				// or InitializeRecord propagates down the list.
				if (index > EmbeddedResources.ReadInt(52197))
				{
					m_orientationFrames[index].HasPitch = m_orientationFrames[index - EmbeddedResources.ReadInt(52201)].HasPitch;
				}
				index += EmbeddedResources.ReadInt(52205);
			}
		}

		/// <summary>
		/// Closes a rate interval at time: the mean of Reconstruction over the new frames is
		/// treated as bias, removed from every frame from first onward, added to _offset_Gyro, and
		/// the attitude from reference is written over the frames up to the new static stop, then
		/// propagated forward.
		/// </summary>
		internal void AddSegment(double time, double[] reference)
		{
			// The new interval starts just after the previous rate stop, so consecutive calls
			// cover contiguous, non-overlapping ranges.
			int first = _rateStopIndex + EmbeddedResources.ReadInt(52209);
			int last = TimeToIndex(time);
			// Divisor for the mean; the range is not checked here, so callers must pass a time
			// after the previous rate stop.
			int count = last - first + EmbeddedResources.ReadInt(52213);
			_rateStopIndex = last;
			_lastRateDetect.Add(new IndexPair() { Row = _rateStartIndex, Column = _rateStopIndex });
			_staticStopIndex = _rateStopIndex;
			// The next static window is the MinDurationFL seconds that end at time.
			_staticStartIndex = TimeToIndex(time - engine.Options.MinDurationFL);

			double[] sum = new double[EmbeddedResources.ReadInt(52217)];
			for (int i = first; i <= last; i += EmbeddedResources.ReadInt(52233))
			{
				for (int axis = EmbeddedResources.ReadInt(52221); axis < EmbeddedResources.ReadInt(52229); axis += EmbeddedResources.ReadInt(52225))
				{
					sum[axis] += m_orientationFrames[i].Reconstruction[axis];
				}
			}

			double[] mean = new double[EmbeddedResources.ReadInt(52237)];
			for (int axis = EmbeddedResources.ReadInt(52241); axis < EmbeddedResources.ReadInt(52249); axis += EmbeddedResources.ReadInt(52245))
			{
				mean[axis] += sum[axis] / count;
			}

			// The mean is removed from Gains and Reconstruction to the end of the list, not only
			// over the averaged range, so frames already appended after time stay consistent with
			// the new offset.
			for (int i = first; i < m_orientationFrames.Count; i += EmbeddedResources.ReadInt(52265))
			{
				for (int axis = EmbeddedResources.ReadInt(52253); axis < EmbeddedResources.ReadInt(52261); axis += EmbeddedResources.ReadInt(52257))
				{
					m_orientationFrames[i].Gains[axis] -= mean[axis];
					m_orientationFrames[i].Reconstruction[axis] -= mean[axis];
				}
			}

			for (int axis = EmbeddedResources.ReadInt(52269); axis < EmbeddedResources.ReadInt(52277); axis += EmbeddedResources.ReadInt(52273))
			{
				// Accumulated so that frames appended later have the same mean removed by
				// AppendSegment.
				_offset_Gyro[axis] += mean[axis];
			}

			// Reference attitude built from reference and a GainTable entry of a frame near the
			// rate start, through QuaternionPowerByMode.
			double[] attitude = AttitudeMath.QuaternionPowerByMode(reference, m_orientationFrames[_rateStartIndex + EmbeddedResources.ReadInt(52281)].GainTable[EmbeddedResources.ReadInt(52285)], EmbeddedResources.ReadInt(52289));
			double[] euler = AttitudeMath.QuaternionToEuler(attitude);
			// q and -q describe the same rotation; when the dot product with the stored attitude
			// at the rate start falls below a stored bound, all components are negated so the sign
			// stays continuous with the existing track.
			if (AttitudeMath.Dot(attitude, m_orientationFrames[_rateStartIndex].PitchReflection) < EmbeddedResources.ReadDouble(52293))
			{
				attitude[EmbeddedResources.ReadInt(52301)] = -attitude[EmbeddedResources.ReadInt(52305)];
				attitude[EmbeddedResources.ReadInt(52309)] = -attitude[EmbeddedResources.ReadInt(52313)];
				attitude[EmbeddedResources.ReadInt(52317)] = -attitude[EmbeddedResources.ReadInt(52321)];
				attitude[EmbeddedResources.ReadInt(52325)] = -attitude[EmbeddedResources.ReadInt(52329)];
			}

			// Every frame from first through the static stop gets the same attitude values, copied
			// element by element into four quaternion arrays.
			for (int i = first; i <= _staticStopIndex; i += EmbeddedResources.ReadInt(52345))
			{
				for (int j = EmbeddedResources.ReadInt(52333); j < EmbeddedResources.ReadInt(52341); j += EmbeddedResources.ReadInt(52337))
				{
					m_orientationFrames[i].PitchReflection[j] = attitude[j];
					m_orientationFrames[i].LpcCoefficients[j] = attitude[j];
					m_orientationFrames[i].LpcReflection[j] = attitude[j];
					m_orientationFrames[i].PitchCoefficients[j] = attitude[j];
				}
				// The same euler array instance is assigned to four fields of every frame in the
				// range, so writing into one of them in place changes all of them.
				m_orientationFrames[i].PitchLags = euler;
				m_orientationFrames[i].LineSpectra = euler;
				m_orientationFrames[i].LineSpectraDelta = euler;
				m_orientationFrames[i].GainTable = euler;
			}

			// Frames after the static stop are re-propagated one by one from the preceding frame's
			// LpcCoefficients, so the new attitude carries through to the end of the list.
			for (int i = _staticStopIndex + EmbeddedResources.ReadInt(52349); i < SegmentCount; i += EmbeddedResources.ReadInt(52357))
			{
				AdaptiveFilter frame = m_orientationFrames[i];
				frame.LpcCoefficients = AttitudeMath.PropagateAttitude(frame.Reconstruction, frame.Offset, m_orientationFrames[i - EmbeddedResources.ReadInt(52353)].LpcCoefficients, _LastOffset);
				frame.LineSpectra = AttitudeMath.QuaternionToEuler(frame.LpcCoefficients);
			}
		}

		/// <summary>
		/// Registers a rate interval from startTime to stopTime; depending on QHS2Mode it removes
		/// bias with a drift ramp, then blends, fits or copies attitude across the gap between the
		/// static stop and the rate start so that the track meets the attitude derived from
		/// reference.
		/// </summary>
		internal void RegisterBias(double startTime, double stopTime, double[] reference)
		{
			// TimeToIndexBefore gives the first frame at or after startTime, and TimeToIndex the
			// last frame at or before stopTime, so the range lies inside the interval.
			int first = TimeToIndexBefore(startTime);
			int last = TimeToIndex(stopTime);
			int count = last - first + EmbeddedResources.ReadInt(52361);
			_rateStartIndex = first;
			_rateStopIndex = last;

			double[] attitude;
			double[] euler;
			// Bias and drift correction run only for mode 0 and three other stored mode values;
			// other modes take the else branch and keep the uncorrected track.
			if ((int)engine.Options.QHS2Mode == 0 ||
			    (int)engine.Options.QHS2Mode == EmbeddedResources.ReadInt(52365) ||
			    (int)engine.Options.QHS2Mode == EmbeddedResources.ReadInt(52369) ||
			    (int)engine.Options.QHS2Mode == EmbeddedResources.ReadInt(52373))
			{
				double[] sum = new double[EmbeddedResources.ReadInt(52377)];
				for (int i = first; i <= last; i += EmbeddedResources.ReadInt(52393))
				{
					for (int axis = EmbeddedResources.ReadInt(52381); axis < EmbeddedResources.ReadInt(52389); axis += EmbeddedResources.ReadInt(52385))
					{
						sum[axis] += m_orientationFrames[i].Reconstruction[axis];
					}
				}

				double[] mean = new double[EmbeddedResources.ReadInt(52397)];
				double[] step = new double[EmbeddedResources.ReadInt(52401)];
				double[] drift = new double[EmbeddedResources.ReadInt(52405)];
				for (int axis = EmbeddedResources.ReadInt(52409); axis < EmbeddedResources.ReadInt(52417); axis += EmbeddedResources.ReadInt(52413))
				{
					mean[axis] += sum[axis] / count;
				}

				// Number of frames between the static stop and the rate start; the drift ramp
				// divides the range mean over it.
				int span = _rateStartIndex - _staticStopIndex;
				for (int axis = EmbeddedResources.ReadInt(52421); axis < EmbeddedResources.ReadInt(52429); axis += EmbeddedResources.ReadInt(52425))
				{
					step[axis] = mean[axis] / span;
					drift[axis] = step[axis];
				}

				// Gains become Reconstruction minus a ramp that grows by one step per frame.
				// Example: mean 0.6 and span 3 give 0.2, 0.4 and 0.6 subtracted from the first
				// three frames of the loop.
				for (int i = _staticStopIndex + EmbeddedResources.ReadInt(52433); i <= _rateStartIndex; i += EmbeddedResources.ReadInt(52449))
				{
					for (int axis = EmbeddedResources.ReadInt(52437); axis < EmbeddedResources.ReadInt(52445); axis += EmbeddedResources.ReadInt(52441))
					{
						m_orientationFrames[i].Gains[axis] = m_orientationFrames[i].Reconstruction[axis] - drift[axis];
						drift[axis] += step[axis];
					}
				}

				// After the rate start the whole mean is removed, matching the point where the
				// ramp ends.
				for (int i = _rateStartIndex + EmbeddedResources.ReadInt(52453); i < m_orientationFrames.Count; i += EmbeddedResources.ReadInt(52469))
				{
					for (int axis = EmbeddedResources.ReadInt(52457); axis < EmbeddedResources.ReadInt(52465); axis += EmbeddedResources.ReadInt(52461))
					{
						m_orientationFrames[i].Gains[axis] -= mean[axis];
						m_orientationFrames[i].Reconstruction[axis] -= mean[axis];
					}
				}

				for (int axis = EmbeddedResources.ReadInt(52473); axis < EmbeddedResources.ReadInt(52481); axis += EmbeddedResources.ReadInt(52477))
				{
					_offset_Gyro[axis] += mean[axis];
				}

				// Propagation restarts from the static stop's LpcCoefficients array itself, not a
				// copy of it.
				m_orientationFrames[_staticStopIndex].LpcReflection = m_orientationFrames[_staticStopIndex].LpcCoefficients;
				for (int i = _staticStopIndex + EmbeddedResources.ReadInt(52485); i <= _rateStartIndex; i += EmbeddedResources.ReadInt(52493))
				{
					// Re-propagates the gap from the drift-corrected Gains instead of
					// Reconstruction, and stores the result in LpcReflection beside the
					// uncorrected LpcCoefficients.
					m_orientationFrames[i].LpcReflection = AttitudeMath.PropagateAttitude(m_orientationFrames[i].Gains, m_orientationFrames[i].Offset, m_orientationFrames[i - EmbeddedResources.ReadInt(52489)].LpcReflection, _LastOffset);
					m_orientationFrames[i].LineSpectraDelta = AttitudeMath.QuaternionToEuler(m_orientationFrames[i].LpcReflection);
				}
			}
			else
			{
				// Without drift correction the reflection fields simply share the LpcCoefficients
				// and LineSpectra arrays of each frame.
				m_orientationFrames[_staticStopIndex].LpcReflection = m_orientationFrames[_staticStopIndex].LpcCoefficients;
				for (int i = _staticStopIndex; i <= _rateStartIndex; i += EmbeddedResources.ReadInt(52497))
				{
					m_orientationFrames[i].LpcReflection = m_orientationFrames[i].LpcCoefficients;
					m_orientationFrames[i].LineSpectraDelta = m_orientationFrames[i].LineSpectra;
				}
			}

			// Reference attitude from reference and a LineSpectraDelta entry at the rate start,
			// then sign-aligned against LpcReflection at the rate start.
			attitude = AttitudeMath.QuaternionPowerByMode(reference, m_orientationFrames[_rateStartIndex].LineSpectraDelta[EmbeddedResources.ReadInt(52501)], EmbeddedResources.ReadInt(52505));
			if (AttitudeMath.Dot(attitude, m_orientationFrames[_rateStartIndex].LpcReflection) < EmbeddedResources.ReadDouble(52509))
			{
				attitude[EmbeddedResources.ReadInt(52517)] = -attitude[EmbeddedResources.ReadInt(52521)];
				attitude[EmbeddedResources.ReadInt(52525)] = -attitude[EmbeddedResources.ReadInt(52529)];
				attitude[EmbeddedResources.ReadInt(52533)] = -attitude[EmbeddedResources.ReadInt(52537)];
				attitude[EmbeddedResources.ReadInt(52541)] = -attitude[EmbeddedResources.ReadInt(52545)];
			}
			euler = AttitudeMath.QuaternionToEuler(attitude);

			// PitchReflection across the rate interval holds the target attitude that
			// EvaluateModel compares against.
			for (int i = _rateStartIndex; i <= _rateStopIndex; i += EmbeddedResources.ReadInt(52561))
			{
				for (int j = EmbeddedResources.ReadInt(52549); j < EmbeddedResources.ReadInt(52557); j += EmbeddedResources.ReadInt(52553))
				{
					m_orientationFrames[i].PitchReflection[j] = attitude[j];
				}
				m_orientationFrames[i].PitchLags = euler;
			}

			// Spreads the end-point correction over the gap: correction is the normalized product
			// of the propagated and target attitudes, and each frame gets a slerp from identity
			// toward it by a fraction that rises linearly with frame index.
			if ((int)engine.Options.QHS2Mode == 0 || (int)engine.Options.QHS2Mode == EmbeddedResources.ReadInt(52565))
			{
				double[] correction = AttitudeMath.Normalize(AttitudeMath.QuaternionProductNormalized(m_orientationFrames[_rateStartIndex].LpcReflection, attitude));
				double[] identity = new double[EmbeddedResources.ReadInt(52569)];
				identity[EmbeddedResources.ReadInt(52573)] = EmbeddedResources.ReadDouble(52577);

				// steps is the divisor for the linear fraction, so the gap must span more frames
				// than the stored subtraction or the fraction is not finite.
				int steps = _rateStartIndex - _staticStopIndex - EmbeddedResources.ReadInt(52585);
				for (int i = _staticStopIndex + EmbeddedResources.ReadInt(52589); i < _rateStartIndex; i += EmbeddedResources.ReadInt(52597))
				{
					double fraction = (i - _staticStopIndex - EmbeddedResources.ReadInt(52593)) / (double)steps;
					double[] blend = AttitudeMath.SphericalInterpolate(identity, correction, fraction);
					m_orientationFrames[i].PitchCoefficients = AttitudeMath.Normalize(AttitudeMath.QuaternionMultiply(m_orientationFrames[i].LpcReflection, blend));
					m_orientationFrames[i].GainTable = AttitudeMath.QuaternionToEuler(m_orientationFrames[i].PitchCoefficients);
				}
				// Frames from the rate start onward take attitude itself, all sharing one array
				// instance.
				for (int i = _rateStartIndex; i <= _rateStopIndex + EmbeddedResources.ReadInt(52605); i += EmbeddedResources.ReadInt(52601))
				{
					m_orientationFrames[i].PitchCoefficients = attitude;
					m_orientationFrames[i].GainTable = AttitudeMath.QuaternionToEuler(m_orientationFrames[i].PitchCoefficients);
				}
				return;
			}

			// Like the linear blend, but the fraction follows the accumulated Gains norm, so
			// frames with little rotation get little correction. Example, leaving out starting
			// values: norms 1 and 3 give fractions 0.25 and 1.0.
			if ((int)engine.Options.QHS2Mode == EmbeddedResources.ReadInt(52609))
			{
				double[] correction = AttitudeMath.Normalize(AttitudeMath.QuaternionProductNormalized(m_orientationFrames[_rateStartIndex].LpcReflection, attitude));
				double total = EmbeddedResources.ReadDouble(52613);
				for (int i = _staticStopIndex + EmbeddedResources.ReadInt(52621); i < _rateStartIndex; i += EmbeddedResources.ReadInt(52625))
				{
					total += AttitudeMath.Norm(m_orientationFrames[i].Gains);
				}

				double[] identity = new double[EmbeddedResources.ReadInt(52629)];
				identity[EmbeddedResources.ReadInt(52633)] = EmbeddedResources.ReadDouble(52637);
				double accumulated = EmbeddedResources.ReadDouble(52645);
				for (int i = _staticStopIndex + EmbeddedResources.ReadInt(52653); i < _rateStartIndex; i += EmbeddedResources.ReadInt(52657))
				{
					accumulated += AttitudeMath.Norm(m_orientationFrames[i].Gains);
					double fraction = accumulated / total;
					double[] blend = AttitudeMath.SphericalInterpolate(identity, correction, fraction);
					m_orientationFrames[i].PitchCoefficients = AttitudeMath.Normalize(AttitudeMath.QuaternionMultiply(m_orientationFrames[i].LpcReflection, blend));
					m_orientationFrames[i].GainTable = AttitudeMath.QuaternionToEuler(m_orientationFrames[i].PitchCoefficients);
				}
				for (int i = _rateStartIndex; i <= _rateStopIndex + EmbeddedResources.ReadInt(52665); i += EmbeddedResources.ReadInt(52661))
				{
					m_orientationFrames[i].PitchCoefficients = attitude;
					m_orientationFrames[i].GainTable = AttitudeMath.QuaternionToEuler(m_orientationFrames[i].PitchCoefficients);
				}
				return;
			}

			// Instead of blending, FitParameters solves for the propagation parameters so that
			// propagation from the static stop ends at the target; the fitted rate-start result is
			// then copied over the rate interval.
			if ((int)engine.Options.QHS2Mode == EmbeddedResources.ReadInt(52669))
			{
				// Seeds the fit's propagation chain, since EvaluateModel reads PitchCoefficients
				// of each preceding frame.
				m_orientationFrames[_staticStopIndex].PitchCoefficients = m_orientationFrames[_staticStopIndex].LpcReflection;
				FitParameters();
				for (int i = _rateStartIndex + EmbeddedResources.ReadInt(52673); i <= _rateStopIndex + EmbeddedResources.ReadInt(52681); i += EmbeddedResources.ReadInt(52677))
				{
					m_orientationFrames[i].PitchCoefficients = m_orientationFrames[_rateStartIndex].PitchCoefficients;
					m_orientationFrames[i].GainTable = m_orientationFrames[_rateStartIndex].GainTable;
				}
				return;
			}

			// Remaining modes use the uncorrected gap attitude and hold the rate-start value over
			// the rate interval.
			for (int i = _staticStopIndex; i <= _rateStartIndex; i += EmbeddedResources.ReadInt(52685))
			{
				m_orientationFrames[i].PitchCoefficients = m_orientationFrames[i].LpcReflection;
				m_orientationFrames[i].GainTable = m_orientationFrames[i].LineSpectraDelta;
			}
			for (int i = _rateStartIndex + EmbeddedResources.ReadInt(52689); i <= _rateStopIndex + EmbeddedResources.ReadInt(52697); i += EmbeddedResources.ReadInt(52693))
			{
				m_orientationFrames[i].PitchCoefficients = m_orientationFrames[_rateStartIndex].LpcReflection;
				m_orientationFrames[i].GainTable = m_orientationFrames[_rateStartIndex].LineSpectraDelta;
			}
		}

		/// <summary>
		/// Fits _LastOffset with CurveFitter so that attitude propagated across the gap matches
		/// PitchReflection at the rate start; requires _staticStopIndex and _rateStartIndex to be
		/// set by RegisterBias first.
		/// </summary>
		internal void FitParameters()
		{
			int residualCount = EmbeddedResources.ReadInt(52701);
			int parameterCount = EmbeddedResources.ReadInt(52705);
			// The fit starts from the current _LastOffset, so each fit continues from the previous
			// solution.
			double[] parameters = new double[EmbeddedResources.ReadInt(52709)];
			for (int i = EmbeddedResources.ReadInt(52713); i < EmbeddedResources.ReadInt(52721); i += EmbeddedResources.ReadInt(52717))
			{
				parameters[i] = _LastOffset[i];
			}

			// Bounds for each parameter, filled from stored values into WorkingState.
			WorkingState[] limits = new WorkingState[EmbeddedResources.ReadInt(52725)];
			for (int i = EmbeddedResources.ReadInt(52729); i < EmbeddedResources.ReadInt(52789); i += EmbeddedResources.ReadInt(52785))
			{
				limits[i] = new WorkingState();
				limits[i].Indices[EmbeddedResources.ReadInt(52733)] = EmbeddedResources.ReadInt(52737);
				limits[i].Indices[EmbeddedResources.ReadInt(52741)] = EmbeddedResources.ReadInt(52745);
				limits[i].Values[EmbeddedResources.ReadInt(52749)] = EmbeddedResources.ReadDouble(52753);
				limits[i].Values[EmbeddedResources.ReadInt(52761)] = EmbeddedResources.ReadDouble(52765);
				limits[i].Rows = EmbeddedResources.ReadInt(52773);
				limits[i].Start = EmbeddedResources.ReadDouble(52777);
			}

			ModelParameters config = null;
			SimulationState result = new SimulationState(parameterCount);
			// EvaluateModel is the residual callback; parameters is updated in place with the
			// solution.
			CurveFitter.Fit(new MPFitLib.mp_func(EvaluateModel), residualCount, parameterCount, parameters, limits, config, null, ref result, null);

			// The solution replaces _LastOffset, so all later propagation in AppendSegment and the
			// re-propagation loops uses the fitted parameters.
			for (int i = EmbeddedResources.ReadInt(52793); i < EmbeddedResources.ReadInt(52801); i += EmbeddedResources.ReadInt(52797))
			{
				_LastOffset[i] = parameters[i];
			}
			// Frames keep whatever PitchCoefficients the last EvaluateModel call wrote; GainTable
			// is rebuilt from those.
			for (int i = _staticStopIndex + EmbeddedResources.ReadInt(52805); i <= _rateStartIndex; i += EmbeddedResources.ReadInt(52809))
			{
				m_orientationFrames[i].GainTable = AttitudeMath.QuaternionToEuler(m_orientationFrames[i].PitchCoefficients);
			}
		}

		/// <summary>
		/// Residual function in MPFitLib.mp_func form: propagates PitchCoefficients across the gap
		/// with the trial parameters and returns the Euler angles of the relative rotation between
		/// the end attitude and PitchReflection at the rate start.
		/// </summary>
		public int EvaluateModel(double[] parameters, double[] residuals, IList<double>[] derivatives, object userData)
		{
			// Each step reads the preceding frame's freshly written PitchCoefficients, so the
			// chain must run in ascending order from the seed at the static stop.
			for (int i = _staticStopIndex + EmbeddedResources.ReadInt(52813); i <= _rateStartIndex; i += EmbeddedResources.ReadInt(52821))
			{
				m_orientationFrames[i].PitchCoefficients = AttitudeMath.PropagateAttitude(m_orientationFrames[i].Gains, m_orientationFrames[i].Offset, m_orientationFrames[i - EmbeddedResources.ReadInt(52817)].PitchCoefficients, parameters);
			}

			// A zero rotation between the two quaternions gives zero residuals, which is what the
			// fitter drives toward.
			double[] error = AttitudeMath.QuaternionToEuler(AttitudeMath.Normalize(AttitudeMath.QuaternionProductNormalized(m_orientationFrames[_rateStartIndex].PitchCoefficients, m_orientationFrames[_rateStartIndex].PitchReflection)));
			for (int i = EmbeddedResources.ReadInt(52825); i < EmbeddedResources.ReadInt(52833); i += EmbeddedResources.ReadInt(52829))
			{
				residuals[i] = error[i];
			}
			return EmbeddedResources.ReadInt(52837);
		}

		/// <summary>
		/// Recalibrates from a static window: the mean Reconstruction over the window is added to
		/// _offset_Gyro, Reconstruction is rebuilt from Prediction for all later frames, and the
		/// reference attitude is set over the window and propagated forward.
		/// </summary>
		internal void ReprocessRange(double startTime, double stopTime, double[] reference)
		{
			int first = TimeToIndex(startTime) + EmbeddedResources.ReadInt(52841);
			int last = TimeToIndex(stopTime);
			int count = last - first + EmbeddedResources.ReadInt(52845);
			_staticStartIndex = first;
			_staticStopIndex = last;
			_calStartIndex = first;
			_calStopIndex = last;
			// FlagGyroError is set from a stored flag before validation, so an earlier error flag
			// does not survive a reprocess.
			FlagGyroError = EmbeddedResources.ReadInt(52849) != 0;

			// The window must start at or after a stored minimum and must not end before it
			// starts; otherwise an exception reports both indices and both times.
			if (first < EmbeddedResources.ReadInt(52853) || last < first)
			{
				string[] parts = new string[EmbeddedResources.ReadInt(52857)];
				parts[EmbeddedResources.ReadInt(52861)] = EmbeddedStrings.ReadString(1333);
				parts[EmbeddedResources.ReadInt(52865)] = first.ToString(CultureInfo.InvariantCulture);
				parts[EmbeddedResources.ReadInt(52869)] = EmbeddedStrings.ReadString(1352);
				parts[EmbeddedResources.ReadInt(52873)] = startTime.ToString(CultureInfo.InvariantCulture);
				parts[EmbeddedResources.ReadInt(52877)] = EmbeddedStrings.ReadString(1361);
				parts[EmbeddedResources.ReadInt(52881)] = last.ToString(CultureInfo.InvariantCulture);
				parts[EmbeddedResources.ReadInt(52885)] = EmbeddedStrings.ReadString(1372);
				parts[EmbeddedResources.ReadInt(52889)] = stopTime.ToString(CultureInfo.InvariantCulture);
				parts[EmbeddedResources.ReadInt(52893)] = EmbeddedStrings.ReadString(1381);
				throw new Exception(string.Concat(parts));
			}

			double[] sum = new double[EmbeddedResources.ReadInt(52897)];
			for (int i = first; i <= last; i += EmbeddedResources.ReadInt(52913))
			{
				for (int axis = EmbeddedResources.ReadInt(52901); axis < EmbeddedResources.ReadInt(52909); axis += EmbeddedResources.ReadInt(52905))
				{
					sum[axis] += m_orientationFrames[i].Reconstruction[axis];
				}
			}

			for (int axis = EmbeddedResources.ReadInt(52917); axis < EmbeddedResources.ReadInt(52925); axis += EmbeddedResources.ReadInt(52921))
			{
				_offset_Gyro[axis] += sum[axis] / count;
			}

			// Rebuilding from Prediction applies the whole accumulated offset at once, unlike
			// AddSegment, which subtracts only the new mean from existing values.
			for (int i = _staticStartIndex; i < m_orientationFrames.Count; i += EmbeddedResources.ReadInt(52941))
			{
				for (int axis = EmbeddedResources.ReadInt(52929); axis < EmbeddedResources.ReadInt(52937); axis += EmbeddedResources.ReadInt(52933))
				{
					m_orientationFrames[i].Reconstruction[axis] = m_orientationFrames[i].Prediction[axis] - _offset_Gyro[axis];
				}
			}

			// Window attitude from reference through QuaternionPowerByMode with stored arguments
			// and no frame data.
			double[] attitude = AttitudeMath.QuaternionPowerByMode(reference, EmbeddedResources.ReadDouble(52945), EmbeddedResources.ReadInt(52953));
			double[] euler = AttitudeMath.QuaternionToEuler(attitude);

			for (int i = _staticStartIndex; i <= _staticStopIndex; i += EmbeddedResources.ReadInt(52969))
			{
				for (int j = EmbeddedResources.ReadInt(52957); j < EmbeddedResources.ReadInt(52965); j += EmbeddedResources.ReadInt(52961))
				{
					m_orientationFrames[i].PitchReflection[j] = attitude[j];
					m_orientationFrames[i].LpcCoefficients[j] = attitude[j];
					m_orientationFrames[i].LpcReflection[j] = attitude[j];
					m_orientationFrames[i].PitchCoefficients[j] = attitude[j];
				}
				m_orientationFrames[i].PitchLags = euler;
			}

			// LpcCoefficients of the last window frame seed the forward propagation that follows.
			for (int j = EmbeddedResources.ReadInt(52973); j < EmbeddedResources.ReadInt(52981); j += EmbeddedResources.ReadInt(52977))
			{
				m_orientationFrames[last].LpcCoefficients[j] = attitude[j];
			}
			m_orientationFrames[last].LineSpectra = euler;

			for (int i = last + EmbeddedResources.ReadInt(52985); i < SegmentCount; i += EmbeddedResources.ReadInt(52993))
			{
				AdaptiveFilter frame = m_orientationFrames[i];
				frame.LpcCoefficients = AttitudeMath.PropagateAttitude(frame.Reconstruction, frame.Offset, m_orientationFrames[i - EmbeddedResources.ReadInt(52989)].LpcCoefficients, _LastOffset);
				frame.LineSpectra = AttitudeMath.QuaternionToEuler(frame.LpcCoefficients);
			}
		}

		internal int GetInterpolatedCount()
		{
			return _doneCount;
		}

		/// <summary>
		/// Counts frames flagged IsFiltered in the gap between the static stop and the rate start
		/// of the current range.
		/// </summary>
		internal int GetDroppedCount()
		{
			int count = EmbeddedResources.ReadInt(52997);
			for (int i = _staticStopIndex + EmbeddedResources.ReadInt(53001); i < _rateStartIndex; i += EmbeddedResources.ReadInt(53009))
			{
				if (m_orientationFrames[i].IsFiltered)
				{
					count += EmbeddedResources.ReadInt(53005);
				}
			}
			return count;
		}

		/// <summary>
		/// Replaces each non-finite rate in the caller's array with a stored value and reports
		/// invalid input, and also reports it when any of three components exceeds _maxGyroDt in
		/// magnitude.
		/// </summary>
		private bool HasInvalidRates(double[] rates)
		{
			bool invalid = EmbeddedResources.ReadInt(53013) != 0;
			for (int i = EmbeddedResources.ReadInt(53017); i < EmbeddedResources.ReadInt(53037); i += EmbeddedResources.ReadInt(53033))
			{
				if (double.IsInfinity(rates[i]) || double.IsNaN(rates[i]))
				{
					rates[i] = EmbeddedResources.ReadDouble(53021);
					invalid = EmbeddedResources.ReadInt(53029) != 0;
				}
			}
			if (Math.Abs(rates[EmbeddedResources.ReadInt(53041)]) > _maxGyroDt ||
			    Math.Abs(rates[EmbeddedResources.ReadInt(53045)]) > _maxGyroDt ||
			    Math.Abs(rates[EmbeddedResources.ReadInt(53049)]) > _maxGyroDt)
			{
				invalid = EmbeddedResources.ReadInt(53053) != 0;
			}
			return invalid;
		}

		/// <summary>
		/// Returns whether the sample was appended. Samples that repeat or precede the last time
		/// are rejected, gaps below GyroDtUpper are appended directly, and larger gaps are filled
		/// with interpolated frames before the sample is tried again.
		/// </summary>
		internal bool AddSample(double[] rates, double time, double providedTime = 0d)
		{
			bool accepted = EmbeddedResources.ReadInt(53057) != 0;
			if (time == EmbeddedResources.ReadDouble(53061))
			{
				Console.WriteLine(EmbeddedStrings.ReadString(1384));
			}
			// Invalid rates raise the error flag and notify engine.Result, but the sample, already
			// sanitized in place, is still processed.
			if (HasInvalidRates(rates))
			{
				FlagGyroError = EmbeddedResources.ReadInt(53069) != 0;
				engine.Result.MarkGyroError();
			}

			AdaptiveFilter sample = new AdaptiveFilter();
			// Calibration data is passed only when UseGyroCal is set; _isGyroCalCorrected goes to
			// Filter either way.
			if (engine.Options.DevModel.UseGyroCal)
			{
				sample.Filter(rates, EmbeddedResources.ReadInt(53073) != 0, _isGyroCalCorrected, engine.Options.DevModel.ImuCalData_Gyro);
			}
			else
			{
				sample.Filter(rates, EmbeddedResources.ReadInt(53077) != 0, _isGyroCalCorrected, null);
			}
			sample.Scale = time;

			if (m_orientationFrames.Count == 0)
			{
				AppendSegment(sample);
			}
			else
			{
				double elapsed = time - m_orientationFrames[m_orientationFrames.Count - EmbeddedResources.ReadInt(53081)].Scale;
				// Elapsed time at or below a stored bound means a duplicate or out-of-order
				// timestamp; the sample is dropped without changing state.
				if (elapsed <= EmbeddedResources.ReadDouble(53085))
				{
					accepted = EmbeddedResources.ReadInt(53093) != 0;
				}
				else if (elapsed < GyroDtUpper)
				{
					AppendSegment(sample);
				}
				else
				{
					// A gap exactly equal to GyroDtUpper matches neither branch and is rejected.
					if (elapsed > GyroDtUpper)
					{
						// Gap filling happens only below a stored multiple of GyroDtUpper, unless
						// the engine reports it is ready for calibration, in which case any gap is
						// filled.
						if (elapsed < EmbeddedResources.ReadDouble(53097) * GyroDtUpper || engine.IsReadyForCalibration())
						{
							// The filler frame interpolates between the last frame and the new
							// sample at a time computed from their two timestamps.
							AdaptiveFilter midpoint = InterpolateSegment(m_orientationFrames[m_orientationFrames.Count - EmbeddedResources.ReadInt(53105)], sample,
							                                             (time + m_orientationFrames[m_orientationFrames.Count - EmbeddedResources.ReadInt(53109)].Scale) / EmbeddedResources.ReadDouble(53113));
							AppendSegment(midpoint);
							// Recursion reruns the gap test against the newly appended frame,
							// inserting fillers until the remaining gap is small enough or filling
							// is no longer allowed.
							return AddSample(rates, time, providedTime);
						}
					}
					accepted = EmbeddedResources.ReadInt(53121) != 0;
				}
			}
			return accepted;
		}

		/// <summary>
		/// Appends one frame: removes the current offset, runs the filter sections, sets Offset to
		/// the time step, propagates attitude once a static window exists and CalibrationMode is
		/// off, then records stability.
		/// </summary>
		internal void AppendSegment(AdaptiveFilter segment)
		{
			try
			{
				segment.Subtract(_offset_Gyro);
				segment.ApplySections(_oriProfile_Gyro);
				if (m_orientationFrames.Count > EmbeddedResources.ReadInt(53125))
				{
					segment.Offset = segment.Scale - m_orientationFrames[m_orientationFrames.Count - EmbeddedResources.ReadInt(53129)].Scale;
				}
				else
				{
					// A first frame has no predecessor, so SampleTime_Acc stands in for its time
					// step.
					segment.Offset = SampleTime_Acc;
				}

				// Attitude propagation waits until a static window has set the initial attitude;
				// before that, LpcCoefficients and LineSpectra keep the frame's own values.
				if (_staticStopIndex > EmbeddedResources.ReadInt(53133) && !engine.CalibrationMode)
				{
					segment.LpcCoefficients = AttitudeMath.PropagateAttitude(segment.Reconstruction, segment.Offset, m_orientationFrames[m_orientationFrames.Count - EmbeddedResources.ReadInt(53137)].LpcCoefficients, _LastOffset);
					segment.LineSpectra = AttitudeMath.QuaternionToEuler(segment.LpcCoefficients);
				}

				// index is taken before Add, so it is the position the new frame will occupy.
				int index = m_orientationFrames.Count;
				double[] average = new double[EmbeddedResources.ReadInt(53141)];
				bool stable;
				if (!_oriProfile_Gyro[EmbeddedResources.ReadInt(53145)].IsEnabled)
				{
					for (int count = Math.Min(_nMinStaticDuration, index - EmbeddedResources.ReadInt(53149)), k = EmbeddedResources.ReadInt(53153); k < count; k += EmbeddedResources.ReadInt(53173))
					{
						for (int axis = EmbeddedResources.ReadInt(53157); axis < EmbeddedResources.ReadInt(53169); axis += EmbeddedResources.ReadInt(53165))
						{
							average[axis] += m_orientationFrames[index - EmbeddedResources.ReadInt(53161) - count + k].Output[axis] / count;
						}
					}
				}
				// The stability check uses the average of earlier frames' Output; unlike
				// Reinitialize, no averages are clipped.
				stable = segment.CheckStability(_gyroStaticThresh, average);

				m_orientationFrames.Add(segment);

				if (index > EmbeddedResources.ReadInt(53177))
				{
					m_orientationFrames[index].HasPitch = m_orientationFrames[index - EmbeddedResources.ReadInt(53181)].HasPitch;
				}
				if (index - _oriProfile_Gyro[EmbeddedResources.ReadInt(53185)].Delay >= EmbeddedResources.ReadInt(53189))
				{
					m_orientationFrames[index - _oriProfile_Gyro[EmbeddedResources.ReadInt(53193)].Delay].IsVoiced = stable;
				}
			}
			catch (Exception ex)
			{
				// Any failure is rethrown with a fixed message and the original exception as
				// InnerException.
				throw new Exception(EmbeddedStrings.ReadString(1395), ex);
			}
		}

		/// <summary>
		/// Averages Prediction, the values before offset removal, over the inclusive index range.
		/// </summary>
		internal double[] AverageBetween(int first, int last)
		{
			int count = last - first + EmbeddedResources.ReadInt(53197);
			double[] average = new double[EmbeddedResources.ReadInt(53201)];
			for (int i = first; i <= last; i += EmbeddedResources.ReadInt(53217))
			{
				for (int axis = EmbeddedResources.ReadInt(53205); axis < EmbeddedResources.ReadInt(53213); axis += EmbeddedResources.ReadInt(53209))
				{
					average[axis] += m_orientationFrames[i].Prediction[axis] / count;
				}
			}
			return average;
		}

		/// <summary>
		/// Builds a frame at time by linear blending of the two frames' Reconstruction; times
		/// outside the pair are clamped to the nearer end with stored weights. Example: frames at
		/// 1.00 and 1.04 and time 1.01 give fraction 0.25 as weightAfter.
		/// </summary>
		internal AdaptiveFilter InterpolateSegment(AdaptiveFilter before, AdaptiveFilter after, double time)
		{
			double[] rates = new double[EmbeddedResources.ReadInt(53221)];
			double weightBefore;
			double weightAfter;
			if (time <= before.Scale)
			{
				weightBefore = EmbeddedResources.ReadDouble(53225);
				weightAfter = EmbeddedResources.ReadDouble(53233);
				time = before.Scale;
			}
			else if (time >= after.Scale)
			{
				weightBefore = EmbeddedResources.ReadDouble(53241);
				weightAfter = EmbeddedResources.ReadDouble(53249);
				time = after.Scale;
			}
			else
			{
				double fraction = (time - before.Scale) / (after.Scale - before.Scale);
				weightBefore = EmbeddedResources.ReadDouble(53257) - fraction;
				weightAfter = fraction;
			}

			for (int axis = EmbeddedResources.ReadInt(53265); axis < EmbeddedResources.ReadInt(53273); axis += EmbeddedResources.ReadInt(53269))
			{
				rates[axis] = weightBefore * before.Reconstruction[axis] + weightAfter * after.Reconstruction[axis];
			}

			AdaptiveFilter segment = new AdaptiveFilter();
			// The blended rates are filtered with stored flags and no calibration data, then go
			// through AppendSegment like a measured frame.
			segment.Filter(rates, EmbeddedResources.ReadInt(53277) != 0, EmbeddedResources.ReadInt(53281) != 0, null);
			segment.Scale = time;
			return segment;
		}

		internal double LastSegmentTime()
		{
			if (m_orientationFrames.Count > EmbeddedResources.ReadInt(53285))
			{
				return m_orientationFrames[m_orientationFrames.Count - EmbeddedResources.ReadInt(53289)].Scale;
			}
			return EmbeddedResources.ReadDouble(53293);
		}

		/// <summary>
		/// Maps state.Offset and state.Scale to an index range (Order to Mode), sets HasPitch on
		/// those frames, stores their mean Reconstruction in state.Buffer, and gives state a new
		/// History array.
		/// </summary>
		internal void InitializeRecord(ref ChannelState state)
		{
			state.Order = TimeToIndex(state.Offset);
			state.Mode = TimeToIndexBefore(state.Scale);
			int count = state.Mode - state.Order + EmbeddedResources.ReadInt(53301);

			double[] sum = new double[EmbeddedResources.ReadInt(53305)];
			for (int i = state.Order; i <= state.Mode; i += EmbeddedResources.ReadInt(53325))
			{
				m_orientationFrames[i].HasPitch = EmbeddedResources.ReadInt(53309) != 0;
				for (int axis = EmbeddedResources.ReadInt(53313); axis < EmbeddedResources.ReadInt(53321); axis += EmbeddedResources.ReadInt(53317))
				{
					sum[axis] += m_orientationFrames[i].Reconstruction[axis];
				}
			}
			for (int axis = EmbeddedResources.ReadInt(53329); axis < EmbeddedResources.ReadInt(53337); axis += EmbeddedResources.ReadInt(53333))
			{
				sum[axis] /= count;
			}
			state.Buffer = sum;
			state.History = new double[EmbeddedResources.ReadInt(53341)];
		}

		/// <summary>
		/// Returns one of three stored codes: the time is outside the settled frames, it is not
		/// static, or it is static. Between two frames both must be IsVoiced.
		/// </summary>
		internal int CheckStaticAt(double time)
		{
			int index = TimeToIndex(time);
			if (index >= EmbeddedResources.ReadInt(53345))
			{
				// Frames within the filter Delay of the end have no IsVoiced verdict yet, so times
				// there count as not yet known.
				if (index < SegmentCount - _oriProfile_Gyro[EmbeddedResources.ReadInt(53349)].Delay - EmbeddedResources.ReadInt(53353))
				{
					bool isStatic;
					if (m_orientationFrames[index].Scale == time)
					{
						isStatic = m_orientationFrames[index].IsVoiced;
					}
					else
					{
						bool current = m_orientationFrames[index].IsVoiced;
						bool next = m_orientationFrames[index + EmbeddedResources.ReadInt(53357)].IsVoiced;
						isStatic = current & next;
					}
					if (!isStatic)
					{
						return EmbeddedResources.ReadInt(53361);
					}
					return EmbeddedResources.ReadInt(53365);
				}
			}
			return EmbeddedResources.ReadInt(53369);
		}

		/// <summary>
		/// Returns the corrected attitude PitchCoefficients at time, by slerp between the frame at
		/// or before time and the next one; null outside the settled range or with no next frame.
		/// </summary>
		internal double[] GetOrientationAt(double time)
		{
			int index = TimeToIndex(time);
			if (index >= EmbeddedResources.ReadInt(53417) && index < SegmentCount - _oriProfile_Gyro[EmbeddedResources.ReadInt(53421)].Delay - EmbeddedResources.ReadInt(53425))
			{
				if (m_orientationFrames[index].Scale == time)
				{
					return AttitudeMath.SanitizeVector(m_orientationFrames[index].PitchCoefficients, EmbeddedResources.ReadInt(53429) != 0);
				}
				if (index + EmbeddedResources.ReadInt(53433) < m_orientationFrames.Count)
				{
					// The next frame's Offset is its time step, so this is the fraction of that
					// step. Example: frame at 2.000, next Offset 0.010 and time 2.004 give 0.4.
					double fraction = (time - m_orientationFrames[index].Scale) / m_orientationFrames[index + EmbeddedResources.ReadInt(53437)].Offset;
					return AttitudeMath.SanitizeVector(AttitudeMath.SphericalInterpolate(m_orientationFrames[index].PitchCoefficients, m_orientationFrames[index + EmbeddedResources.ReadInt(53441)].PitchCoefficients, fraction), EmbeddedResources.ReadInt(53445) != 0);
				}
				return null;
			}
			return null;
		}

		/// <summary>
		/// Same lookup as GetOrientationAt, but over ShapeCoefficients.
		/// </summary>
		internal double[] InterpolateAlternateAt(double time)
		{
			int index = TimeToIndex(time);
			if (index >= EmbeddedResources.ReadInt(53449))
			{
				if (index < SegmentCount - _oriProfile_Gyro[EmbeddedResources.ReadInt(53453)].Delay - EmbeddedResources.ReadInt(53457))
				{
					if (m_orientationFrames[index].Scale == time)
					{
						return AttitudeMath.SanitizeVector(m_orientationFrames[index].ShapeCoefficients, EmbeddedResources.ReadInt(53461) != 0);
					}
					if (index + EmbeddedResources.ReadInt(53465) < m_orientationFrames.Count)
					{
						double fraction = (time - m_orientationFrames[index].Scale) / m_orientationFrames[index + EmbeddedResources.ReadInt(53469)].Offset;
						return AttitudeMath.SanitizeVector(AttitudeMath.SphericalInterpolate(m_orientationFrames[index].ShapeCoefficients, m_orientationFrames[index + EmbeddedResources.ReadInt(53473)].ShapeCoefficients, fraction), EmbeddedResources.ReadInt(53477) != 0);
					}
					return null;
				}
			}
			return null;
		}

		/// <summary>
		/// Same lookup over LpcCoefficients, the propagated attitude before any gap correction.
		/// </summary>
		internal double[] InterpolateRawAt(double time)
		{
			int index = TimeToIndex(time);
			if (index >= EmbeddedResources.ReadInt(53481))
			{
				if (index < SegmentCount - _oriProfile_Gyro[EmbeddedResources.ReadInt(53485)].Delay - EmbeddedResources.ReadInt(53489))
				{
					if (m_orientationFrames[index].Scale == time)
					{
						return AttitudeMath.SanitizeVector(m_orientationFrames[index].LpcCoefficients, EmbeddedResources.ReadInt(53493) != 0);
					}
					if (index + EmbeddedResources.ReadInt(53497) < m_orientationFrames.Count)
					{
						double fraction = (time - m_orientationFrames[index].Scale) / m_orientationFrames[index + EmbeddedResources.ReadInt(53501)].Offset;
						return AttitudeMath.SanitizeVector(AttitudeMath.SphericalInterpolate(m_orientationFrames[index].LpcCoefficients, m_orientationFrames[index + EmbeddedResources.ReadInt(53505)].LpcCoefficients, fraction), EmbeddedResources.ReadInt(53509) != 0);
					}
					return null;
				}
			}
			return null;
		}

		/// <summary>
		/// Live attitude at a time, with the static verdict there as isClosed. Null while the frames
		/// around the time have not settled, as for InterpolateRawAt.
		/// </summary>
		internal Polygon FindPolygonAt(double time)
		{
			double[] attitude = InterpolateRawAt(time);
			if (attitude == null)
			{
				return null;
			}
			// CheckStaticAt answers 1 for a static time.
			return new Polygon() { vertexCoordinates = attitude, isClosed = CheckStaticAt(time) == 1 };
		}

		/// <summary>
		/// Sets HasPitch on frames from time up to near the end of the list; flag true starts at
		/// the frame at or before time, flag false at the frame at or after time.
		/// </summary>
		internal void SetStationaryFrom(double time, bool flag)
		{
			int start = EmbeddedResources.ReadInt(53513);
			if (flag)
			{
				start = TimeToIndex(time);
			}
			else
			{
				start = TimeToIndexBefore(time);
			}
			if (start < EmbeddedResources.ReadInt(53517))
			{
				start = EmbeddedResources.ReadInt(53521);
			}
			for (int i = start; i < m_orientationFrames.Count - EmbeddedResources.ReadInt(53529); i += EmbeddedResources.ReadInt(53525))
			{
				m_orientationFrames[i].HasPitch = flag;
			}
		}

		/// <summary>
		/// Returns the first frame whose time is at or after time, the last index if time is past
		/// the end, and a stored value on an empty list.
		/// </summary>
		internal int TimeToIndexBefore(double time)
		{
			if (m_orientationFrames.Count > EmbeddedResources.ReadInt(53533))
			{
				// The first guess assumes evenly spaced times; the walking loops below correct it,
				// so uneven spacing only costs extra steps.
				double ratio = time / m_orientationFrames[m_orientationFrames.Count - EmbeddedResources.ReadInt(53537)].Scale;
				int index = (int)Math.Round((m_orientationFrames.Count - EmbeddedResources.ReadInt(53541)) * ratio);
				if (index < EmbeddedResources.ReadInt(53545))
				{
					index = EmbeddedResources.ReadInt(53549);
				}
				else if (index >= m_orientationFrames.Count)
				{
					index = m_orientationFrames.Count - EmbeddedResources.ReadInt(53553);
				}

				while (m_orientationFrames[index].Scale < time)
				{
					index += EmbeddedResources.ReadInt(53557);
					if (index >= m_orientationFrames.Count)
					{
						return m_orientationFrames.Count - EmbeddedResources.ReadInt(53561);
					}
				}
				while (m_orientationFrames[index].Scale > time && index > EmbeddedResources.ReadInt(53569))
				{
					index -= EmbeddedResources.ReadInt(53565);
				}
				// The backward walk stops at or before time, so one step forward gives the first
				// frame not before it.
				if (m_orientationFrames[index].Scale < time)
				{
					index += EmbeddedResources.ReadInt(53573);
				}
				return index;
			}
			return EmbeddedResources.ReadInt(53577);
		}

		/// <summary>
		/// Returns the last frame whose time is at or before time, clamped to the list bounds,
		/// using the same guess-and-walk search without the final forward step.
		/// </summary>
		internal int TimeToIndex(double time)
		{
			if (m_orientationFrames.Count > EmbeddedResources.ReadInt(53581))
			{
				double ratio = time / m_orientationFrames[m_orientationFrames.Count - EmbeddedResources.ReadInt(53585)].Scale;
				int index = (int)Math.Round((m_orientationFrames.Count - EmbeddedResources.ReadInt(53589)) * ratio);
				if (index < EmbeddedResources.ReadInt(53593))
				{
					index = EmbeddedResources.ReadInt(53597);
				}
				else if (index >= m_orientationFrames.Count)
				{
					index = m_orientationFrames.Count - EmbeddedResources.ReadInt(53601);
				}

				while (m_orientationFrames[index].Scale < time)
				{
					index += EmbeddedResources.ReadInt(53605);
					if (index >= m_orientationFrames.Count)
					{
						return m_orientationFrames.Count - EmbeddedResources.ReadInt(53609);
					}
				}
				while (m_orientationFrames[index].Scale > time && index > EmbeddedResources.ReadInt(53617))
				{
					index -= EmbeddedResources.ReadInt(53613);
				}
				return index;
			}
			return EmbeddedResources.ReadInt(53621);
		}

		/// <summary>
		/// Concatenates each frame's Serialize output in list order.
		/// </summary>
		internal string BuildReport()
		{
			StringBuilder report = new StringBuilder();
			foreach (AdaptiveFilter frame in m_orientationFrames)
			{
				report.Append(frame.Serialize());
			}
			return report.ToString();
		}

		/// <summary>
		/// Returns the section Delay, a count of frames used as an index lag elsewhere, as a
		/// double.
		/// </summary>
		internal double GetSettleTime()
		{
			return _oriProfile_Gyro[EmbeddedResources.ReadInt(53625)].Delay;
		}

		internal int CountSegments()
		{
			return m_orientationFrames.Count;
		}
	}
}
