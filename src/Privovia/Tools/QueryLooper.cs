namespace Privovia.Tools
{
    /// <summary>
    /// Receives each row of QueryLoop with its zero-based index; false stops the loop.
    /// </summary>
    public delegate bool QueryLooper<T>(T obj, int index);
}
