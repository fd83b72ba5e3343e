using EduUtils.Interface;

/// <summary>
/// The book's contents panel.
/// </summary>
public class CuprinsCanvas : InterfaceCanvasElement
{
}
