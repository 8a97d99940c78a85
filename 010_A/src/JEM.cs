using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Runtime.InteropServices.ComTypes;

namespace A
{
	/// <summary>
	/// Win32 imports and small helpers, all static; many overloads share a name and are told apart
	/// only by their parameter lists.
	/// </summary>
	sealed class JEM
	{
		public const int cr = 0;
		public const int cs = 2;
		public const int ct = 1;
		public const int BB = 18;

		//=====================================================

		[Serializable]
		public struct MSG
		{
			/// <summary>
			/// Mirrors the Win32 MSG layout field by field, with the point split into pt_x and
			/// pt_y. Keep the order and types, because the struct is passed by ref to the message
			/// functions.
			/// </summary>
			public IntPtr hwnd;
			public int message;
			public IntPtr wParam;
			public IntPtr lParam;
			public int time;
			public int pt_x;
			public int pt_y;
		};

		public static HandleRef cu;

		//=====================================================

		static JEM()
		{
			// A default HandleRef wraps IntPtr.Zero. As hWnd to the message functions it selects
			// every window of the calling thread. As hModule it selects the running executable.
			cu = new HandleRef();
		}

		//=====================================================
		// user32.dll

		// Indicates whether a window is bound as an ANSI or Unicode window.
		[DllImport("user32.dll", EntryPoint="IsWindowUnicode", CharSet=CharSet.Auto, ExactSpelling=true)]	
		public static extern bool I(HandleRef hWnd);

		// Retrieves a message from the calling thread's message queue
		[DllImport("user32.dll", EntryPoint="GetMessage", CharSet=CharSet.Auto)]	
		public static extern bool I([In, Out] ref MSG msg, HandleRef hWnd, int uMsgFilterMin, int uMsgFilterMax);

		// Retrieves a message from the calling thread's message queue
		[DllImport("user32.dll", EntryPoint="GetMessageA", CharSet=CharSet.Ansi, ExactSpelling=true)]	
		public static extern bool Z([In, Out] ref MSG msg, HandleRef hWnd, int uMsgFilterMin, int uMsgFilterMax);

		// Retrieves a message from the calling thread's message queue
		[DllImport("user32.dll", EntryPoint="GetMessageW", CharSet=CharSet.Unicode, ExactSpelling=true)]	
		public static extern bool AB([In, Out] ref MSG msg, HandleRef hWnd, int uMsgFilterMin, int uMsgFilterMax);

		// Dispatches incoming sent messages, checks the thread message queue for a posted
		// message, and retrieves the message
		[DllImport("user32.dll", EntryPoint="PeekMessage", CharSet=CharSet.Auto)]	
		public static extern bool I([In, Out] ref MSG msg, HandleRef hWnd, int uMsgFilterMin, int uMsgFilterMax, int flags);

		// Translates virtual-key messages into character messages. The character messages are posted to
		// the calling thread's message queue, to be read the next time the thread calls the GetMessage or
		// PeekMessage function.
		[DllImport("user32.dll", EntryPoint="TranslateMessage", CharSet=CharSet.Auto, ExactSpelling=true)]	
		public static extern bool I([In, Out] ref MSG msg);
 
		// Suspends the calling thread until a new message is placed in the calling thread's message queue.
		[DllImport("user32.dll", EntryPoint="WaitMessage", CharSet=CharSet.Auto, ExactSpelling=true)]	
		public static extern void I();

		// Dispatches a message to a window procedure. It is typically used to dispatch a message
		// retrieved by the GetMessage function.
		[DllImport("user32.dll", EntryPoint="DispatchMessage", CharSet=CharSet.Auto)]	
		public static extern IntPtr db([In] ref MSG msg);

		// Dispatches a message to a window procedure. It is typically used to dispatch a message
		// retrieved by the GetMessage function.
		[DllImport("user32.dll", EntryPoint="DispatchMessageA", CharSet=CharSet.Ansi, ExactSpelling=true)]	
		public static extern IntPtr Z([In] ref MSG msg);

		// Dispatches a message to a window procedure. It is typically used to dispatch a message
		// retrieved by the GetMessage function.
		[DllImport("user32.dll", EntryPoint="DispatchMessageW", CharSet=CharSet.Unicode, ExactSpelling=true)]	
		public static extern IntPtr AB([In] ref MSG msg);

