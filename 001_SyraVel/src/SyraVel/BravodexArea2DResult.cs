/*
 * Turns recorded traces into a two-component extent whose absolute product is the area, either
 * from one result or as the average of several. Both public constructors call Initialize first,
 * then fill Components through getArea or getAreaBasepoint, which take axis lengths from
 * GyroTraces and can add device dimensions. The list constructor also merges warnings and flags
 * measurements that stray from the mean. Import and Export move every field through encrypted JSON
 * keyed by a uuid, so the two must keep the same key set.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Linq;
using App;


namespace SyraVel
{
	public class BravodexArea2DResult:BravodexResult
	{
		/// <summary>
		/// Absolute product of Components[0] and Components[1], set by the constructors or read
		/// back by Import.
		/// </summary>
		public double Value{ get; private set;} // main value
		public double Area {get{ return Value;}}
		
		/// <summary>
		/// First entry is the length along the root direction, second the perpendicular length.
		/// </summary>
		public double[] Components{get; private set;} // components of the main value

		/// <summary>
		/// Points of interest are set on both this result and mr, and a non-null list selects
		/// getAreaBasepoint. For example, Components {3, 2} gives Value 6.
		/// </summary>
		public BravodexArea2DResult(BravodexResult mr, bool addDeviceSize=false, List<PointOfInterest> pointsOfInterest=null){
			Initialize();
			mr.CopyTo(this);
			PointsOfInterest2 = pointsOfInterest;
			mr.PointsOfInterest2 = pointsOfInterest;
			if(pointsOfInterest != null){
				Components = getAreaBasepoint(mr, addDeviceSize);
			}
			else{
				Components = getArea(mr, addDeviceSize);
			}
			Value = Math.Abs(Components[0]*Components[1]);
		}
		
		/// <summary>
		/// Device2 and IsRefined end up taken from the last result in the list. FlagWarning is
		/// OR-combined and warnings are merged without duplicates. An empty list leaves Value 0 and
		/// zero Components from Initialize.
		/// </summary>
		public BravodexArea2DResult(List<BravodexResult> listMR, bool addDeviceSize=false){
			Initialize();
			List<double[]> areas = new List<double[]>();
			double[] average = new double[2];
			foreach(BravodexResult result in listMR){
				Device2 = result.Device2;
				IsRefined = result.IsRefined;
				FlagWarning = FlagWarning | result.FlagWarning;
				foreach(BravodexWarnings warning in result.Warnings){
					if(!Warnings.Contains(warning)){
						Warnings.Add(warning);
					}
				}
				int poiCount = result.PointsOfInterest2 == null ? 0 : result.PointsOfInterest2.Count;
				double[] area;
				// The base-point method is used only when a result has at least the configured
				// number of points of interest.
				if(poiCount >= EmbeddedResources.ReadInt(60903)){
					area = getAreaBasepoint(result, addDeviceSize);
				}
				else{
					area = getArea(result, addDeviceSize);
				}
				areas.Add(area);
				average[0] += area[0];
				average[1] += area[1];
			}
			// Example: areas {2,1} and {4,3} average to {3,2}.
			if(areas.Count > 0){
				average[0] = average[0]/areas.Count;
				average[1] = average[1]/areas.Count;
				// Each tolerance is a fraction of its axis average, raised to a fixed value when
				// it falls below a configured minimum.
				double toleranceX = average[0]*EmbeddedResources.ReadDouble(60947);
				if(toleranceX < EmbeddedResources.ReadDouble(60955)){
					toleranceX = EmbeddedResources.ReadDouble(60963);
				}
				double toleranceY = average[1]*EmbeddedResources.ReadDouble(60975);
				if(toleranceY < EmbeddedResources.ReadDouble(60983)){
					toleranceY = EmbeddedResources.ReadDouble(60991);
				}
				foreach(double[] area in areas){
					double deviationX = Math.Abs(area[0]-average[0]);
					double deviationY = Math.Abs(area[1]-average[1]);
					// One measurement outside tolerance on either axis flags the whole set, but
					// the warning is stored once.
					if(deviationX > toleranceX || deviationY > toleranceY){
						FlagWarning = true;
						if(!Warnings.Contains(BravodexWarnings.InconsistentMeasurements)){
							Warnings.Add(BravodexWarnings.InconsistentMeasurements);
						}
					}
				}
				// The product of the averaged components, not the mean of each product: {2,1} and
				// {4,3} give 3*2=6, not (2+12)/2=7.
				Value = Math.Abs(average[0]*average[1]);
				Components = average;
			}
		}
		
		/// <summary>
		/// Several keys differ from property names (FlagLength, YawAxis, PointAxis, RawPosition,
		/// BasePoint, NormalVector, CorrectionCoefficient), so they must stay in step with Export.
		/// </summary>
		public static BravodexArea2DResult Import(string json, string uuid){
			BravodexArea2DResult mr = new BravodexArea2DResult ();
			
			JObject jo = DecryptToJObject (json,uuid);
			
			mr.Stationary = (bool)jo["Stationary"];
			mr.MeasurementStatus = (StatusFlag)Enum.Parse(typeof(StatusFlag),jo["MeasurementStatus"].ToString());
			mr.Timestamp = (double)jo["Timestamp"];
			mr.MovementTime = (double)jo["MovementTime"];
			mr.MaxStepTime = (double)jo["MaxStepTime"];
			mr.NumSteps = (int)jo["NumSteps"];
			mr.FlagWarning = (bool)jo["FlagWarning"];
			mr.Warnings = JsonConvert.DeserializeObject<List<BravodexWarnings>> (jo["Warnings"].ToString());
			mr.Orientation = (int)jo["Orientation"];
			mr.SmoothCheck = (int)jo["SmoothCheck"];
			mr.TimesFL =JsonConvert.DeserializeObject<double[]> (jo["TimesFL"].ToString());
			mr.TimesPL = JsonConvert.DeserializeObject<double[]> (jo["TimesPL"].ToString());
			mr.InterpCnt = JsonConvert.DeserializeObject<int[]> (jo["InterpCnt"].ToString());
			mr.IsRefined = (bool)jo["FlagLength"];
			
			// If the points cannot be deserialized as a list, the text goes to FillPointsFromJson
			// with the current Points2.
			try{
				mr.Points2 = JsonConvert.DeserializeObject<List<BravodexPoint>> (jo["Points"].ToString());
			}
			catch(Exception){
				FillPointsFromJson(mr.Points2,jo["Points"].ToString());
			}
			mr.AccelTraces = JsonConvert.DeserializeObject<List<double[]>> (jo["YawAxis"].ToString());
			mr.GyroTraces = JsonConvert.DeserializeObject<List<double[]>> (jo["PointAxis"].ToString());
			mr.MagTraces = JsonConvert.DeserializeObject<List<double[]>> (jo["RawPosition"].ToString());
			mr.Baseline = JsonConvert.DeserializeObject<double[]> (jo["BasePoint"].ToString());
			mr.Envelope = JsonConvert.DeserializeObject<double[]> (jo["NormalVector"].ToString());
			mr.PointsOfInterest2 = JsonConvert.DeserializeObject<List<PointOfInterest> >(jo["PointsOfInterest"].ToString());
			mr.Device2 = JsonConvert.DeserializeObject<DeviceModel> (jo["MyDevice"].ToString());
			
			mr.Duration = (double)jo["CorrectionCoefficient"];
			mr.Value = (double)jo["Value"];
			mr.Components = JsonConvert.DeserializeObject<double[]>( jo["Components"].ToString());
			

			return mr;
		}
		
		/// <summary>
		/// Lists and arrays are stored as JSON strings inside the object, which is why Import calls
		/// ToString before DeserializeObject.
		/// </summary>
		public string Export(string uuid){
			JObject exportMe = EncryptToJObject (new JObject{
					{"Stationary", Stationary},
					{"MeasurementStatus", MeasurementStatus.ToString()},
					{"Timestamp", Timestamp},
					{"MovementTime", MovementTime},
					{"MaxStepTime", MaxStepTime},
					{"NumSteps", NumSteps},
					{"FlagWarning", FlagWarning},   
					{"Warnings", JsonConvert.SerializeObject (Warnings)},
					{"Orientation", Orientation},
					{"SmoothCheck", SmoothCheck},
					{"TimesFL", JsonConvert.SerializeObject (TimesFL)},
					{"TimesPL", JsonConvert.SerializeObject (TimesPL)},
					{"InterpCnt", JsonConvert.SerializeObject (InterpCnt)},
					{"FlagLength", IsRefined},   
					{"Points", JsonConvert.SerializeObject (Points2)},
					{"YawAxis", JsonConvert.SerializeObject (AccelTraces)},
					{"PointAxis", JsonConvert.SerializeObject (GyroTraces)},
					{"RawPosition", JsonConvert.SerializeObject (MagTraces)},
					{"BasePoint", JsonConvert.SerializeObject (Baseline)},
					{"NormalVector", JsonConvert.SerializeObject (Envelope)},
					{"PointsOfInterest", JsonConvert.SerializeObject (PointsOfInterest2)},
					{"MyDevice", JsonConvert.SerializeObject (Device2)},
					{"CorrectionCoefficient", Duration},
					{"Value", Value},
					{"Components", JsonConvert.SerializeObject (Components)},
					
					
				}, uuid);
			
			return exportMe.ToString ();
			
		}
		
		/// <summary>
		/// True when the norm of Components exceeds 100, or when norm/MovementTime is NaN or above
		/// 4. A norm of 5 with MovementTime 1 gives 5, true; with MovementTime 2 it gives 2.5,
		/// false; a zero norm over zero time gives NaN, true.
		/// </summary>
		public bool IsSilly(){
			double sum = AttitudeMath.Norm (Components);
			if(sum>100D){
				return true;
			}
			double velocity = sum/MovementTime;
			if(Double.IsNaN(velocity) || velocity > 4D){
				return true;
			}
			return false;
		}
		#region private stuff
		/// <summary>
		/// Used only by Import; Components stays null until Import assigns it.
		/// </summary>
		private BravodexArea2DResult(){
			
		}
		
		private void Initialize(){
			Value = 0D;
			Components = new double[2];
			FlagWarning = false;
			Warnings = new List<BravodexWarnings> ();
		}
		
		/// <summary>
		/// IsRefined swaps which device dimension goes on which axis.
		/// </summary>
		private double getDeviceX(){
			if(IsRefined){
				return (double)Device2.Length;
			}
			return (double)Device2.Width;
		}
		
		private double getDeviceY(){
			if(IsRefined){
				return (double)Device2.Width;
			}
			return (double)Device2.Length;
		}
		
		
		/// <summary>
		/// The first trace is the root and the last trace is split into its projection on the root
		/// and the remainder. Their norms become the two components. With exactly two traces only
		/// the first component is set, and with fewer both stay zero.
		/// </summary>
		private double[] getArea(BravodexResult mr, bool addDeviceSize=false){
			double[] area = new double[2];
		
			
			if(mr.GyroTraces.Count >= 3){
				double[] lastPoint = mr.GyroTraces[mr.GyroTraces.Count-1];
				double[] root = mr.GyroTraces[0];
				double[] edge = AttitudeMath.ProjectOnto(lastPoint,root);
				double[] yAxis = AttitudeMath.SubtractVectors(lastPoint,edge);
				
				area[0]=AttitudeMath.Norm(edge);
				area[1]=AttitudeMath.Norm(yAxis);
				
			}
			else if(mr.GyroTraces.Count == 2){
				area[0]=AttitudeMath.Norm(mr.GyroTraces[mr.GyroTraces.Count-1]);
			}
			
			// Math.Sign(0) is 0, so a zero component gets no device size added.
			if (addDeviceSize){
				area[0] +=Math.Sign(area[0])*getDeviceX();
				area[1] +=Math.Sign(area[1])*getDeviceY();
			}
			
			return area;
		}
		
		/// <summary>
		/// Unlike getArea, the root is the trace at the root point's StepNumber, and the first
		/// component is the norm of that root vector itself.
		/// </summary>
		private double[] getAreaBasepoint(BravodexResult mr, bool addDeviceSize=false){
			double[] area = new double[2];
			
			// The count check requires the list to be longer than the root index, so the root entry
			// is always present.
			if(mr.GyroTraces.Count >= 3 && mr.PointsOfInterest2.Count > (int)PointFlag.Root){
				// StepNumber must be a valid index into GyroTraces.
				double[] root = mr.GyroTraces[mr.PointsOfInterest2[(int)PointFlag.Root].StepNumber];
				area[0] = AttitudeMath.Norm(root);
				double[] lastPoint = mr.GyroTraces[mr.GyroTraces.Count-1];
				double[] edge = AttitudeMath.ProjectOnto(lastPoint,root);
				double[] yAxis = AttitudeMath.SubtractVectors(lastPoint,edge);
				
				area[1]=AttitudeMath.Norm(yAxis);
			}
			else if(mr.GyroTraces.Count > EmbeddedResources.ReadInt(60843)){
				area[0]= AttitudeMath.Norm(mr.GyroTraces[mr.GyroTraces.Count-1]);
			}
			if(addDeviceSize){
				area[0] +=Math.Sign(area[0])*getDeviceX();
				area[1] +=Math.Sign(area[1])*getDeviceY();
			}
			
			return area;
		}

	#endregion
    }
}
