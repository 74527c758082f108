using UnityEngine;
using System.Collections;

// Drops the chosen bomb type at its own position, bomb_chain bombs per spawn, each paid as it drops.
[System.Serializable]
public class Dispenser : MonoBehaviour
{
	public GameObject[] bomb_prefabs;	// by type: 0 bomb_prefab, 1 Dynamite, 2 Litterbug, 3 WARP_Drum
	public GameObject dispenser_FX;
	public AudioClip Spawn_sound;
	public bool can_spawn = true;
	public int bomb_chain = 1;
	public int bomb_type = 0;
	public float fuse_time = 10;
	public float spawn_delay = 0.1f;	// wait before each bomb, so no two bombs start in the same frame

	public virtual void ChangeBomb(int type)
	{
		bomb_type = type;
	}

	public virtual void SetFuse(float time)
	{
		fuse_time = time;
	}

	public virtual void Spawn()
	{
		if (can_spawn)
			StartCoroutine(Dispense(bomb_type, fuse_time));
	}

	// The chain stops at the first bomb the money does not cover.
	public virtual IEnumerator Dispense(int type, float fuse)
	{
		can_spawn = false;
		GameObject manager = GameObject.FindWithTag("Manager");
		UpgradeList upgradeList = (UpgradeList)manager.GetComponent(typeof(UpgradeList));
		for (int i = 0; i < bomb_chain; i++)
		{
			yield return new WaitForSeconds(spawn_delay);
			int cost = upgradeList.getBombType(type).perSpawnCost;
			if (PlayerPrefs.GetInt("money", 0) < cost)
				break;
			PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money", 0) - cost);
			GameObject bomb = (GameObject)Instantiate(bomb_prefabs[type], transform.position, Quaternion.identity);
			((Bomb_Default)bomb.GetComponent(typeof(Bomb_Default))).Fuse_Time = fuse;
			((Game_Manager)manager.GetComponent(typeof(Game_Manager))).Refresh();
		}
		can_spawn = true;
	}
}
