// Replacement for the maker's Obremex.CommonLib.App.MultiThreadManager: runs callbacks in a loop
// on background threads, pausing the sleep time-out between passes, until Stop.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Obremex.CommonLib.App
{
    public delegate bool ExecuteCallbackFunction(object param);

    public class MultiThreadManager
    {
        class Entry
        {
            public ExecuteCallbackFunction Callback, OnStart, OnExit;
            public object Param;
            public int Count;
        }

        readonly List<Entry> entries = new List<Entry>();
        int generation;
        int sleepTimeOut = 1000;

        /// <summary>All callbacks take turns on one thread; otherwise each gets its own threads.</summary>
        public bool UseSingleThread { get; set; }

        /// <summary>Pause in milliseconds after each pass.</summary>
        public void ChangeSleepTimeOut(int timeOut) { sleepTimeOut = timeOut; }

        public int GetThreadCount() { lock (entries) return entries.Count; }

        /// <summary>count threads run callback (one when UseSingleThread); onStart and onExit, when given, run once per thread.</summary>
        public void AddThread(ExecuteCallbackFunction callback, object param, int count = 1,
            ExecuteCallbackFunction onStart = null, ExecuteCallbackFunction onExit = null)
        {
            lock (entries) entries.Add(new Entry { Callback = callback, Param = param, Count = count, OnStart = onStart, OnExit = onExit });
        }

        public void RemoveAllThread() { lock (entries) entries.Clear(); }

        public void Start()
        {
            lock (entries)
            {
                int gen = ++generation;
                if (UseSingleThread)
                    Run(new List<Entry>(entries), gen);
                else
                    foreach (var e in entries)
                        for (int i = 0; i < e.Count; i++) Run(new List<Entry> { e }, gen);
            }
        }

        /// <summary>Threads end after their current pass; Stop does not wait for them.</summary>
        public void Stop() { lock (entries) generation++; }

        void Run(List<Entry> list, int gen)
        {
            var t = new Thread(() =>
            {
                foreach (var e in list) e.OnStart?.Invoke(e.Param);
                while (gen == Volatile.Read(ref generation))
                {
                    foreach (var e in list)
                    {
                        try { e.Callback(e.Param); }
                        catch (Exception ex) { Log.OutputException(ex); }
                    }
                    Thread.Sleep(sleepTimeOut);
                }
                foreach (var e in list) e.OnExit?.Invoke(e.Param);
            });
            t.IsBackground = true;
            t.Start();
        }
    }
}
