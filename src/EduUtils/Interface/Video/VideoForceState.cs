/*
 * Video overrides: NONE, or DIRECTSHOW or MF, each with HW or NO_HW.
 */
namespace EduUtils.Interface.Video
{
    public enum VideoForceState
    {
        NONE, FORCE_DIRECTSHOW_NO_HW, FORCE_DIRECTSHOW_HW, FORCE_MF_NO_HW, FORCE_MF_HW 
    }
}
