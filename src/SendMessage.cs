/*
 * On Start, sends the named message once, with this GameObject as the argument, to either the
 * GameManager object or target.
 */
using UnityEngine;
using Singleton;

public class SendMessage : MonoBehaviour {
    public GameObject target;
    public string message;
    public bool toGameManager;

    void Start()
    {
        if (toGameManager)
        {
            Singleton<GameManager>.Instance.SendMessage(message, this.gameObject);
        }
        else
        {
            // target must be assigned when toGameManager is false.
            target.SendMessage(message, this.gameObject);
        }
    }
}
