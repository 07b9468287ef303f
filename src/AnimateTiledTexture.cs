using UnityEngine;
using System.Collections;

//Attatch this script as a parent to the animated sprite.
internal class AnimateTiledTexture : MonoBehaviour
{
	/// <summary>
	/// The index survives a disable, so the animation resumes at the frame it stopped on.
	/// </summary>
	int index;
	public int columns = 2;
	public int rows = 2;
	public float framesPerSecond = 10f;

	bool reverseY = true;


	void Start()
	{
		PlayTiling();
	}

	void OnEnable()
	{
		PlayTiling();
	}

	void OnDisable()
	{
		StopAllCoroutines();
	}

	void PlayTiling()
	{
		// Both Start and OnEnable call this, so any old coroutine is stopped first to keep two
		// loops from running.
		StopAllCoroutines();
		StartCoroutine(updateTiling());

		//set the tile size of the texture (in UV units), based on the rows and columns
		Vector2 size = new Vector2(1f / columns, 1f / rows);
		// Accessing .material gives this renderer its own material, so other renderers are not
		// changed.
		GetComponent<Renderer>().material.SetTextureScale("_MainTex", size);
	}

	IEnumerator updateTiling()
	{
		while (true)
		{
			//wrap the index
			if (index >= rows * columns)
				index = 0;

			//split into x and y indexes
			float xOffset = ((float) (index % columns)) / (float) columns;
			float yOffset = 0.0f;
			if (!reverseY)
			{
				yOffset = ((float) (index / columns)) / (float) rows;
			}
			else
			{
				yOffset = ((float) (rows - 1 - (index / columns))) / (float) rows;
			}

			//build offset
			//v coordinate is the bottom of the image in opengl so we need to invert.
			Vector2 offset = new Vector2(xOffset, yOffset);
			GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);

			//move to the next index
			index++;

			// For example, 10 frames per second waits 0.1 s between frames.
			yield return new WaitForSeconds(1f / framesPerSecond);
		}
	}
}
