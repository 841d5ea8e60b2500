/// <summary>
/// Plain holders for one opened activity's config and per-elite advance attack counts.
/// </summary>
public class ActivityData
{
	public ActivityPro mActivityPro;
}
public class ActivityAdvanceData
{
	public int tAdvanceId;
	public int tAdvanceEliteId;
	public int tAtkNum;
}
