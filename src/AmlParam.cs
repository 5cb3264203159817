using System.Runtime.InteropServices;

namespace AutoMate.Plugins
{
    /// <summary>
    /// The parameters of one step of a task: its markup (AML) element, <c>&lt;TAG ACTIVITY="id" NAME="value" /&gt;</c>.
    /// </summary>
    [ComVisible(false)]
    public abstract class AmlParam
    {
        /// <summary>The element name of the step; <c>/NAME</c> for an end tag, empty when there is no element.</summary>
        public abstract string ActionTag { get; }

        /// <summary>The ACTIVITY parameter of the step, <c>null</c> when absent.</summary>
        public abstract string ActivityId { get; }

        /// <summary>The step written back as markup.</summary>
        public abstract string Markup { get; }

        /// <summary>The activity of the step.</summary>
        public ActivityInfo Activity { get; set; }

        /// <summary>Reads a step from its markup.</summary>
        public abstract void ParseAml(string aml);

        /// <summary>Whether the step has the named parameter.</summary>
        public abstract bool Has(string name);

        /// <summary>The value of the named parameter, <c>null</c> when absent.</summary>
        public string GetString(string name)
        {
            return GetString(name, null);
        }

        /// <summary>The value of the named parameter, <paramref name="defaultValue"/> when absent.</summary>
        public abstract string GetString(string name, string defaultValue);

        /// <summary>Adds the named parameter or replaces its value; a <c>null</c> value removes it.</summary>
        public abstract void Set(string name, string value);

        /// <summary>Renames the legacy parameters named by the action's <see cref="ParameterMapAttribute"/>s.</summary>
        public abstract void LoadMaps(ActionInfo action);

        /// <summary>Brings the tag and the ACTIVITY parameter in line with <see cref="Activity"/>.</summary>
        public abstract void ApplyActivityConstraints();

        /// <summary>Removes every parameter but ACTIVITY, so that a binder can save them afresh.</summary>
        public abstract void ClearBinderAttributes();
    }
}
