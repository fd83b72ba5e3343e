/// <summary>
/// Test subjects; Scenes adds one to these values to build test IDs.
/// </summary>
public enum TestType
{
    ROMAN_LANGUAGE = 0,
    MATE = 1
}
