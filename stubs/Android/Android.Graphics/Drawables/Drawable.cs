// Stand-in of Android.Graphics.Drawables.Drawable (Mono.Android binding): something that can be drawn.
// Nothing is drawn here; a drawable keeps its level. CreateFromPath makes the kind that a drawable
// file declares (a <clip> or <animation-list> XML gives a ClipDrawable or an AnimationDrawable), so
// the host can build the app's drawables from Resources/drawable*/.
using System;
using System.IO;
using System.Xml;

namespace Android.Graphics.Drawables
{
	public partial class Drawable : Java.Lang.Object
	{
		public int Level { get; private set; }

		public bool SetLevel(int level)
		{
			bool changed = Level != level;
			Level = level;
			return changed;
		}

		public static Drawable CreateFromPath(string pathName)
		{
			if (pathName != null && pathName.EndsWith(".xml", StringComparison.OrdinalIgnoreCase) && File.Exists(pathName))
			{
				XmlDocument xml = new XmlDocument();
				xml.Load(pathName);
				switch (xml.DocumentElement?.Name)
				{
					case "clip":
						return new ClipDrawable();
					case "animation-list":
						return new AnimationDrawable();
				}
			}
			return new Drawable();
		}
	}
}
