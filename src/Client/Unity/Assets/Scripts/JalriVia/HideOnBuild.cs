using UnityEngine;

public class HideOnBuild : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
        gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
