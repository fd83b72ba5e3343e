/*
 * Two image formats, JPG and PNG; JPG is value 0, the default.
 */
namespace EduUtils.Interface.VirtualRevista
{
    public enum ImageType
    {
        JPG, PNG
    }
}
