/*
 * Four corner alignments for a version display; TopLeft is value 0, the default.
 */
namespace EduUtils.Interface.UI
{
    public enum VersionDisplayAlignment
    {
        TopLeft, TopRight, BottomLeft, BottomRight
    }
}
