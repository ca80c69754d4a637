/// <summary>
/// Named layer indices: Default is 0, and Dialogs, Shared and ParticlePhysix take 8, 9 and 10.
/// </summary>
public enum Layers {
	Default = 0,
	Dialogs = 8,
	Shared = 9,
	ParticlePhysix = 10,
}
