/*
 * A combo box that raises DelayedTextChanged only after typing has paused for a set time, and
 * widens its drop-down list to fit its widest item when the list opens. Each printable key press,
 * and each Delete key press, restarts one shared WinForms timer. When the timer ticks it stops
 * itself and raises the event, so a burst of keystrokes yields a single event. Committing a
 * selection stops any pending timer, so no delayed event follows a pick, and Dispose stops and
 * releases the timer.
 */
using System;
using System.Windows.Forms;


namespace Tortaza.SmartOffice.Client.SmartReportPro
{
    public class ComboBoxExtn : ComboBox
    {
        /// <summary>
        /// Delay in milliseconds. InitializeDelayedTextChangedEvent compares it with the live
        /// timer's Interval to decide whether to build a new timer.
        /// </summary>
        private int _delayedTextChangedTimeout = 1000;
        private Timer _delayedTextChangedTimer;

        /// <summary>
        /// The new value takes effect at the next keystroke, when the timer's Interval no longer
        /// matches and a new timer is built. WinForms Timer.Interval throws
        /// ArgumentOutOfRangeException for values below 1, so such a value fails only at that
        /// keystroke.
        /// </summary>
        public void SetDelayedTextChangedTimeout(int value)
        {
            _delayedTextChangedTimeout = value;
        }

        public event EventHandler DelayedTextChanged;

        public ComboBoxExtn()
        {
            _delayedTextChangedTimeout = 1000;
        }

        protected override void Dispose(bool disposing)
        {
            // The timer is created lazily on the first keystroke, so it may still be null here.
            if (null != _delayedTextChangedTimer)
            {
                _delayedTextChangedTimer.Stop();
                if (disposing)
                {
                    _delayedTextChangedTimer.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        protected virtual void OnDelayedTextChanged(EventArgs e)
        {
            if (null != DelayedTextChanged)
            {
                DelayedTextChanged(this, e);
            }
        }

        #region Base Class Event Overrides

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // Delete produces no KeyPress character, so it is caught in KeyDown. Backspace does
            // raise KeyPress and is handled there.
            if (e.KeyCode == Keys.Delete)
            {
                InitializeDelayedTextChangedEvent();
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Restarts the countdown before base handling, so each typed character pushes the
            // event back by the full delay.
            InitializeDelayedTextChangedEvent();
            base.OnKeyPress(e);
        }

        protected override void OnDropDown(EventArgs e)
        {
            SetDropDownWidth();
            base.OnDropDown(e);

            // Puts the caret at the end with nothing selected. For example, Text "abc" gives
            // SelectionStart 3.
            Cursor.Current = Cursors.Default;
            SelectionStart = Text.Length;
            SelectionLength = 0;
        }

        private void SetDropDownWidth()
        {
            try
            {
                // Starts from the control's own width, so the list is never narrower than the box.
                int minimumWidthNeeded = Width;
                System.Drawing.Graphics g = CreateGraphics();
                System.Drawing.Font font = this.Font;

                //   Account for vertical scrollbar is Items count exceeds MaxDropDownItems 
                //   (a more accurate method would be to see if the scrollbar is visible)
                int verticalScrollBarWidth = (Items.Count > MaxDropDownItems) ? SystemInformation.VerticalScrollBarWidth : 0;

                int itemWidthWithScrollBar;
                foreach (var item in Items)
                {
                    string localItem = string.Empty;
                    // Display text comes from the item's Text property for the two item classes.
                    // Any other item goes through `as string`, which gives null for non-string
                    // objects.
                    if(item is ComboBoxItem2)
                    {
                        localItem = (item as ComboBoxItem2).Text;
                    }
                    else if (item is ComboBoxItem)
                    {
                        localItem = (item as ComboBoxItem).Text;
                    }
                    else
                    {
                        localItem = item as string;
                    }

                    // Worked example: an item measures 180.6 px and there are 10 items with
                    // MaxDropDownItems 8, giving (int)180.6 + 17 = 197 when the scrollbar is 17 px
                    // wide. With a box 150 wide, DropDownWidth becomes 197.
                    itemWidthWithScrollBar = (int)g.MeasureString(localItem, font).Width + verticalScrollBarWidth;
                    if (minimumWidthNeeded < itemWidthWithScrollBar)
                    {
                        minimumWidthNeeded = itemWidthWithScrollBar;
                    }
                }

                // Adjusts drop down width to content
                DropDownWidth = minimumWidthNeeded;
            }
            catch (Exception)
            {
            }
        }

        #endregion //Base Class Event Overrides


        protected override void OnSelectionChangeCommitted(EventArgs e)
        {
            // Stops a countdown started by typing, so selecting from the list does not also fire
            // DelayedTextChanged.
            if (null != _delayedTextChangedTimer)
            {
                _delayedTextChangedTimer.Stop();
            }

            base.OnSelectionChangeCommitted(e);
        }

        #region Private methods

        private void InitializeDelayedTextChangedEvent()
        {
            if (null != _delayedTextChangedTimer) { _delayedTextChangedTimer.Stop(); }
            // A timer is built only when none exists yet or after the timeout has been changed.
            // Otherwise the stopped timer is simply restarted from zero.
            if (null == _delayedTextChangedTimer || _delayedTextChangedTimer.Interval != _delayedTextChangedTimeout)
            {
                _delayedTextChangedTimer = new System.Windows.Forms.Timer();
                _delayedTextChangedTimer.Tick += new EventHandler(HandleDelayedTextChangedTimerTick);
                _delayedTextChangedTimer.Interval = _delayedTextChangedTimeout;
            }
            _delayedTextChangedTimer.Start();
        }

        private void HandleDelayedTextChangedTimerTick(object sender, EventArgs e)
        {
            // The sender is the timer that ticked. Stopping it makes the event fire once per
            // restart instead of repeating every interval.
            var timer = (sender as System.Windows.Forms.Timer);
            timer.Stop();
            OnDelayedTextChanged(EventArgs.Empty);
        }

        #endregion //Private methods

    }

}
