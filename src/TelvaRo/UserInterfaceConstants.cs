namespace TelvaRo
{
	/// <summary>
	/// Numeric values must match CyvoFen.NumberingLevelType for conversion by cast.
	/// </summary>
	public enum NumberingLevelType
	{
		numberLevelNone = 0,
			numberLevelLegal = 1,
			numberLevelAlphaLower = 2,
			numberLevelAlphaUpper = 3,
			numberLevelNumeric = 4,
			numberLevelRomanLower = 5,
			numberLevelRomanUpper = 6,
	};

	/// <summary>
	/// Selection values are numbered independently of level types: Legal is 3 here but 1 there.
	/// </summary>
	public enum NumberingSelectionType
	{
		numberSelectionNone = 0,
			numberSelectionNumeric = 1,
			numberSelectionAlpha = 2,
			numberSelectionLegal = 3,
			numberSelectionRoman = 4,
			numberSelectionMixed = 5,
			numberSelectionCustom = 6,
	};
}
