/*
 * Contract whose parse method turns an InterfaceAction into an IElement from the CapitolInterface
 * namespace.
 */
using EduUtils.Interface.CapitolInterface;

namespace EduUtils.Interface.InterfacePlayList
{
    public interface IInterfaceActionNameParser
    {
        IElement parse(InterfaceAction action);
    }
}
