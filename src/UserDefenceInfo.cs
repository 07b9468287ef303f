/*
 * Toggles between the challenge's character and car state panels, showing at most one at a time.
 * Init loads both panels from the local user's challenge info for the given index and hides them.
 * Each Show method hides both panels if its own is already open; otherwise it opens its own and
 * hides the other.
 */
using UnityEngine;
using MasterData;

public class UserDefenceInfo : MonoBehaviour
{
    public CharacterStateUI characterState;
    public CarStateUI carState;
    /////////////////////////////////////////////

    public void Init(uint challengeIndex)
    {
        WASObject_ChellengeInfo info = LocalUserData.Instance.GetChallengeInfo(challengeIndex);
        characterState.Init(info.challenge_character);
        carState.Init(info.challenge_car);

        carState.gameObject.SetActive(false);
        characterState.gameObject.SetActive(false);
    }

    public void ShowCharacterStateUI()
    {
        if (characterState.gameObject.activeSelf)
        {
            carState.gameObject.SetActive(false);
            characterState.gameObject.SetActive(false);
        }
        else
        {
            carState.gameObject.SetActive(false);
            characterState.gameObject.SetActive(true);
        }
    }

    public void ShowCarStateUI()
    {
        if (carState.gameObject.activeSelf)
        {
            carState.gameObject.SetActive(false);
            characterState.gameObject.SetActive(false);
        }
        else
        {
            carState.gameObject.SetActive(true);
            characterState.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Switches the game zone to Car and does not touch either panel.
    /// </summary>
    public void test()
    {
        mfSceneManager.Instance.ChangeGameZone(GAME_ZONE_TYPE.Car, null);
    }
}
