/// <summary>
/// Parameterless callback signature for a playlist track change.
/// </summary>
public delegate void PlaylistTrackChangeHandler ();
