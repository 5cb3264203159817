/*
 * Serializable row model holding two string cells for a two-column data grid.
 */
using AutoMate.Utilities;

namespace AutoMate.Plugins.Types;

[SerializableClass]
public class TwoColumnDataGridModel
{
		#region Properties

		[SerializableProperty]
    public string Column1 { get; set; }

    [SerializableProperty]
    public string Column2 { get; set; }

    #endregion Properties
}
