/// <summary>
/// 보상형 광고를 본 뒤 받을 보상.
/// </summary>
public enum AdState
{
    GOLD,
    REVIVE,
}
