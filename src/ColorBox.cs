using UnityEngine;

/// <summary>
/// Colour label of a ring segment, compared with PlayerColorBox.colorName by exact string equality.
/// </summary>
public class ColorBox : MonoBehaviour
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
