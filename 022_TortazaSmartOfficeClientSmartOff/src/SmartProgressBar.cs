using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Tortaza.SmartOffice.Client.SmartOfficeAnalyzer
{
    /// <summary>
    /// Indeterminate progress bar: a gradient block slides left to right and wraps, driven by a
    /// background thread that repaints every StepTimeout milliseconds.
    /// </summary>
    class SmartProgressBar : UserControl, IDisposable
    {
        // current position of the bar
        protected bool _Running;
        protected int _BarPosition;

        // Step size of each paint
        protected int _StepSize;

        // delay in millisecond, for each paint
        protected int _StepTimeout;

        // Length of the graient
        protected int _FadeLength;
        /// <summary>
        /// The worker loop exits once _Disposing is set.
        /// </summary>
        protected bool _Disposing, _Disposed;

        // The thread which paint the bar and do all the work
        protected Thread _Thread;

        // the background brush
        protected SolidBrush _BackgroundBrush;
        protected Border3DStyle _BorderStyle;

        /* forward : This image is bar/block which will move forward
        */
        protected Image _imgForward;
        protected Color _color;
        private IContainer components = null;
        /// <summary>
        /// Windows message sent when the visual theme changes; colors and the gradient are rebuilt
        /// on it.
        /// </summary>
        static int WM_THEMECHANGED = 0x031A;

        #region Private methods

        private void SetDefault()
        {
            _Running = false;
            _BarPosition = 0;

            _StepSize = 1;
            _StepTimeout = 250;
            // -1 means no fixed fade; the gradient is then half the control's width.
            _FadeLength = -1;
            _Disposing = _Disposed = false;
            _BorderStyle = Border3DStyle.SunkenInner;
            _BackgroundBrush = new SolidBrush(BackColor);
            _color = SystemColors.Control;
        }
        #endregion Private methods

        #region Public methods and properties

        public int StepSize
        {
            set
            {
                _StepSize = value;
            }
            get
            {
                return _StepSize;
            }
        }

        public int StepTimeout
        {
            set
            {
                _StepTimeout = value;
            }
            get
            {
                return _StepTimeout;
            }
        }

        public Border3DStyle BorderStyle3D
        {
            set { _BorderStyle = value; }
            get { return _BorderStyle; }
        }

        public bool IsRunning
        {
            get { return _Running; }
        }

        public int FadeLength
        {
            get { return _FadeLength; }

            //Fade Length range must not be more then width of the bar..
            set
            {
                // Locks on the control so the image is not replaced while OnPaint draws it.
                lock (this)
                {
                    // Values wider than the control are ignored and the previous length is kept.
                    if (value <= this.Width)
                    {
                        _FadeLength = value;
                        CreateImage();
                        Invalidate();
                    }
                }
            }
        }
        #endregion Public methods

        #region Overriden methods

        /// <summary>
        /// Left empty because OnPaint covers the whole area; painting the background first would
        /// flicker.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            //Do Nothing...
        }

        protected override void OnNotifyMessage(Message m)
        {
            // Handel OS Side-by-Side and Visual style, when they are change
            if (m.Msg == WM_THEMECHANGED)
            {
                // update colors and images
                ForeColor = SystemColors.Highlight;
                BackColor = SystemColors.Control;
                _color = SystemColors.Control;

                CreateImage();

                Invalidate();
            }
        }

        /// <summary>
        /// Locks against CreateImage so the gradient bitmap does not change mid-draw.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            lock (this)
            {
                DrawProgressBar(e.Graphics);
                DrawBorder(e.Graphics);
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            CreateImage();
            Invalidate();
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            if (_BackgroundBrush != null)
                _BackgroundBrush.Color = BackColor;
            CreateImage();
            Invalidate();
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            CreateImage();
            Invalidate();
        }
        #endregion Overriden methods

        #region  Constructor(s) and Destructor
        public SmartProgressBar()
        {
            try
            {
                ForeColor = SystemColors.Highlight;
                BackColor = SystemColors.Control;
                SetDefault();

                //InitializeComponent
                ControlStyles cs = ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.EnableNotifyMessage | ControlStyles.DoubleBuffer;
                SetStyle(cs, true);
                UpdateStyles();

                CreateImage();
                // The thread starts at construction but only moves the bar after Start sets
                // _Running.
                _Thread = new Thread(new ThreadStart(WorkerThread));
                _Thread.IsBackground = true;
                _Thread.Start();
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }
        ~SmartProgressBar()
        {
            this.Dispose(false);
        }
        #endregion Contructor(s) and Destructor

        #region Destroy

        protected override void Dispose(bool disposing)
        {
            // Only the first disposing call joins the worker; later calls do nothing.
            if (!_Disposed) // To detect redundant calls
            {
                if (disposing)
                {// for derived classes to become same-siginificant
                    base.Dispose(disposing);
                    _Disposing = true;
                    // Waits up to 1 day, 1 hour, 1 minute and 1 second for the worker to notice
                    // _Disposing, which can take up to one StepTimeout.
                    _Thread.Join(new TimeSpan(1, 1, 1, 1));
                }
            }
            _Disposed = true;
        }
        #endregion Destroy

        #region Public Destroy
        public new void Dispose()
        {
            // Calls Dispose with true (Dispose(true))...
            Dispose(true);
            // and supresses call by the garbaze collector...
            GC.SuppressFinalize(this);
        }
        #endregion Public Destroy

        #region Thread related methods

        public void Start()
        {
            _Running = true;
        }
        public void Stop()
        {
            _Running = false;
        }

        /// <summary>
        /// Rebuilds the gradient block; called after any change to size, colors or fade length.
        /// </summary>
        private void CreateImage()
        {
            lock (this)
            {

                try
                {
                    // Height of the Bitmap Image = Height of the User Control - 2
                    int imageHeight = (Height - 2);

                    //Width of bitmap image is 1/2 (Half) of the Progressbar or of FadeLength
                    int imageWidth = (_FadeLength <= 0) ? ((Width) / 2) : (_FadeLength);

                    //Get reference of the image
                    Image oldImage = _imgForward;
                    _imgForward = new Bitmap(imageWidth, imageHeight, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                    if (oldImage != null)
                        oldImage.Dispose();

                    //Create Linear Gradient brush and fill image rectangle
                    using (Graphics g = Graphics.FromImage(_imgForward))
                    using (LinearGradientBrush brush = new LinearGradientBrush(new Rectangle(0, 0, (_imgForward.Width), (_imgForward.Height)), _color, ForeColor, 0.9f, true))
                    {
                        g.FillRectangle(brush, ClientRectangle);
                    }
                }
                catch (Exception ex)
                {
                    Util.LogException(ex);
                }
            }
        }
        private void IncreaseBarPosition()
        {
            try
            {
                // Moves by StepSize and wraps past the right edge, e.g. width 269, position 268,
                // step 5 gives 273 then 4.
                int pos = _BarPosition + _StepSize;
                _BarPosition = pos;

                //Check if position is gr8r then Width of the UserControl
                if (_BarPosition > Width)
                {
                    _BarPosition = pos - Width;
                }
            }
            catch (Exception) { }
        }
        protected void WorkerThread()
        {
            try
            {
                while (!_Disposing)
                {
                    Thread.Sleep(_StepTimeout);
                    if (_Running)
                    {
                        IncreaseBarPosition();
                        Invalidate();
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }
        #endregion

        #region More drawing method

        private void DrawBorder(Graphics g)
        {
            ControlPaint.DrawBorder3D(g, 0, 0, Width, Height, _BorderStyle);
        }
        /// <summary>
        /// The block's right edge sits at _BarPosition; while it is narrower than the image, the
        /// cut part is drawn again at the right edge so the block wraps.
        /// </summary>
        private void DrawProgressBar(Graphics g)
        {
            try
            {
                int progressHeight = Height;
                int progressY = 0;

                //For FixedSingle border reduce height by 2 and starty point by 1 to make sure image fall within border
                progressHeight -= 2;
                progressY = 1;

                if (_BarPosition < _imgForward.Width) //If Image out side the left border
                {
                    //Figure out the width of the Image clip is showing
                    int clipWidth = _imgForward.Width - _BarPosition;

                    //Draw image clip on right edge
                    g.DrawImage(_imgForward, Width - clipWidth, progressY);

                    //Draw rest of the image
                    g.DrawImage(_imgForward, _BarPosition - _imgForward.Width, progressY);

                    //Fill rest of the rectangle
                    g.FillRectangle(_BackgroundBrush, _BarPosition, progressY, Width - _imgForward.Width, progressHeight);
                }
                //Image not outside of the right edge
                else
                {
                    //draw image
                    g.DrawImage(_imgForward, _BarPosition - _imgForward.Width, progressY);

                    //Check lhs of the image is not left edge
                    if ((_BarPosition - _imgForward.Width) > 0)
                    {
                        //Fill rectangle
                        g.FillRectangle(_BackgroundBrush, 0, progressY, (_BarPosition - _imgForward.Width), progressHeight);
                    }

                    //Figure out rest of the image is within border
                    if (_BarPosition < Width)
                    {
                        //draw reset of the image
                        g.FillRectangle(_BackgroundBrush, _BarPosition, progressY, Width - _BarPosition, progressHeight);
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }
        #endregion
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SmartProgressBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SmartProgressBar";
            this.Size = new System.Drawing.Size(269, 30);
            this.ResumeLayout(false);
        }


    }
}
