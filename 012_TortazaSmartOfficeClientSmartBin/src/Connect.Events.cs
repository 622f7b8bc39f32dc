/*
 * Hooks Connect's handlers for window activation, document open, before-close and change, and
 * Word's Quit event onto the Word application object, and removes the same set again.
 * OnAddInsUpdate is an empty add-in callback.
 */
using System;
using Word = Microsoft.Office.Interop.Word;

namespace Tortaza.SmartOffice.Client.SmartBinderWordPlugin
{
    /// <summary>
    /// Hooks the Word application events to the handlers in Connect.cs at start-up and unhooks
    /// them at shutdown.
    /// </summary>
    public partial class Connect
    {
        public void OnAddInsUpdate(ref Array custom)
        {
        }

        /// <summary>
        /// Quit is reached through the ApplicationEvents4_Event cast because on the Word
        /// Application interface Quit is also a method name, which hides the event.
        /// </summary>
        private void AttachEventHandlers()
        {
            _ApplicationObject.WindowActivate += Application_WindowActivate;
            _ApplicationObject.DocumentOpen += DocumentOpen_ApplicationEvents;
            _ApplicationObject.DocumentBeforeClose += DocumentBeforeClose_ApplicationEvents;
            _ApplicationObject.DocumentChange += DocumentChange_ApplicationEvents;
            ((Word.ApplicationEvents4_Event)_ApplicationObject).Quit += Quit_ApplicationEvents;
        }

        /// <summary>
        /// Mirrors AttachEventHandlers handler for handler. A handler added there must also be
        /// removed here, or it stays subscribed to the Word application.
        /// </summary>
        private void DetachEventHandlers()
        {
            _ApplicationObject.WindowActivate -= Application_WindowActivate;
            _ApplicationObject.DocumentOpen -= DocumentOpen_ApplicationEvents;
            _ApplicationObject.DocumentBeforeClose -= DocumentBeforeClose_ApplicationEvents;
            _ApplicationObject.DocumentChange -= DocumentChange_ApplicationEvents;
            ((Word.ApplicationEvents4_Event)_ApplicationObject).Quit -= Quit_ApplicationEvents;
        }
    }
}
