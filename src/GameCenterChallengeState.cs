/// <summary>
/// Challenge states; Invalid is value 0, so it is the default.
/// </summary>
public enum GameCenterChallengeState
{
	Invalid,
	Pending,
	Completed,
	Declined
}
