using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;

namespace Tortaza.SmartOffice.Client.SmartBridgeDXO
{
	/// <summary>
	/// An animated bar in which a gradient image slides across the control without end. A
	/// background thread advances the position every StepTimeout milliseconds while the bar is
	/// running.
	/// </summary>
	internal class SmartProgressBar: System.Windows.Forms.UserControl, System.IDisposable
	{
		/// <summary>
		/// The Windows message sent when the visual theme changes; the colors are reloaded from the
		/// system when it arrives.
		/// </summary>
		static int WM_THEMECHANGED = 0x031A;

		#region Miembros Privados
		// miembros privados
		// running = True si el progreso está en marcha
		protected bool      _Running;

		// barposition = second level index para el movimiento de la barra de fuego
		protected int       _BarPosition;

		// stepsize = salto de imagen de la barra de fuego
		protected int       _StepSize;

		// steptimeout = velocidad (en milisegundos) con la que la barra de fuego 
		// cambia su posición (cambiar este valor para cambiar la velocidad de avance 
		// del fuego)
		protected int       _StepTimeout;

		// fadelength = longitud de la barra de fuego
		protected int       _FadeLength;

		// disposing = True si se está eliminando el control
		protected bool      _Disposing;
		protected bool      _Disposed;

		// thread = hilo que dibuja el movimiento del fuego
		protected Thread    _Thread;
		protected SolidBrush _BackgroundBrush;

		// borderstyle = estilo del borde en 3D
		protected Border3DStyle _BorderStyle;
		protected Image _imgForward;
		protected Color _color;

		#endregion

		#region Inicialización

        /// <summary>
        /// Establece los valores por defecto del control
        /// </summary>
		private void SetDefault()
		{
			_Running=false;
			_BarPosition=0;
			_StepSize=1;
			_StepTimeout=250;
			// -1 means the gradient is half the control width; see CreateImage.
			_FadeLength=-1;
			_Disposing=false;
			_Disposed=false;
            _BorderStyle = Border3DStyle.SunkenInner;
			_BackgroundBrush = new SolidBrush(this.BackColor);
            _color = SystemColors.Control;
		}
		#endregion
		
		#region Propiedades

        /// <summary>
        /// Obtiene o establece el valor que determina el tamaño (en pixeles) que el fuego mueve su posición
        /// </summary>
		public  int StepSize
		{
			get
			{
				return _StepSize;	
			}
			set
			{
				_StepSize=value;
			}
		}

        /// <summary>
        /// Obtiene o establece tiempo de espera (en milisegundos) para el dibujado de cada posición de la barra de fuego
        /// </summary>
		public  int StepTimeout
		{
			get
			{
				return _StepTimeout;	
			}
			set
			{
				_StepTimeout=value;
			}
		}

        /// <summary>
        /// Obtiene o establece el valor que determina el estilo del borde
        /// </summary>
		public  Border3DStyle BorderStyle3D
		{
            get
            {
                return _BorderStyle;
            }
            set
            {
                _BorderStyle = value;
            }
		}

        /// <summary>
        /// Retorna el valor que indica si el control está actualmente en un proceso
        /// </summary>
		public bool IsRunning
		{
			get
			{
				return _Running;
			}
		}

        /// <summary>
        /// Obtiene o establece la longitud de ancho de la barra de fuego
        /// </summary>
		public int FadeLength
		{
			get
			{
				return _FadeLength;
			}
			set
			{
				// A value wider than the control is ignored without any error.
				lock(this)
				{	if (value<=this.Width )
					{
						_FadeLength=value;
						CreateImage();
						this.Invalidate();
					}
				}
			}
		}
		#endregion

		#region Eventos
		/// <summary>
		/// Left empty on purpose: OnPaint covers every pixel, and skipping the erase stops flicker.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		/// <summary>
		/// These notifications arrive only because EnableNotifyMessage is set in the constructor.
		/// </summary>
		protected override void OnNotifyMessage(Message m)
		{
			if (m.Msg == WM_THEMECHANGED)
			{
				this.ForeColor = SystemColors.Highlight;
				this.BackColor = SystemColors.Control;
                _color = SystemColors.Control;
                CreateImage();
				this.Invalidate();
			}
		}

        /// <summary>
        /// Dibuja el control
        /// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			lock(this)
			{
				DrawProgressBar(e.Graphics);
				DrawBorder(e.Graphics);
			}
		}
		
        /// <summary>
        /// Evento que controla el redimensionado del control
        /// </summary>
		protected override void OnSizeChanged(System.EventArgs e)
		{
			CreateImage();
			this.Invalidate();
		}

        /// <summary>
        /// Evento que controla la modificación del color de fondo
        /// </summary>
		protected override void OnBackColorChanged(System.EventArgs e)
		{
			base.OnBackColorChanged (e);
			if (_BackgroundBrush != null)
				_BackgroundBrush.Color = this.BackColor;
			CreateImage();
			this.Invalidate();		
		}

        /// <summary>
        /// Evento que prepara la imagen a dibujar cuando cambia el color del "fuego"
        /// </summary>
		protected override void OnForeColorChanged(System.EventArgs e)
		{
			CreateImage();
			this.Invalidate();		
		}

		#endregion

		#region Métodos Públicos

		//Muestra el fuego para iniciar el progreso del control
		public void Start()
		{
			_Running=true;
		}

		//Detiene el fuego del control
		public void Stop()
		{
			_Running=false;
		}
		#endregion

