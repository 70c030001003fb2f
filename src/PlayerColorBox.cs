using UnityEngine;

/// <summary>
/// Colour label of a flying piece, checked against the colorName of the ColorBox it hits.
/// </summary>
public class PlayerColorBox : MonoBehaviour
{

    public string colorName;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
