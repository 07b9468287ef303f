/*
 * Runs a timed roulette: it hides the gun icon, shows the rolling object for timeRoll seconds,
 * then adds the end object for timeEnd seconds. Finally it restores the icon and deactivates
 * itself. SetGunIconObject must be called before PlayRoulette.
 */
using UnityEngine;
using System.Collections;

public class SponsorBattleRoulette : MonoBehaviour 
{
    public GameObject objectRoll;
    public GameObject objectEnd;

    public float timeRoll;
    public float timeEnd;
	
	GameObject _gunIcon;

    public void SetGunIconObject(GameObject gunIcon)
    {
        _gunIcon = gunIcon;
    }

    public void PlayRoulette()
    {
        StartCoroutine(_PlayRoulette());
    }

    IEnumerator _PlayRoulette()
    {
        _gunIcon.SetActive(false);

        objectRoll.SetActive(true);
        objectEnd.SetActive(false);

        yield return new WaitForSeconds(timeRoll);

        objectEnd.SetActive(true);

        yield return new WaitForSeconds(timeEnd);

        _gunIcon.SetActive(true);
        gameObject.SetActive(false);
        
    }
}
