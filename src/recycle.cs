using UnityEngine;

/// <summary>
/// Add-on part with no behaviour of its own here; it holds no settings.
/// </summary>
[System.Serializable]
public class recycle : MonoBehaviour {

	// Use this for initialization
	public virtual void Start () {
	}
}
