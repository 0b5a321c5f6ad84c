using UnityEngine;

public class OnCollision : MonoBehaviour {
    public GameObject Prompt;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnCollisionEnter(Collision col)
    {
        // Only objects tagged "Player" show the prompt; any other collider is ignored.
        if (col.gameObject.tag == "Player")
        {
            // Activation happens once; later touches leave an already visible prompt alone.
            if (!Prompt.activeInHierarchy)
            {
                Prompt.SetActive(true);
            }
            
        }
    }
}
