/*
 * Exposes the PlannerDXFViewer ActiveX control to .NET. Its dispatch interface offers AboutBox,
 * and its outgoing event interface raises ReadyStateChange and MouseDoubleClick. Subscribing to an
 * event on the coclass is routed, through the ComEventInterface attribute, to the event provider.
 * On first use the provider finds the control's connection point, then advises one new sink helper
 * per handler. Each sink holds one delegate plus the cookie returned by Advise, and both events
 * share one sink list guarded by a lock on the provider. Removing the only sink, disposing or
 * finalizing unadvises and releases the connection point, and a later subscription runs Init
 * again.
 */
#pragma warning disable 1591

namespace PlannerDXFViewerLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    /// <summary>
    /// Receives the control's calls on the event interface and forwards each to its delegate; the
    /// provider fills only one delegate per sink, so the other method does nothing.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _DPlannerDXFViewerEvents_SinkHelper : _DPlannerDXFViewerEvents
    {
        /// <summary>
        /// Assigned by the provider after Advise returns, not in the constructor.
        /// </summary>
        public _DPlannerDXFViewerEvents_ReadyStateChangeEventHandler m_ReadyStateChangeDelegate;
        public _DPlannerDXFViewerEvents_MouseDoubleClickEventHandler m_MouseDoubleClickDelegate;
        /// <summary>
        /// Cookie returned by IConnectionPoint.Advise, needed later to unadvise exactly this sink.
        /// </summary>
        public int m_dwCookie;

        public void ReadyStateChange()
        {
            // With no handler set, the control's call is simply ignored.
            if (m_ReadyStateChangeDelegate != null)
            {
                m_ReadyStateChangeDelegate();
                return;
            }
        }

        public void MouseDoubleClick()
        {
            if (m_MouseDoubleClickDelegate != null)
            {
                m_MouseDoubleClickDelegate();
                return;
            }
        }

        /// <summary>
        /// Internal, so sinks are created only inside this assembly; every field starts empty until
        /// the provider fills it.
        /// </summary>
        internal _DPlannerDXFViewerEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_ReadyStateChangeDelegate = null;
            m_MouseDoubleClickDelegate = null;
        }
    }

    internal sealed partial class _DPlannerDXFViewerEvents_EventProvider : _DPlannerDXFViewerEvents_Event, IDisposable
    {
        /// <summary>
        /// The control object passed to the constructor; Init asks it for the connection point.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Sinks advised on the connection point for both events; null before Init and after the
        /// last removal or Cleanup.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null means not connected: the add methods call Init when it is null, and Cleanup does
        /// nothing when it is null.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        private void Init()
        {
            IConnectionPoint pConnectionPoint = null;
            // IID handed to FindConnectionPoint, which selects the outgoing interface whose
            // connection point is returned.
            Guid strGuid = new Guid(new byte[] { 0x11, 0xeb, 0xd7, 0x97, 0x8a, 0x81, 0x12, 0x41, 0xbd, 0x2f, 0x44, 0x64, 0xba, 0x49, 0x19, 0x6c });
            m_ConnectionPointContainer.FindConnectionPoint(ref strGuid, out pConnectionPoint);
            m_ConnectionPoint = pConnectionPoint;
            // Starts empty on each new connection, so the list and the connection point are
            // created and torn down together.
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        public void add_ReadyStateChange(_DPlannerDXFViewerEvents_ReadyStateChangeEventHandler h)
        {
            // The lock makes Init, Advise and the list update a single step, so two threads cannot
            // both run Init or add to a list being cleared.
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                // Each handler gets its own sink and its own Advise, so two handlers mean two
                // separate callbacks from the control per event.
                _DPlannerDXFViewerEvents_SinkHelper sink = new _DPlannerDXFViewerEvents_SinkHelper();
                int dwCookie = 0;
                // If Advise throws, the sink is never stored and the handler is not recorded.
                m_ConnectionPoint.Advise(sink, out dwCookie);

                sink.m_dwCookie = dwCookie;
                sink.m_ReadyStateChangeDelegate = h;
                m_aEventSinkHelpers.Add(sink);
            }
        }

        public void remove_ReadyStateChange(_DPlannerDXFViewerEvents_ReadyStateChangeEventHandler h)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    // cnt is the count before removal, so cnt == 1 below means the list has just
                    // become empty.
                    int cnt = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < cnt; i++)
                    {
                        _DPlannerDXFViewerEvents_SinkHelper sink =
                            (_DPlannerDXFViewerEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // Delegate.Equals matches the same method on the same target, so a handler
                        // added twice is removed one sink at a time; an unmatched handler changes
                        // nothing.
                        if ((sink.m_ReadyStateChangeDelegate != null) &&
                            (sink.m_ReadyStateChangeDelegate.Equals(h)))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(sink.m_dwCookie);
                            // Example: with one ReadyStateChange handler, cnt is 1, so removing it
                            // releases the connection point and nulls both fields, and the next
                            // add calls Init again.
                            if (cnt == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            // Stop after one match, since removing an entry shifts the later
                            // indexes.
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as add_ReadyStateChange, but stores the handler in the double-click slot.
        /// </summary>
        public void add_MouseDoubleClick(_DPlannerDXFViewerEvents_MouseDoubleClickEventHandler h)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                _DPlannerDXFViewerEvents_SinkHelper sink = new _DPlannerDXFViewerEvents_SinkHelper();
                int dwCookie = 0;
                m_ConnectionPoint.Advise(sink, out dwCookie);

                sink.m_dwCookie = dwCookie;
                sink.m_MouseDoubleClickDelegate = h;
                m_aEventSinkHelpers.Add(sink);
            }
        }

        /// <summary>
        /// Mirrors remove_ReadyStateChange, matching on the double-click delegate instead.
        /// </summary>
        public void remove_MouseDoubleClick(_DPlannerDXFViewerEvents_MouseDoubleClickEventHandler h)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int cnt = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < cnt; i++)
                    {
                        _DPlannerDXFViewerEvents_SinkHelper sink =
                            (_DPlannerDXFViewerEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if ((sink.m_MouseDoubleClickDelegate != null) &&
                            (sink.m_MouseDoubleClickDelegate.Equals(h)))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(sink.m_dwCookie);
                            if (cnt == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The cast throws if the object lacks IConnectionPointContainer; nothing connects until
        /// the first handler is added.
        /// </summary>
        public _DPlannerDXFViewerEvents_EventProvider(object container)
        {
            m_ConnectionPointContainer = (IConnectionPointContainer)container;
        }

        public void Dispose()
        {
            // Unadvises every sink now, so the finalizer no longer needs to run.
            Cleanup();
            GC.SuppressFinalize(this);
        }

        ~_DPlannerDXFViewerEvents_EventProvider()
        {
            // Fallback for when Dispose was not called.
            Cleanup();
        }

        private void Cleanup()
        {
            lock (this)
            {
                // When not connected there is nothing to release, so a second Dispose or a later
                // finalizer does nothing.
                if (m_ConnectionPoint != null)
                {
                    foreach (_DPlannerDXFViewerEvents_SinkHelper sink in m_aEventSinkHelpers)
                    {
                        m_ConnectionPoint.Unadvise(sink.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
        }

        /// <summary>
        /// Explicit interface events route += and -= on the control to the provider methods above.
        /// </summary>
        event _DPlannerDXFViewerEvents_ReadyStateChangeEventHandler _DPlannerDXFViewerEvents_Event.ReadyStateChange
        {
            add { add_ReadyStateChange(value); }
            remove { remove_ReadyStateChange(value); }
        }

        event _DPlannerDXFViewerEvents_MouseDoubleClickEventHandler _DPlannerDXFViewerEvents_Event.MouseDoubleClick
        {
            add { add_MouseDoubleClick(value); }
            remove { remove_MouseDoubleClick(value); }
        }
    }

    /// <summary>
    /// Ties this .NET event interface to the COM source interface and to the provider type that
    /// builds sinks for it.
    /// </summary>
    [ComEventInterface(typeof(_DPlannerDXFViewerEvents), typeof(_DPlannerDXFViewerEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _DPlannerDXFViewerEvents_Event
    {
        event _DPlannerDXFViewerEvents_ReadyStateChangeEventHandler ReadyStateChange;
        event _DPlannerDXFViewerEvents_MouseDoubleClickEventHandler MouseDoubleClick;
    }

    /// <summary>
    /// Lets code write new PlannerDXFViewer(); the CoClass attribute makes that create
    /// PlannerDXFViewerClass.
    /// </summary>
    [ComImport]
    [CoClass(typeof(PlannerDXFViewerClass))]
    [Guid("6E2FD8E5-EE16-48F9-AF7D-EAEFC540AD24")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    public interface PlannerDXFViewer : _DPlannerDXFViewer, _DPlannerDXFViewerEvents_Event
    {
    }

    /// <summary>
    /// The control's coclass; ComSourceInterfaces names its outgoing event interface, and its
    /// extern members are implemented by the runtime as calls into the COM object.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("A8410915-B3A7-484A-9039-5FACCC4C5E30")]
    [ComSourceInterfaces("PlannerDXFViewerLib._DPlannerDXFViewerEvents\0\0")]
    public class PlannerDXFViewerClass : _DPlannerDXFViewer, PlannerDXFViewer, _DPlannerDXFViewerEvents_Event
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(-552)]
        public virtual extern void AboutBox();

        public virtual extern event _DPlannerDXFViewerEvents_ReadyStateChangeEventHandler ReadyStateChange;
        public virtual extern event _DPlannerDXFViewerEvents_MouseDoubleClickEventHandler MouseDoubleClick;
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("97D7EB11-818A-4112-BD2F-4464BA49196C")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _DPlannerDXFViewerEvents
    {
        /// <summary>
        /// The DispIds must match the ones the control uses when it invokes these methods through
        /// IDispatch.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(-609)]
        void ReadyStateChange();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1)]
        void MouseDoubleClick();
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [Guid("6E2FD8E5-EE16-48F9-AF7D-EAEFC540AD24")]
    public interface _DPlannerDXFViewer
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(-552)]
        void AboutBox();
    }

    /// <summary>
    /// Both handlers take no arguments, matching the parameterless event methods on the source
    /// interface.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DPlannerDXFViewerEvents_MouseDoubleClickEventHandler();
    [ComVisible(false)]
    public delegate void _DPlannerDXFViewerEvents_ReadyStateChangeEventHandler();
}
