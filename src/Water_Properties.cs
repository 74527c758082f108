using UnityEngine;

[System.Serializable]
public class Water_Properties : MonoBehaviour {

	public float current;
	private Transform currentObj;
	
	// Use this for initialization
	public virtual void Start () {
		//for the moving water
		if(current != 0){
			// A nonzero current shows the WaterCurrents child and hides WaterIdle; both children
			// must exist or Start throws.
			currentObj = transform.FindChild("WaterCurrents").transform;
			transform.FindChild("WaterCurrents").gameObject.SetActive(true);
			transform.FindChild("WaterIdle").gameObject.SetActive(false);
			if(current > 0){
				// The particle children are optional, so a missing one is swallowed on its own and
				// the others are still toggled.
				try{ transform.FindChild("Particles_Right").gameObject.SetActive(true); }catch(System.Exception ){}
				try{ transform.FindChild("Particles_Left").gameObject.SetActive(false); }catch(System.Exception ){}
				try{ transform.FindChild("Particles_Still").gameObject.SetActive(false); }catch(System.Exception ){}
			}
			else{
				try{ transform.FindChild("Particles_Left").gameObject.SetActive(true); }catch(System.Exception ){}
				try{ transform.FindChild("Particles_Right").gameObject.SetActive(false); }catch(System.Exception ){}
				try{ transform.FindChild("Particles_Still").gameObject.SetActive(false); }catch(System.Exception ){}
			}
			
		}
		else{
			transform.FindChild("WaterCurrents").gameObject.SetActive(false);
			transform.FindChild("WaterIdle").gameObject.SetActive(true);
			try {
				transform.FindChild("Particles_Still").gameObject.SetActive(true);
				transform.FindChild("Particles_Right").gameObject.SetActive(false);
				transform.FindChild("Particles_Left").gameObject.SetActive(false);
			}catch(System.Exception ){}
			//set the depth to the right size
			currentObj = transform.FindChild("WaterIdle").transform;
			// Sets local x so the idle mesh's x matches its world depth ratio, e.g. child z 4
			// under parent z 2 gives x 2.
			float zScale = currentObj.lossyScale.z / gameObject.transform.lossyScale.z;
			Vector3 temp = currentObj.localScale;
			currentObj.localScale = new Vector3(zScale, temp.y, temp.z);

			
		}
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// Spin rate follows current, e.g. current 2 turns 6 degrees per second, with reversed sign
		// for negative currents.
		if(current != 0)
			currentObj.Rotate(new Vector3(0, current*Time.deltaTime*3 , 0));
		else
			currentObj.Rotate(new Vector3(0, 3*Time.deltaTime , 0));
	}
	/// <summary>
	/// Only the x axis carries flow; the sign gives direction.
	/// </summary>
	public virtual Vector3 getCurrent(){
		return new Vector3 (current, 0, 0);
	}
}
