/*
 * Raises GCDone with a generation number after garbage collections, using unreachable objects
 * whose finalizers run after they are collected. The first subscriber creates watcher objects for
 * generations 0 and 1. Handlers run on the finalizer thread, and once every handler has been
 * removed the watchers stop rescheduling themselves.
 */
using System;
using UnityEngine;
public static class GCNotification
{
    sealed class GenObject
    {
        int m_generation;

        public GenObject(int generation) { m_generation = generation; }
        ~GenObject()
        {
            if (GC.GetGeneration(this) >= m_generation && s_gcDone != null)
                s_gcDone(m_generation);

            if (s_gcDone != null &&
                !AppDomain.CurrentDomain.IsFinalizingForUnload() &&
                !Environment.HasShutdownStarted)
            {
                // New objects start in generation 0, so a fresh object re-arms the generation-0
                // watcher, while the generation-1 watcher re-registers itself for finalization
                // instead.
                if (m_generation == 0)
                    new GenObject(0);
                else
                    GC.ReRegisterForFinalize(this);
            }
        }
    }

    private static System.Action<int> s_gcDone = null;
    public static event System.Action<int> GCDone
    {
        add {
            if (s_gcDone == null)
            {
                new GenObject(0);
                new GenObject(1);
            }
            s_gcDone += value;
        }
        remove { s_gcDone -= value; }
    }
}
