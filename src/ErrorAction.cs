using System;
using System.Collections.Generic;
using System.Linq;

using AutoMate.Utilities.v10;

namespace AutoMate.Plugins
{
    /// <summary>
    /// An error action that applies to an AutoMate Action (or Activity thereof).
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ErrorAction
    {
        /// <summary>Creates a new ErrorAction</summary>
        public ErrorAction() : this(ErrorActionType.Fail, new String[0]) { }

        /// <summary>Creates a new ErrorAction based on the XML error action</summary>
        public ErrorAction(ErrorActionNode node)
        {
            this.Type = node.Type;
            this.Parameters = new List<string>(UnescapeSemicolons(node.ParametersAsArray()));
        }

        /// <summary>Creates a new ErrorAction with the specified type and parameters</summary>
        public ErrorAction(ErrorActionType type, IEnumerable<string> parameters)
        {
            this.Type = type;
            this.Parameters = new List<string>();
            if (parameters != null)
                this.Parameters.AddRange(parameters);
        }

        /// <summary>Creates a new ErrorAction based on another ErrorAction.</summary>
        public ErrorAction(ErrorAction ea)
            : this(ea.Type, ea.Parameters)
        {
        }

        /// <summary>
        /// Gets the XML representation of the error action.
        /// </summary>
        public static explicit operator ErrorActionNode(ErrorAction ea)
        {
            return new ErrorActionNode(ea.Type, String.Join(";", ErrorAction.EscapeSemicolons(ea.Parameters)));
        }

        // Semicolons should never appear in the Parameters but sometimes do.
        private static IEnumerable<string> EscapeSemicolons(IEnumerable<string> unescaped)
        {
            List<string> escaped = new List<string>();
            foreach (string s in unescaped)
                escaped.Add(s.Replace(";", ";;"));
            return escaped;
        }

        // Semicolons should never appear in the Parameters but sometimes do.
        private static IEnumerable<string> UnescapeSemicolons(IEnumerable<string> escaped)
        {
            List<string> unescaped = new List<string>();
            foreach (string s in escaped)
                unescaped.Add(s.Replace(";;", ";"));
            return unescaped;
        }

        /// <summary>
        /// Gets or sets the value of the ErrorActionNode of this ErrorAction.
        /// </summary>
        public ErrorActionType Type
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the list of parameters for this ErrorAction.  Each one may be necessary for the appropriate action.
        /// <para />
        /// Use <see cref="GetParameterValue(int)"/> if the desired index might be out of bounds for this list.
        /// </summary>
        public List<string> Parameters
        {
            get;
            private set;
        }



        /// <summary>
        /// Gets the value of the specified Parameter or String.Empty if it doesn't exist. 
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", 
            Justification = "Should return a string for empty string already")]
        public string GetParameterValue(int index)
        {
            if (index >= this.Parameters.Count)
                return String.Empty;
            else
                return this.Parameters[index];
        }

        /// <summary>
        /// Returns the text description of this error action type.
        /// </summary>
        /// <returns>A string that represents the current object</returns>
        public override string ToString()
        {
            String desc = ((ErrorActionNode)this).GetTextDescription();

            return desc.Length > 1 ? desc.Substring(0, 1).ToUpper() + desc.Substring(1) : desc.ToUpper();
        }
    }
}
