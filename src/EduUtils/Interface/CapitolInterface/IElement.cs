/*
 * Declares an interface with no members.
 */
namespace EduUtils.Interface.CapitolInterface
{
    public interface IElement
    {
    }
}
