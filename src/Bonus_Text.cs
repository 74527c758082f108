/*
 * Pops up a label and then removes it. Start sets the scale to start_scale and starts BonusAnim,
 * which needs the child "text" TextMesh that Start has just found. BonusAnim grows the object
 * toward grow_scale for grow_time seconds, then shrinks it toward shrink_scale for shrink_time
 * seconds while fading the text and its "bg" child together, and finally destroys the object.
 */
using UnityEngine;

[System.Serializable]
public class Bonus_Text : MonoBehaviour
{
    private TextMesh text;
    public Vector3 start_scale = new Vector3(0.75f, 0.75f, 1);
    public float grow_time = 0.5f;
    public Vector3 grow_scale = new Vector3(1.2f, 1.2f, 1);
    public float shrink_time = 1;
    public Vector3 shrink_scale = new Vector3(0.05f, 0.05f, 1);

    public virtual void Start()
    {
        text = (TextMesh)transform.Find("text").GetComponent(typeof(TextMesh));
        this.transform.localScale = start_scale;
        StartCoroutine(BonusAnim());
    }

    public virtual System.Collections.IEnumerator BonusAnim()
    {
        Vector3 v = Vector3.zero;
        MeshRenderer bg = (MeshRenderer)text.transform.Find("bg").GetComponent(typeof(MeshRenderer));
        float t = 0;
        while (t < grow_time)
        {
            // smoothTime equals the phase length, so the scale usually has not reached grow_scale
            // when the loop ends. The shared velocity v carries over into the shrink phase.
            this.transform.localScale = Vector3.SmoothDamp(this.transform.localScale, grow_scale, ref v, grow_time, Mathf.Infinity, Time.deltaTime);
            yield return null;
            t += Time.deltaTime;
        }
        t = 0;
        while (t < shrink_time)
        {
            this.transform.localScale = Vector3.SmoothDamp(this.transform.localScale, shrink_scale, ref v, shrink_time, Mathf.Infinity, Time.deltaTime);
            // Alpha falls linearly with time; with shrink_time 1, at t = 0.25 it is 0.75.
            float a = Mathf.Lerp(1, 0, t / shrink_time);
            Color textColor = text.color;
            textColor.a = a;
            text.color = textColor;
            Color bgColor = bg.material.color;
            bgColor.a = text.color.a;
            bg.material.color = bgColor;
            yield return null;
            t += Time.deltaTime;
        }

        Destroy(this.gameObject);
    }
}
