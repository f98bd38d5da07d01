/// <summary>
/// Public-field record of a gang id, status text, gold and cash in hand.
/// </summary>
public class InAppResponseBO
{
	public long gangId;
	public string status;
	public int gold;
	public double CashInHand;


	public InAppResponseBO ()
	{
	}
}
