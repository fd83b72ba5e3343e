/*
 * Three fade states; VISIBLE is value 0, so an unset field reads VISIBLE.
 */
namespace EduUtils.Visual.FadeScreen
{
    public enum FadeState
    {
        VISIBLE,
        INVISIBLE,
        IN_TRANSITION
    }
}
