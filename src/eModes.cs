/// <summary>
/// The play mode the start screen saves under PlayerPrefs "Mode".
/// </summary>
public enum eModes { Simple = 0, VR = 1 };
