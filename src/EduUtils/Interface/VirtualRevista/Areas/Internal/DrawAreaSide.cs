/*
 * Two draw area sides, Left and Right; Left is value 0, the default.
 */
namespace EduUtils.Interface.VirtualRevista.Areas.Internal
{
    public enum DrawAreaSide
    {
        Left, Right
    }
}
