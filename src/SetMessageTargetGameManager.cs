/*
 * Points the required UIButtonMessage at the GameManager object once on Start, then disables this
 * component.
 */
using UnityEngine;
using Singleton;

[RequireComponent(typeof(UIButtonMessage))]
public class SetMessageTargetGameManager : MonoBehaviour {

	void Start () {

        GetComponent<UIButtonMessage>().target = Singleton<GameManager>.Instance.gameObject;

        enabled = false;
	}
}
