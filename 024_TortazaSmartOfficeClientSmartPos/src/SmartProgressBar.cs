using System;
using System.Drawing;
using System.Threading;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel;

using Tortaza.SmartOffice.Client.SmartPost.Util;

namespace Tortaza.SmartOffice.Client.SmartPost
{
    internal class SmartProgressBar : UserControl, IDisposable
    {
        private static int WM_THEMECHANGED = 0x031A;
        protected bool _Running;                        // Flag to indicate whether the bar is beating
        protected int _BarPosition;                     // The current location of the beginning of the progress bar
        protected int _StepSize;                        // The size of progression
        protected int _StepTimeout;
        protected int _FadeLength;                      // The length of the fade
        protected bool _Disposing;                      // Set when the object is disposing so we can stop the worker thread
        protected bool _Disposed;                       // Set to true when the object has been disposed
        protected Thread _Thread;
        protected SolidBrush _BackgroundBrush;          // Background color of the bar
        protected Border3DStyle _BorderStyle;           // The style of the border
        protected Image _imgForward;                    // Image for forward progression
        protected Color _color;
        private void SetDefault()
	    {
	        _Running = false;
            _BarPosition = 0;
            _StepSize = 1;
            _StepTimeout = 250;
            // -1 means the fade length follows the width. See CreateImage.
            _FadeLength = -1;
            _Disposing = false;
            _Disposed = false;
            _BorderStyle = System.Windows.Forms.Border3DStyle.SunkenInner;
            _BackgroundBrush = new SolidBrush(BackColor);		    
            _color = SystemColors.Control;
	    }
        /// <summary>
        /// Gets or sets the number of pixles to move the bar forward with each step. By default it's 1.
        /// </summary>
        public int StepSize
        {
            get { return _StepSize; }
            set { _StepSize = value; }
        }
        /// <summary>
        /// Gets or sets the step timeout. The default it's 0.25 sec.
        /// </summary>
        public int StepTimeout
        {
            get { return _StepTimeout; }
            set { _StepTimeout = value; }
        }
        /// <summary>
        /// Gets or sets the style of the border.
        /// </summary>
        public Border3DStyle BorderStyle3D
        {
            get { return _BorderStyle; }
            set { _BorderStyle = value; }
        }
        /// <summary>
        /// Returns true if the bar is running.
        /// </summary>
        public bool IsRunning
        {
            get { return _Running; }
        }

