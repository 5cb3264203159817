using System;
using System.Collections.Generic;

using System.Linq;
using System.Text;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.IO;
using System.Collections;

using AutoMate.Utilities.v10;
using System.ComponentModel;
using System.Reflection;

using System.Diagnostics;


namespace AutoMate.Plugins
{
    /// <summary>
    /// The new Plugin class, to be used by newly developed plugins
    /// </summary>
    [ComVisible(true)]
    public abstract class AmPluginComponent : Interop.AM10ActionPluginTemplate.IAM10Info
    {
        /// <summary>The path to the AppData/Roaming/AutoMate folder</summary>
        internal const string AutoMateAppDataRoot = @"AutoMate\AutoMate 10";
        /// <summary>The path to the AppData/Roaming/AutoMate BPA folder</summary>
        internal const string BPAAppDataRoot = @"AutoMate\AutoMate BPA Server 10";

        /// <summary>
        /// The format string for registry entries for each action in an AutoMate(BPA) plugin.
        /// Supply two parameters: <i>version</i> as an integer and <i>action name</i> as a string.
        /// </summary>
        /// <example>"Software\AutoMate\{0}\Actions\{1}"</example>
        internal const string ActionRegistryKey_f = @"Software\AutoMate\{0}\Actions\{1}";

        /// <summary>The base of the AutoMate path under HKLM</summary>
        internal const string AutoMateRegistryPath = @"AutoMate 10";

        /// <summary>The base of the BPA path under HKLM</summary>
        internal const string BPARegistryPath = @"Automate BPA Agent 10";

        private const int MinimumKeywordLength = 2;

        private const string LogSource = "AutoMate Plugins";
        private const string LogName = "Application";
        private const string LogMachine = ".";

        private PluginInfo db;

        // Constructor
        // Sets the DB to null and calls the initialize method
        protected AmPluginComponent()
        {
            Info = null;
            Initialize();
        }

        // Initialized the AM plugin, setting the db to the given db type
        private void Initialize()
        {
            // load ActionCollection(AmPluginDB based class) type from the PluginAttribute on this class
            object[] objAttributes = this.GetType().GetCustomAttributes(typeof(PluginAttribute), false);
            if (objAttributes != null && objAttributes.Length > 0)
            {
                // create the plugin info class from type in PluginAttribute
                Type pluginType = ((PluginAttribute)objAttributes[0]).DefinedBy;
                this.Info = (PluginInfo)Activator.CreateInstance(pluginType);
                this.Info.Initialize(this);
            }
            else
            {
                // legacy support...subclass ctor will call Info.Initialize
            }
        }

        /// <summary>Create a new parameter for the given activity</summary>
        public static AmlParam CreateParam(ActivityInfo activity)
        {
            return new XmlParam(activity);
        }

        /// <summary>Create a new parameter from XML markup</summary>
        public static AmlParam CreateParam(string tagline)
        {
            AmlParam p = new XmlParam();
            p.ParseAml(tagline);
            return p;
        }

        // used by the plugin to keep track of user input
        /// <summary>
        /// The current action
        /// </summary>
        public PluginInfo Info
        {
            get { return this.db; }
            set { this.db = value; }
        }

        /// <summary>
        /// Gets the first <see cref="Attribute"/> of a given type on a given <see cref="Type"/>.
        /// </summary>
        /// <typeparam name="T">The type of <see cref="Attribute"/> to return.</typeparam>
        /// <param name="t">The source <see cref="Type"/> to look for the <see cref="Attribute"/> on.</param>
        /// <returns>The first instance of a given attribute if one is found; otherwise, <c>null</c>.</returns>
        public static T GetFirstAttribute<T>(Type t) where T : Attribute
        {
            object[] atts = t.GetCustomAttributes(typeof(T), false);
            if (atts == null || atts.Length < 1)
                return null;
            else
                return (T)atts[0];
        }

        /// <summary>
        /// Which license suite is this plugin hosted by?
        /// </summary>
        public AppSuite HostSuite
        {
            get { return InfoManager.IsBPA ? AppSuite.BPA : AppSuite.AutoMate; }
        }

