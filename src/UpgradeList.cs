/*
 * Holds the upgrade arrays for each bomb and tool type and keeps the bomb purchase state in
 * PlayerPrefs. Start gathers the inspector arrays into the lists and runs InitStatus, which reads
 * saved comma-separated lists and sets status codes (-1 locked, 0 unbought, 1 bought, 2 active).
 * UpdateStatus writes the same lists back. Types and arrays are matched by position, so
 * bombTypes[i] belongs to bomb_upgrades[i].
 */
using UnityEngine;
using System.Collections.Generic;

public class UpgradeList : MonoBehaviour {

	public List<UpgradeItem[]> bomb_upgrades; //the first dimension is the bomb type; the second is the array of upgrades
	public List<UpgradeItem[]> tool_upgrades; //the first dimension is the tool type; the second is the array of upgrades

	//define upgrade arrays per bomb
	public UpgradeItem[] bomb_default_upgrades;
	public UpgradeItem[] dynamite_upgrades;
    public UpgradeItem[] litterbug_upgrades;
    public UpgradeItem[] warp_upgrades;
	public UpgradeItem[] ramp_upgrades;
	public UpgradeItem[] bridge_upgrades;
    public UpgradeItem[] blockade_upgrades;
    public UpgradeItem[] lRamp_upgrades;
    public UpgradeItem[] magnet_upgrades;

	//define max upgrade slots per bomb
	public int[] maxBombUpgradeSlots;

	//define different bomb types
	public UpgradeType[] bombTypes;
	
	//define different tool types
	public UpgradeType[] toolTypes;

