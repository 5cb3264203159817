/*
 * Keeps one step as a tag name, an open flag and an ordered attribute list, parsed from markup and
 * written back through Markup. ParseAml reads only the first element of the text, and text that
 * starts with "</" becomes an end tag. Name lookups ignore case. LoadMaps renames legacy
 * parameters, ApplyActivityConstraints derives the tag and the ACTIVITY parameter from Activity,
 * and ClearBinderAttributes strips everything but ACTIVITY so that a binder can save again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace AutoMate.Plugins
{
    /// <summary>
    /// An <see cref="AmlParam"/> read and written with System.Xml. A block opener may be written
    /// without the closing slash, and a block end is an end tag such as <c>&lt;/AMLOOP&gt;</c>.
    /// </summary>
    [ComVisible(false)]
    public class XmlParam : AmlParam
    {
        private const string ParamActivity = "ACTIVITY";

        /// <summary>
        /// Empty means no element; a leading "/" marks an end tag, whose Markup carries no
        /// attributes.
        /// </summary>
        private string mTag = String.Empty;
        /// <summary>
        /// True when the element was not self-closed, so Markup ends with "&gt;" instead of "
        /// /&gt;".
        /// </summary>
        private bool mOpen;
        /// <summary>
        /// A list rather than a dictionary keeps the markup's parameter order; IndexOf finds
        /// entries by name.
        /// </summary>
        private readonly List<XAttribute> mAttributes = new List<XAttribute>();

        /// <summary>Creates an empty step.</summary>
        public XmlParam()
        {
        }

        /// <summary>Creates the new step of the given activity.</summary>
        public XmlParam(ActivityInfo activity)
        {
            Activity = activity;
            // Activity has to be set first, because this reads its id and its ActivityAttribute.
            ApplyActivityConstraints();
        }

        /// <inheritdoc />
        public override string ActionTag
        {
            get { return mTag; }
        }

        /// <inheritdoc />
        public override string ActivityId
        {
            get { return GetString(ParamActivity); }
        }

        /// <inheritdoc />
        public override string Markup
        {
            get
            {
                if (mTag.Length == 0)
                    return String.Empty;
                // End tags are written bare, e.g. mTag "/AMLOOP" gives "</AMLOOP>".
                if (mTag.StartsWith("/"))
                    return "<" + mTag + ">";

                StringBuilder sb = new StringBuilder("<").Append(mTag);
                foreach (XAttribute a in mAttributes)
                    sb.Append(' ').Append(a);
                return sb.Append(mOpen ? ">" : " />").ToString();
            }
        }

        /// <inheritdoc />
        public override void ParseAml(string aml)
        {
            // Resets every field first, so text that is not markup leaves an empty step rather
            // than the previous one.
            mTag = String.Empty;
            mOpen = false;
            mAttributes.Clear();

            string text = (aml ?? String.Empty).Trim();
            if (text.StartsWith("</"))
            {
                // For "</amloop >" this gives "/amloop"; the case is kept as written.
                mTag = "/" + text.Substring(2).TrimEnd('>').Trim();
                return;
            }

            // Fragment conformance accepts a block opener with no end tag, such as <AMLOOP
            // ACTIVITY="files">, because the element is taken before the reader reaches the
            // missing end.
            XmlReaderSettings settings = new XmlReaderSettings() { ConformanceLevel = ConformanceLevel.Fragment };
            try
            {
                using (XmlReader reader = XmlReader.Create(new StringReader(text), settings))
                {
                    while (reader.Read())
                    {
                        if (reader.NodeType != XmlNodeType.Element)
                            continue;

                        mTag = reader.Name;
                        // IsEmptyElement is true only for a self-closed element like <AMBEEP />.
                        mOpen = !reader.IsEmptyElement;
                        while (reader.MoveToNextAttribute())
                            mAttributes.Add(new XAttribute(reader.Name, reader.Value));
                        // Only the first element counts; the rest of the text is never read.
                        return;
                    }
                }
            }
            catch (XmlException)
            {
                // not markup: the step has no element
            }
        }

        // parameter names compare case-insensitively
        private static bool IsNamed(XAttribute a, string name)
        {
            return String.Equals(a.Name.LocalName, name, StringComparison.InvariantCultureIgnoreCase);
        }

        private int IndexOf(string name)
        {
            // The first match wins; -1 means absent, which Has, GetString and Set all test for.
            return mAttributes.FindIndex(a => IsNamed(a, name));
        }

        /// <inheritdoc />
        public override bool Has(string name)
        {
            return IndexOf(name) >= 0;
        }

        /// <inheritdoc />
        public override string GetString(string name, string defaultValue)
        {
            int i = IndexOf(name);
            return i < 0 ? defaultValue : mAttributes[i].Value;
        }

        /// <inheritdoc />
        public override void Set(string name, string value)
        {
            // A new name is appended with the spelling given; an existing one keeps its original
            // case and position, and only its value changes.
            int i = IndexOf(name);
            if (value == null)
            {
                // an absent value, as GetString gives it, is no parameter
                if (i >= 0)
                    mAttributes.RemoveAt(i);
            }
            else if (i < 0)
                mAttributes.Add(new XAttribute(name, value));
            else
                mAttributes[i].Value = value;
        }

        /// <inheritdoc />
        public override void LoadMaps(ActionInfo action)
        {
            // Only attributes declared directly on the action's class count. Each map renames the
            // first matching parameter in place, keeping its value and position, e.g. HOST="a"
            // becomes SERVER="a".
            foreach (ParameterMapAttribute map in action.GetType().GetCustomAttributes(typeof(ParameterMapAttribute), false))
            {
                int i = IndexOf(map.From);
                if (i >= 0)
                    mAttributes[i] = new XAttribute(map.To, mAttributes[i].Value);
            }
        }

        /// <inheritdoc />
        public override void ApplyActivityConstraints()
        {
            // Any ACTIVITY is removed first, so re-applying never leaves two, and a standalone
            // step drops one it does not use.
            int i = IndexOf(ParamActivity);
            if (i >= 0)
                mAttributes.RemoveAt(i);

            // An id like "/amloop" gives the tag "/AMLOOP", which Markup writes as "</AMLOOP>".
            if (Activity.Id.StartsWith("/"))
            {
                // a block end is its own end tag
                mTag = Activity.Id.ToUpper();
                return;
            }

            switch (AmPluginComponent.GetFirstAttribute<ActivityAttribute>(Activity.GetType()).Type)
            {
                case ActivityType.Looping:
                    // Looping and conditional activities share one tag per kind, so ACTIVITY tells
                    // them apart, e.g. <AMLOOP ACTIVITY="files" />.
                    mTag = ActionInfo.LoopingActionId;
                    break;
                case ActivityType.Conditional:
                    mTag = ActionInfo.ConditionalActionId;
                    break;
                case ActivityType.Standalone:
                case ActivityType.BlockStarter:
                    // The id is the tag itself, and returning here skips the ACTIVITY parameter: a
                    // beep step is just <AMBEEP />.
                    mTag = Activity.Id.ToUpper();
                    return;
                default:
                    // Default activities take the owning action's tag, upper-cased.
                    mTag = Activity.Action.Tag.ToUpper();
                    break;
            }
            // Inserted at index 0 so that ACTIVITY leads the markup, as in <AMFILE ACTIVITY="copy"
            // FILE="x" />.
            mAttributes.Insert(0, new XAttribute(ParamActivity, Activity.Id));
        }

        /// <inheritdoc />
        public override void ClearBinderAttributes()
        {
            // ACTIVITY survives in any letter case; every other parameter is dropped, mapped or
            // not.
            mAttributes.RemoveAll(a => !IsNamed(a, ParamActivity));
        }
    }
}
