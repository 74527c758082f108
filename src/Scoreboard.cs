/*
 * Scores broken ores with two multipliers: combo counts breaks less than a second apart, and
 * bonus_combo counts back-to-back breaks of ores with the same name. Ore.SelfDestruct calls
 * BrokeOre, Update counts the combo window down, and ApplyRoundScore writes the round's results to
 * PlayerPrefs.
 */
using UnityEngine;

[System.Serializable]
public class Scoreboard : MonoBehaviour {
	
	public int score ;
	public int highScore ;

	private int combo ;
	private int bonus_combo ;
	private string last_break ;
	private float combo_timer;
	
	public Transform local_audio;
	public AudioClip streak_sound;
	public AudioClip combo_sound;
	
	public int xp;
	public int round_xp;
	
	public int money;
	public int round_money;
	public int rank;
	
	public Transform combo_text;
	
	private Game_Manager manager;
	
	// Use this for initialization
	public void  Start () {
		
		manager = (Game_Manager) GameObject.FindWithTag("Manager").GetComponent(typeof(Game_Manager));
		
		// Each level keeps its own high score under the level name plus "score".
		highScore = PlayerPrefs.GetInt(Application.loadedLevelName+"score", 0);
		score = 0;
		combo = 1;
		bonus_combo = 0;
		last_break = null;
		combo_timer = 0.0f;
		
		money = PlayerPrefs.GetInt("money",0);
		xp = PlayerPrefs.GetInt("xp",0);
		rank = PlayerPrefs.GetInt("rank",0);
		
		round_money = 0;
		round_xp = 0;
		
	}
	
	public void Refresh() {
		money = PlayerPrefs.GetInt("money",0);
		
		
	}
	
	public void  Update () {
		// When the timer drops below zero, combo resets to 1; the negative timer then stops
		// BrokeOre from counting further combos.
		if(combo_timer > 0.0f) {
			combo_timer -= Time.deltaTime;
			if(combo_timer < 0.0f) combo = 1;
		}
	}
	
	public void BrokeOre ( GameObject ore  ){
		Transform sound;
		
		// Combo sound pitch rises by 0.05 per step, starting at 1 for a combo of 2.
		if(combo_timer > 0.0f) {
			combo += 1;
			sound = (Instantiate(local_audio,transform.position,Quaternion.identity) as Transform);
			sound.audio.clip = combo_sound;
			sound.audio.volume = PlayerPrefs.GetFloat("SFX_Volume", 1);
			sound.audio.pitch = 1+0.05f*(combo-2);
			sound.audio.Play();
		
			((Time_Destruct) sound.gameObject.GetComponent(typeof(Time_Destruct))).Destruct(sound.audio.clip.length);
		}
		
		// Matching by name means a streak is a run of ores with the same object name, whatever the
		// time between breaks.
		if(ore.name == last_break) {
			bonus_combo +=1;
			sound = (Instantiate(local_audio,transform.position,Quaternion.identity) as Transform);
			sound.audio.clip = streak_sound;
			sound.audio.volume = PlayerPrefs.GetFloat("SFX_Volume", 1);
			sound.audio.pitch = 1+0.05f*(bonus_combo-1);
			sound.audio.Play();
		
			((Time_Destruct) sound.gameObject.GetComponent(typeof(Time_Destruct))).Destruct(sound.audio.clip.length);
		}
		else bonus_combo = 0;
		
		// The label shows the total multiplier; its z shifts slightly with the multiplier so a
		// larger label draws at a different depth.
		if(combo+bonus_combo>1) {
			Transform ctext = (Transform) Instantiate(combo_text,ore.transform.position+new Vector3(0,-0.5f,0.5f+0.01f*(combo+bonus_combo)),Quaternion.identity);
			(ctext.gameObject.GetComponentInChildren(typeof(TextMesh)) as TextMesh).text = "x"+(combo+bonus_combo);
		}	
		
		// Example: two ores named alike broken within a second, point_value 20: the second has
		// combo 2 and bonus 1, so value 60, score +60, round_xp and round_money +6.
		int value = (ore.GetComponent(typeof(Ore)) as Ore).point_value * (combo+bonus_combo);
		score+=value;
		round_xp = (int)(round_xp + Mathf.Round(0.1f*value));
		round_money = (int)(round_money + Mathf.Round(0.1f*value));
		
		// Restarting the manager's animation with a tenth of the value.
		manager.StopCoroutine("CashChangeAnimation");
		manager.StartCoroutine("CashChangeAnimation",(int)Mathf.Round(0.1f*value));
		
		last_break = ore.name;
		// Each break opens a fresh one-second window for the next combo.
		combo_timer = 1.0f;
		
	}
	
	public void ApplyRoundScore (){
		// Saves only when the high score is beaten; xp and money then gain the round's amounts
		// minus a tenth of the old high score, e.g. highScore 500, xp 1000, round_xp 80 saves
		// 1030.
		if(score > highScore) {
			
			PlayerPrefs.SetInt(Application.loadedLevelName+"score",score);
			PlayerPrefs.SetInt("xp",(int)Mathf.Round(xp+round_xp-(highScore*0.1f)));
			PlayerPrefs.SetInt("money",(int)Mathf.Round(money+round_money-(highScore*0.1f)));
		}
	}
	
	
}
