using UnityEngine;

using System.Collections;

public class FadeEffect : MonoBehaviour
{
    public float time;
    Animation anim;

    void Start()
    {
        anim = GetComponent<Animation>();
    }

    void OnEnable()
    {
        // Runs on every enable, so showing the object again restarts the hide timer.
        StartCoroutine(DisableThis());
    }

    IEnumerator DisableThis()
    {

        yield return new WaitForSeconds(time);
        gameObject.SetActive(false);
        //deactivate this object after the end of fade animation
    }
}
