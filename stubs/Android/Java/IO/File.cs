// Stand-in of Java.IO.File (Mono.Android binding): a path on the local file system.
namespace Java.IO
{
	public partial class File : Java.Lang.Object
	{
		readonly string path;

		public File(string pathname)
		{
			path = pathname;
		}

		public string AbsolutePath
		{
			get { return System.IO.Path.GetFullPath(path); }
		}

		public bool Exists()
		{
			return System.IO.File.Exists(path) || System.IO.Directory.Exists(path);
		}

		// Read permission for everyone or only the owner; on this host every file the app writes is
		// already readable, so only the answer remains.
		public bool SetReadable(bool readable, bool ownerOnly)
		{
			return Exists();
		}

		public override string ToString()
		{
			return path;
		}
	}
}
