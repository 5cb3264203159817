/*
 * Plain data holder for a column name, binding path and relative size.
 */
namespace AutoMate.Plugins.Types;

public class ListGridViewFilterColumnInfo
{
    public string ColumnName { get; set; }
    public string BindingPath { get; set; }
    public int RelativeSize { get; set; }
}
