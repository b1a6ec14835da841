// Stand-in of Java.Interop.JniEnvironment (Java.Interop): the Java VM's native interface; there is no
// Java VM here. The app only imports the namespace Java.Interop.
namespace Java.Interop
{
	public static partial class JniEnvironment
	{
	}
}
