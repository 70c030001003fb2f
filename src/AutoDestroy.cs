using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AutoDestroy : MonoBehaviour
{

    public float time;

    // Start is called before the first frame update
    void Start()
    {
        // Removes this object after the configured number of seconds.
        StartCoroutine("destroySelf");
    }

    IEnumerator destroySelf(){
        yield return new WaitForSeconds(time);
        Destroy(gameObject);
    }
}
