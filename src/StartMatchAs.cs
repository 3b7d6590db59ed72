/// <summary>
/// Three start modes for a match, valued 0, 1 and 2.
/// </summary>
public enum StartMatchAs {
	Debug = 0,
	LANHost = 1,
	LANClient = 2
}
