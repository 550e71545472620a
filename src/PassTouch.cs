using UnityEngine;

public class PassTouch : MonoBehaviour
{
    public AudioClip sound;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void PlaySound()
    {
        
    }
}
