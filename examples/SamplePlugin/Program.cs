// Stands in for the host program, which cannot be had here: it creates the plugin as the host
// does, prints what the host asks at load, then reads AML steps from standard input, one a line,
// and prints each one's description and, with a major version below 10 as the first argument,
// its upgrade. Its upgrade callback only marks the password as re-encrypted; it is no real crypto.
using System;
using System.Collections;
using System.Text;
using AutoMate.Plugins;
using Interop.AM10ActionPluginTemplate;

namespace SamplePlugin
{
    public static class Program
    {
        private class UpgradeCallback : IAM10UpgradeCallback
        {
            public string UpgradePassword(string encrypted, string oldPassphrase, string newPassphrase) =>
                "am2" + Convert.ToBase64String(Encoding.UTF8.GetBytes(encrypted + "@" + newPassphrase)) + "ame";
        }

        public static void Main(string[] args)
        {
            int major = args.Length > 0 ? int.Parse(args[0]) : 10;
            IAM10Info plugin = new SampleComponent();

            Console.WriteLine("Name: " + plugin.Name);
            Console.WriteLine("Group: " + plugin.Group);
            Console.WriteLine("Copyright: " + plugin.Copyright);
            Console.WriteLine("Description: " + plugin.PluginDescription);
            Console.WriteLine("Supported version: " + plugin.SupportedVersion);
            Console.WriteLine("Action tags: " + plugin.ActionTags);
            Console.WriteLine("Loop activities: " + plugin.LoopActivities);
            Console.WriteLine("If activities: " + plugin.IfActivities);
            Console.WriteLine("Legacy tags: " + plugin.LegacyActionTags);
            Console.WriteLine("Premium only: " + plugin.PremiumOnlyActionNames);

            foreach (string tag in plugin.ActionTags.Split(','))
            {
                Console.WriteLine();
                Console.WriteLine("Action " + tag + ": " + plugin.get_ActionDescription(tag));
                Console.WriteLine("  help: " + plugin.GetActionHelpMapID(tag) + " " + plugin.GetActionHelpURL(tag));
                Console.WriteLine("  keywords: " + plugin.GetActionKeywords(tag));
                foreach (string error in plugin.get_ActionErrors(tag).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
                    Console.WriteLine("  error: " + error);
                IEnumerator activities = plugin.GetActivities(tag);
                while (activities != null && activities.MoveNext())
                    Console.WriteLine("  activity: " + activities.Current);
            }

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                Console.WriteLine();
                Console.WriteLine("Step: " + line);
                try
                {
                    Console.WriteLine("  " + plugin.GetTaglineAsText(line));
                }
                catch (AutoMateException e)
                {
                    Console.WriteLine("  error " + e.Code + ": " + e.Message);
                }
                if (major < 10)
                    Console.WriteLine("  upgraded: " + plugin.UpgradeAML(line, major, 0, 0, new UpgradeCallback()));
            }
        }
    }
}
