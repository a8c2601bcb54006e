// Stand-in for log4cplus: handed on to Debian's liblog4cplus (package liblog4cplus-2.0.5).
using System.Runtime.InteropServices;

namespace log4cplus
{
	internal struct Layout { }
	internal struct FileAppender { }
	internal struct Logger { }

	namespace helpers
	{
		[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct SharedObjectPtr { }
	}
}

internal partial class Module1
{
	[DllImport("liblog4cplus-2.0.so.3", EntryPoint = "_ZN9log4cplus6Logger8shutdownEv")]
	internal static extern void Logger_Shutdown();
}
