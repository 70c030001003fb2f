/*
 * Runs one round of the game. The shared score is kept in PlayerPrefs under "Count": Start resets
 * it, AutoMove adds to it, and Update shows it every frame. play shows the button panel and spawns
 * the first piece after one second. Each correct hit calls createPlayers for the next piece, while
 * a mismatch calls showGameOverScreen, which records the high score and then shows an ad. The
 * sound preference under "Sound" (0 on, 1 muted) controls every clip played. The leaderboard
 * methods sign in to Google Play Games and post the stored high score.
 */
using System.Collections;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManageScript : MonoBehaviour
{
    public Transform spawnPoint;

    public Transform parentPlayer;

    /// <summary>
    /// Piece prefabs, chosen by the number instantiatePlayer receives (1 for sprite1, and so on).
    /// </summary>
    public GameObject sprite1;
    public GameObject sprite2;
    public GameObject sprite3;
    public GameObject sprite4;
    public GameObject sprite5;
    public GameObject sprite6;
    public GameObject sprite7;
    public GameObject sprite8;
    public GameObject sprite9;
    public GameObject sprite10;

    public GameObject playBg;

    public GameObject gameoverbg;

    public GameObject buttonPanel;

    /// <summary>
    /// Textures that backgroundHandle picks from by index.
    /// </summary>
    public Texture[] background;

    public GameObject backgroudnHolder;

    public AudioClip createPlayerSound;

    public AudioClip effectSound;

    public AudioClip vibrationSound;


    public GameObject mainScoreShow;

    public GameObject gameOverScoreShow;

    public GameObject highScoreShow;

    public GameObject hint;

    public Sprite soundOn;
    public Sprite soundOff;

    public GameObject soundButton;

    public GameObject soundManagerObj;

    // Start is called before the first frame update

    void Start()
    {

        // Every scene load, including the reload done by playAgain, starts the score at zero, so
        // the first piece moves at the slowest tier.
        PlayerPrefs.SetInt("Count", 0);
        mainScoreShow.GetComponent<Text>().text = "0";

        // Applies the saved sound preference to the button sprite and the sound object before the
        // first frame.
        soundManager();


    }

    // Update is called once per frame
    void Update()
    {
        // Reads the score each frame because AutoMove writes it straight to PlayerPrefs and never
        // calls this class about it. The hint hides once the first point is scored.
        mainScoreShow.GetComponent<Text>().text = PlayerPrefs.GetInt("Count").ToString();
        if(PlayerPrefs.GetInt("Count") > 0){
            hint.SetActive(false);
        }
    }

    /// <summary>
    /// Waits one second after play before the first piece appears.
    /// </summary>
    IEnumerator createInterval(){
        yield return new WaitForSeconds(1f);
        createPlayers();
    }
    /// <summary>
    /// Random.Range with int arguments leaves out the upper bound, so temp is 1 to 9. The spawn
    /// sound plays only when Sound is 0, and any other value stays silent.
    /// </summary>
    public void createPlayers(){
        int temp = Random.Range(1,10);
        instantiatePlayer(temp);

        if(PlayerPrefs.GetInt("Sound") == 0){
            GetComponent<AudioSource>().PlayOneShot(createPlayerSound);
        }else  if(PlayerPrefs.GetInt("Sound") == 1){
            
        }
    }

    public void showGameOverScreen(){
        // Starts the coroutine by its string name, so the name must match showGameOverTimer
        // exactly.
        StartCoroutine("showGameOverTimer");
    }

    /// <summary>
    /// One second after the mismatch, the panel appears and the scores are filled in. One more
    /// second passes before an ad is shown, and ADS.showAds shows it only if one is ready.
    /// </summary>
    IEnumerator showGameOverTimer(){
        yield return new WaitForSeconds(1f);
        gameoverbg.SetActive(true);
        gameOverJobs();
        yield return new WaitForSeconds(1f);
        ADS.showAds();

    }

    /// <summary>
    /// Hides the start and game-over panels, shows the controls, and starts the delayed first
    /// spawn.
    /// </summary>
    public void play(){
        playBg.SetActive(false);
        gameoverbg.SetActive(false);
        buttonPanel.SetActive(true);
        StartCoroutine("createInterval");

    }

    public void playAgain(){
        // Reloading the "main" scene rebuilds every object, so Start runs again and the score
        // resets.
        SceneManager.LoadSceneAsync("main");
    }

    /// <summary>
    /// Each branch clones its prefab at spawnPoint, puts it under parentPlayer, and then sets its
    /// local scale to spawnPoint's scale minus 0.1 on each axis; for example, a scale of 1 becomes
    /// 0.9. A number outside 1–10 spawns nothing.
    /// </summary>
    public void instantiatePlayer(int temp){
        if(temp == 1){
            GameObject tempPlayer = Object.Instantiate(sprite1, spawnPoint.position, spawnPoint.rotation);

            tempPlayer.gameObject.transform.parent = parentPlayer.transform;

            tempPlayer.gameObject.GetComponent<Transform>().localScale = new Vector3(
                spawnPoint.transform.localScale.x - 0.1f,
                spawnPoint.transform.localScale.y - 0.1f,
                spawnPoint.transform.localScale.z- 0.1f
            );
        }  else if(temp == 2){
            GameObject tempPlayer = Object.Instantiate(sprite2, spawnPoint.position, spawnPoint.rotation);

            tempPlayer.gameObject.transform.parent = parentPlayer.transform;

            tempPlayer.gameObject.GetComponent<Transform>().localScale = new Vector3(
                spawnPoint.transform.localScale.x - 0.1f,
                spawnPoint.transform.localScale.y - 0.1f,
                spawnPoint.transform.localScale.z- 0.1f
            );

        }else if(temp == 3){
            GameObject tempPlayer = Object.Instantiate(sprite3, spawnPoint.position, spawnPoint.rotation);

            tempPlayer.gameObject.transform.parent = parentPlayer.transform;

            tempPlayer.gameObject.GetComponent<Transform>().localScale = new Vector3(
                spawnPoint.transform.localScale.x - 0.1f,
                spawnPoint.transform.localScale.y - 0.1f,
                spawnPoint.transform.localScale.z- 0.1f
            );

        }else if(temp == 4){
            GameObject tempPlayer = Object.Instantiate(sprite4, spawnPoint.position, spawnPoint.rotation);

            tempPlayer.gameObject.transform.parent = parentPlayer.transform;

            tempPlayer.gameObject.GetComponent<Transform>().localScale = new Vector3(
                spawnPoint.transform.localScale.x - 0.1f,
                spawnPoint.transform.localScale.y - 0.1f,
                spawnPoint.transform.localScale.z- 0.1f
            );
        }else if(temp == 5){
            GameObject tempPlayer = Object.Instantiate(sprite5, spawnPoint.position, spawnPoint.rotation);

            tempPlayer.gameObject.transform.parent = parentPlayer.transform;

            tempPlayer.gameObject.GetComponent<Transform>().localScale = new Vector3(
                spawnPoint.transform.localScale.x - 0.1f,
                spawnPoint.transform.localScale.y - 0.1f,
                spawnPoint.transform.localScale.z- 0.1f
            );
        }else if(temp == 6){
            GameObject tempPlayer = Object.Instantiate(sprite6, spawnPoint.position, spawnPoint.rotation);

            tempPlayer.gameObject.transform.parent = parentPlayer.transform;

            tempPlayer.gameObject.GetComponent<Transform>().localScale = new Vector3(
                spawnPoint.transform.localScale.x - 0.1f,
                spawnPoint.transform.localScale.y - 0.1f,
                spawnPoint.transform.localScale.z- 0.1f
            );
        }else if(temp == 7){
            GameObject tempPlayer = Object.Instantiate(sprite7, spawnPoint.position, spawnPoint.rotation);

            tempPlayer.gameObject.transform.parent = parentPlayer.transform;

            tempPlayer.gameObject.GetComponent<Transform>().localScale = new Vector3(
                spawnPoint.transform.localScale.x - 0.1f,
                spawnPoint.transform.localScale.y - 0.1f,
                spawnPoint.transform.localScale.z- 0.1f
            );
        }else if(temp == 8){
            GameObject tempPlayer = Object.Instantiate(sprite8, spawnPoint.position, spawnPoint.rotation);

            tempPlayer.gameObject.transform.parent = parentPlayer.transform;

            tempPlayer.gameObject.GetComponent<Transform>().localScale = new Vector3(
                spawnPoint.transform.localScale.x - 0.1f,
                spawnPoint.transform.localScale.y - 0.1f,
                spawnPoint.transform.localScale.z- 0.1f
            );
        }else if(temp == 9){
            GameObject tempPlayer = Object.Instantiate(sprite9, spawnPoint.position, spawnPoint.rotation);

            tempPlayer.gameObject.transform.parent = parentPlayer.transform;

            tempPlayer.gameObject.GetComponent<Transform>().localScale = new Vector3(
                spawnPoint.transform.localScale.x - 0.1f,
                spawnPoint.transform.localScale.y - 0.1f,
                spawnPoint.transform.localScale.z- 0.1f
            );
        }else if(temp == 10){
            GameObject tempPlayer = Object.Instantiate(sprite10, spawnPoint.position, spawnPoint.rotation);

            tempPlayer.gameObject.transform.parent = parentPlayer.transform;

            tempPlayer.gameObject.GetComponent<Transform>().localScale = new Vector3(
                spawnPoint.transform.localScale.x - 0.1f,
                spawnPoint.transform.localScale.y - 0.1f,
                spawnPoint.transform.localScale.z- 0.1f
            );
        }
    }

    public void backgroundHandle(){
        // Random.Range(1,6) yields 1 to 5, which maps to indices 0 to 4, so the array needs at
        // least five textures.
        int temp = Random.Range(1,6);
        if(temp == 1){
            backgroudnHolder.GetComponent<RawImage>().texture = background[0];
        }else if(temp == 2){
            backgroudnHolder.GetComponent<RawImage>().texture = background[1];
        }else if(temp == 3){
            backgroudnHolder.GetComponent<RawImage>().texture = background[2];
        }else if(temp == 4){
            backgroudnHolder.GetComponent<RawImage>().texture = background[3];
        }else if(temp == 5){
            backgroudnHolder.GetComponent<RawImage>().texture = background[4];
        }else if(temp == 6){
            backgroudnHolder.GetComponent<RawImage>().texture = background[5];
        }
    }

    /// <summary>
    /// Same Sound rule as createPlayers: only 0 plays the clip.
    /// </summary>
    public void playEffectSound(){
         if(PlayerPrefs.GetInt("Sound") == 0){
            GetComponent<AudioSource>().PlayOneShot(effectSound);
        }else  if(PlayerPrefs.GetInt("Sound") == 1){
            
        }
    }

    /// <summary>
    /// Plays vibrationSound as an audio clip, and only when Sound is 0.
    /// </summary>
    public void playVibration(){
        if(PlayerPrefs.GetInt("Sound") == 0){
            GetComponent<AudioSource>().PlayOneShot(vibrationSound);
        }else  if(PlayerPrefs.GetInt("Sound") == 1){
            
        }
    }

    /// <summary>
    /// A HighScore that was never saved reads as 0. For example, with HighScore 5 and Count 8, it
    /// stores 8 and both labels show 8. With Count 3, the labels show 3 and 5.
    /// </summary>
    public void gameOverJobs(){

        int highscore = PlayerPrefs.GetInt("HighScore");
        if(highscore < PlayerPrefs.GetInt("Count")){
            PlayerPrefs.SetInt("HighScore", PlayerPrefs.GetInt("Count"));
            highscore =  PlayerPrefs.GetInt("HighScore");
        }else{

        }
        gameOverScoreShow.GetComponent<Text>().text = PlayerPrefs.GetInt("Count").ToString();
        highScoreShow.GetComponent<Text>().text = highscore.ToString();
    }

    /// <summary>
    /// Switches between 0 and 1; any other stored value is left as it is. It then refreshes the
    /// button and sound object.
    /// </summary>
    public void soundOnOff(){
        int temp = PlayerPrefs.GetInt("Sound");

        if(temp == 0){
            PlayerPrefs.SetInt("Sound", 1);
        }else if(temp == 1){
            PlayerPrefs.SetInt("Sound", 0);
        }

        soundManager();
    }

    /// <summary>
    /// A value of 0 shows the on sprite and turns soundManagerObj on, and 1 shows the off sprite
    /// and turns it off. Any other value changes neither.
    /// </summary>
    public void soundManager(){
        int temp = PlayerPrefs.GetInt("Sound");

        if(temp == 0){
            soundButton.GetComponent<Image>().sprite = soundOn;
            soundManagerObj.SetActive(true);
            
        }else if(temp == 1){
            soundButton.GetComponent<Image>().sprite = soundOff;
            soundManagerObj.SetActive(false);
        }
    }

    public void rating(){
        // Opens a store listing through Application.OpenURL.
        Application.OpenURL("market://details?id=com.example.colorcircle");
    }

    public void moreGame(){
        Application.OpenURL("market://details?id=com.example.musicplayer");
    }


    // Leaderboard...

    public void AuthenticateUser() {

// The configuration is passed to InitializeInstance before Activate so the platform uses it.
PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
PlayGamesPlatform.InitializeInstance(config);

        PlayGamesPlatform.Activate();
        // After a successful sign-in, the saved high score is posted, and a successful post then
        // opens the leaderboard.
        Social.localUser.Authenticate((bool success) => {
            if (success) {
                Debug.Log("Logged in to Google Play Games Services");

                PostToLeaderboard(PlayerPrefs.GetInt("HighScore"));
            } else {
                Debug.LogError("Unable to sign in to Google Play Games Services");
            }
        });
    }

        public static void PostToLeaderboard(int newScore) {
        // The leaderboard UI opens only after the score has been posted successfully.
        Social.ReportScore(newScore, "YOUR_LEADERBOARD_ID", (bool success) => {
            if (success) {
                Debug.Log("Posted new score to leaderboard");
                ShowLeaderboardUI();
            } else {
                Debug.LogError("Unable to post new score to leaderboard");
            }
        });
    }

    public static void ShowLeaderboardUI() {
        // Uses PlayGamesPlatform.Instance, which AuthenticateUser configures and activates.
        PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
    }

}
