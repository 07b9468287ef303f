/*
 * Switches a ColorCorrectionLookup effect on and off, converting tex with the given path each time
 * it is turned on. It also builds a file path next to the app folder per platform.
 */
using UnityEngine;
using System.IO;
using UnityStandardAssets.ImageEffects;

public class CustomFilmScreen : MonoBehaviour {

	public Texture2D tex;

	public ColorCorrectionLookup script;

	public string path;

	public void OnScreen(){
		script.enabled = true;
		script.Convert(tex, path);
	}

	public void OffScreen(){
		script.enabled = false;
	}

	public string pathForDocumentsFile( string filename){
		if (Application.platform == RuntimePlatform.IPhonePlayer){
			// On iOS this drops the last five characters of dataPath and then its last path
			// segment, and appends Documents before the file name.
			string path = Application.dataPath.Substring( 0, Application.dataPath.Length - 5);
			path = path.Substring( 0, path.LastIndexOf( '/' ) );
			return Path.Combine(Path.Combine (path, "Documents"), filename);
		}else if (Application.platform == RuntimePlatform.Android){
			string path = Application.persistentDataPath;
			// Android and every other platform use the parent folder of persistentDataPath or
			// dataPath respectively.
			path = path.Substring(0, path.LastIndexOf( '/' ));
			return Path.Combine (path, filename);	
		}else{
			string path = Application.dataPath;
			path = path.Substring(0, path.LastIndexOf( '/' ));
			return Path.Combine (path, filename);
		}
	}
}
