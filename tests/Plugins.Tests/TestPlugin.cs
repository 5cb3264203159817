/*
 * Declares a small plugin through attributes, which the SDK reads to find its actions, to match
 * step markup to activities and to describe steps. An action names its tag and default activity.
 * An activity names its Id, kind and owning action, and optionally a binder. The binder loads
 * attributes from the step markup before DescribeStep runs and saves them back afterwards. Legacy
 * attributes and parameter maps let older markup reach current activities, and one override
 * rewrites an old attribute value during upgrade.
 */
using System;
using System.Collections.Generic;
using System.Text;
using AutoMate.Plugins;
using AutoMate.Resources.Plugins.Common;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AutoMate.Plugins.Tests
{
    // A plugin as a plugin author writes it: the component the host creates, its info,
    // and actions with their activities, found by the SDK through their attributes.

    [Plugin(DefinedBy = typeof(TestPluginInfo))]
    public class TestComponent : AmPluginComponent
    {
    }

    /// <summary>
    /// TestComponent's Plugin attribute names this type as the info that defines the component.
    /// Group is the only member it overrides.
    /// </summary>
    public class TestPluginInfo : PluginInfo
    {
        public override string Group => "Test Group";
    }

    // another plugin's info: its actions are not this plugin's
    public class OtherPluginInfo : PluginInfo
    {
        public override string Group => "Other";
    }

    /// <summary>
    /// DefaultActivity is used when markup under this tag gives no activity. ParameterMap renames
    /// the old SRC attribute to SOURCE. The external reference names PauseActivity, which
    /// SoundAction owns, under the Id wait and the category Timing.
    /// </summary>
    [Action(Tag = "AmFile", DefaultActivity = typeof(CopyActivity))]
    [ActionMetadata(TitleResource = "File", KeywordsResource = "copy, x, file", HelpId = 42, HelpUrl = "http://help.example/file")]
    [ParameterMap(From = "SRC", To = "SOURCE")]
    [ExternalActivityReference(Type = typeof(PauseActivity), Id = "wait", CategoryResource = "Timing")]
    public class FileAction : ActionInfo
    {
        /// <summary>
        /// Lists PauseActivity alongside FileAction's own activities, and leaves out
        /// ArchiveActivity and UnlabeledActivity. In UpgradeAML below, an empty string means no
        /// change, and it is returned for any version when OVERWRITE="yes" is absent.
        /// </summary>
        protected override Type[] GetActivityOrder() =>
            new[] { typeof(CopyActivity), typeof(MoveActivity), typeof(FilesLoopActivity), typeof(FileExistsActivity), typeof(PauseActivity) };

        // an old value that every version of the markup may still hold
        public override string UpgradeAML(string strTagline, int MajorVersion, int MinorVersion, int ReleaseVersion) =>
            strTagline.Contains("OVERWRITE=\"yes\"") ? strTagline.Replace("OVERWRITE=\"yes\"", "OVERWRITE=\"true\"") : string.Empty;
    }

    /// <summary>
    /// Moves the SOURCE attribute between markup and DescribeStep. Load leaves Source null when
    /// SOURCE is absent, and Save with a null Source removes the attribute, because that is how
    /// AmlParam.Set treats null.
    /// </summary>
    public class FileBinder : IDataBinder
    {
        public string CustomDescription { get; set; }
        public string Source { get; set; }

        public void Load(AmlParam param, IContext context) => Source = param.GetString("SOURCE");

        public void Save(AmlParam param, IContext context) => param.Set("SOURCE", Source);
    }

    /// <summary>
    /// With the MODE selector, older markup can name this activity by the value of MODE, as
    /// MODE="move" does in the legacy description test.
    /// </summary>
    [Activity(Id = "move", Type = ActivityType.Default, BelongsTo = typeof(FileAction), BinderType = typeof(FileBinder))]
    [ActivityMetadata(LabelResource = "Move", KeywordsResource = "relocate, file")]
    [LegacyActivity(Selector = "MODE")]
    public class MoveActivity : ActivityInfo
    {
        /// <summary>
        /// The cast depends on BinderType naming FileBinder. Any other binder type would throw
        /// InvalidCastException here.
        /// </summary>
        public override void DescribeStep(DescribeStepArgs args) =>
            args.Builder.Append("Move ").Append(((FileBinder)args.Binder).Source);

        /// <summary>
        /// CopyActivity also declares code 7011.
        /// </summary>
        public override void DeclareExceptions(IList<AutoMateException> exceptions) =>
            exceptions.Add(new AutoMateException(7011, "File not found"));
    }

    [Activity(Id = "copy", Type = ActivityType.Default, BelongsTo = typeof(FileAction), BinderType = typeof(FileBinder))]
    [ActivityMetadata(LabelResource = "Copy")]
    public class CopyActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args) =>
            args.Builder.Append("Copy ").Append(((FileBinder)args.Binder).Source);

        /// <summary>
        /// Copy declares a second code, 7100, in addition to the 7011 it shares with MoveActivity.
        /// </summary>
        public override void DeclareExceptions(IList<AutoMateException> exceptions)
        {
            exceptions.Add(new AutoMateException(7011, "File not found"));
            exceptions.Add(new AutoMateException(7100, "Disk full"));
        }
    }

    /// <summary>
    /// This looping activity has no binder, so DescribeStep reads FOLDER from the raw parameters.
    /// </summary>
    [Activity(Id = "files", Type = ActivityType.Looping, BelongsTo = typeof(FileAction))]
    [ActivityMetadata(LabelResource = "Loop files")]
    public class FilesLoopActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args) =>
            args.Builder.Append("Loop files in ").Append(args.Parameters.GetString("FOLDER"));
    }

    /// <summary>
    /// This conditional activity also has no binder, so FILE is read from the raw parameters, and
    /// the text wraps it between "If " and " exists".
    /// </summary>
    [Activity(Id = "exists", Type = ActivityType.Conditional, BelongsTo = typeof(FileAction))]
    [ActivityMetadata(LabelResource = "File exists")]
    public class FileExistsActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args) =>
            args.Builder.Append("If ").Append(args.Parameters.GetString("FILE")).Append(" exists");
    }

    /// <summary>
    /// SupportedSuite limits this activity to AppSuite.BPA. It is also absent from FileAction's
    /// activity order and does not override DescribeStep.
    /// </summary>
    [Activity(Id = "archive", Type = ActivityType.Default, BelongsTo = typeof(FileAction))]
    [ActivityMetadata(LabelResource = "Archive", SupportedSuite = AppSuite.BPA)]
    public class ArchiveActivity : ActivityInfo
    {
    }

    // no metadata: not loaded
    [Activity(Id = "unlabeled", Type = ActivityType.Default, BelongsTo = typeof(FileAction))]
    public class UnlabeledActivity : ActivityInfo
    {
    }

    [Action(Tag = "AmLogin")]
    [ActionMetadata(ResourceClass = typeof(R), TitleResource = "EnumLabelOn", KeywordsResource = "EnumLabelDoesntMatter",
        LicenseNeeded = LicenseType.Premium)]
    public class LoginAction : ActionInfo
    {
    }

    /// <summary>
    /// Carries USER and PASSWORD for LoginActivity.
    /// </summary>
    public class LoginBinder : IDataBinder
    {
        public string CustomDescription { get; set; }
        public string User { get; set; }
        public string Password { get; set; }

        /// <summary>
        /// A password the context reports as encrypted is decrypted, so after Load, Password holds
        /// the decrypted form. A plain password passes through unchanged.
        /// </summary>
        public void Load(AmlParam param, IContext context)
        {
            User = param.GetString("USER");
            Password = param.GetString("PASSWORD");
            if (context.IsEncrypted(Password))
                Password = context.Decrypt(Password);
        }

        /// <summary>
        /// Encrypts on every save, whatever form the markup held before Load, so a plain password
        /// is written back encrypted.
        /// </summary>
        public void Save(AmlParam param, IContext context)
        {
            param.Set("USER", User);
            param.Set("PASSWORD", context.Encrypt(Password));
        }
    }

    /// <summary>
    /// The legacy ActionTag maps markup under AMOLDLOGIN onto this activity. The version 9 upgrade
    /// test rewrites such a step as AMLOGIN with ACTIVITY login.
    /// </summary>
    [Activity(Id = "login", Type = ActivityType.Default, BelongsTo = typeof(LoginAction), BinderType = typeof(LoginBinder))]
    [ActivityMetadata(LabelResource = "Log in", KeywordsResource = "sign in")]
    [LegacyActivity(ActionTag = "AmOldLogin")]
    public class LoginActivity : ActivityInfo
    {
        /// <summary>
        /// The cast depends on BinderType naming LoginBinder.
        /// </summary>
        public override void DescribeStep(DescribeStepArgs args) =>
            args.Builder.Append("Log in as ").Append(((LoginBinder)args.Binder).User);
    }

    [Action(Tag = "AmSound")]
    [ActionMetadata(TitleResource = "Sound")]
    public class SoundAction : ActionInfo
    {
    }

    /// <summary>
    /// This activity is standalone, and its Id is the tag itself, so a step is written as the bare
    /// AMBEEP with no ACTIVITY. It belongs to SoundAction, whose tag is AmSound.
    /// </summary>
    [Activity(Id = "AmBeep", Type = ActivityType.Standalone, BelongsTo = typeof(SoundAction))]
    [ActivityMetadata(LabelResource = "Beep")]
    public class BeepActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args) => args.Builder.Append("Beep");
    }

    /// <summary>
    /// SoundAction owns this activity, but FileAction also lists it through its external reference
    /// and its activity order.
    /// </summary>
    [Activity(Id = "pause", Type = ActivityType.Default, BelongsTo = typeof(SoundAction))]
    [ActivityMetadata(LabelResource = "Pause")]
    public class PauseActivity : ActivityInfo
    {
    }

    /// <summary>
    /// BelongsTo names OtherPluginInfo, not TestPluginInfo.
    /// </summary>
    [Action(Tag = "AmForeign", BelongsTo = typeof(OtherPluginInfo))]
    [ActionMetadata(TitleResource = "Foreign")]
    public class ForeignAction : ActionInfo
    {
    }

    [Activity(Id = "foreign", Type = ActivityType.Default, BelongsTo = typeof(ForeignAction))]
    [ActivityMetadata(LabelResource = "Foreign")]
    public class ForeignActivity : ActivityInfo
    {
    }

    // no metadata: not loaded
    [Action(Tag = "AmBare")]
    public class BareAction : ActionInfo
    {
    }

    /// <summary>
    /// This activity has metadata of its own, but it belongs to BareAction, which has none.
    /// </summary>
    [Activity(Id = "bare", Type = ActivityType.Default, BelongsTo = typeof(BareAction))]
    [ActivityMetadata(LabelResource = "Bare")]
    public class BareActivity : ActivityInfo
    {
    }
}
