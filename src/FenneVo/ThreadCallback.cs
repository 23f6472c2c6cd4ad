namespace FenneVo
{
    /// <summary>
    /// Receives ThreadWithState's result message from the worker thread.
    /// </summary>
    delegate void ThreadCallback(string message);
}