		#region Métodos Privados
		/// <summary>
		/// The worker thread starts immediately but moves nothing until Start sets _Running.
		/// </summary>
		public SmartProgressBar()
		{
			try
			{
				this.ForeColor = SystemColors.Highlight;
				this.BackColor = SystemColors.Control;

				SetDefault();

				ControlStyles styles = ControlStyles.ResizeRedraw 
					| ControlStyles.AllPaintingInWmPaint 
					| ControlStyles.EnableNotifyMessage 
					| ControlStyles.DoubleBuffer;

				this.SetStyle(styles, true);
				this.UpdateStyles();

				// inicia la imagen del fuego
				CreateImage();

				// dispara la el hilo encargado de deslizar el fuego
				_Thread=new Thread( new ThreadStart(WorkerThread) );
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
			Dispose(false);
		}

		//Dispose controls
		protected override void Dispose( bool disposing )
		{
			if(!_Disposed)
			{
				if( disposing )
				{
					base.Dispose( disposing );
					_Disposing=true;
					// The timeout is about 1 day, 1 hour, 1 minute and 1 second, so in effect this
					// waits until the worker has exited.
					_Thread.Join(new TimeSpan(1,1,1,1));
				}
			}
			_Disposed=true;
		}
	#endregion
	
		#region Miembros de IDisposable
		// Public implementation of Dispose pattern callable by consumers
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion

		
		//Crea la imagen de la barra
		private void CreateImage()
		{
			lock(this)
			{
				try
				{
					// primero hay que determinar el tamaño necesario de la barra

					int W;
					int H = this.Height - 2;

					if ( _FadeLength <= 0)
					{
						W = this.Width/2;
					}
					else
					{
						W = _FadeLength;
					}
					
					Image oldImage = _imgForward;
					_imgForward = new Bitmap(W,H, PixelFormat.Format24bppRgb);
					if (oldImage != null)
						oldImage.Dispose();

					using (Graphics gr = Graphics.FromImage(_imgForward))
					using (LinearGradientBrush gradientBrush = new LinearGradientBrush(new Rectangle(0, 0, _imgForward.Width, _imgForward.Height), _color, ForeColor, 0.9F, true))
					{
						gr.FillRectangle(gradientBrush, this.ClientRectangle);
					}
				}
				catch (Exception ex)
				{
                    Util.LogException(ex);			
				}
			}
		}

        /// <summary>
        /// Incrementa la posición de la barra en StepSize pixeles
        /// </summary>
		private void IncreaseBarPosition()
		{
			try
			{
				// The position wraps once it is past the width and keeps the overshoot. With Width
				// 100, StepSize 1 and position 100, the next step goes to 101 and wraps to 1.
				int i = _BarPosition+_StepSize;

				_BarPosition=i;
			 
				if (_BarPosition>this.Width)
				{
					_BarPosition=i-this.Width;
				}
			}
			catch(Exception ex)
			{
			}
		}

		//Hilo encargado de dibujar lo barra
		protected void WorkerThread()
		{
			try
			{
				// Invalidate is posted to the UI thread from this thread. The loop exits
				// only when Dispose(true) sets _Disposing.
				while(!_Disposing)
				{
					Thread.Sleep(_StepTimeout);
					if (_Running)
					{
						IncreaseBarPosition();
						if (this.IsHandleCreated)
							this.BeginInvoke(new MethodInvoker(this.Invalidate));
					}
				}
			}
			catch(Exception ex)
			{
				Util.LogException(ex);
			}
		}
		
		private void DrawBorder(Graphics g)
		{
            ControlPaint.DrawBorder3D(g, 0, 0, this.Width, this.Height, _BorderStyle);
		}

		private void DrawProgressBar(Graphics g)
		{
			try
			{
				int H;
				int Y;

				H=this.Height;
				Y=0;
                // primero hay que determinar el tamaño necesario de la barra
                {
                    H -= 2;					// deja 1 pixel arriba y 1 pixel abajo
                    Y = 1;
                }

                // When the position is less than the image width, the image is split: its tail is
                // drawn at the right edge and its head at the left, so the bar appears to wrap
                // around.
                if (_BarPosition < _imgForward.Width)
                {
                    int s = _imgForward.Width - _BarPosition;
                    g.DrawImage(_imgForward, this.Width - s, Y);
                    g.DrawImage(_imgForward, _BarPosition - _imgForward.Width, Y);
                    g.FillRectangle(_BackgroundBrush, _BarPosition, Y,
                        this.Width - _imgForward.Width, H);

                }
                else
                {
                    g.DrawImage(_imgForward, _BarPosition - _imgForward.Width, Y);
                    if (_BarPosition - _imgForward.Width > 0)
                    {
                        g.FillRectangle(_BackgroundBrush, 0, Y,
                            _BarPosition - _imgForward.Width, H);
                    }

                    if (_BarPosition < this.Width)
                    {
                        g.FillRectangle(_BackgroundBrush, _BarPosition, Y,
                            this.Width - _BarPosition, H);
                    }
                }
			}
			catch(Exception ex)
			{
				Util.LogException(ex);			
			}
		}

		/// <summary>
		/// Variable del diseñador requerida.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Código generado por el Diseñador de Windows Forms
		/// <summary>
		/// Método necesario para admitir el Diseñador. No se puede modificar el contenido de este método con el editor de código.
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
		#endregion
	}
}
