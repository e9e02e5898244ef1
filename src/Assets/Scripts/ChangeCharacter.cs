using UnityEngine;

public class ChangeCharacter : MonoBehaviour
{
    public GameObject characterOld;
    public GameObject characterNew;
    public GameObject portal;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Enter swaps the new character in for the old one and reveals the portal.
        if(Input.GetKeyDown(KeyCode.Return))
        {
            characterNew.SetActive(true);
            characterOld.SetActive(false);
            portal.SetActive(true);
        }    
    }
}
