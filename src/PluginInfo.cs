using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Reflection;

namespace AutoMate.Plugins
{
    /// <summary>
    /// The new class to be used by developed plugins to correctly set up the actions, activities, and settings of their action.
    /// </summary>
    [ComVisible(false)]
    public abstract class PluginInfo
    {
        private Dictionary<string, ActionInfo> mActions;

        /// <summary>
        /// Required constructor for Types that derive from <see cref="PluginInfo"/>.
        /// </summary>
        protected PluginInfo()
        {
            this.mActions = new Dictionary<string, ActionInfo>(StringComparer.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Initializes the Action Layer and appends all actions found in the assembly to the AM plugin.
        /// </summary>
        public void Initialize(AmPluginComponent component)
        {
            this.mActions.Clear();

            this.Component = component;
            Assembly current = this.GetType().Assembly;
            Type[] types = current.GetTypes();
            foreach (Type t in types)
            {
                if (t.IsSubclassOf(typeof(ActionInfo)))
                {
                    ActionAttribute ata = GetFirstAttribute<ActionAttribute>(t);
                    if (ata != null)
                    {
                        ActionMetadataAttribute amd = GetFirstAttribute<ActionMetadataAttribute>(t);
                        if (amd == null)
                        {
                            System.Diagnostics.Debug.WriteLine(t.Name + " is missing action metadata");
                            continue;
                        }

                        if (ata.BelongsTo == null || ata.BelongsTo == this.GetType())
                        {
                            ActionInfo action = (ActionInfo)Activator.CreateInstance(t);
                            action.Initialize(this);

                            if (action.HasActivities)
                                this.mActions.Add(ata.Tag.ToLower(), action);
                        }
                    }
                }
            }

            // Reflection on the assembly to set the Name, Copyright, and Description
            // in the DB from the standard AssemblyTitle, AssemblyCopyright, and AssemblyDescription attributes respectively.
            object[] atts;
            atts = current.GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
            if (atts != null && atts.Length > 0)
                Name = ((AssemblyTitleAttribute)atts[0]).Title;

            atts = current.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
            if (atts != null && atts.Length > 0)
                Copyright = ((AssemblyCopyrightAttribute)atts[0]).Copyright;

            atts = current.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
            if (atts != null && atts.Length > 0)
                Description = ((AssemblyDescriptionAttribute)atts[0]).Description;
        }

        /// <summary>
        /// The Plugin to which this collection of actions belongs.
        /// </summary>
        public AmPluginComponent Component
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the first <see cref="Attribute"/> of a given type on a given <see cref="Type"/>.
        /// </summary>
        /// <typeparam name="T">The type of <see cref="Attribute"/> to return.</typeparam>
        /// <param name="t">The source <see cref="Type"/> to look for the <see cref="Attribute"/> on.</param>
        /// <returns>The first instance of a given attribute if one is found; otherwise, <c>null</c>.</returns>
        private static T GetFirstAttribute<T>(Type t) where T : Attribute
        {
            object[] atts = t.GetCustomAttributes(typeof(T), false);
            if (atts == null || atts.Length < 1)
                return null;
            else
                return (T)atts[0];
        }

        /// <summary>
        /// Finds a activity given a specified type without regard for its parent action type.
        /// </summary>
        /// <param name="t">System.Type</param>
        /// <returns>The activity</returns>
        public ActivityInfo FindActivity(Type t)
        {
            foreach (ActionInfo ai in this.Actions)
            {
                ActivityInfo tempAi = ai.FindActivity(t);
                if (tempAi != null)
                    return tempAi;
            }
            return null;
        }

        /// <summary>
        /// Finds an action given a specified type without regard to its parent class.
        /// </summary>
        /// <param name="t">System.Type</param>
        /// <returns>The action</returns>
        public ActionInfo FindAction(Type t)
        {
            foreach (ActionInfo ai in this.Actions)
                if (ai.GetType() == t)
                    return ai;
            return null;
        }

        /// <summary>
        /// Lists the actions of the current plugin. This section of code must stay in a .NET 2.0 syntax because of the
        /// embedded ActionLayer that resides in AutoMate 8.8 (in order for it to still run on Win 2K).
        /// </summary>
        public IEnumerable<ActionInfo> Actions
        {
            get { return this.mActions.Values; }
        }

        /// <summary>
        /// Gets or sets the name of the current plugin.
        /// </summary>
        public virtual string Name
        {
            get;
            private set;
        }

        /// <summary>Gets or sets the value of the copyright for the current plugin.</summary>
        public virtual string Copyright
        {
            get;
            private set;
        }

        /// <summary>
        /// Must override groups in order to define a group name for the plugin
        /// </summary>
        public abstract string Group { get; }

        /// <summary>
        /// Gets or sets the description for the current plugin.
        /// </summary>
        public virtual string Description
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the version last supported by the current plugin. This value should always be 128 for 8.8.5.x
        /// </summary>
        public virtual int SupportedVersion
        {
            get { return 0x00000080; }
        }

        internal string[] GetSupportedActionIds()
        {
            List<string> ids = new List<string>();
            ids.AddRange(this.mActions.Keys);
            foreach (ActionInfo ai in this.Actions)
            {
                foreach (ActivityInfo a in ai.Activities)
                {
                    ActivityAttribute ata = PluginInfo.GetFirstAttribute<ActivityAttribute>(a.GetType());
                    if (ata.Type == ActivityType.Conditional || ata.Type == ActivityType.Looping)
                    {
                        string idWithPrefix = ata.Id;
                        if (idWithPrefix.StartsWith("/"))
                            ids.Add(idWithPrefix);
                    }
                    else if (ata.Type == ActivityType.Standalone)
                        ids.Add(ata.Id);
                    else if (ata.Type == ActivityType.BlockStarter)
                        ids.Add(ata.Id);
                    else if (ata.Type == ActivityType.BlockCloser)
                        ids.Add(ata.Id);
                }
            }
            return ids.Distinct().ToArray();
        }

        /// <summary>
        /// Gets the ID of a given action class.
        /// </summary>
        public string GetActionId(ActionInfo action)
        {
            foreach (KeyValuePair<string, ActionInfo> pair in this.mActions)
                if (action == pair.Value)
                    return pair.Key;

            return null;
        }

        /// <summary>
        /// Gets a defined action based on the tag specified in the ActionAtrribute - i.e. the ID of the current action.
        /// </summary>
        public ActionInfo GetAction(string actionId)
        {
            string id = actionId.ToLower();
            if (this.mActions.ContainsKey(id))
                return this.mActions[id];
            else
            {
                foreach (ActionInfo ai in this.mActions.Values)
                {
                    foreach (ActivityInfo act in ai.Activities)
                    {
                        ActivityAttribute ata = AmPluginComponent.GetFirstAttribute<ActivityAttribute>(act.GetType());
                        if (ata != null)
                        {
                            if (ata.Type == ActivityType.Standalone && String.Equals(act.Id, actionId, StringComparison.InvariantCultureIgnoreCase))
                            {
                                // this handles calls by clients or territories with our new tags
                                return ai;
                            }
                            if (act.Id.StartsWith("/") && String.Equals(act.Id, actionId, StringComparison.InvariantCultureIgnoreCase))
                            {
                                // this will handle calls by clients or territories with our new tags if plugin was upgraded to 10.1
                                return ai;
                            }
                            if (ata.Type == ActivityType.BlockStarter && String.Equals(act.Id, actionId, StringComparison.InvariantCultureIgnoreCase))
                            {
                                // if an action's tag == the call in AML, then the legacy tag was likely upgraded to the new tag value
                                return ai;
                            }
                        }

                        LegacyActivityAttribute la = AmPluginComponent.GetFirstAttribute<LegacyActivityAttribute>(act.GetType());
                        if (la != null && la.ActionTag != null)
                            if (la.ActionTag.Equals(actionId, StringComparison.InvariantCultureIgnoreCase))
                                return ai;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Gets a defined activity based on the AmPlugin action Tag, if applicable, and Attribute ID.
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public ActivityInfo FindActivity(AmlParam p)
        {
            if (this.mActions.ContainsKey(p.ActionTag))
            {
                ActionInfo action = this.mActions[p.ActionTag];
                if (p.ActivityId != null)
                {
                    return action.GetActivity(p.ActivityId); // returns null if we can't find it above...
                }
                else
                {
                    // check for legacy
                    foreach (ActivityInfo act in action.Activities)
                    {
                        LegacyActivityAttribute la = AmPluginComponent.GetFirstAttribute<LegacyActivityAttribute>(act.GetType());
                        if (la != null && la.Selector != null)
                        {
                            string tempSel = p.GetString(la.Selector, null);
                            if (String.Equals(tempSel, act.Id, StringComparison.InvariantCultureIgnoreCase))
                                return act;
                        }
                    }
                    return action.DefaultActivity;
                }
            }
            else if (String.Equals(p.ActionTag, ActionInfo.LoopingActionId, StringComparison.InvariantCultureIgnoreCase))
            {
                if (p.ActivityId != null)
                {
                    foreach (ActionInfo action in this.Actions)
                    {
                        if (action.Looping.ContainsKey(p.ActivityId))
                            return action.Looping[p.ActivityId];
                    }
                }
                else
                {
                    // check for legacy: "AMLOOP" with param Activities == name of looping action
                    foreach (ActionInfo action in this.Actions)
                    {
                        foreach (ActivityInfo act in action.Looping.Values)
                        {
                            LegacyActivityAttribute la = AmPluginComponent.GetFirstAttribute<LegacyActivityAttribute>(act.GetType());
                            if (la != null && la.Selector != null)
                            {
                                string tempSel = p.GetString(la.Selector, null);
                                if (String.Equals(tempSel, act.Id, StringComparison.InvariantCultureIgnoreCase))
                                    return act;
                            }
                        }
                    }
                }
                return null;
            }
            else if (String.Equals(p.ActionTag, ActionInfo.ConditionalActionId, StringComparison.InvariantCultureIgnoreCase))
            {
                if (p.ActivityId != null)
                {
                    foreach (ActionInfo action in this.Actions)
                    {
                        if (action.Conditional.ContainsKey(p.ActivityId))
                            return action.Conditional[p.ActivityId];
                    }
                }
                else
                {
                    // check for legacy: "AMIF" with param Activities == name of conditional action
                    foreach (ActionInfo action in this.Actions)
                    {
                        foreach (ActivityInfo act in action.Conditional.Values)
                        {
                            LegacyActivityAttribute la = AmPluginComponent.GetFirstAttribute<LegacyActivityAttribute>(act.GetType());
                            if (la != null && la.Selector != null)
                            {
                                string tempSel = p.GetString(la.Selector, null);
                                if (String.Equals(tempSel, act.Id, StringComparison.InvariantCultureIgnoreCase))
                                    return act;
                            }
                        }
                    }
                }
                return null;
            }
            else if (String.Equals(p.ActionTag, ActionInfo.EndLoopingActionId, StringComparison.InvariantCultureIgnoreCase))
            {
                foreach (ActionInfo action in this.Actions)
                {
                    foreach (ActivityInfo act in action.Looping.Values)
                    {
                        ActivityAttribute ata = AmPluginComponent.GetFirstAttribute<ActivityAttribute>(act.GetType());
                        if (ata != null)
                        {
                            if (ata.Type == ActivityType.Looping && String.Equals(p.ActionTag, act.Id, StringComparison.InvariantCultureIgnoreCase))
                            {
                                return act;
                            }
                        }
                    }
                }
                return null;
            }
            else if (String.Equals(p.ActionTag, ActionInfo.EndConditionalActionId, StringComparison.InvariantCultureIgnoreCase))
            {
                foreach (ActionInfo action in this.Actions)
                {
                    foreach (ActivityInfo act in action.Conditional.Values)
                    {
                        ActivityAttribute ata = AmPluginComponent.GetFirstAttribute<ActivityAttribute>(act.GetType());
                        if (ata != null)
                        {
                            if (ata.Type == ActivityType.Conditional && String.Equals(p.ActionTag, act.Id, StringComparison.InvariantCultureIgnoreCase))
                            {
                                return act;
                            }
                        }
                    }
                }
                return null;
            }
            else
            {
                // handle the new "/AmXXXX" nomenclature first...
                if (p.ActionTag != null && p.ActionTag.StartsWith("/"))
                {
                    foreach (ActionInfo action in this.Actions)
                    {
                        foreach (ActivityInfo act in action.Activities)
                        {
                            ActivityAttribute ata = AmPluginComponent.GetFirstAttribute<ActivityAttribute>(act.GetType());
                            if (ata != null)
                            {
                                if (String.Equals(p.ActionTag, act.Id, StringComparison.InvariantCultureIgnoreCase))
                                {
                                    return act;
                                }
                            }
                        }
                    }
                }

                foreach (ActionInfo action in this.Actions)
                {
                    foreach (ActivityInfo act in action.Activities)
                    {
                        ActivityAttribute ata = AmPluginComponent.GetFirstAttribute<ActivityAttribute>(act.GetType());
                        if (ata != null)
                        {
                            if (ata.Type == ActivityType.Standalone && String.Equals(act.Id, p.ActionTag, StringComparison.InvariantCultureIgnoreCase))
                            {
                                return act;
                            }
                            if (ata.Type == ActivityType.BlockCloser && String.Equals(act.Id, p.ActivityId, StringComparison.InvariantCultureIgnoreCase))
                            {
                                return act;
                            }
                            if (ata.Type == ActivityType.BlockStarter && String.Equals(act.Id, p.ActionTag, StringComparison.InvariantCultureIgnoreCase) && p.ActivityId == null)
                            {
                                return act;
                            }
                        }

                        // check for legacy "/AM[Action]" tags
                        LegacyActivityAttribute la = AmPluginComponent.GetFirstAttribute<LegacyActivityAttribute>(act.GetType());
                        if (la != null && String.Equals(la.ActionTag, p.ActionTag, StringComparison.InvariantCultureIgnoreCase))
                        {
                            return act;
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Gets the action for the provided AML reference and tagname.
        /// </summary>
        public ActionInfo GetAction(AmlParam p)
        {
            String idOrTag = p.ActionTag;
            ActionInfo tagAction = this.GetAction(idOrTag);
            if (tagAction != null)
                return tagAction;

            String activityIdOrName = p.ActivityId;
            if (String.IsNullOrEmpty(activityIdOrName))
                return null;

            if (String.Equals(ActionInfo.LoopingActionId, idOrTag, StringComparison.InvariantCultureIgnoreCase))
            {
                foreach (ActionInfo act in this.mActions.Values)
                {
                    foreach (ActivityInfo subact in act.Activities)
                    {
                        ActivityAttribute ata = PluginInfo.GetFirstAttribute<ActivityAttribute>(subact.GetType());
                        if (ata != null && ata.Type == ActivityType.Looping && String.Equals(activityIdOrName, subact.Id, StringComparison.InvariantCultureIgnoreCase))
                            return act;
                    }
                }
            }
            else if (String.Equals(ActionInfo.ConditionalActionId, idOrTag, StringComparison.InvariantCultureIgnoreCase))
            {
                foreach (ActionInfo act in this.mActions.Values)
                {
                    foreach (ActivityInfo subact in act.Activities)
                    {
                        ActivityAttribute ata = PluginInfo.GetFirstAttribute<ActivityAttribute>(subact.GetType());
                        if (ata != null && ata.Type == ActivityType.Conditional && String.Equals(activityIdOrName, subact.Id, StringComparison.InvariantCultureIgnoreCase))
                            return act;
                    }
                }
            }

            return tagAction;
        }

        /// <summary>
        /// Gets the activity for the provided AML reference and tagname.
        /// </summary>
        public ActivityInfo GetActivity(AmlParam p)
        {
            ActionInfo action = this.GetAction(p.ActionTag);
            if (action == null)
                return null;
            else
                return action.GetActivity(p);
        }
    }
}
