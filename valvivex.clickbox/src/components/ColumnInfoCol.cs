namespace valvivex.clickbox.components
{
    /// <summary>The saved layout of a grid's columns.</summary>
    public class ColumnInfoCol : SortedCollection<ColumnInfoObj>
    {
    }
}
