/*
 * Shows a tutorial panel whose scale_area child follows the main camera's zoom, and on click hides
 * it and reveals its dependent panel.
 */
using UnityEngine;
using System.Collections;

public class Tutorial_Extra : MonoBehaviour
{
    public bool is_dependent;
    public GameObject dependent;
    void Awake()
    {
        if(!is_dependent)
        {
            // A missing tutorial key reads as 1, so panels show by default; dependent panels start
            // hidden until another panel's click enables them.
            if(PlayerPrefs.GetInt("tutorial", 1) == 1)
                gameObject.SetActive(true);
            else
                gameObject.SetActive(false);
        }
        else
            gameObject.SetActive(false);

    }
    void OnEnable()
    {
        StartCoroutine("TextScalar");
    }
    IEnumerator TextScalar()
    {
        Transform content = transform.Find("content");
        while(true)
        {
            // The scale is orthographicSize/4, so a size of 8 gives a scale of 2.
            content.transform.Find("scale_area").localScale = new Vector3(Camera.main.orthographicSize/4, Camera.main.orthographicSize/4, 1);
            yield return null;
        }
    }
    void OnMouseUpAsButton()
    {
        if(dependent != null)
        {
            dependent.SetActive(true);
        }
        StopCoroutine("TextScalar");
        gameObject.SetActive(false);
    }
    void Start()
    {
    }
    void Update()
    {
    }
}
