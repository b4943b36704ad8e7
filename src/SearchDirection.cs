/// <summary>
/// Two values so that (SearchDirection)(1 - (int)direction) flips one into the other.
/// </summary>
public enum SearchDirection
{
	Normal = 0,
	Easy = 1
}
