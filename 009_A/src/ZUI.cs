/*
 * Binds two parameterless Cdecl native functions, runCrashReporter and stopCrashReporter, from a
 * dylib found in the executable's own folder.
 */
namespace A
{
    using System.Runtime.InteropServices;
    using System.Security;
    
    
    public static class ZUI
    {
        /// <summary>
        /// The library is loaded on the first call; a missing dylib or entry point throws
        /// DllNotFoundException or EntryPointNotFoundException.
        /// </summary>
        [DllImport("@executable_path/PhoneTransfercheckuplib.dylib", EntryPoint="runCrashReporter", ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
        public static extern void I();
        
        [DllImport("@executable_path/PhoneTransfercheckuplib.dylib", EntryPoint="stopCrashReporter", ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
        public static extern void Z();
    }
}
