/*
 * Each physics step starts a coroutine that waits one second and then loads scene index 1.
 */
using UnityEngine;
using System.Collections;

public class SplashScreen : MonoBehaviour {

    void  FixedUpdate (){
        StartCoroutine(Continue());
	}
	
    IEnumerator Continue (){
        yield return new WaitForSeconds (1);
        Application.LoadLevel(1);
    }
}
