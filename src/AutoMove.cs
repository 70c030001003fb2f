/*
 * Moves a spawned piece along a random direction, at a speed chosen from the score stored under
 * the PlayerPrefs key "Count". It resolves its first contact with a ColorBox. If the colorName
 * values match, the score goes up and GameManageScript spawns the next piece. If they differ, the
 * shake animation and the game-over flow start. In both cases the piece destroys itself.
 */
using UnityEngine;

public class AutoMove : MonoBehaviour
{

    public float rotation;

    public float speed;

    public GameObject effect;

    // Start is called before the first frame update
    void Start()
    {
        // Random.Range with int arguments returns 0 to 359, so the piece gets a whole-degree angle
        // around z, and Update's move along local right follows that heading.
        rotation = Random.Range(0,360);
        Vector3 temp = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, rotation);
        transform.eulerAngles = temp;

        // Speed rises in tiers with the score: Count 0 gives 0.7, 1–5 gives 1.5–2, 6–8 gives
        // 2.5–3, 9–11 gives 3.5–3.9, 12–14 gives 3.9–4, and 15 or more gives 4.5. For example,
        // Count 7 picks a random float between 2.5 and 3. A negative Count matches no branch and
        // keeps the inspector value.
        if(PlayerPrefs.GetInt("Count") >= 0 && PlayerPrefs.GetInt("Count") < 1){
            speed = 0.7f;
        }else if(PlayerPrefs.GetInt("Count") >= 1 && PlayerPrefs.GetInt("Count") < 6){
            speed = Random.Range(1.5f, 2f);
        }else if(PlayerPrefs.GetInt("Count") >= 6 && PlayerPrefs.GetInt("Count") < 9){
            speed = Random.Range(2.5f, 3f);
        }else if(PlayerPrefs.GetInt("Count") >= 9 && PlayerPrefs.GetInt("Count") < 12){
            speed = Random.Range(3.5f, 3.9f);
        }else if(PlayerPrefs.GetInt("Count") >= 12 && PlayerPrefs.GetInt("Count") < 15){
            speed = Random.Range(3.9f, 4f);
        } else if(PlayerPrefs.GetInt("Count") >= 15){
            speed = 4.5f;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Moves by speed units every frame without Time.deltaTime, so the pace follows the frame
        // rate.
        transform.Translate(Vector3.right * speed);
    }
    

    void OnTriggerEnter(Collider other) {
        if(other.GetComponent<ColorBox>() != null){
            Debug.Log("Other :          " + other.GetComponent<ColorBox>().colorName);
            Debug.Log("Own :          " + GetComponent<PlayerColorBox>().colorName);
            // Turning the collider off first stops a second trigger from being resolved before
            // Destroy takes effect at the end of the frame.
            GetComponent<BoxCollider>().enabled = false;
            if(other.GetComponent<ColorBox>().colorName == GetComponent<PlayerColorBox>().colorName){
                GameObject game = GameObject.FindGameObjectWithTag("gamemanager");
                game.GetComponent<GameManageScript>().createPlayers();
                game.GetComponent<GameManageScript>().playEffectSound();
                GameObject parent = GameObject.FindGameObjectWithTag("parent");
                GameObject tempEffect = Object.Instantiate(effect, other.transform.position, other.transform.rotation);
                tempEffect.gameObject.transform.parent = parent.gameObject.transform;
                tempEffect.gameObject.GetComponent<Transform>().localScale = new Vector3(1f, 1f, 1f);
                // The score is kept only in PlayerPrefs, which GameManageScript.Update shows and
                // the next piece's Start uses for its speed.
                PlayerPrefs.SetInt("Count", PlayerPrefs.GetInt("Count") + 1);
                Destroy(gameObject);

            }else{
                // On a colour mismatch, turning on the shaker's Animator starts the shake, and the
                // game-over panel follows after GameManageScript's delay.
                GameObject shaker = GameObject.FindGameObjectWithTag("shaker");
                shaker.GetComponent<Animator>().enabled = true;
                GameObject game = GameObject.FindGameObjectWithTag("gamemanager");
                game.GetComponent<GameManageScript>().showGameOverScreen();
                game.GetComponent<GameManageScript>().playVibration();
                Destroy(gameObject);
            }
        }

    }
}
