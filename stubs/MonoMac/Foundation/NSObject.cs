// Stands in for MonoMac.Foundation.NSObject, the root of the Objective-C objects. Each object gets
// a Handle from a handle table (no Objective-C runtime here), through which the object is found
// again; objects whose classes export selectors are also the targets of the main loop's stdin
// lines (see NSApplication).
using System;
using System.Collections.Generic;
using System.Threading;
using MonoMac.ObjCRuntime;

namespace MonoMac.Foundation
{
	public class NSObject : IDisposable
	{
		static readonly Dictionary<IntPtr, WeakReference> handles = new Dictionary<IntPtr, WeakReference>();
		static readonly HashSet<NSObject> retained = new HashSet<NSObject>();
		static long lastHandle;
		int retainCount;

		public NSObject()
		{
			Handle = new IntPtr(Interlocked.Increment(ref lastHandle));
			lock (handles)
				handles[Handle] = new WeakReference(this);
			Exports.Register(this);
		}

		/// <summary>Another wrapper of the object that already has this handle.</summary>
		protected NSObject(IntPtr handle)
		{
			Handle = handle;
		}

		public IntPtr Handle { get; private set; }

		internal static NSObject Lookup(IntPtr handle)
		{
			lock (handles) {
				WeakReference entry;
				return handles.TryGetValue(handle, out entry) ? entry.Target as NSObject : null;
			}
		}

		public void InvokeOnMainThread(NSAction action)
		{
			MainLoop.Invoke(() => action());
		}

		public void BeginInvokeOnMainThread(NSAction action)
		{
			MainLoop.BeginInvoke(() => action());
		}

		/// <summary>
		/// Calls the method exported under the selector, on the main loop when the thread is the main
		/// thread, else on a worker thread; waitUntilDone waits for it.
		/// </summary>
		public void PerformSelector(Selector sel, NSThread onThread, NSObject arg, bool waitUntilDone)
		{
			Action call = () => Exports.Send(this, sel.Name, arg);
			if (onThread == NSThread.MainThread) {
				if (waitUntilDone)
					MainLoop.Invoke(call);
				else
					MainLoop.BeginInvoke(call);
				return;
			}
			var done = new ManualResetEvent(false);
			ThreadPool.QueueUserWorkItem(state => {
				try {
					call();
				} catch (Exception e) {
					MainLoop.Report(e);
				} finally {
					done.Set();
				}
			});
			if (waitUntilDone)
				done.WaitOne();
		}

		/// <summary>A retained object stays alive through its handle until it is released.</summary>
		public NSObject Retain()
		{
			lock (retained) {
				retainCount++;
				retained.Add(this);
			}
			return this;
		}

		public void Release()
		{
			lock (retained) {
				if (retainCount > 0 && --retainCount == 0)
					retained.Remove(this);
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			lock (handles) {
				WeakReference entry;
				if (handles.TryGetValue(Handle, out entry) && entry.Target == this)
					handles.Remove(Handle);
			}
		}

		public override string ToString()
		{
			return string.Format("<{0}: 0x{1:x}>", GetType().Name, Handle.ToInt64());
		}
	}
}
