using UnityEngine;

/// <summary>
/// Unlocks the city map button once ten levels recorded under the ForestLevelsCompleted key are
/// done.
/// </summary>
public class City_MAP_active : MonoBehaviour {

	public GameObject lockki; // locker
	/// <summary>
	/// Left empty. The unlock check runs in OnEnable so it repeats every time the object is
	/// enabled.
	/// </summary>
	void Awake() {
		
		
	}
	
	// Use this for initialization
	void OnEnable() {
		
		
		// if they have completed lvls 1-x, activate collider, otherwise keep locked
		
		if (PlayerPrefs.HasKey("ForestLevelsCompleted") && PlayerPrefs.GetInt("ForestLevelsCompleted")>=10){
			
			lockki.SetActive(false); //always explicitly set this, or button starts disabled
			GetComponent<UnityEngine.UI.Button>().interactable=true;
			// Needs an Animator on the first child with a "flashMap" bool parameter.
			transform.GetChild(0).GetComponent<Animator>().SetBool("flashMap", true);
		}

	}
	
	
	void Start () {
		
	}
	
	

}
