/*
 * Stand-in for the sequencer host's plug-in API (namespace Vixen): the interfaces an output
 * plug-in implements, the channels and executable it is handed, and the types it names. Only the
 * members that the plug-in calls are here.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace Vixen
{
    public class Channel
    {
        public string Name { get; set; }
        public Color Color { get; set; }
        public int OutputChannel { get; set; }
    }

    public interface IExecutable
    {
        List<Channel> Channels { get; }
    }

    public interface IPlugIn
    {
        string Name { get; }
        string Author { get; }
        string Description { get; }
    }

    public interface IHardware : IPlugIn
    {
        HardwareMap[] HardwareMap { get; }
    }

    public interface IHardwarePlugin : IHardware
    {
        void Startup();
    }

    public interface IEventDrivenOutputPlugIn : IHardwarePlugin
    {
        void Event(byte[] channelValues);
        void Initialize(IExecutable executableObject, SetupData setupData, XmlNode setupNode);
        void Setup();
        void Shutdown();
        new List<Form> Startup();
    }

    public class HardwareMap
    {
    }

    public interface IExecution
    {
    }

    public class OutputPlugInUIBase : Form
    {
    }
}
