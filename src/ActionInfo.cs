using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Reflection;
using Microsoft.Win32;
using System.Text.RegularExpressions;
using AutoMate.Utilities;

using AutoMate.Resources.Plugins;

namespace AutoMate.Plugins
{
	/// <summary>
	/// Represents a collection of actions for a plugin
	/// </summary>
	/// <remarks>	
	/// A plugin consists of one or more actions. All actions must derive from
	/// ActionInfo. Actions are generally thought of as "Line Items" the end user
	/// puts into a script. The ActionInfo class contains properties that expose
	/// the action ID, action name, and other meta data used to populate the Available
	/// Actions list. An action is stateless, but several instances of the action
	/// passed by parameter to the appropriate methods of the action.
	/// 
	/// <seealso cref="ActivityInfo"/>
	/// </remarks>
	[ComVisible(false)]
	public abstract class ActionInfo
	{
		internal const string ConditionalActionId = "AMIF";
		internal const string LoopingActionId = "AMLOOP";
		internal const string EndConditionalActionId = "/AMIF";
		internal const string EndLoopingActionId = "/AMLOOP";

		private const string ParamSessionName = "SESSION";

		Dictionary<string, ActivityInfo> mActivities;

		/// <summary>
		/// Conditional Activities of this Action.
		/// </summary>
		public Dictionary<string, ActivityInfo> Conditional { get; private set; }

		/// <summary>
		/// Looping Activities of this Action.
		/// </summary>
		public Dictionary<string, ActivityInfo> Looping { get; private set; }

		/// <summary>
		/// Plugin that encapsulates this Action.
		/// </summary>
		public PluginInfo Plugin { get; private set; }

	    /// <summary>
        /// Constructor of ActionInfo object
        /// </summary>
	    protected ActionInfo()
	    {
	        Looping = new Dictionary<string, ActivityInfo>(StringComparer.InvariantCultureIgnoreCase);
            Conditional = new Dictionary<string, ActivityInfo>(StringComparer.InvariantCultureIgnoreCase);
            mActivities = new Dictionary<string, ActivityInfo>(StringComparer.InvariantCultureIgnoreCase);
	    }

	    /// <summary>
		/// Implementation of Name.
		/// </summary>
		public string Name
		{
			get { return GetMetadata().GetResourcedProperty("TitleResource"); }
		}

		/// <summary>
		/// Initializes the action.
		/// </summary>
		/// <param name="plugin">Plugin that has this action.</param>
		internal void Initialize(PluginInfo plugin)
		{
			Assembly assembly = GetType().Assembly;
			this.Plugin = plugin;

			Type defaultActivityType = null;
			object[] attrs = GetType().GetCustomAttributes(typeof(ActionAttribute), false);
			if (attrs != null && attrs.Length > 0)
			{
				defaultActivityType = ((ActionAttribute)attrs[0]).DefaultActivity;
			}

			Type[] types = assembly.GetTypes();
			foreach (Type type in types)
			{
				if (type.IsSubclassOf(typeof(ActivityInfo)))
				{
					ActivityInfo newActivity = AddActivity(type, null);

					// Save this activity as the default if requested or is first one
					if (newActivity != null)
					{
						if (DefaultActivity == null ||
							newActivity.GetType() == defaultActivityType)
							DefaultActivity = newActivity;
					}
				}
			}

			attrs = GetType().GetCustomAttributes(typeof(ExternalActivityReferenceAttribute), false);
			if (attrs != null)
			{
				foreach (ExternalActivityReferenceAttribute attr in attrs)
				{
					ActivityInfo newActivity = AddActivity(attr.Type, attr);

					// Save this activity as the default if requested
					if (newActivity != null)
					{
						if (DefaultActivity == null ||
							newActivity.GetType() == defaultActivityType)
							DefaultActivity = newActivity;
					}
				}
			}

		}

