/*
 * Draws a live preview of lighting channels as coloured bulb shapes laid over a background
 * picture. The constructor stores the channels, shapes and settings, and then Init builds a dimmed
 * background, the bulb outlines and a colour for each output channel. Each call to Event maps the
 * incoming levels through the dimming curve and repaints the canvas. The paint handler fills each
 * lit channel's outline with that channel's colour, using the level as opacity. Resizing the
 * canvas sets a flag, so the outlines are rebuilt for the new size before the next paint.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Drawing.Text;
using System.Windows.Forms;

using Vixen;
using BlitzenPreview.Common;
using BlitzenPreview.Shapes;

namespace BlitzenPreview.UI {
	public class ExecuteForm : OutputPlugInUIBase {

      #region Instance variables
      private Brush							m_textBrush;
		private String						m_eventString;
		/// <summary>
		/// Outlines keyed by output channel index, with the bulbs of every shape on that channel
		/// merged into one path.
		/// </summary>
		private Dictionary<int, GraphicsPath>	m_graphicsPaths;
		private List<Channel>				m_channels;
      private List<IShape>          m_shapes;
      private GlobalSettings        m_globalSettings;
      private int                   m_bulbSeparation;
		private int							m_bulbSize = 4;
      /// <summary>
      /// Levels from the latest Event after the dimming curve, indexed by output channel; it stays
      /// null until the first Event, and painting draws nothing until then.
      /// </summary>
      private byte[]                m_channelValues;
      private Bitmap                m_backgroundImage;
      private IExecution						m_executionInterface;
      private int								m_executionContextHandle;
      private Color[]               m_channelColors;
      private int                   m_startChannel;
      private SolidBrush            m_channelBrush = new SolidBrush( Color.Purple );
      private int                   m_counter;
      private bool                  m_getbulbsComplete = false;
      /// <summary>
      /// Starts true, and the canvas Resize handler sets it again, so the next paint rebuilds the
      /// outlines at the canvas's current size.
      /// </summary>
      private bool                  m_refreshBulbs = true;
      private System.ComponentModel.IContainer components;
      private PictureBox pictureBoxCanvas;
      #endregion


      public ExecuteForm( List<Channel> channels, List<IShape> shapes, GlobalSettings globalSettings, int startChannel ) {        
         InitializeComponent();
			m_channels = channels;
         m_shapes = shapes;
         m_globalSettings = globalSettings;
			m_graphicsPaths = new Dictionary<int, GraphicsPath>();
         m_startChannel = startChannel;
         Init();
      }

      #region IOutputDevice Overrides

		private void Init() {
         m_textBrush = Brushes.Yellow;
         // The bulb size must be read before GetBulbs below, which scales the shapes with it.
         m_bulbSize = m_globalSettings.BulbSize;
         if( m_globalSettings.OriginalImage != null ){
            pictureBoxCanvas.Size = m_globalSettings.OriginalImage.Size;
            pictureBoxCanvas.BackgroundImageLayout = ImageLayout.Stretch;
            pictureBoxCanvas.BackgroundImage = new Bitmap( m_globalSettings.OriginalImage );
         }
         GetBulbs();
         // Maps the 0..20 style setting so that 10 leaves the image unchanged, 15 gives +0.5 and 0
         // gives -1, which blacks the image out.
         SetBrightness( ( m_globalSettings.Brightness - 10.0f ) / 10.0f );

         // indexed by output channel, which runs over all of the channels
         m_channelColors = new Color[ m_channels.Count() ];
         for( int i = 0; i < m_channels.Count() - m_startChannel; i++ ) {
            // Colours are stored at the channel's output index, because the paint handler looks
            // them up by the position of each value in the event array.
            int eventIndex = m_channels[ i + m_startChannel ].OutputChannel;
            m_channelColors[ eventIndex ] = m_channels[ i + m_startChannel ].Color;
         }
		}

      public void Event( byte[] channelValues ) {
         // The incoming array is copied through the curve rather than kept, and a byte can index
         // any entry of a 256-entry curve.
         m_channelValues = new byte[ channelValues.Length ];
         for( int i = 0; i < channelValues.Length; ++i ) {
            m_channelValues[ i ] = m_globalSettings.DimmingCurve[ channelValues[i ] ];
         }
         // Refresh paints at once, so the canvas shows these levels before Event returns.
         pictureBoxCanvas.Refresh();
      }


      private void ExecuteForm_Resize( object sender, EventArgs e ) {
         if( m_backgroundImage == null ) return;
         // scale the image to fit inside available form size
         float xScale = (float) ClientSize.Width / m_backgroundImage.Width;
         float yScale = (float) ClientSize.Height / m_backgroundImage.Height;
         // Taking the smaller ratio keeps the aspect ratio: a 400x300 image in an 808x450 client
         // gives ratios 2.02 and 1.5, so the canvas becomes 600x450.
         float scale = Math.Min( xScale, yScale );
         Size newSize = new System.Drawing.Size() { Width = (int) ( m_backgroundImage.Width * scale ), Height = (int) ( m_backgroundImage.Height * scale ) };

         pictureBoxCanvas.Size = newSize;
         pictureBoxCanvas.Refresh();
      }




      private void GetBulbs() {
         m_graphicsPaths.Clear();
         foreach( IShape shape in m_shapes ) {
            foreach( var pair in shape.GetScaledBulbs( m_bulbSize, m_bulbSeparation, pictureBoxCanvas.Size ) ) {
               // A channel already seen from another shape gets its bulbs appended unconnected, so
               // one fill lights every bulb of that channel at once.
               if( m_graphicsPaths.ContainsKey( m_channels[ pair.Key ].OutputChannel ) ) m_graphicsPaths[ m_channels[ pair.Key ].OutputChannel ].AddPath( pair.Value, false );
               else m_graphicsPaths.Add( m_channels[ pair.Key ].OutputChannel, pair.Value );

            }
         }
         m_refreshBulbs = false;
      }

      #endregion   // Public methods

      #region Event Handlers

      private void pictureBoxCanvas_Paint( object sender, PaintEventArgs e ) {
         // Rebuilding here rather than in the Resize handler means several resizes cost only one
         // rebuild.
         if( m_refreshBulbs ) GetBulbs();

         Graphics g = e.Graphics;
         int count = 0;

         if( m_channelValues == null ) return;
         foreach( byte b in m_channelValues ) {
           
            // Channels at zero, or with no bulbs in any shape, are skipped, so the background
            // shows through.
            if( b > 0 && m_graphicsPaths.ContainsKey( ( count ) ) ) {
               Color c = m_channelColors[ count ];
               m_channelBrush.Dispose();
               // The level becomes the alpha value, so a level of 128 paints the channel colour at
               // about half opacity. The previous brush is disposed before it is replaced, because
               // a new brush is made for each lit channel.
               m_channelBrush = new SolidBrush( Color.FromArgb( b, c.R, c.G, c.B ) );
               g.FillPath( m_channelBrush, m_graphicsPaths[ ( count ) ] );
            }
            ++count;
         }
      }

      private void pictureBoxCanvas_Resize( object sender, EventArgs e ) {
         // Only marks the outlines as stale; the paint handler does the rebuild.
         m_refreshBulbs = true;
      }
      #endregion

      private void SetBackground( Bitmap bitmap ) {
         m_backgroundImage = bitmap;
         m_globalSettings.OriginalImage = bitmap;
         pictureBoxCanvas.Size = m_backgroundImage.Size;
         pictureBoxCanvas.BackgroundImageLayout = ImageLayout.Stretch;
         pictureBoxCanvas.BackgroundImage = m_backgroundImage;
         
      }

      private void SetBrightness( float brightness ) {
         if( m_globalSettings.OriginalImage == null ) return;
         // Works on a copy, so the stored original stays unchanged and later brightness changes
         // always start from it.
         var copyImage = new Bitmap( m_globalSettings.OriginalImage );
         var colorMatrix = new ColorMatrix( new[]{
          new[]{1f,  0,  0,  0,  0},
          new[]{ 0f,  1,  0,  0,  0},
          new[]{ 0f,  0,  1,  0,  0},
          new[]{ 0f,  0,  0,  1f,  0},
          new[]{ brightness, brightness, brightness,  0,  1f}
        } );

         var g = Graphics.FromImage( copyImage );
         var imageAttributes = new ImageAttributes();
         imageAttributes.SetColorMatrix( colorMatrix );

         var rect = new Rectangle( 0, 0, copyImage.Width, copyImage.Height );
         // The last row of the matrix adds the same offset to red, green and blue, in units where
         // 1 is full intensity, and leaves alpha alone.
         g.DrawImage( copyImage, rect, 0, 0, copyImage.Width, copyImage.Height, GraphicsUnit.Pixel, imageAttributes );
         g.Dispose();
         imageAttributes.Dispose();

         m_backgroundImage = new Bitmap( copyImage );
         // the image that this replaces is no longer shown
         if( pictureBoxCanvas.BackgroundImage != null ) pictureBoxCanvas.BackgroundImage.Dispose();
         pictureBoxCanvas.BackgroundImage = m_backgroundImage;
         copyImage.Dispose();
      }

      protected override void Dispose( bool disposing ) {
         // make sure the brush and bitmaps are disposed properly
         if( disposing && ( components != null ) ) {
            components.Dispose();
         }
         // The brush is replaced on every paint, so only the latest one is still held here.
         if( m_channelBrush != null ) m_channelBrush.Dispose();
         if( m_backgroundImage != null ) {
            m_backgroundImage.Dispose();
            m_backgroundImage = null;
         }

         base.Dispose( disposing );
      }

      private void InitializeComponent() {
         this.pictureBoxCanvas = new System.Windows.Forms.PictureBox();
         ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCanvas)).BeginInit();
         this.SuspendLayout();
         // 
         // pictureBoxCanvas
         // 
         this.pictureBoxCanvas.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
         this.pictureBoxCanvas.Location = new System.Drawing.Point(-2, 3);
         this.pictureBoxCanvas.Name = "pictureBoxCanvas";
         this.pictureBoxCanvas.Size = new System.Drawing.Size(374, 315);
         this.pictureBoxCanvas.TabIndex = 0;
         this.pictureBoxCanvas.TabStop = false;
         this.pictureBoxCanvas.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBoxCanvas_Paint);
         this.pictureBoxCanvas.Resize += new System.EventHandler( this.pictureBoxCanvas_Resize );
         // 
         // ExecuteForm
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.AutoSize = true;
         this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
         this.ClientSize = new System.Drawing.Size(808, 450);
         this.Controls.Add( this.pictureBoxCanvas );
         this.Name = "ExecuteForm";
         this.Text = "Blitzen Preview";
         this.Resize += new System.EventHandler( ExecuteForm_Resize );

         ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCanvas)).EndInit();
         this.ResumeLayout(false);
      }
   }
}
