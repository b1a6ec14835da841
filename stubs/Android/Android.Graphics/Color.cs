// Stand-in of Android.Graphics.Color (Mono.Android binding): a 32-bit ARGB colour, as an int and as
// its four channels.
namespace Android.Graphics
{
	public partial struct Color
	{
		public Color(int argb)
		{
			A = (byte)(argb >> 24);
			R = (byte)(argb >> 16);
			G = (byte)(argb >> 8);
			B = (byte)argb;
		}

		public Color(int r, int g, int b) : this(r, g, b, 255)
		{
		}

		public Color(int r, int g, int b, int a)
		{
			A = (byte)a;
			R = (byte)r;
			G = (byte)g;
			B = (byte)b;
		}

		public byte A { get; set; }

		public byte R { get; set; }

		public byte G { get; set; }

		public byte B { get; set; }

		public int ToArgb()
		{
			return (A << 24) | (R << 16) | (G << 8) | B;
		}

		public static implicit operator int(Color color)
		{
			return color.ToArgb();
		}

		public override string ToString()
		{
			return "#" + ((uint)ToArgb()).ToString("X8");
		}

		public static Color Black => new Color(0, 0, 0);
		public static Color DarkGray => new Color(0xA9, 0xA9, 0xA9);
		public static Color DarkOrange => new Color(0xFF, 0x8C, 0x00);
		public static Color Gray => new Color(0x80, 0x80, 0x80);
		public static Color GreenYellow => new Color(0xAD, 0xFF, 0x2F);
		public static Color LightCoral => new Color(0xF0, 0x80, 0x80);
		public static Color LightGray => new Color(0xD3, 0xD3, 0xD3);
		public static Color Red => new Color(0xFF, 0x00, 0x00);
		public static Color Transparent => new Color(0, 0, 0, 0);
		public static Color White => new Color(0xFF, 0xFF, 0xFF);
		public static Color Yellow => new Color(0xFF, 0xFF, 0x00);
	}
}
