// Stand-in for the Loom threading helper: RunAsync runs the work on a worker thread. To keep runs repeatable the
// engine waits for all outstanding work before each frame's Update; an exception thrown by the work is logged
// then, on the main thread.
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

public class Loom : MonoBehaviour
{
    static readonly List<Thread> running = new List<Thread>();
    static readonly List<Exception> failures = new List<Exception>();

    static Loom() { Engine.beforeUpdate += waitAll; }

    public static Thread RunAsync(Action a)
    {
        var thread = new Thread(() =>
        {
            try { a(); }
            catch (Exception e) { lock (failures) failures.Add(e); }
        }) { IsBackground = true };
        lock (running) running.Add(thread);
        thread.Start();
        return thread;
    }

    static void waitAll()
    {
        Thread[] threads;
        lock (running) { threads = running.ToArray(); running.Clear(); }
        foreach (Thread t in threads) t.Join();
        Exception[] errors;
        lock (failures) { errors = failures.ToArray(); failures.Clear(); }
        foreach (Exception e in errors) Debug.LogException(e);
    }
}
