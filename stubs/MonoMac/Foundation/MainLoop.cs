// Part of the MonoMac stand-in, in place of the main thread's run loop: the queue of calls for the
// main thread (InvokeOnMainThread, BeginInvokeOnMainThread, PerformSelector, stdin lines) and the
// loop that runs them, nested for modal sessions. The main thread is the one that called
// NSApplication.Init or Main; before that (a test that drives the classes directly) every call
// runs at once on its caller's thread.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace MonoMac.Foundation
{
	internal static class MainLoop
	{
		static readonly BlockingCollection<Item> queue = new BlockingCollection<Item>();
		static readonly object sync = new object();
		static Thread mainThread;
		static bool ended;

		/// <summary>Called when a loop has nothing to run (NSApplication.Main reads input then).</summary>
		internal static Action Idle;

		sealed class Item
		{
			internal Action Call;
			internal ManualResetEventSlim Done;
		}

		internal static void SetMainThread()
		{
			lock (sync) {
				if (mainThread == null)
					mainThread = Thread.CurrentThread;
			}
		}

		internal static bool IsMainThread {
			get { return mainThread == Thread.CurrentThread; }
		}

		/// <summary>Runs the call on the main thread and waits for it.</summary>
		internal static void Invoke(Action call)
		{
			if (mainThread == null || IsMainThread) {
				call();
				return;
			}
			using (var done = new ManualResetEventSlim(false)) {
				if (Post(call, done))
					done.Wait();
			}
		}

		/// <summary>Queues the call for the main thread and returns.</summary>
		internal static void BeginInvoke(Action call)
		{
			if (mainThread == null)
				call();
			else
				Post(call, null);
		}

		/// <summary>Lets a waiting loop look at its stop condition again.</summary>
		internal static void Wake()
		{
			Post(null, null);
		}

		static bool Post(Action call, ManualResetEventSlim done)
		{
			lock (sync) {
				if (ended)
					return false;
				queue.Add(new Item { Call = call, Done = done });
				return true;
			}
		}

		/// <summary>
		/// Runs queued calls until stop() is true. An exception from a call is reported, as
		/// NSApplication reports an exception raised while it handles an event, and the loop goes on.
		/// </summary>
		internal static void Run(Func<bool> stop)
		{
			while (!stop()) {
				Item item;
				if (!queue.TryTake(out item)) {
					if (Idle != null)
						Idle();
					item = queue.Take();
				}
				try {
					if (item.Call != null)
						item.Call();
				} catch (Exception e) {
					Report(e);
				} finally {
					if (item.Done != null)
						item.Done.Set();
				}
			}
		}

		/// <summary>The application has ended: nothing will run the queue any more.</summary>
		internal static void End()
		{
			lock (sync)
				ended = true;
			Item item;
			while (queue.TryTake(out item))
				if (item.Done != null)
					item.Done.Set();
		}

		internal static void Report(Exception e)
		{
			Console.Error.WriteLine("exception\t" + e);
		}
	}
}
