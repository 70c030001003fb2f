using UnityEngine;
using UnityEngine.Advertisements;

public class ADS : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Shows an ad only when one is ready; otherwise the call does nothing.
    /// </summary>
    public static void showAds(){
        if(Advertisement.IsReady()){
			Advertisement.Show();
		}
    }
}
