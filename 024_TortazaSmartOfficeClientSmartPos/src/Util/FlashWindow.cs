/*
 * Makes the given window flash in the taskbar while another application's window has focus, and
 * stops the flashing when focus returns. A Windows Forms timer polls once a second. It compares
 * the id GetWindowThreadProcessId gives for the watched window with the one for the current
 * foreground window. The timer's Tag remembers whether a tray flash has already been requested, so
 * the flash is asked for once each time focus is lost. Callers run StartWatching, then
 * StopWatching.
 */
using System;


using System.Windows.Forms;

using System.Xml.XPath;


using Tortaza.SmartOffice.Client.SmartPost.Constants;
using Tortaza.SmartOffice.Client.SmartPost.Forms;

namespace Tortaza.SmartOffice.Client.SmartPost.Util
{
    class FlashWindow
    {
        IntPtr    _hwnd   = IntPtr.Zero;
        Timer    _Timer  = new Timer();
        uint     _currProcId = 0;

        public FlashWindow(IntPtr hwnd)
        {
            _hwnd = hwnd;
        }

        public void StartWatching()
        {
            try
            {
                // The Enabled check makes a second call to StartWatching do nothing while the
                // timer runs. Tag is set to false before the first tick because the tick handler
                // casts it to bool.
                if (_Timer.Enabled == false)
                {
                    _currProcId = NativeMethods.GetWindowThreadProcessId(_hwnd, 0);

                    _Timer.Tick     += new EventHandler(_Timer_Tick);
                    _Timer.Interval = 1000;
                    _Timer.Enabled  = true;
                    _Timer.Tag      = false;
                    _Timer.Start();
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Resets Tag so the next StartWatching begins as "not flashing", and stops any flash
        /// already under way.
        /// </summary>
        public void StopWatching()
        {
            try
            {
                _Timer.Stop();
                _Timer.Enabled = false;
                _Timer.Tag = false;
                SmartUtil.FlashWindow(_hwnd, NativeMethods.FLASHW_STOP);
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        //Timer Tick event
        void _Timer_Tick(object sender, EventArgs e)
        {
            try
            {
                Timer localTimer = (Timer)sender;

                uint fgTemp = 0;
                IntPtr fgHandl = NativeMethods.GetForegroundWindow();
                uint activeProcId = NativeMethods.GetWindowThreadProcessId(fgHandl, fgTemp);

                // The ids differ, so another window has focus. The tray flash is requested only if
                // Tag is still false.
                if (_currProcId != activeProcId)
                {
                    if ((bool)localTimer.Tag == false)
                    {
                        SmartUtil.FlashWindow(_hwnd, NativeMethods.FLASHW_TRAY);
                        localTimer.Tag = true;
                    }
                }
                else
                {
                    // The watched side has focus. The flash is stopped on every such tick and Tag
                    // is cleared, so the next loss of focus flashes again.
                    SmartUtil.FlashWindow(_hwnd, NativeMethods.FLASHW_STOP);
                    localTimer.Tag = false;
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }
    }
}
