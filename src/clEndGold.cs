/// <summary>
/// One end-of-level gold entry with its label text and a multiplier that defaults to 1.
/// </summary>
public class clEndGold
{
	public int goldCount;
	public string text;
	public float goldOddsNumber;

	public clEndGold (int goldCount, string text, float goldOddsNumber = 1)
	{
		this.goldCount = goldCount;
		this.text = text;
		this.goldOddsNumber = goldOddsNumber;
	}
}
