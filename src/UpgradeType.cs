/*
 * Serializable data for one bomb type, with UpgradeItem's status codes; getActiveIcon returns
 * icons[status+1], so a locked type gives icons[0].
 */
using UnityEngine;

[System.Serializable]
public class UpgradeType
{
	public string title;
	public string id;
	public string description;
	public Texture2D[] icons;
	public int unlockLevel;
	public int cost;
	public int perSpawnCost;
	public int slots;
	public int status;
	public UpgradeItem[] activeUpgrades;

	public virtual Texture2D getActiveIcon()
	{
		return icons[status+1];
	}
}
