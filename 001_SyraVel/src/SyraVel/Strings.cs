namespace SyraVel
{
	/// <summary>
	/// Fixed strings of the library.
	/// </summary>
	public static class Strings
	{
		/// <summary>
		/// Keys of the exported JSON of the angle result.
		/// </summary>
		public static class ExportImport
		{
			/// <summary>
			/// These values are the JSON property names. Renaming one stops reading of JSON that
			/// was exported with the old name.
			/// </summary>
			public const string ANGLETYPE = "angletype";
			public const string CIRCLEVS = "circlevs";
			public const string COLLECTORS = "collectors";
			public const string COMPONENTS = "components";
			public const string DEVICEST = "devicest";
			public const string DEVMODEL = "devmodel";
			public const string FREERAW = "freeraw";
			public const string HASROV = "hasrov";
			public const string INTERPCNT = "interpcnt";
			public const string MAXSTEPTIME = "maxsteptime";
			public const string MTIME = "mtime";
			public const string NUMSTEPS = "numsteps";
			public const string ORIENTATION = "orientation";
			public const string OVERSTATUS = "overstatus";
			public const string POI = "poi";
			public const string SMCHECKS = "smchecks";
			public const string TFLRAW = "tflraw";
			public const string TIMESTAMP = "timestamp";
			public const string TPLRAW = "tplraw";
			/// <summary>
			/// Only the value, never the constant's name, appears in the JSON. Like every other key
			/// here, it is lower case.
			/// </summary>
			public const string UniqueGPS = "uniquegps";
			public const string V1 = "v1";
			public const string V2 = "v2";
			public const string VALUE = "value";
			public const string V_S = "v_s";
			public const string WARNING = "warning";
			public const string WARNINGS = "warnings";
		}
	}
}
