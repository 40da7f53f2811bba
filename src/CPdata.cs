/// <summary>
/// One promoted game from the start-up reply.
/// </summary>
public class CPdata {
	public string package;
	public int installpriority, cppriority;
}
