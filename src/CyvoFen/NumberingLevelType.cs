namespace CyvoFen
{
    /// <summary>
    /// Values mirror TelvaRo.NumberingLevelType; keep both enums in step.
    /// </summary>
    internal enum NumberingLevelType
    {
        numberLevelNone = 0,
        numberLevelLegal = 1,
        numberLevelAlphaLower = 2,
        numberLevelAlphaUpper = 3,
        numberLevelNumeric = 4,
        numberLevelRomanLower = 5,
        numberLevelRomanUpper = 6,
    };
}
