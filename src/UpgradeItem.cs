/*
 * Serializable record for one upgrade, holding its shop data, its per-spawn cost and a status code
 * that also picks its icon.
 */
using UnityEngine;

[System.Serializable]
public class UpgradeItem
{
    public string title;
    public string description;
    public int cost;
    public int unlockLevel;
    public string effect;
    public Texture2D[] icon;
    public int perSpawnCost;

    public int status; //-1 = locked, 0 = unbought, 1 = bought, 2 = active

    public UpgradeItem() //no param constructor
    {
        title = string.Empty;
        description = string.Empty;
        cost = 0;
        unlockLevel = 0;
        effect = string.Empty;

        // Both constructors start the upgrade locked, and UpgradeList.InitStatus later sets its
        // real status.
        status = -1;
        perSpawnCost = 0;
    }
    public UpgradeItem(string _title, string _description, int _cost, int _unlockLevel, string _effect, int _perSpawnCost) //constructor with params
    {
        title = _title;
        description = _description;
        cost = _cost;
        unlockLevel = _unlockLevel;
        effect = _effect;
        
        status = -1;
        
        perSpawnCost = _perSpawnCost;
    }

    public virtual Texture2D getActiveIcon()
	{
		// The index is status+1, so icon needs four entries: locked 0, unbought 1, bought 2 and
		// active 3; a status of 2 returns icon[3].
		return icon[status + 1];
	}
}
