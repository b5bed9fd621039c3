/// <summary>
/// Two request states, Pending as 0 and Deleted as 1, by implicit numbering.
/// </summary>
public enum FB_AppRequestState {
	Pending,
	Deleted
}
