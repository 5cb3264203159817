/*
 * Drives TestComponent only through IAM10Info, as the host does, and checks each answer against
 * the test plugin's declared actions and activities. Info casts the same component back to
 * AmPluginComponent, so the tests can also reach ActionInfo and ActivityInfo objects. The tests
 * pin down which classes are found or left out, how activities are listed as a label and markup,
 * the loop, if, legacy and premium lists, and the help text, keywords and errors.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Interop.AM10ActionPluginTemplate;
using Xunit;

namespace AutoMate.Plugins.Tests
{
    // What the host asks of a plugin when it loads it and lists its actions.
    public class PluginTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each Fact, so every test gets a fresh component.
        /// </summary>
        private readonly IAM10Info host = new TestComponent();

        private PluginInfo Info => ((AmPluginComponent)host).Info;

        [Fact]
        public void ReportsThePluginAndTheTagsOfItsActions()
        {
            Assert.Equal("Test Plugin", host.Name);
            Assert.Equal("Test Group", host.Group);
            Assert.Equal("Copyright (c) the SDK's tests", host.Copyright);
            Assert.Equal("The plugin of the SDK's tests", host.PluginDescription);
            Assert.Equal(128, host.SupportedVersion);
            // not AMFOREIGN (another plugin's) nor AMBARE (no metadata); AMBEEP is a standalone activity
            Assert.Equal(new[] { "AMBEEP", "AMFILE", "AMLOGIN", "AMSOUND" }, host.ActionTags.Split(',').OrderBy(t => t));
        }

        [Fact]
        public void FindsTheActivitiesOfAnActionByTheirAttributes()
        {
            // Lookup by tag ignores case: "amfile" finds the AmFile action.
            ActionInfo file = Info.GetAction("amfile");
            // not archive (BPA only), unlabeled (no metadata) nor pause (another action's) under its own id
            Assert.Equal(new[] { "copy", "exists", "files", "move", "wait" }, file.Activities.Select(a => a.Id).OrderBy(id => id));
            Assert.IsType<CopyActivity>(file.DefaultActivity);
            // PauseActivity belongs to another action but is added here under the id "wait", with
            // the category "Timing".
            Assert.IsType<PauseActivity>(file.GetActivity("wait"));
            Assert.Equal("Timing", file.GetActivity("wait").Category);
        }

        [Fact]
        public void ListsTheActivitiesOfAnActionAsMarkupThatFindsThemAgain()
        {
            // Each entry is "label,markup". Unlike the tag test these lists are not sorted, so
            // their order is checked too.
            Assert.Equal(new[]
            {
                "Copy,<AMFILE ACTIVITY=\"copy\" />",
                "Move,<AMFILE ACTIVITY=\"move\" />",
                "Loop files,<AMLOOP ACTIVITY=\"files\" />",
                "File exists,<AMIF ACTIVITY=\"exists\" />",
                "Pause,<AMFILE ACTIVITY=\"wait\" />",
            }, Lines(host.GetActivities("AmFile")));
            // In AmSound the standalone Beep uses its own tag with no ACTIVITY, while the borrowed
            // Pause keeps its own id "pause".
            Assert.Equal(new[] { "Beep,<AMBEEP />", "Pause,<AMSOUND ACTIVITY=\"pause\" />" }, Lines(host.GetActivities("AmSound")));

            // Round trip: the new step that CreateParam builds for each activity has to lead
            // FindActivity back to that same ActivityInfo object.
            foreach (ActionInfo action in Info.Actions)
                foreach (ActivityInfo activity in action.Activities)
                    Assert.Same(activity, Info.FindActivity(AmPluginComponent.CreateParam(activity)));
        }

        /// <summary>
        /// Drains the non-generic enumerator into a list, casting each Current to string, so
        /// Assert.Equal compares the entries in order.
        /// </summary>
        private static List<string> Lines(IEnumerator e)
        {
            var lines = new List<string>();
            while (e.MoveNext())
                lines.Add((string)e.Current);
            return lines;
        }

        [Fact]
        public void ListsLoopIfLegacyAndPremiumOnlyNames()
        {
            // These lists hold activity ids, not action tags.
            Assert.Equal("files", host.LoopActivities);
            Assert.Equal("exists", host.IfActivities);
            Assert.Equal("AMOLDLOGIN", host.LegacyActionTags);
            Assert.Equal("AMLOGIN", host.PremiumOnlyActionNames);
            // Id lookup ignores case ("FILES") and returns the owning tag upper-cased; an id of
            // the wrong kind gives empty text, not null.
            Assert.Equal("AMFILE", host.GetActionNameForLoopActivity("FILES"));
            Assert.Equal("AMFILE", host.GetActionNameForIfActivity("exists"));
            Assert.Equal("", host.GetActionNameForLoopActivity("exists"));
        }

        [Fact]
        public void GivesHelpForAnAction()
        {
            Assert.Equal("File", host.get_ActionDescription("AmFile"));
            Assert.Equal(42, host.GetActionHelpMapID("AmFile"));
            Assert.Equal("http://help.example/file", host.GetActionHelpURL("AmFile"));
            // An action without a help link gives empty text, not null.
            Assert.Equal("", host.GetActionHelpURL("AmSound"));
            // sorted, distinct, none shorter than two letters
            Assert.Equal("copy,file,relocate", host.GetActionKeywords("AmFile"));
            // from a resource class
            Assert.Equal("On", host.get_ActionDescription("AmLogin"));
            // Keywords from a resource keep their case, spaces and apostrophe.
            Assert.Equal("Doesn't matter,sign in", host.GetActionKeywords("AmLogin"));
            // one line per code
            Assert.Equal("7011,File not found\r\n7100,Disk full\r\n", host.get_ActionErrors("AmFile"));
            // An unknown tag gives empty text rather than an exception.
            Assert.Equal("", host.get_ActionErrors("AmNope"));
        }
    }
}
