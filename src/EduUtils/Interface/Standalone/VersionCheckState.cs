/*
 * Five version check states; NOT_CHECKED is value 0 and so the default.
 */
namespace EduUtils.Interface.Standalone
{
    public enum VersionCheckState
    {
        NOT_CHECKED, CHECKING, ERROR, OK, NEWER_ON_SERVER
    }
}
