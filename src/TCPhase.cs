/// <summary>
/// Touch phases that callbacks register for, including Tap, which TouchPhase lacks.
/// </summary>
public enum TCPhase
{
	Began,
	Ended,
	Moved,
	Stationary,
	Tap
}
