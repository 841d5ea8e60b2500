/*
 * One devil (魔王) activity entry: win count, win flag and the enemy's remaining hp per seat (9).
 */
public class ActivityDevilData
{
	public int tDevilId;
	public int tAtkWinNum;
	public int tAtkIsWin;
	public int[] mHeroHp = new int[9];
}
