/*
 * Floats a coloured label upward while fading it out, then destroys the label's object.
 */
using UnityEngine;

[RequireComponent(typeof(ObjectLabel))]
[RequireComponent (typeof (GUIText))]
public class GUITextFlow:MonoBehaviour {
	private ObjectLabel objLabel;
	private GUIText guiText;
	public Color color = Color.red;
	public Vector3 posDelta = new Vector3 (0.0f, 0.1f, 0.0f);
	public float alphaDelta = 0.1f;
	void Start () {
		guiText = GetComponent<GUIText> ();
		objLabel = GetComponent<ObjectLabel> ();
		guiText.material.color = color;
	}


	void Update () {
		objLabel.offset += posDelta * Time.deltaTime;
		// Alpha falls by alphaDelta per second. Starting from the default red's alpha of 1 at 0.1
		// per second, the text is destroyed after about ten seconds.
		color.a -= alphaDelta * Time.deltaTime;
		guiText.material.color = color;
		if(color.a <=0)
			Destroy(gameObject);
	}
}
