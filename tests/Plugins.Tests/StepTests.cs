/*
 * Drives the test plugin's component through its public entry points: it turns step markup into a
 * one-line description, upgrades old markup, names a step's session, and reads or edits markup
 * through AmlParam. Every assertion depends on the actions and activities declared in
 * TestPlugin.cs, so changing an attribute there changes what these tests expect.
 */
using Interop.AM10ActionPluginTemplate;
using Xunit;

namespace AutoMate.Plugins.Tests
{
    // Steps of a task: their markup, their description, their upgrade and their sessions.
    public class StepTests
    {
        /// <summary>
        /// xUnit creates a new test class instance for every test, so each test gets its own
        /// component and needs no setup step.
        /// </summary>
        private readonly TestComponent host = new TestComponent();

        [Fact]
        public void DescribesAStepThroughItsBinder()
        {
            // The ACTIVITY value picks CopyActivity. Its FileBinder loads SOURCE, and then
            // DescribeStep appends that value after "Copy ".
            Assert.Equal("Copy a.txt", host.GetTaglineAsText("<AMFILE ACTIVITY=\"copy\" SOURCE=\"a.txt\" />"));
        }

        [Fact]
        public void DescribesLoopIfAndStandaloneSteps()
        {
            // Loop and condition openers have no closing slash. These activities have no binder,
            // so they read FOLDER and FILE straight from the parameters. The escaped backslash in
            // the markup yields the single one in the verbatim string.
            Assert.Equal(@"Loop files in c:\x", host.GetTaglineAsText("<AMLOOP ACTIVITY=\"files\" FOLDER=\"c:\\x\">"));
            Assert.Equal("If a.txt exists", host.GetTaglineAsText("<AMIF ACTIVITY=\"exists\" FILE=\"a.txt\">"));
            // AMBEEP carries no ACTIVITY. The upper-case tag still reaches the standalone activity
            // whose Id is written AmBeep.
            Assert.Equal("Beep", host.GetTaglineAsText("<AMBEEP />"));
        }

        /// <summary>
        /// MODE is the LegacyActivity selector on MoveActivity, and FileAction's ParameterMap turns
        /// SRC into SOURCE before FileBinder reads it. Without MODE, FileAction's DefaultActivity
        /// applies. AMOLDLOGIN is the ActionTag on LoginActivity's LegacyActivity.
        /// </summary>
        [Fact]
        public void DescribesLegacySteps()
        {
            // selector and parameter map
            Assert.Equal("Move a.txt", host.GetTaglineAsText("<AMFILE MODE=\"move\" SRC=\"a.txt\" />"));
            // no selector: the default activity
            Assert.Equal("Copy a.txt", host.GetTaglineAsText("<AMFILE SRC=\"a.txt\" />"));
            // legacy tag
            Assert.Equal("Log in as bob", host.GetTaglineAsText("<AMOLDLOGIN USER=\"bob\" />"));
        }

        [Fact]
        public void AStepOfNoActivityIsNotSupported()
        {
            // All three cases throw the same exception: an unknown tag, an unknown activity under
            // a known tag, and text that is not a tag. The code 18999 and the message are what the
            // caller receives.
            var e = Assert.Throws<ActionNotSupportedException>(() => host.GetTaglineAsText("<AMNOPE />"));
            Assert.Equal(18999, e.Code);
            Assert.Equal("The action is not supported.", e.Message);
            Assert.Throws<ActionNotSupportedException>(() => host.GetTaglineAsText("<AMFILE ACTIVITY=\"nope\" />"));
            Assert.Throws<ActionNotSupportedException>(() => host.GetTaglineAsText("not markup"));
        }

        /// <summary>
        /// Records the three arguments, joined by bars, so the test can check what the upgrade
        /// passed. It returns a fixed encrypted value that must then appear in the upgraded markup.
        /// </summary>
        private class ReEncrypt : IAM10UpgradeCallback
        {
            public string Args;

            public string UpgradePassword(string encrypted, string oldPassphrase, string newPassphrase)
            {
                Args = string.Join("|", encrypted, oldPassphrase, newPassphrase);
                return "am2bmV3ame";
            }
        }