        /// <summary>
        /// Returns the Action Ids ("Tags") for this plugin
        /// </summary>
        public string ActionTags
        {
            get
            {
                if (Info == null) return String.Empty;

                // This method is exposed by the AM API to AutoMate.

                // Because AM does a case sensitive compare, we need
                // to return the Tag names in all upper-case so that
                // the Tag in the error action can always be found.

                var tags = Array.ConvertAll(Info.GetSupportedActionIds(),
                    s => s.ToUpper());

                return String.Join(",", tags);
            }
        }


        /// <summary>
        /// Returns an IEnumerator interface for the given action class containing names and AML markup separated by
        /// commas<para />
        /// The items in the enumerator are structured as follows:
        /// <list type="bullet">
        /// <item>An <see cref="ActivityMetadataAttribute"/>.<see cref="ActivityMetadataAttribute.LabelResource"/></item>
        /// <item>The <i>ActivityInfo.GetAML()</i> return string</item>
        /// </list>
        /// </summary>
        /// <param name="actionName">The action name or tag</param>
        /// <returns>An IEnumerator interface object</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", 
            Justification = "Don't dispose this - it's linked to the ActionInfo instance")]
        public IEnumerator GetActivities(string actionName)
        {
            ArrayList list = null;
            ActionInfo ai;
            if (Info != null && (ai = Info.GetAction(actionName)) != null)
            {
                ActionAttribute ata = GetFirstAttribute<ActionAttribute>(ai.GetType());
                if (ata != null && String.Equals(ata.Tag, actionName, StringComparison.InvariantCultureIgnoreCase))
                {
                    list = new ArrayList();
                    foreach (ActivityInfo act in ai.GetOrderedActivities())
                    {
                        ActivityMetadataAttribute ama = GetFirstAttribute<ActivityMetadataAttribute>(act.GetType());
                        if (ama != null)
                        {
                            String label = ama.GetResourcedProperty("LabelResource");
                            String tagline = AmPluginComponent.CreateParam(act).Markup;
                            list.Add(label + "," + tagline);
                        }
                    }
                }
            }
            return list == null ? null : list.GetEnumerator();
        }

        // used when populating treeview nodes for actions Loops and Ifs, which aren't listed because they have no defaults

        /// <summary>
        /// list all loop conditions for col and dr constants
        /// </summary>
        public string LoopActivities
        {
            get
            {
                List<string> ids = new List<string>();

                foreach (ActionInfo act in Info.Actions)
                {
                    foreach (ActivityInfo ain in act.Activities)
                    {
                        ActivityAttribute ata = GetFirstAttribute<ActivityAttribute>(ain.GetType());
                        if (ata != null && ata.Type == ActivityType.Looping && !ata.Id.StartsWith("/"))
                            ids.Add(ain.Id);
                    }
                }

                return String.Join(",", ids);
            }
            set
            {
                throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// list all conditionals for col and dr constants
        /// </summary>
        public string IfActivities
        {
            get
            {
                List<string> ids = new List<string>();

                foreach (ActionInfo act in Info.Actions)
                {
                    foreach (ActivityInfo ain in act.Activities)
                    {
                        ActivityAttribute ata = GetFirstAttribute<ActivityAttribute>(ain.GetType());
                        if (ata != null && ata.Type == ActivityType.Conditional && !ata.Id.StartsWith("/"))
                            ids.Add(ain.Id);
                    }
                }

                return String.Join(",", ids);
            }
            set
            {
                throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Returns a comma-separated list of all the legacy action tags expressed by the current plugin.
        /// </summary>
        public string LegacyActionTags
        {
            get
            {
                if (Info == null)
                    return String.Empty;

                List<string> list = new List<string>();
                foreach (ActionInfo act in Info.Actions)
                {
                    foreach (ActivityInfo ain in act.Activities)
                    {
                        LegacyActivityAttribute la = GetFirstAttribute<LegacyActivityAttribute>(ain.GetType());
                        if (la != null && la.ActionTag != null)
                            list.Add(la.ActionTag.ToUpper());
                    }
                }

                return String.Join(",", list.Distinct());
            }
        }

        /// <summary>
        /// List of all action names (in comma-separated list) that have at least one activity that is licensed for either AutoMate 
        /// Bots or AutoMate BPA Robots or both, but not AutoMate Free only.
        /// </summary>
        public string PremiumOnlyActionNames
        {
            get
            {
                if (Info == null)
                    return String.Empty;

                List<string> list = new List<string>();
                ActionMetadataAttribute ama;
                foreach (ActionInfo ainfo in Info.Actions)
                {
                    ama = ainfo.GetMetadata();
                    if (ama != null && (ama.LicenseNeeded & LicenseType.Pro) == 0)
                    {
                        list.Add(ainfo.Tag.ToUpper());
                    }
                }

                return String.Join(",", list.Distinct());
            }
        }

        /// <summary>
        /// Return the ActionName that has the Looping activity with the given name...this Legacy method may have logic problems if two actions of the same plugin each have an activity/step of the given name.
        /// </summary>
        /// <param name="ActivityName"></param>
        /// <returns></returns>
        public string GetActionNameForLoopActivity(string ActivityName)
        {
            ActivityAttribute ata;
            foreach (ActionInfo act in Info.Actions)
            {
                foreach (ActivityInfo ain in act.Activities)
                {
                    ata = GetFirstAttribute<ActivityAttribute>(ain.GetType());
                    if (ata != null && String.Equals(ain.Id, ActivityName, StringComparison.InvariantCultureIgnoreCase) && ata.Type == ActivityType.Looping)
                        return (act.Tag != null) ? act.Tag.ToUpper() : String.Empty;
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// Return the ActionName that has the conditional activity with the given name...this Legacy method may have logic problems if two actions of the same plugin each have an activity/step of the given name.
        /// </summary>
        public string GetActionNameForIfActivity(string ActivityName)
        {
            ActivityAttribute ata;
            foreach (ActionInfo act in Info.Actions)
            {
                foreach (ActivityInfo ain in act.Activities)
                {
                    ata = GetFirstAttribute<ActivityAttribute>(ain.GetType());
                    if (ata != null && String.Equals(ain.Id, ActivityName, StringComparison.InvariantCultureIgnoreCase) && ata.Type == ActivityType.Conditional)
                        return (act.Tag != null) ? act.Tag.ToUpper() : String.Empty;
                }
            }
            return String.Empty;
        }

        #region IAM9Plugin Members

        /// <summary>
        /// Returns the value of the Copyright property on the current plugin
        /// </summary>
        public string Copyright
        {
            get { return this.Info == null ? String.Empty : this.Info.Copyright; }
        }

        /// <summary>
        /// Returns the value of the Group property on the current plugin.
        /// </summary>
        public string Group
        {
            get { return this.Info == null ? String.Empty : this.Info.Group; }
        }

        /// <summary>
        /// Returns the value of the Name property on the current plugin.
        /// </summary>
        public string Name
        {
            get { return this.Info == null ? String.Empty : this.Info.Name; }
        }

        /// <summary>
        /// Returns the value of the PluginDescription property on the current plugin.
        /// </summary>
        public string PluginDescription
        {
            get { return this.Info == null ? String.Empty : this.Info.Description; }
        }

        /// <summary>
        /// Returns the value of the SupportedVersion property on the current plugin.
        /// </summary>
        public int SupportedVersion
        {
            get { return this.Info == null ? 0 : this.Info.SupportedVersion; }
        }

        /// <summary>
        /// Not implemented
        /// </summary>
        public void GetFolderHIcons(out Int32 OpenFolder, out Int32 ClosedFolder)
        {
            OpenFolder = ClosedFolder = -1;
        }

        /// <summary>
        /// Not implemented
        /// </summary>
        public Boolean get_ShowGroupFolder(String strActionName)
        {
            return false;
        }

        /// <summary>
        /// Gets a value that can be interpreted as an HelpContextID on the given action.
        /// </summary>
        public Int32 GetActionHelpMapID(String ActionElementName)
        {
            ActionInfo ai;
            return this.Info == null || (ai = this.Info.GetAction(ActionElementName)) == null ? 0 : ai.GetMetadata().HelpId;
        }

        /// <summary>
        /// Gets a value that can be interpreted as a hyperlink on the given action.
        /// </summary>
        public String GetActionHelpURL(String ActionElementName)
        {
            ActionInfo ai;
            return this.Info == null || (ai = this.Info.GetAction(ActionElementName)) == null ? String.Empty : ai.GetMetadata().HelpUrl ?? String.Empty;
        }

        /// <summary>
        /// Gets a value that can be interpreted as the description of the given action.
        /// </summary>
        public String get_ActionDescription(String strActionTag)
        {
            ActionInfo ai;
            return this.Info == null || (ai = this.Info.GetAction(strActionTag)) == null ? String.Empty : ai.GetMetadata().GetResourcedProperty("TitleResource") ?? String.Empty;
        }

        /// <summary>
        /// Gets a value that can be interpreted as the error codes and messages of the given action.
        /// </summary>
        public String get_ActionErrors(String strActionTag)
        {
            ActionInfo ai;
            if (this.Info == null || (ai = this.Info.GetAction(strActionTag)) == null)
                return String.Empty;
            else
            {
                StringBuilder sb = new StringBuilder();
                foreach (AutoMateException ex in ai.GetThrownExceptions())
                {
                    sb.Append(ex.Code);
                    sb.Append(",");
                    sb.Append(ex.Message);
                    sb.Append("\r\n");
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Gets a value that can be interpreted as string representation
        /// of the given action step in the current action activity.
        /// </summary>
        public String GetTaglineAsText(String strTagline)
        {
            AmlParam param = CreateParam(strTagline);
            ActivityInfo activity = this.Info.FindActivity(param);
            if (activity == null)
                throw new ActionNotSupportedException();
            param.LoadMaps(activity.Action);
            param.Activity = activity;
            param.ApplyActivityConstraints();
            return activity.GetStepDescription(param);
        }

        /// <summary>
        /// Gets a value that can be interpreted as the updated AML for a given tagline and version number.
        /// </summary>
        public String UpgradeAML(String strTagline, Int32 MajorVersion, Int32 MinorVersion, Int32 ReleaseVersion, Interop.AM10ActionPluginTemplate.IAM10UpgradeCallback UpgradeCallback)
        {
            AmlParam param = CreateParam(strTagline);
            if (param != null && Info != null && !String.IsNullOrWhiteSpace(param.ActionTag))
            {
                ActionInfo action = Info.GetAction(param.ActionTag);
                if (action != null)
                {
                    String updated = action.UpgradeAML(strTagline, MajorVersion, MinorVersion, ReleaseVersion);

                    // Allow Activity-specific upgrade overrides, but only
                    // if the older product is upgrading through the AML entirely...
                    // The LoopCounter was an example that updated the variable syntax.
                    // There was no need to do this if the product was only upgrading 
                    // AutoMate 8.8 to 8.11, but if the AutoMate 5 Lite Monitor file 
                    // exhibited the issue, the fix would be needed. 

                    if (MajorVersion < 10)
                    {
                        // Some of the code for UpgradeCallbacks was left in for ActivityInfo around this version 
                        // so that we can allow activity-specific upgrade code again if we wish in the future.
                        if (!String.IsNullOrWhiteSpace(updated))
                            param = CreateParam(updated);
                        ActivityInfo activity = Info.FindActivity(param);
                        if (activity != null)
                        {
                            param.LoadMaps(activity.Action);
                            param.Activity = activity;
                            param.ApplyActivityConstraints();
                            String actupdated = activity.GetUpdatedAML(param, UpgradeCallback);
                            // ONLY if the activity updated the Tagline, return IT'S version...
                            if (!String.IsNullOrWhiteSpace(actupdated))
                            {
                                if (!actupdated.Equals(strTagline))
                                    return actupdated;
                            }
                        }
                    }

                    if (!String.IsNullOrWhiteSpace(updated))
                        return updated;
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// List all keywords used during help searching, comma-separated.
        /// </summary>
        public String GetActionKeywords(String ActionElementName)
        {
            ActionInfo ai;
            if (this.Info == null || (ai = this.Info.GetAction(ActionElementName)) == null)
                return String.Empty;

            List<string> keywords = new List<string>();
            string resourced;

            ActionMetadataAttribute ama = ai.GetMetadata();
            if ((resourced = ama.GetResourcedProperty("KeywordsResource")) != null)
                keywords.AddRange(resourced.Split(',').Select(k => k.Trim()).Where(k => k.Length >= MinimumKeywordLength));

            foreach (ActivityInfo act in ai.Activities)
            {
                ActivityMetadataAttribute actMetadata = act.GetMetadata();
                if ((resourced = actMetadata.GetResourcedProperty("KeywordsResource")) != null)
                    keywords.AddRange(resourced.Split(',').Select(k => k.Trim()).Where(k => k.Length >= MinimumKeywordLength));
            }

            keywords.Sort();
            return String.Join(",", keywords.Distinct());
        }

        /// <summary>
        /// Writes the provided parameters to the Windows log with the specified ID. 
        /// </summary>
        /// <param name="eventId">The numeric ID to assign to the written log event.</param>
        /// <param name="format">The format string to apply to <paramref name="args"/>.</param>
        /// <param name="args">The error parameters to assign to the <paramref name="format"/> string.</param>
        public static void WriteToWindowsLog(int eventId, string format, params object[] args)
        {
            WriteToWindowsLog(eventId, String.Format(format, args));
        }

        /// <summary>
        /// Writes the error to the Windows log with the specified ID.
        /// </summary>
        /// <param name="eventId">The numeric ID to assign to the written log event.</param>
        /// <param name="message">The message to write to the Windows log.</param>
        public static void WriteToWindowsLog(int eventId, string message)
        {
            try
            {
                if (!EventLog.SourceExists(LogSource, LogMachine))
                    EventLog.CreateEventSource(new EventSourceCreationData(LogSource, LogName));
            }
            catch
            {
                #region Not Allowed to Create "AutoMate Plugins" in Application Log
                // Do nothing.
                //
                // If the installer didn't run as an Admin, the code above 
                // would get an Access Denied exception and the code would
                // stop here, tossing out the entry that still CAN be written
                // to the log under Application.
                //
                // It just means the events won't be grouped together, but at
                // least they'll be in the log.
                #endregion
            }

            try
            {
                using (EventLog elog = new EventLog(LogName, LogMachine, LogSource))
                    elog.WriteEntry(message, EventLogEntryType.Error, eventId);
            }
            catch
            {
                #region Not Allowed to Write Directly the Application Log
                // Do nothing.
                //
                // If AM isn't installed and running as an Admin, the API has no write 
                // permissions and has nowhere to write the log; we can't do anything
                // about it, so we won't.
                //
                // We pass along the exact message so that an appropriate person might
                // see it and know to figure it out at some point if action is needed.
                #endregion
            } 
        }

        /// <summary>
        /// Gets the path to the roaming application data folder.
        /// </summary>
        /// <returns></returns>
        public string GetApplicationDataPath()
        {
            string appPath = Environment.GetFolderPath
                (Environment.SpecialFolder.ApplicationData);

            if (this.HostSuite == AppSuite.AutoMate)
                return Path.Combine(appPath, AutoMateAppDataRoot);

            else if (this.HostSuite == AppSuite.BPA)
                return Path.Combine(appPath, BPAAppDataRoot); 

            else return null;
        }

        #endregion

        #region Action Licensing Code

        /// <summary>
        /// Always returns the empty string (no action licensing in AutoMate(BPA))...Gets a value that can be interpreted as a comma-delimited list of action license ids that are supported by this plugin.
        /// </summary>
        public string ActionLicenseIds
        {
            get { return ""; }
        }

        /// <summary>
        /// do nothing...Sets a value that can be interpreted as a comma-delimited list of action license ids to activate for this plugin.
        /// </summary>
        public void SetActiveActionLicenseIds(string LicenseIds)
        {
        }

        /// <summary>
        /// always returns true...Determines if the specified action license is active for this plugin based on previous calls to SetActiveActionLicenseIds()
        /// </summary>
        public Boolean IsActionActive(string actionLicenseId)
        {
            return true;
        }

        /// <summary>
        /// always returns the empty string...Gets a value that can be interpreted as a comma-delimited list of action names of actions that are inactive for this plugin.
        /// </summary>
        public String InactiveActionNames
        {
            get
            {
                return "";
            }
        }

        #endregion
    }
}
