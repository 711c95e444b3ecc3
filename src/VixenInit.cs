/*
 * Serves as the Vixen event-driven output plug-in that runs the preview. Initialize must run
 * first: it reads the channel range, copies the sequence's channels, loads the settings and the
 * background image, and builds the shapes from the XML setup node. Setup edits that configuration
 * in a dialog and writes it back to the node. Either Startup creates the preview window through
 * Vixen's ISystem, and after that Event passes each frame of channel levels to it until Shutdown
 * hides and disposes it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

using Vixen;

using BlitzenPreview;
using BlitzenPreview.Common;
using BlitzenPreview.Shapes;
using BlitzenPreview.UI;

namespace BlitzenPreview {
   public sealed class VixenInit: IEventDrivenOutputPlugIn {
      #region IEventDrivenOutputPlugIn

      public void Event( byte[] channelValues ) {
         // Frames that arrive before Startup, or while or after the form is disposed, are dropped.
         if( m_executionForm != null && !m_executionForm.Disposing && !m_executionForm.IsDisposed ) {
            m_executionForm.Event( channelValues );
         }
      }

      public void Initialize( IExecutable executableObject, SetupData setupData, XmlNode setupNode ) {
         m_setupData = setupData;
         m_setupNode = setupNode;
         m_channels.Clear();
         // The "from" and "to" attributes are 1-based, so 1 becomes index 0.
         m_startChannel = Convert.ToInt32( m_setupNode.Attributes["from"].Value ) - 1;
         m_endChannel = Convert.ToInt32( m_setupNode.Attributes["to"].Value ) - 1;
         m_channels.AddRange( executableObject.Channels );
         // This reads m_setupNode and m_setupData, so the two assignments above must come first.
         m_settings = LoadGlobalSettings( m_setupNode );

         m_shapes = new List<IShape>();
         foreach( XmlNode nShape in Xml.GetNodeAlways( m_setupNode, "Shapes" ).ChildNodes ) {
            String shapeTypeName = "BlitzenPreview.Shapes." + nShape.Name;
            // Each child element names a class in the Shapes namespace and is passed as its single
            // constructor argument; an element such as "Line" would create
            // BlitzenPreview.Shapes.Line.
            m_shapes.Add( (IShape) Activator.CreateInstance( System.Type.GetType( shapeTypeName ), nShape ) );
         }
      }

      public void Setup() {
         if( m_channels.Count == 0 ) {
            MessageBox.Show( "There are no channels to set up." );
            return;
         }

         SetupForm sf = new SetupForm( m_channels, m_shapes, m_settings, m_setupNode );
         // The node is changed only when the dialog is accepted, and cancelling leaves it as it
         // was.
         if( sf.ShowDialog() == DialogResult.OK ) sf.Save( m_setupNode ); 
         sf.Dispose();
      }

      public void Shutdown() {
         // When no window was created, there is nothing to close.
         if( m_executionForm != null ) {
            // make sure this is happening on the main UI thread if the execution form was not disposed
            if( m_executionForm.InvokeRequired )
               m_executionForm.Invoke( new MethodInvoker( () => {
                  // Run through Invoke when called off the window's thread, because window methods
                  // must run on the thread that created it.
                  m_executionForm.Hide();
                  m_executionForm.Dispose();
               }));
            else {
               m_executionForm.Hide();
               m_executionForm.Dispose();
            }
         }

      }

      public List<Form> Startup() {
         // show what we got!
         if( m_channels.Count == 0 ) return null;
         ISystem vsys = (ISystem) Interfaces.Available["ISystem"];
         ConstructorInfo ci = typeof( ExecuteForm ).GetConstructor( new Type[] { typeof( List<Channel> ), typeof( List<IShape> ), typeof( GlobalSettings ), typeof( int ) } );
         // The form is created by Vixen's system object, given the constructor found above and the
         // arguments in the same order.
         m_executionForm = (ExecuteForm) vsys.InstantiateForm( ci, new Object[] { m_channels, m_shapes, m_settings, m_startChannel } );
         // An empty list is returned rather than null, even though the window was created, while
         // null above means there are no channels.
         return new List<Form>() ;
      }

      #endregion

      #region IHardwarePlugin Members
      /// <summary>
      /// Does the same work as the public Startup, but for the other interface, which has no return
      /// value.
      /// </summary>
      void IHardwarePlugin.Startup() {
         if( m_channels.Count > 0 ) {
            ISystem vsys = (ISystem) Interfaces.Available["ISystem"];
            ConstructorInfo ci = typeof( ExecuteForm ).GetConstructor( new Type[] { typeof( List<Channel> ), typeof( List<IShape> ), typeof( GlobalSettings ), typeof( int ) } );
            m_executionForm = (ExecuteForm) vsys.InstantiateForm( ci, new Object[] { m_channels, m_shapes, m_settings, m_startChannel } );
         }
      }

      #endregion

      #region IHardware Members

      /// <summary>
      /// The preview drives no hardware, so it reports no hardware mappings.
      /// </summary>
      public HardwareMap[]	HardwareMap { get { return new HardwareMap[0]; } }

      #endregion

      #region IPlugIn Members

      public String				Name { get { return "Blitzen Preview"; } }
      public String				Author { get { return "Alex Sample"; } }
      public String				Description { get { return "An updated preview for Vixen 2.x"; } }

      #endregion

      #region Member Variables

      private List<Channel>	m_channels;
      private SetupData			m_setupData;
      private XmlNode			m_setupNode;
      private int					m_startChannel;
      private int					m_endChannel;
      private ExecuteForm m_executionForm;
      private GlobalSettings  m_settings;
      private List<IShape> m_shapes;

      #endregion

      #region Contstructor

      public VixenInit() {
         m_channels = new List<Channel>();
         m_shapes = new List<IShape>();
      }

      #endregion


      public override String ToString() {
         return Name;
      }


      private GlobalSettings  LoadGlobalSettings( XmlNode node ) {
         GlobalSettings s = new GlobalSettings();
         // Missing values fall back to the given defaults, such as 10 for brightness, which
         // SetBrightness treats as no change.
         s.CanvasHeight = BXml.GetIntValueAlways( node, "CanvasHeight", 0 );
         s.CanvasWidth = BXml.GetIntValueAlways( node, "CanvasWidth", 0 );
         s.Brightness = BXml.GetIntValueAlways( node, "Brightness", 10 );
         s.BulbSize = BXml.GetIntValueAlways( node, "Bulbsize", 4 );
         // read in the background image
         m_setupData.GetBytes( m_setupNode, "BackgroundImage", new byte[ 0 ] );
         // The stored image is Base64 text, and an empty string decodes to no bytes and so gives
         // no image.
         byte[] bytes = Convert.FromBase64String( m_setupNode.SelectSingleNode( "BackgroundImage" ).InnerText );
         if( bytes.Length != 0 ) {
            MemoryStream strm = new MemoryStream( bytes );
            // a bitmap reads its stream for as long as it lives, so keep a copy that doesn't need it
            using( var streamImage = new System.Drawing.Bitmap( strm ) ) s.OriginalImage = new System.Drawing.Bitmap( streamImage );
            // close the output stream
            strm.Dispose();
         }

         // load the dimming curve
         string curve = Xml.GetNodeAlways( node, "DimmingCurve" ).InnerText;
         // An empty curve becomes the identity, where level n maps to n.
         if( String.IsNullOrEmpty( curve ) ) {
            // initialize to an identity transform
            List<byte> dimmingCurve = new List<byte>();
            for( int i = 0; i < 256; ++i ) dimmingCurve.Add( (byte) i );
            s.DimmingCurve = dimmingCurve.ToArray();
         } else {
            string[] values = curve.Split( new char[] { ',' } );
            List<byte> dimmingCurve = new List<byte>();
            // Only a list of exactly 256 comma-separated values is used, and Convert.ToByte throws
            // for any value outside 0 to 255.
            if( values.Length == 256 ) {
               foreach( var v in values ) { dimmingCurve.Add( Convert.ToByte( v ) ); }
               s.DimmingCurve = dimmingCurve.ToArray();
            }
         }

         return s;
      }
   }
}
