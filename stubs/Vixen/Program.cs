/*
 * Stand-in for the sequencer host program. It finds the output plug-in in its own folder, hands
 * it a profile's channels and setup node, and either opens the plug-in's setup or plays a
 * sequence file's channel values into it. ISystem and Interfaces stand in for the host services
 * that the plug-in reaches through Interfaces.Available.
 *
 *   Vixen.exe setup PROFILE
 *   Vixen.exe run PROFILE SEQUENCE
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

namespace Vixen
{
    public interface ISystem
    {
        Form InstantiateForm(ConstructorInfo constructorInfo, params object[] parameters);
    }

    public static class Interfaces
    {
        public static Dictionary<string, object> Available { get; } = new Dictionary<string, object>();
    }

    /// <summary>The host's ISystem: creates a plug-in's form and shows it.</summary>
    public class HostSystem : ISystem
    {
        public Form InstantiateForm(ConstructorInfo constructorInfo, params object[] parameters)
        {
            Form form = (Form)constructorInfo.Invoke(parameters);
            form.Show();
            LastForm = form;
            return form;
        }

        public Form LastForm { get; private set; }
    }

    public static class Program
    {
        private class Executable : IExecutable
        {
            public List<Channel> Channels { get; } = new List<Channel>();
        }

        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length < 2 || (args[0] == "run" && args.Length < 3) || (args[0] != "run" && args[0] != "setup")) {
                Console.Error.WriteLine("usage: Vixen.exe setup PROFILE | Vixen.exe run PROFILE SEQUENCE");
                return 2;
            }

            HostSystem system = new HostSystem();
            Interfaces.Available["ISystem"] = system;

            XmlDocument profile = new XmlDocument();
            profile.Load(args[1]);
            Executable executable = new Executable();
            foreach (XmlElement c in profile.SelectNodes("Profile/Channels/Channel")) {
                executable.Channels.Add(new Channel {
                    Name = c.GetAttribute("name"),
                    Color = ColorTranslator.FromHtml(c.GetAttribute("color")),
                    OutputChannel = Convert.ToInt32(c.GetAttribute("output"))
                });
            }
            XmlNode setupNode = profile.SelectSingleNode("Profile/PlugIn");

            IEventDrivenOutputPlugIn plugIn = FindPlugIn();
            plugIn.Initialize(executable, new SetupData(), setupNode);

            if (args[0] == "setup") {
                string before = setupNode.OuterXml;
                plugIn.Setup();
                if (setupNode.OuterXml != before) profile.Save(args[1]);
                return 0;
            }

            List<byte[]> frames = File.ReadAllLines(args[2]).Where(l => l.Trim().Length > 0)
                .Select(l => l.Split(',').Select(v => Convert.ToByte(v.Trim())).ToArray()).ToList();
            if (plugIn.Startup() == null) return 0;

            int frame = 0;
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) => {
                plugIn.Event(frames[frame]);
                frame = (frame + 1) % frames.Count;
            };
            system.LastForm.FormClosed += (s, e) => {
                timer.Stop();
                plugIn.Shutdown();
                Application.ExitThread();
            };
            timer.Start();
            Application.Run();
            return 0;
        }

        /// <summary>Loads the assemblies beside this program and creates the output plug-in found in them.</summary>
        private static IEventDrivenOutputPlugIn FindPlugIn()
        {
            string folder = Path.GetDirectoryName(typeof(Program).Assembly.Location);
            foreach (string file in Directory.GetFiles(folder, "*.dll")) {
                Type type = Assembly.LoadFrom(file).GetTypes().FirstOrDefault(t =>
                    typeof(IEventDrivenOutputPlugIn).IsAssignableFrom(t) && !t.IsInterface && !t.IsAbstract);
                if (type != null) return (IEventDrivenOutputPlugIn)Activator.CreateInstance(type);
            }
            throw new FileNotFoundException("No output plug-in was found in " + folder);
        }
    }
}
