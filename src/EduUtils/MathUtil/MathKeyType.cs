/*
 * Seven math key kinds; DELETE, not NUMBER, is value 0 and the default.
 */
namespace EduUtils.MathUtil
{
    public enum MathKeyType
    {
        DELETE,
        ADD,
        SUBTRACT,
        MULTIPLY,
        DIVIDE,
        NUMBER,
        EQUAL
    }
}
