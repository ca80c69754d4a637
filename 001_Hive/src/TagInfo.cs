/// <summary>
/// Serializable pair of an AndroidGradleTagType and its text.
/// </summary>
[System.Serializable]
public struct TagInfo {
	public AndroidGradleTagType type;
	public string text;
}