	public UpgradeList()
	{
		bomb_upgrades = new List<UpgradeItem[]>();
		tool_upgrades = new List<UpgradeItem[]>();
	}
    // Use this for initialization
    void Start ()
	{
		//add all upgrades arrays to their parent list
		bomb_upgrades.Add(bomb_default_upgrades);
		// Together with the default array added first, this order sets the index shared with
		// bombTypes and the PlayerPrefs keys: default 0, dynamite 1, litterbug 2, warp 3.
		bomb_upgrades.Add(dynamite_upgrades);
        bomb_upgrades.Add(litterbug_upgrades);
        bomb_upgrades.Add(warp_upgrades);

		tool_upgrades.Add(ramp_upgrades);
		tool_upgrades.Add(bridge_upgrades);
		tool_upgrades.Add(blockade_upgrades);
		tool_upgrades.Add(lRamp_upgrades);
		tool_upgrades.Add(magnet_upgrades);

		//load upgrades and status values from PlayerPrefs
		InitStatus();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// A bomb type is locked above its unlockLevel and unbought at or below it. It counts as bought
	/// when its id is in boughtBombTypes, which defaults to standard. Every upgrade of a type that
	/// is not bought is locked.
	/// </summary>
	public void InitStatus () 
	{
		bool[] foundBought = new bool[bombTypes.Length];

		string playerPrefBought = PlayerPrefs.GetString("boughtBombTypes", "standard");
		// Split keeps empty pieces, so the trailing comma that UpdateStatus writes leaves one
		// empty entry at the end.
		string[] boughtBombTypes = playerPrefBought.Split(new char[] {','});
		for(int i = 0;i < bombTypes.Length;i++)
		{
			bombTypes[i].status = -1;
			foundBought[i] = false;
			if(bombTypes[i].unlockLevel <= PlayerPrefs.GetInt("rank"))
			{
				bombTypes[i].status = 0;
				for(int j = 0;j < boughtBombTypes.Length;j++)
				{
					if(boughtBombTypes[j] == bombTypes[i].id)
					{
						foundBought[i] = true;
						bombTypes[i].status = 1;
					}
				}
			}

			if(foundBought[i])
			{
				// These keys use the type position i and hold effect names; for example "a,b," for
				// bought and "b," for active.
				playerPrefBought = PlayerPrefs.GetString("boughtForBombType"+i, "String.Empty");
				string[] boughtUpgrades = playerPrefBought.Split(new char[] {','});
				playerPrefBought = PlayerPrefs.GetString("upgradesForBombType"+i, string.Empty);
				string[] upgrades = playerPrefBought.Split(new char[] {','});
				for(int j = 0; j < bomb_upgrades[i].Length;j++)
				{
					bomb_upgrades[i][j].status = -1;
					if(bomb_upgrades[i][j].unlockLevel <= PlayerPrefs.GetInt("rank"))
					{
						bomb_upgrades[i][j].status = 0;
						for(int u = 0;u < boughtUpgrades.Length;u++)
						{
							if(boughtUpgrades[u] == bomb_upgrades[i][j].effect)
							{
								bomb_upgrades[i][j].status = 1;
								// The active list has its own index, so the outer loop over
								// boughtUpgrades goes on from this match.
								for(int a = 0;a < upgrades.Length;a++)
								{
									if(upgrades[a] == bomb_upgrades[i][j].effect)
									{
										// An upgrade found in both lists is active. It fills the
										// first activeUpgrades slot with an empty title and adds
										// its perSpawnCost to the type, and setting e to slots
										// ends the search. The slot entries must be non-null,
										// since their titles are read.
										bomb_upgrades[i][j].status = 2;
										for(int e = 0;e < bombTypes[i].slots;e++)
										{
											if(bombTypes[i].activeUpgrades[e].title == string.Empty)
											{
												bombTypes[i].activeUpgrades[e] = bomb_upgrades[i][j];
												bombTypes[i].perSpawnCost += bomb_upgrades[i][j].perSpawnCost;
												e = bombTypes[i].slots;
											}
										}
									}
								}
							}
						}
					}
				}
			}
			else
			{
				for(int j = 0; j < bomb_upgrades[i].Length;j++)
				{
					bomb_upgrades[i][j].status = -1;
				}
			}
		}
	}

    /// <summary>
    /// Owned types first move locked upgrades that are now within rank to unbought. Each effect
    /// with status 1 or 2 goes to the bought list, and status 2 also goes to the active list, each
    /// followed by a comma.
    /// </summary>
    public void UpdateStatus ()
    {
        string playerPrefBought = string.Empty;
        for(int i = 0;i < bombTypes.Length;i++)
        {
            string boughtUpgrades = string.Empty;
            string activeUpgrades = string.Empty;
            if(bombTypes[i].status > 0)
            {
                playerPrefBought += bombTypes[i].id + ",";
                for(int u = 0; u < bomb_upgrades[i].Length;u++)
                {
                    if(bomb_upgrades[i][u].unlockLevel <= PlayerPrefs.GetInt("rank") && bomb_upgrades[i][u].status == -1) bomb_upgrades[i][u].status = 0; 
                }
            }

            for(int u = 0; u < bomb_upgrades[i].Length;u++)
            {
                
                if(bomb_upgrades[i][u].status>0)
                {
                    boughtUpgrades += bomb_upgrades[i][u].effect+",";
                    if(bomb_upgrades[i][u].status > 1)
                        activeUpgrades += bomb_upgrades[i][u].effect+",";
                }
            }
            PlayerPrefs.SetString("boughtForBombType"+i, string.Empty + boughtUpgrades);
            PlayerPrefs.SetString("upgradesForBombType"+i, string.Empty + activeUpgrades);
        }
        PlayerPrefs.SetString("boughtBombTypes", playerPrefBought);
    }

    /// <summary>
    /// Counts the upgrades with status 2, and canAddBombUpgrade allows one more while this count is
    /// below slots; for example, 2 active with 2 slots gives false.
    /// </summary>
    public int getActiveForBombType(int type)
    {
        int counter = 0;
        for(int i = 0;i < bomb_upgrades[type].Length;i++)
        {
            if(bomb_upgrades[type][i].status == 2) counter++;
        }
        return counter;
    }

    public bool canAddBombUpgrade(int type)
	{
		return (getActiveForBombType(type) < bombTypes[type].slots);
	}

    public UpgradeItem getBombUpgrade(int type, int upgradeID)
    {
        return bomb_upgrades[type][upgradeID];
    }

    public UpgradeType getBombType(int type)
    {
        return bombTypes[type];
    }
}
