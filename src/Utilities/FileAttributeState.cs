namespace AutoMate.Plugins.Utilities {
	/// <summary> Specifies all the different flags for the FileAttributes.
	/// This can be used to set an Attribute so it is filtered or to set an
	/// Attribute so it is on or off </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public enum FileAttributeState {
		/// <summary> The default state: Filter the files so the attributes don't matter</summary>
		[EnumMarkup(ResourceClass = typeof(Resources.Plugins.Common.R), Parameter = "does_not_matter")]
		DoesntMatter = 0,
		/// <summary> Makes sure the attribute is on </summary>
		[EnumMarkup(ResourceClass = typeof(Resources.Plugins.Common.R), Parameter = "on")]
		On = 1,
		/// <summary> Make sure the attribute is off </summary>
		[EnumMarkup(ResourceClass = typeof(Resources.Plugins.Common.R), Parameter = "off")]
		Off = 2
	};
}
