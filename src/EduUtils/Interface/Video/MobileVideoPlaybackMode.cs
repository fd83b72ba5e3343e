/*
 * Two mobile video playback sources; FROM_STREAMING_ASSETS is value 0, the default.
 */
namespace EduUtils.Interface.Video
{
    public enum MobileVideoPlaybackMode
    {
        FROM_STREAMING_ASSETS, FROM_FILE_SYSTEM
    }
}
