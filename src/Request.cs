/*
 * Purchase holds one store order's public fields; request carries a string-keyed parameter
 * dictionary that starts empty, ready for entries.
 */
using System.Collections.Generic;

public class Purchase
{
	
	public string orderId;
	public string packageName;
	public string productId;
	public long purchaseTime;
	public int purchaseState;
	public string developerPayload;
	public string purchaseToken;
	public Purchase () {

		
	}
}
public class request
{
	public Dictionary<string,object> call_params = new Dictionary<string,object>();
	public request ()
	{
	}
}