		/// <summary>
		/// Retrieves the keywords, if any, that are associated with this action.
		/// </summary>
		/// <returns>One or more keywords, as strings, or an empty enumerable if there are
		/// no keywords.</returns>
		public IEnumerable<string> GetKeywords()
		{
			var metadata = this.GetMetadata();
			var keywords = metadata.GetResourcedProperty("KeywordsResource");
			if (keywords != null)
			{
				return keywords.Split(',').Select(k => k.Trim()).Where(k => k.Length > 0).Distinct();
			}
			return new string[] { };
		}

		/// <summary>
		/// Adds an activity.
		/// </summary>
		/// <param name="activityType">Type of the activity.</param>
		/// <param name="externAttr">The external attribute.</param>
		/// <returns></returns>
		private ActivityInfo AddActivity(Type activityType, ExternalActivityReferenceAttribute externAttr)
		{
			var actAttr = AmPluginComponent.GetFirstAttribute<ActivityAttribute>(activityType);
			if (actAttr == null)
				return null;

			var metadataAttr = AmPluginComponent.GetFirstAttribute<ActivityMetadataAttribute>(activityType);
			if (metadataAttr == null) {
                Debug.WriteLine(activityType.Name + " is missing activity metadata");
				return null;
			}
			
            if ((metadataAttr.SupportedSuite & HostSuite) == 0) {
				return null;
			}

			// Only process attrs that belong to us or to an external reference
			if (externAttr == null && actAttr.BelongsTo != GetType())
				return null;

			string baseId;
			if (externAttr != null && externAttr.Id != null)
				baseId = externAttr.Id.ToLower();
			else
				baseId = actAttr.Id.ToLower();

			var activity = (ActivityInfo)Activator.CreateInstance(activityType);
            

			if (mActivities.ContainsKey(baseId))
			{
                Debug.WriteLine(string.Format("AmI: ERROR: Activity ID {0} is already in action", baseId));
				return null;
			}

			mActivities.Add(baseId, activity);

			activity.Action = this;
			activity.Id = baseId;
			if (externAttr != null)
				activity.Category = externAttr.GetResourcedProperty("CategoryResource");

			if (actAttr.Type == ActivityType.Conditional)
			{
				Conditional.Add(baseId, activity);
			}

			if (actAttr.Type == ActivityType.Looping)
			{
				Looping.Add(baseId, activity);
			}

			return activity;
		}

		/// <summary>
		/// Gets the attribute that define this action.
		/// </summary>
		/// <returns></returns>
		private ActionAttribute GetAttribute()
		{
			var actionType = GetType();

			var attributes = actionType.GetCustomAttributes(typeof(ActionAttribute), false);
			if (attributes == null || attributes.Length < 1)
				return null;

			return (ActionAttribute)attributes[0];
		}

