/*
 * Singleton holding editor toggles for drawing map paths and map path info.
 */
using UnityEngine;

public class MafiaEditorOption : Singleton.Singleton<MafiaEditorOption> {
	public bool renderMapPath = true;
	public bool renderMapPathInfo = true;
}
