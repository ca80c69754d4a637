/// <summary>
/// Storage slot selector with values Active 0, Backup 1 and Temp 2.
/// </summary>
public enum StorageScope
{
	Active = 0,
	Backup = 1,
	Temp = 2, 
}
