/*
 * Declares a sample plugin entirely through attributes. The component names its info class, and
 * each activity class points back to its action through BelongsTo. FtpAction has a default upload
 * step whose parameters go through UploadBinder, plus a looping step and a conditional step;
 * SoundAction has one standalone step. Each DescribeStep writes the readable text of a step into
 * args.Builder, reading either the loaded binder or the raw parameters.
 */
using System.Collections.Generic;
using AutoMate.Plugins;

namespace SamplePlugin
{
    /// <summary>The component the host creates.</summary>
    [Plugin(DefinedBy = typeof(SampleInfo))]
    public class SampleComponent : AmPluginComponent
    {
    }

    /// <summary>The plugin's info; the SDK finds its actions by their attributes.</summary>
    public class SampleInfo : PluginInfo
    {
        /// <summary>
        /// The only PluginInfo member overridden here; every other member keeps its base value.
        /// </summary>
        public override string Group => "Samples";
    }

    /// <summary>Transfers files to a server.</summary>
    [Action(Tag = "AmFtp", DefaultActivity = typeof(UploadActivity))]
    [ActionMetadata(TitleResource = "FTP", KeywordsResource = "ftp, upload, transfer", HelpId = 1001, HelpUrl = "https://help.example.com/ftp")]
    [ParameterMap(From = "HOST", To = "SERVER")]
    public class FtpAction : ActionInfo
    {
    }

    /// <summary>Loads and saves the parameters of an upload; the password is kept encrypted.</summary>
    public class UploadBinder : IDataBinder
    {
        public string CustomDescription { get; set; }
        public string Server { get; set; }
        public string User { get; set; }
        /// <summary>
        /// Holds plain text between Load and Save; a step without PASSWORD loads as an empty
        /// string, never null.
        /// </summary>
        public string Password { get; set; }
        public string File { get; set; }

        public void Load(AmlParam param, IContext context)
        {
            // A missing SERVER, USER or FILE loads as null, because the one-argument GetString
            // gives null when the parameter is absent.
            Server = param.GetString("SERVER");
            User = param.GetString("USER");
            File = param.GetString("FILE");
            Password = param.GetString("PASSWORD", "");
            // Only a value the context recognises as encrypted is decrypted; a plain stored
            // password passes through unchanged.
            if (context.IsEncrypted(Password))
                Password = context.Decrypt(Password);
        }

        public void Save(AmlParam param, IContext context)
        {
            // AmlParam.Set removes a parameter when given null, so a property that is still null
            // is not written back.
            param.Set("SERVER", Server);
            param.Set("USER", User);
            // Encrypts on every save, so a password that was plain in the markup comes back
            // encrypted after a load and a save.
            param.Set("PASSWORD", context.Encrypt(Password));
            param.Set("FILE", File);
        }
    }

    /// <summary>
    /// BinderType makes DescribeStep receive an UploadBinder loaded from the step, and FtpAction
    /// also names this class as its DefaultActivity.
    /// </summary>
    [Activity(Id = "upload", Type = ActivityType.Default, BelongsTo = typeof(FtpAction), BinderType = typeof(UploadBinder))]
    [ActivityMetadata(LabelResource = "Upload", KeywordsResource = "put")]
    [LegacyActivity(Selector = "MODE")]
    public class UploadActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            // The cast holds because BinderType names UploadBinder; the activities without a
            // BinderType read args.Parameters instead.
            var binder = (UploadBinder)args.Binder;
            // Null properties format as empty text, e.g. a step with only SERVER="s" describes as
            // "Upload  to s as ".
            args.Builder.AppendFormat("Upload {0} to {1} as {2}", binder.File, binder.Server, binder.User);
        }

        public override void DeclareExceptions(IList<AutoMateException> exceptions)
        {
            exceptions.Add(new AutoMateException(7011, "The file was not found."));
            exceptions.Add(new AutoMateException(27218, "The session was not found."));
        }
    }

    /// <summary>
    /// A Looping activity's step gets the shared loop tag with ACTIVITY="files" (see
    /// XmlParam.ApplyActivityConstraints).
    /// </summary>
    [Activity(Id = "files", Type = ActivityType.Looping, BelongsTo = typeof(FtpAction))]
    [ActivityMetadata(LabelResource = "Loop remote files")]
    public class RemoteFilesActivity : ActivityInfo
    {
        /// <summary>
        /// Append(null) adds nothing, so a step without FOLDER reads "Loop files in ".
        /// </summary>
        public override void DescribeStep(DescribeStepArgs args) =>
            args.Builder.Append("Loop files in ").Append(args.Parameters.GetString("FOLDER"));
    }

    /// <summary>
    /// A Conditional activity's step gets the shared conditional tag, and its ACTIVITY parameter
    /// tells it apart from other activities.
    /// </summary>
    [Activity(Id = "connected", Type = ActivityType.Conditional, BelongsTo = typeof(FtpAction))]
    [ActivityMetadata(LabelResource = "If connected")]
    public class ConnectedActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args) =>
            args.Builder.Append("If ").Append(GetSessionName(args.Parameters)).Append(" is connected");
    }

    /// <summary>A premium-only action with one standalone step.</summary>
    [Action(Tag = "AmSound")]
    [ActionMetadata(TitleResource = "Sound", KeywordsResource = "beep", LicenseNeeded = LicenseType.Premium)]
    public class SoundAction : ActionInfo
    {
    }

    /// <summary>
    /// Standalone: the id is also the step's tag, so a step is written &lt;AMBEEP /&gt; with no
    /// ACTIVITY parameter.
    /// </summary>
    [Activity(Id = "AmBeep", Type = ActivityType.Standalone, BelongsTo = typeof(SoundAction))]
    [ActivityMetadata(LabelResource = "Beep")]
    public class BeepActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args) => args.Builder.Append("Beep");
    }
}
