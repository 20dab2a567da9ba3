using System;
using System.Collections.Generic;
using System.Threading;

namespace DRANOVIK.DS3.Utilities.Collections
{
	/// <summary>
	/// Queue whose items are processed one after another, in the order they were added, by the
	/// given action on a background worker thread.
	/// </summary>
	/// <typeparam name="T">Item type</typeparam>
	public class AsyncProcessingQueue<T>
	{
		private readonly Queue<T> items = new Queue<T>();
		private readonly Action<T> processItem;
		// Held while an item is processed: a worker that Stop has ended may still finish its item
		// when a new worker has been started, and the two must not process at the same time.
		private readonly object processing = new object();
		private Thread worker;
		private volatile bool isRunning;

		public AsyncProcessingQueue(Action<T> processItem)
		{
			this.processItem = processItem;
		}

		/// <summary>
		/// Is the worker thread running?
		/// </summary>
		public bool IsRunning
		{
			get { return isRunning; }
		}

		public void Enqueue(T item)
		{
			lock (items)
			{
				items.Enqueue(item);
				Monitor.Pulse(items);
			}
		}

		/// <summary>
		/// Starts the worker thread unless it is already running.
		/// </summary>
		public void EnsureStarted()
		{
			lock (items)
			{
				if (isRunning) return;
				isRunning = true;
				worker = new Thread(Run);
				worker.IsBackground = true;
				worker.Start();
			}
		}

		/// <summary>
		/// Stops the worker thread after the item in process; items not yet processed stay queued.
		/// </summary>
		public void Stop()
		{
			lock (items)
			{
				isRunning = false;
				Monitor.PulseAll(items);
			}
		}

		private void Run()
		{
			while (true)
			{
				T item;
				lock (items)
				{
					// A worker that Stop has ended leaves, even when EnsureStarted has started a
					// new one before it woke up.
					while (isRunning && worker == Thread.CurrentThread && items.Count == 0)
					{
						Monitor.Wait(items);
					}
					if (!isRunning || worker != Thread.CurrentThread) return;
					item = items.Dequeue();
				}
				lock (processing)
				{
					processItem(item);
				}
			}
		}
	}
}
