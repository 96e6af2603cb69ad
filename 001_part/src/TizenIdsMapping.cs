/// <summary>
/// Maps product ids to item ids through one dictionary that Awake fills, and publishes the
/// component as a static instance. Lookups run in both directions over the same table, so they only
/// work after Awake has run.
/// </summary>
[System.Serializable]
public class TizenIdsMapping : UnityEngine.MonoBehaviour
{
	private System.Collections.Generic.Dictionary<string, string> tizenIdsDict;
	[System.NonSerialized]
	public static TizenIdsMapping instance;

	public virtual void Awake()
	{
		tizenIdsDict = new System.Collections.Generic.Dictionary<string, string>();
		tizenIdsDict["com.valmeria.epic.unlockbutcherius"] = "000000596040";
		tizenIdsDict["com.valmeria.epic.unlockchainus"] = "000000596041";
		tizenIdsDict["com.valmeria.epic.unlockdislikus"] = "000000596042";
		tizenIdsDict["com.valmeria.epic.unlocketeceterus"] = "000000596043";
		tizenIdsDict["com.valmeria.epic.unlockminotaurus"] = "000000596045";
		tizenIdsDict["com.valmeria.epic.unlockplatformus"] = "000000596044";
		tizenIdsDict["com.valmeria.epic.unlockzius"] = "000000596046";
		// Set after the table is filled; a later Awake on another component replaces it.
		instance = this;
	}

	public virtual string getItemIdFromProductId(string productId)
	{
		// The dictionary indexer throws KeyNotFoundException for an unknown product id.
		return tizenIdsDict[productId];
	}

	public virtual string getProductIdFromItemId(string itemId)
	{
		// Reverse lookup scans the keys linearly and returns the first key whose value matches.
		foreach (string prodId in tizenIdsDict.Keys)
			if (tizenIdsDict[prodId] == itemId)
				return prodId;
		// An unmatched item id yields an empty string rather than an exception.
		return string.Empty;
	}
}
