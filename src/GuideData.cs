/*
 * The tutorial state GuideDataManager keeps: the current guide id and step row, the finish flag,
 * and three progress values cleared at each new step.
 */
public class GuideData
{
	public GuildeProIdEnum mGuildeProIdEnum;
	public GuidePro mGuidePro;
	public int tIsFinish;
	public int[] mValue = new int[3];
}
