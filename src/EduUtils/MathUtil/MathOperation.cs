/*
 * Four arithmetic operations; ADDITION is value 0, so an unset field reads ADDITION.
 */
namespace EduUtils.MathUtil
{
    public enum MathOperation
    {
        ADDITION,
        SUBTRACTION,
        MULTIPLICATION,
        DIVISION
    }
}
