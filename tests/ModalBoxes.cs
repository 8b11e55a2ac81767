/*
 * A System.Threading.Timer fires every 200 ms on a pool thread, starting 200 ms after
 * construction. Each tick walks Application.OpenForms, keeps only forms whose type name contains
 * "MessageBox" and that have a handle, records their text, and asks each one to close on its own
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Tests
{
    /// <summary>
    /// Closes the message boxes a program shows while a test runs it, and keeps their texts, so that no test waits
    /// on a modal box.
    /// </summary>
    public sealed class ModalBoxes : IDisposable
    {
        /// <summary>
        /// Timer callbacks write to this list under a lock on the list itself; tests read it after
        /// Dispose.
        /// </summary>
        public readonly List<string> Texts = new List<string>();
        readonly System.Threading.Timer mTimer;

        public ModalBoxes()
        {
            mTimer = new System.Threading.Timer(_ => CloseBoxes(), null, 200, 200);
        }

        void CloseBoxes()
        {
            // The open forms are copied into a list first, so the loop doesn't walk
            // Application.OpenForms while the UI thread changes it.
            foreach (Form form in new List<Form>(Application.OpenForms.Count > 0 ? Opened() : new Form[0]))
            {
                if (!form.GetType().FullName.Contains("MessageBox") || !form.IsHandleCreated)
                {
                    continue;
                }
                // The message comes from the private msgbox_text field when the box type has one,
                // and from the window caption otherwise.
                FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                lock (Texts)
                {
                    Texts.Add(text != null ? (string)text.GetValue(form) : form.Text);
                }
                // BeginInvoke queues Close on the thread that owns the box, and needs the handle
                // checked above.
                form.BeginInvoke(new Action(form.Close));
            }
        }

        static IEnumerable<Form> Opened()
        {
            foreach (Form form in Application.OpenForms)
            {
                yield return form;
            }
        }

        public void Dispose()
        {
            // Stops further ticks; a callback already running can still finish.
            mTimer.Dispose();
        }
    }
}
