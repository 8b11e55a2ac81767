/*
 * Keeps a single stack of shutdown callbacks and runs them when the application domain unloads or
 * the process exits. The static constructor creates the shared lock before the instance. The
 * instance's constructor subscribes one handler to both events. AddHandler pushes callbacks under
 * that lock, and the unload handler enumerates them under the same lock, so the most recently
 * added callback runs first.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Security;
using System.Threading;

namespace CrtImplementationDetails
{
    internal class ModuleUninitializer : Stack
    {
        [SecuritySafeCritical]
        internal void AddHandler(EventHandler handler)
        {
            bool lockTaken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                // Monitor.Enter sets lockTaken only once the lock is held, so the finally block
                // releases only a lock that was actually acquired.
                Monitor.Enter(@lock, ref lockTaken);
                // The handler is prepared for use in a constrained region before it is stored, so
                // that work is done now rather than during unload.
                RuntimeHelpers.PrepareDelegate(handler);
                this.Push(handler);
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(@lock);
                }
            }
        }

        [SecurityCritical]
        static ModuleUninitializer()
        {
            // The lock is assigned first so it already exists when the instance is created and
            // AddHandler can use it.
            @lock = new object();
            _ModuleUninitializer = new ModuleUninitializer();
        }

        [SecuritySafeCritical]
        private ModuleUninitializer()
        {
            EventHandler handler = new EventHandler(this.SingletonDomainUnload);
            AppDomain.CurrentDomain.DomainUnload += handler;
            // The same delegate serves both events, so the callbacks can run once for each event
            // that is raised.
            AppDomain.CurrentDomain.ProcessExit += handler;
        }

        [PrePrepareMethod, SecurityCritical]
        private void SingletonDomainUnload(object source, EventArgs arguments)
        {
            bool lockTaken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                Monitor.Enter(@lock, ref lockTaken);
                IEnumerator enumerator = this.GetEnumerator();
                try
                {
                    // Stack enumeration starts at the top, so callbacks run in reverse order of
                    // registration; if one throws, the rest are skipped while the finally blocks
                    // still release the lock.
                    while (enumerator.MoveNext())
                    {
                        ((EventHandler)enumerator.Current).Invoke(source, arguments);
                    }
                }
                finally
                {
                    IDisposable disposable = enumerator as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(@lock);
                }
            }
        }

        private static object @lock;
        internal static ModuleUninitializer _ModuleUninitializer;
    }
}
