using UnityEngine;
using UnityEngine.SceneManagement;

public class PortalEntered : MonoBehaviour
{
    public string nextLevel;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Needs a trigger collider. The next level loads only when the touching object's name is
    /// exactly "Portal".
    /// </summary>
    public void OnTriggerEnter(Collider coll)
    {
        if(coll.gameObject.name == "Portal")
        {
            SceneManager.LoadScene(nextLevel);
        }
    }
}
