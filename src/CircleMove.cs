using UnityEngine;

using UnityEngine.UI;

public class CircleMove : MonoBehaviour
{

    public float speed;

    public GameObject slider;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
            speed = slider.GetComponent<Slider>().value;

        // Direction 0 means no button is held, so the ring stays still.
        if(PlayerPrefs.GetInt("CircleDirection") != 0){
            if(PlayerPrefs.GetInt("CircleDirection") == 1){
                // The slider value sets the rotation in degrees per frame; 1 turns it one way, -1
                // the other.
                transform.Rotate(Vector3.forward * speed);
            }else if(PlayerPrefs.GetInt("CircleDirection") == -1){
                transform.Rotate(-(Vector3.forward * speed));
            }
        }
    }
}