		/// <summary>
		/// Gets the action tag.
		/// </summary>
		/// <value>The tag.</value>
		public string Tag
		{
			get
			{
				var attribute = GetAttribute();

				return attribute == null ? null : attribute.Tag;
			}
		}

      
		/// <summary>
		/// Gets a value indicating whether this action has multiple activities.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance has activities; otherwise, <c>false</c>.
		/// </value>
		public bool HasActivities
		{
			get
			{
				return mActivities.Count > 0;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this action has one activity only.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is single activity; otherwise, <c>false</c>.
		/// </value>
		public bool IsSingleActivity
		{
			get
			{
				return mActivities.Count < 2;
			}
		}

		/// <summary>
		/// Gets the activities for this action.
		/// </summary>
		/// <value>The activities.</value>
		public IEnumerable<ActivityInfo> Activities
		{
			get
			{
				return mActivities.Values;
			}
		}

	    /// <summary>
	    /// Gets the activities in sorted order
	    /// </summary>
        /// <returns>Activities in the desired order</returns>
	    public IEnumerable<ActivityInfo> GetOrderedActivities() {
            var sortOrder = GetActivityOrder();
            IEnumerable<ActivityInfo> activities = mActivities.Values;
            if (sortOrder != null)
                activities = (from activity in activities orderby Array.IndexOf(sortOrder, activity.GetType()) select activity);
            return activities;
        }

		/// <summary>
		/// Gets the default activity.
		/// </summary>
		/// <value>The default activity.</value>
		public ActivityInfo DefaultActivity { get; private set; }

		/// <summary>
		/// The suite that hosts the plugin; AutoMate when no component holds the plugin.
		/// </summary>
		private AppSuite HostSuite
		{
			get { return Plugin.Component != null ? Plugin.Component.HostSuite : AppSuite.AutoMate; }
		}

		/// <summary>
		/// Gets the registry key.
		/// </summary>
		/// <param name="writable">if set to <c>true</c> [writable].</param>
		/// <returns></returns>
		public RegistryKey GetRegistryKey(bool writable)
		{
			string title = GetMetadata().GetResourcedProperty("TitleResource");
            string keyPath = null;
            var suite = HostSuite;
            if (suite == AppSuite.AutoMate) {
                keyPath = string.Format(AmPluginComponent.ActionRegistryKey_f, AmPluginComponent.AutoMateRegistryPath, title);
            }
            else if (suite == AppSuite.BPA) {
                keyPath = string.Format(AmPluginComponent.ActionRegistryKey_f, AmPluginComponent.BPARegistryPath, title);
            }

            if (keyPath == null)
                return null;

            var key = Registry.CurrentUser.OpenSubKey(keyPath, writable);

            if (key == null && writable)
                return Registry.CurrentUser.CreateSubKey(keyPath);
            
            return key;
		}

		/// <summary>
		/// Normal usage of attribues are to specify metadata to a class rather than an instance
		/// of the class; however, some of our attributes may be specified within XML resources
		/// which means we can read our attributes off an instance and not the type.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		static T GetFirstAttribute<T>(object obj) where T : System.Attribute
		{
			var actionType = obj.GetType();

			var attributes = actionType.GetCustomAttributes(typeof(T), false);
			if (attributes == null || attributes.Length < 1)
				return null;

			return (T)attributes[0];
		}

		/// <summary>
		/// Gets the metadata, which includes content scripting properties (title, icon, etc.)
		/// </summary>
		/// <returns></returns>
		public ActionMetadataAttribute GetMetadata()
		{
			ActionMetadataAttribute attribute = GetFirstAttribute<ActionMetadataAttribute>(this);
			if (attribute == null)
				throw new NullReferenceException("Missing action metadata");

			return attribute;
		}

		/// <summary>
		/// Gets the crypt passphrase.
		/// </summary>
		/// <returns></returns>
		public virtual string CryptPassphrase
		{
			get { return GetType().FullName; }
		}

		/// <summary>
		/// Gets the default name of the session. Used when the action is parameter-less.
		/// The last capitalized word of the action's type name is replaced by Session1.
		/// 
		/// Examples:
		///	ABCSession -> ABCSession1
		///	MyAction -> MySession1
		/// </summary>
		/// <value>The default name of the session.</value>
		public virtual string DefaultSessionName
		{
			get {
				return Regex.Replace(this.GetType().Name, "([A-Z][a-z]*)$", "") +
					"Session1";
			}
		}

        /// <summary>
        /// Returns the order that internal activities should be returned in. If null, the original order
        /// used the in the AML file is returned instead.
        /// </summary>
        /// <returns></returns>
        protected virtual Type[] GetActivityOrder()
        {
            return null;
        }

		/// <summary>
		/// Sets the name of the session.
		/// </summary>
		/// <param name="p">The p.</param>
		/// <param name="sessionName">Name of the session.</param>
		public void SetSessionName( AmlParam p, string sessionName) 
		{
			p.Set(ParamSessionName, sessionName);
		}

	    /// <summary>
	    /// Determines whether the specified parameters are the default session.
	    /// </summary>
	    /// <param name="p">The parameters.</param>
	    /// <returns>
	    /// True if p uses the default session
	    /// </returns>
	    public bool IsDefaultSession(AmlParam p) {
	        return DefaultSessionName.Equals(GetSessionName(p));
	    }

		/// <summary>
		/// Determines whether the specified parameters is a session
		/// </summary>
		/// <param name="p">The parameters.</param>
		/// <returns>
		/// True if session parameter is not null
		/// </returns>
		public bool HasSession( AmlParam p )
		{
			return p.Has(ParamSessionName);
		}

		/// <summary>
		/// Gets the name of the session.
		/// </summary>
		/// <param name="p">The p.</param>
		/// <returns>Session name or, if session is ommitted, the default name</returns>
		public string GetSessionName(AmlParam p)
		{
			string session = p.GetString(ParamSessionName);
            if (string.IsNullOrWhiteSpace(session))
                return DefaultSessionName;
            else
                return session;
		}

	    /// <summary>
	    /// Gets all of the exceptions that the action can throw.
	    /// </summary>
	    /// <returns>The exceptions that the action can throw</returns>
	    public IEnumerable<AutoMateException> GetThrownExceptions() {
            var exceptions = new List<AutoMateException>();
            DeclareExceptions(exceptions);
            return exceptions.Distinct(new AutoMateExceptionComparer());
	    }

	    /// <summary>
	    /// Filter class that removes any duplicate exceptions between the activities.
	    /// </summary>
	    private class AutoMateExceptionComparer : IEqualityComparer<AutoMateException> {

            public bool Equals(AutoMateException x, AutoMateException y) {
	            return x.Code == y.Code;
	        }

	        public int GetHashCode(AutoMateException obj) {
	            return obj.Code.GetHashCode();
	        }
        }

        /// <summary>
        /// Gets the exceptions that the action can throw
        /// </summary>
        /// <param name="exceptions">The list of exceptions to populate. list will be cleared before populating it.</param>
        public virtual void DeclareExceptions(IList<AutoMateException> exceptions)
        {
            exceptions.Clear();
            foreach (var activity in Activities)
                activity.DeclareExceptions(exceptions);
        }

	    /// <summary>
	    /// Returns the singleton instance of the given 
	    /// </summary>
	    /// <param name="t">Type of activity</param>
	    /// <returns>The activity or null</returns>
	    public ActivityInfo FindActivity(Type t) {
	        foreach (var activity in Activities)
	            if (activity.GetType() == t)
	                return activity;
	        return null;
	    }

		/// <summary>
		/// Gets the activity.
		/// </summary>
		/// <param name="activityId">Activity being sought.</param>
		/// <returns>Found activity or null.</returns>
		public ActivityInfo GetActivity(string activityId)
		{
			if (string.IsNullOrEmpty(activityId))
				return DefaultActivity;
			
			if (!mActivities.ContainsKey(activityId))
				return null;
			
			return mActivities[activityId];
		}

		/// <summary>
		/// Gets the activity.
		/// </summary>
		/// <param name="p">Parameter list.</param>
		/// <returns>Output activity</returns>
		public ActivityInfo GetActivity( AmlParam p )
		{
			if( p.ActivityId == null ) {
                foreach (var activity in Activities) {
					var activityAttribute = GetFirstAttribute<ActivityAttribute>(activity);
					if (activityAttribute != null) {
						if (activityAttribute.Type == ActivityType.Standalone
							&& string.Equals(p.ActionTag, activityAttribute.Id, StringComparison.InvariantCultureIgnoreCase))
						{
							return activity;
						}
					}
				}
			}
			return GetActivity(p.ActivityId);
		}

		/// <summary>
		/// Activities the set.
		/// </summary>
		/// <param name="p">Parameter list.</param>
		/// <param name="activity">Activity to add.</param>
		public void SetActivity( AmlParam p, ActivityInfo activity )
		{
			if( !mActivities.ContainsValue( activity ))
				activity = DefaultActivity;
			p.Activity = activity;
		}

		/// <summary>
		/// Upgrades a legacy AML tag line.
		/// </summary>
		/// <param name="strTagline">The tag line.</param>
		/// <param name="MajorVersion">The major version.</param>
		/// <param name="MinorVersion">The minor version.</param>
		/// <param name="ReleaseVersion">The release version.</param>
		public virtual string UpgradeAML(string strTagline, int MajorVersion, int MinorVersion, int ReleaseVersion)
		{
		    return string.Empty;
		}

	  
	}
}