        /// <summary>
        /// Gets or sets the length of the fade for forward progression.
        /// </summary>
        public int FadeLength
        {
            get { return _FadeLength; }
            set
            {
                lock (this)
                {
                    // Values wider than the control are ignored and the current fade length is
                    // kept.
                    if (value > Width)  return;                    
                    _FadeLength = value;
                    CreateImage();
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// Nothing is painted here because DrawProgressBar covers the whole area between the
        /// borders itself.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // do nothing to prevent flicker on repaint
        }
        protected override void OnNotifyMessage(Message m)
        {
            // This message only reaches this method because the constructor sets the
            // EnableNotifyMessage style. Theme colours are applied again and the gradient is
            // rebuilt.
            if (m.Msg == WM_THEMECHANGED)
            {
                ForeColor = System.Drawing.SystemColors.Highlight;
                BackColor = System.Drawing.SystemColors.Control;
                _color = SystemColors.Control;
                CreateImage();
                Invalidate();
            }
        }
        /// <summary>
        /// Painting holds the same lock as CreateImage, so a frame is never drawn while the
        /// gradient image is being replaced.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            lock (this)
            {
                // Paint the control.
                DrawProgressBar(e.Graphics);
                // Draw the 3D border.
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
            CreateImage();
            Invalidate();
        }
        protected override void OnForeColorChanged(EventArgs e)
        {
            CreateImage();
            Invalidate();
        }
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Initializes a new instance of SmartProgressBar.
        /// </summary>
        public SmartProgressBar()
        {
            try
            {
                // SetDefault builds the background brush from BackColor, so the colours are set
                // before it runs.
                ForeColor = System.Drawing.SystemColors.Highlight;
                BackColor = System.Drawing.SystemColors.Control;

                // default values
                SetDefault();
                // Set the user control's styles
                ControlStyles styles = ControlStyles.ResizeRedraw |
                                        ControlStyles.AllPaintingInWmPaint |
                                        ControlStyles.EnableNotifyMessage |
                                        ControlStyles.DoubleBuffer;
                // ResizeRedraw together with double buffering repaints the whole bar on resize
                // without flicker.
                SetStyle(styles, true);
                UpdateStyles();
                // The gradient image must exist before the worker thread starts and a paint can
                // happen.
                CreateImage();
                //Create a worker thread
                _Thread = new Thread(new ThreadStart(WorkerThread));
                _Thread.IsBackground = true;
                _Thread.Start();
            }
            catch (Exception exc)
            {
                SmartUtil.LogException(exc);
            }
        }
        // finalizer calls Dispose
        ~SmartProgressBar()
        {
            Dispose(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                // The thread join only happens on the explicit Dispose path. A call from the
                // finalizer only marks the object as disposed.
                if (disposing)
                {
                    base.Dispose(disposing);
                    // set _Disposing to true so we don't theoreticall enter the thread
                    // processing when the thread awakes
                    _Disposing = true;
                    // The thread should be terminating now, lets join
                    bool bResult = _Thread.Join(new TimeSpan(1, 1, 1, 1));
                    bResult = _Thread.IsAlive;
                }
            }
            // This flag is set on both paths, so the join runs at most once.
            _Disposed = true;
        }


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Starts the progress bar.
        /// </summary>
        public void Start()
        {
            // The worker thread reads this flag on its next wake-up.
            _Running = true;
        }
        /// <summary>
        /// Stops the progress bar
        /// </summary>
        public void Stop()
        {
            _Running = false;
        }
        /// <summary>
        /// Creates a new image for forward progression. 
        /// </summary>
        private void CreateImage()
        {	        
            lock (this)
            {
                try
                {		            
                    int iLength;		            
                    int iHeight = Height-1-1;		            
                    // A fade length of zero or less means half the width. With the designer width
                    // of 269, that gives a band of 134 pixels.
                    if ((_FadeLength > 0)) 
                        iLength = _FadeLength;
                    else
                        iLength = Width/2;
		            
                    Image oldImage = _imgForward;
                    _imgForward = new Bitmap(iLength, iHeight, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                    if (oldImage != null)
                        oldImage.Dispose();
                    Graphics g = Graphics.FromImage(_imgForward);
                    Rectangle rect = new Rectangle(0, 0, _imgForward.Width, _imgForward.Height);
		           
                    // The gradient runs from _color to ForeColor at a 0.9 degree angle, so it is
                    // almost horizontal.
                    LinearGradientBrush brForward = new LinearGradientBrush(rect, _color, ForeColor, 0.9f, true);
                    g.FillRectangle(brForward, ClientRectangle);
                    brForward.Dispose();
                    g.Dispose();
                }
                catch (Exception excep)
                {
                    SmartUtil.LogException(excep);
                }	        
            }
        }
        /// <summary>
        /// Moves the bar forward by one step.
        /// </summary>
        private void IncreaseBarPosition()
        {
            try
            {
                // The position stays in the range 0..Width. An overshoot carries into the next
                // pass. For example, with Width 200, position 199 and step 5, the sum is 204 and
                // the new position is 4.
                int tmp = _BarPosition + _StepSize;
                _BarPosition = tmp;
                // this should be new position now
                if (_BarPosition > Width)
                    _BarPosition = tmp - Width;
            }
            catch (Exception)
            {
            }
        }

        // Sleeping thread to move prograss bar forward..
        protected void WorkerThread()
        {
            try
            {
                // The thread sleeps even while the bar is stopped. A Start call therefore takes
                // effect within one StepTimeout, and the loop ends after _Disposing is set.
                while (!_Disposing)
                {
                    // StepTimeout is a number of milliseconds, 250 by default.
                    Thread.Sleep(_StepTimeout);
                    if (!_Running)
                        continue;

                    IncreaseBarPosition();                    
                    Invalidate();
                }
            }
            catch (Exception excep)
            {
                SmartUtil.LogException(excep);
            }
        }

        /// <summary>
        /// Paints the border.
        /// </summary>
        /// <param name="g"></param>
        private void DrawBorder(Graphics g)
        {
            ControlPaint.DrawBorder3D(g, 0, 0, Width, Height, _BorderStyle);
        }

        /// <summary>
        /// Paints the progress bar.
        /// </summary>
        /// <param name="g"></param>
        private void DrawProgressBar(Graphics g)
        {
            try
            {
                int height = Height;		           
                int yPos = 0;		           
                // This leaves one pixel at the top and one at the bottom for the 3D border.
                // CreateImage makes the image with the same height.
                height -= 2;
                yPos = 1;
		     
                // The band is wrapping around the right edge. The image is drawn twice: its left
                // part ends flush with the right edge, and its right part starts at a negative x
                // on the left. For example, with Width 200, image width 100 and position 30, ix is
                // 70. The image is drawn at x 130, showing its first 70 pixels, and at x -70,
                // showing its last 30 pixels.
                if (_BarPosition < _imgForward.Width)
                {
                    int ix = _imgForward.Width - _BarPosition;
                    g.DrawImage(_imgForward, Width - ix, yPos);
                    g.DrawImage(_imgForward, _BarPosition - _imgForward.Width, yPos);
                    g.FillRectangle(_BackgroundBrush, _BarPosition, yPos, Width - _imgForward.Width, height);
                }
                else
                {
                    // The whole band fits inside the control. It ends at _BarPosition, and the
                    // gaps on either side are filled with the background colour.
                    g.DrawImage(_imgForward, _BarPosition - _imgForward.Width, yPos);
                    if (_BarPosition - _imgForward.Width > 0)
                        g.FillRectangle(_BackgroundBrush, 0, yPos, _BarPosition - _imgForward.Width, height);
                    if (_BarPosition < Width)
                        g.FillRectangle(_BackgroundBrush, _BarPosition, yPos, Width - _BarPosition, height);
                }			            
            }
            catch (Exception excep)
            {
                SmartUtil.LogException(excep);
            }
            
        }
       
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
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
