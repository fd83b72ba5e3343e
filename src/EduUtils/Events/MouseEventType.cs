/*
 * The four mouse events MouseEventProccessor sends: click, hover start, hover end and hover
 * continuing.
 */
namespace EduUtils.Events
{
    public enum MouseEventType
    {
        CLICK, ENTER, EXIT, OVER
    }
}