        [Fact]
        public void UpgradesALegacyStepAndItsPasswordFromVersion9()
        {
            const string legacy = "<AMOLDLOGIN USER=\"bob\" PASSWORD=\"am2b2xkame\" />";
            var callback = new ReEncrypt();
            // At version 9 the legacy tag is rewritten to AMLOGIN, ACTIVITY is added in front of
            // the other attributes, and PASSWORD is replaced by whatever the callback returns.
            Assert.Equal("<AMLOGIN ACTIVITY=\"login\" USER=\"bob\" PASSWORD=\"am2bmV3ame\" />", host.UpgradeAML(legacy, 9, 0, 0, callback));
            // The old and new passphrases are both the full name of the action type, so the
            // password is re-encrypted under the same name on both sides.
            Assert.Equal("am2b2xkame|AutoMate.Plugins.Tests.LoginAction|AutoMate.Plugins.Tests.LoginAction", callback.Args);

            // An empty string means the markup stays as it is. This holds at version 10, and for
            // current markup at version 9. FileAction's own override still rewrites OVERWRITE at
            // version 10.
            Assert.Equal("", host.UpgradeAML(legacy, 10, 0, 0, callback));
            // a current step that the binder leaves as it is
            Assert.Equal("", host.UpgradeAML("<AMLOGIN ACTIVITY=\"login\" USER=\"bob\" PASSWORD=\"plain\" />", 9, 0, 0, callback));
            // the action's own upgrade holds at any version
            Assert.Equal("<AMFILE ACTIVITY=\"copy\" OVERWRITE=\"true\" />", host.UpgradeAML("<AMFILE ACTIVITY=\"copy\" OVERWRITE=\"yes\" />", 10, 0, 0, callback));
        }

        [Fact]
        public void NamesTheSessionOfAStep()
        {
            // The lookup uses the Tag written on FileAction's Action attribute.
            ActionInfo file = host.Info.GetAction("AmFile");
            AmlParam p = AmPluginComponent.CreateParam("<AMFILE ACTIVITY=\"copy\" />");
            // With no SESSION attribute, the step reports a default name and counts as having no
            // session of its own.
            Assert.Equal("FileSession1", file.GetSessionName(p));
            Assert.True(file.IsDefaultSession(p));
            Assert.False(file.HasSession(p));

            // Setting a name appends a SESSION attribute after the existing ones, and the step
            // stops being on the default session.
            file.SetSessionName(p, "Mine");
            Assert.Equal("Mine", file.GetSessionName(p));
            Assert.False(file.IsDefaultSession(p));
            Assert.True(file.HasSession(p));
            Assert.Equal("<AMFILE ACTIVITY=\"copy\" SESSION=\"Mine\" />", p.Markup);
        }

        [Fact]
        public void ReadsTheTagActivityAndParametersOfAStep()
        {
            // Attribute names are matched without regard to case when read or set, but the markup
            // keeps the casing it was written with.
            AmlParam p = AmPluginComponent.CreateParam("<AMFILE activity=\"copy\" Source=\"a\" />");
            Assert.Equal("AMFILE", p.ActionTag);
            Assert.Equal("copy", p.ActivityId);
            Assert.Equal("a", p.GetString("SOURCE"));
            Assert.Null(p.GetString("DEST"));
            Assert.Equal("b", p.GetString("DEST", "b"));
            // Setting a present attribute replaces its value in place. Setting null on an absent
            // one adds nothing.
            p.Set("source", "c");
            p.Set("DEST", null);
            Assert.Equal("<AMFILE activity=\"copy\" Source=\"c\" />", p.Markup);
            // Setting null on a present attribute removes it, whatever case the name is given in.
            p.Set("Source", null);
            Assert.False(p.Has("SOURCE"));

            // A tag with no activity has a null ActivityId. A closing tag keeps its slash in
            // ActionTag, and empty markup gives an empty tag, not null.
            Assert.Null(AmPluginComponent.CreateParam("<AMBEEP />").ActivityId);
            Assert.Equal("/AMLOOP", AmPluginComponent.CreateParam("</AMLOOP>").ActionTag);
            Assert.Equal("", AmPluginComponent.CreateParam("").ActionTag);
        }

        /// <summary>
        /// Entities are decoded on read and encoded again on write, and open or closing tags keep
        /// their shape. As a result, unchanged markup comes back character for character.
        /// </summary>
        [Theory]
        [InlineData("<AMFILE ACTIVITY=\"copy\" SOURCE=\"a &amp; &lt;b&gt; &quot;c&quot;\" />")]
        [InlineData("<AMLOOP ACTIVITY=\"files\" FOLDER=\"c:\\x\">")]
        [InlineData("</AMLOOP>")]
        public void MarkupRoundTrips(string aml)
        {
            Assert.Equal(aml, AmPluginComponent.CreateParam(aml).Markup);
        }
    }
}