		// Indicates to the system that a thread has made a request to terminate (quit).
		// It is typically used in response to a WM_DESTROY message.
		[DllImport("user32.dll", EntryPoint="PostQuitMessage", CharSet=CharSet.Auto, ExactSpelling=true)]	
		public static extern void I(int nExitCode);

		// Places (posts) a message in the message queue associated with the thread
		// that created the specified window and returns without waiting for the thread
		// to process the message.
		[DllImport("user32.dll", EntryPoint="PostThreadMessage", CharSet=CharSet.Auto)]	
		public static extern bool I(int idThread, int uMsg, int wParam, int lParam);

		//=====================================================
		// kernel32.dll

		[DllImport("kernel32.dll", EntryPoint="GetCurrentThreadId", CharSet=CharSet.Auto, ExactSpelling=true)]		
		public static extern int dc();

		/// <summary>
		/// Returns the number of characters copied. A result equal to length means the path was cut
		/// short and a larger buffer is needed.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint="GetModuleFileName", CharSet=CharSet.Auto)]
		public static extern int I(HandleRef hModule, StringBuilder buffer, int length);

		////////////////////////////////////////////////////////////
		// ole32.dll

		[DllImport("ole32.dll", EntryPoint="CreateStreamOnHGlobal", ExactSpelling=true)]
		public static extern int I(IntPtr hGlobal, [MarshalAs(UnmanagedType.Bool)] bool fDeleteOnRelease, [MarshalAs(UnmanagedType.Interface)] out IStream ppstm);

		////////////////////////////////////////////////////////////
		// version.dll

		[DllImport("version.dll", EntryPoint="VerLanguageName", CharSet=CharSet.Auto)]
		public static extern int I(int wLang, StringBuilder szLang, int wSize);

		/// <summary>
		/// The pointer returned in lplpBuffer points into pBlock, so that block must stay alive and
		/// unmoved while the pointer is read.
		/// </summary>
		[DllImport("version.dll", EntryPoint="VerQueryValue", CharSet=CharSet.Auto)]
		public static extern bool I(HandleRef pBlock, string lpSubBlock, [In, Out] ref IntPtr lplpBuffer, out int puLen);

		/// <summary>
		/// data must hold at least len bytes, with len taken from GetFileVersionInfoSize. The
		/// handle argument is ignored.
		/// </summary>
		[DllImport("version.dll", EntryPoint="GetFileVersionInfo", CharSet=CharSet.Auto)]
		public static extern bool I(string filename, int handle, int len, HandleRef data);

		/// <summary>
		/// Returns 0 on failure. SetLastError lets Marshal.GetLastWin32Error report the reason.
		/// </summary>
		[DllImport("version.dll", EntryPoint="GetFileVersionInfoSize", CharSet=CharSet.Auto, SetLastError=true)]
		public static extern int I(string filename, out int handle);
		
		//=====================================================

		#region Nested type: IEM

		public enum IEM
		{
			/// <summary>
			/// Each value is a separate bit, so the flags can be ORed together for SetErrorMode.
			/// </summary>
			I = 1,
			Z = 2,
			AB = 0x8000,
		}

		#endregion

		#region Nested type: GEM

		/// <summary>
		/// Sequential layout keeps these thirteen ints in declared order for native code. Never
		/// reorder or insert fields.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		internal class GEM
		{
			public int I;
			public int Z;
			public int AB;
			public int BB;
			public int CB;
			public int DB;
			public int EB;
			public int FB;
			public int GB;
			public int HB;
			public int IB;
			public int JB;
			public int KB;
		}

		#endregion

		#region Nested type: HEM

		public static class HEM
		{
			/// <summary>
			/// High 16 bits, e.g. 0x00120034 gives 0x12. The mask removes sign extension: -1
			/// &gt;&gt; 16 is -1, masked 0xffff.
			/// </summary>
			public static int I(int dw)
			{
				return (dw >> 16) & 0xffff;
			}

			public static int Z(int dw)
			{
				// Low 16 bits, e.g. 0x00120034 gives 0x34.
				return dw & 0xffff;
			}
		}

		#endregion

		/// <summary>
		/// LocalPath drops the '#' part, so Fragment is appended again. Throws on a null or
		/// malformed URI.
		/// </summary>
		public static string I(string uriString)
		{
			Uri uri = new Uri(uriString);
			return uri.LocalPath + uri.Fragment;
		}

		/// <summary>
		/// Returns the previous error mode.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint="SetErrorMode")]
		public static extern int I(IEM mode);
	}
}
