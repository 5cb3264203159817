using System;
using System.Runtime.InteropServices;

namespace AutoMate.Plugins
{
	/// <summary>
	/// Marks a class as an AutoMate plugin entity. Used in addition to the
	/// ComVisible(true) declaration to thunk this class as a COM class.
	/// </summary>
	/// <include file='ReferenceManual.xml' path='AttributeClass/ClassDetail/IntendedAudience'/>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple=false)]
	[ComVisible(false)]
	public sealed class PluginAttribute : System.Attribute
	{
		/// <summary>
		/// Specifies the Binary Metadata Driver class used to build install sno files at build time.
		/// This property is required. A Class attribute must be defined.
		/// This file provides the meta data to the AutoMate installation and
		/// uninstallation processes to properly install both COM and .NET
		/// based plugins.
		/// </summary>
		///
		/// <example>
		///     <code>
		///         [Plugin(DefinedBy=typeof(SamplePluginWizard.MySendKeysInfo))]
		///         public class MySendKeys
		///         {
		///         }
		///     </code>
		/// </example>
		///
		/// <include file='ReferenceManual.xml' path='AttributeClass/MemberDetail/Specifications/DefinedBy'/>
		/// <include file='ReferenceManual.xml' path='AttributeClass/MemberDetail/ExampleCollection/ClassExampleCollection'/>
		/// <include file='ReferenceManual.xml' path='AttributeClass/MemberDetail/ValueType/Type'/>
		/// <include file='ReferenceManual.xml' path='AttributeClass/MemberDetail/IntendedAudience'/>
		public Type DefinedBy { get; set; }
	}
}
