/*
 * Each AnimasyonKontrol call restarts the "Roll" state from its start and flips the "Test" bool,
 * which Start sets to false.
 */
using UnityEngine;

public class SinyalKontrol : MonoBehaviour {

	// Use this for initialization
	void Start () {
        GetComponent<Animator>().SetBool("Test", false);
	
	}

    public void AnimasyonKontrol()
    {
        GetComponent<Animator>().Play("Roll",-1,0);
        if (GetComponent<Animator>().GetBool("Test") == false)
        {
            GetComponent<Animator>().SetBool("Test", true);
        }
        else
        {
            GetComponent<Animator>().SetBool("Test", false);
        }
    }

}
