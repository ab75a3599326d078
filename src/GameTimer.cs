/// <summary>
/// Holds three public values, hitCount, downSpeed and addTime, with no behaviour.
/// </summary>
public class GameTimer
{
	public int hitCount;
	public float downSpeed;
	public float addTime;

	public GameTimer()
	{
	}
}
