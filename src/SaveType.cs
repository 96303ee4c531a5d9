/// <summary>
/// Kind of save, normal or transaction, stored as 0 and 1.
/// </summary>
public enum SaveType
{
	Normal = 0,
	Transaction = 1
}
