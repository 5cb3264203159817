// Stand-in for the host's COM interop assembly (its type library imported as
// Interop.AM10ActionPluginTemplate), which cannot be had here. It holds only the
// interfaces that the SDK implements for the host and calls back on, with the
// members that the SDK uses; there is no COM registration behind them.
using System;
using System.Collections;

namespace Interop.AM10ActionPluginTemplate
{
    /// <summary>The interface through which the host talks to a plugin component.</summary>
    public interface IAM10Info
    {
        string ActionTags { get; }
        IEnumerator GetActivities(string actionName);
        string LoopActivities { get; set; }
        string IfActivities { get; set; }
        string LegacyActionTags { get; }
        string PremiumOnlyActionNames { get; }
        string GetActionNameForLoopActivity(string ActivityName);
        string GetActionNameForIfActivity(string ActivityName);

        string Copyright { get; }
        string Group { get; }
        string Name { get; }
        string PluginDescription { get; }
        int SupportedVersion { get; }
        void GetFolderHIcons(out Int32 OpenFolder, out Int32 ClosedFolder);
        Boolean get_ShowGroupFolder(String strActionName);
        Int32 GetActionHelpMapID(String ActionElementName);
        String GetActionHelpURL(String ActionElementName);
        String get_ActionDescription(String strActionTag);
        String get_ActionErrors(String strActionTag);
        String GetTaglineAsText(String strTagline);
        String UpgradeAML(String strTagline, Int32 MajorVersion, Int32 MinorVersion, Int32 ReleaseVersion, IAM10UpgradeCallback UpgradeCallback);
        String GetActionKeywords(String ActionElementName);
        string GetApplicationDataPath();

        string ActionLicenseIds { get; }
        void SetActiveActionLicenseIds(string LicenseIds);
        Boolean IsActionActive(string actionLicenseId);
        String InactiveActionNames { get; }
    }

    /// <summary>The host's callback that re-encrypts a password while a step is upgraded.</summary>
    public interface IAM10UpgradeCallback
    {
        string UpgradePassword(string encrypted, string oldPassphrase, string newPassphrase);
    }
}
