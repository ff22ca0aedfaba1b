using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;	// Allows us to use SceneManager

public class loadingSplash : MonoBehaviour 
{
	 public Image LoadingBar;     
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	    // Each frame closes 0.75*deltaTime of the gap to full; at 60fps about 1.25%.
	    LoadingBar.fillAmount =	Mathf.Lerp(LoadingBar.fillAmount, 1f, Time.deltaTime * 0.75f);        	
	}

}
