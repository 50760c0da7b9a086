namespace TelvaRo
{
    /// <summary>
    /// Values are implicit, 0 to 6. A byte from the options form is cast to this type, so the order
    /// must not change.
    /// </summary>
    public enum NumberingSelectionType : int
    {
        numberSelectionNone,
        numberSelectionNumeric,
        numberSelectionAlpha,
        numberSelectionLegal,
        numberSelectionRoman,
        numberSelectionMixed,
        numberSelectionCustom
    }
	/// <summary>
	/// These are the same numbers as CyvoFen's explicitly numbered enum.
	/// </summary>
	public enum NumberingLevelType : int
	{
		numberLevelNone,
		numberLevelLegal,
		numberLevelAlphaLower,
		numberLevelAlphaUpper,
		numberLevelNumeric,
		numberLevelRomanLower,
		numberLevelRomanUpper
	};
}
