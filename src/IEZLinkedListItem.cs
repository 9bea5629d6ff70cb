/// <summary>
/// Simple interface for double-linked lists
/// </summary>
public interface IEZLinkedListItem<T>
{
    /// <summary>
    /// Both links are read and written through these properties, one per direction.
    /// </summary>
    T prev { get; set; }
    T next { get; set; }
}
