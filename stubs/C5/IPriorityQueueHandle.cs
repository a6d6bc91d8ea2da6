// Stand-in for the C5 collections library (not served here): the handle to an entry of a priority queue.
namespace C5
{
    /// <summary>
    /// Opaque reference to one entry of a priority queue, given out by Add and taken by Replace
    /// and Delete. It stops being valid once its entry leaves the queue.
    /// </summary>
    public interface IPriorityQueueHandle<T>
    {
    }
}
