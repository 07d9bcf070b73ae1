using UnityEngine;

[ExecuteInEditMode]
public class DisableMouseEditorRFPS : MonoBehaviour {
  
	void LateUpdate () {
 #if UNITY_EDITOR
		if (UnityEditor.EditorApplication.isPlaying)
			UnityEditor.EditorWindow.focusedWindow.showCursor = UnityEditor.EditorWindow.focusedWindow ==
			                                                    UnityEditor.EditorWindow.mouseOverWindow;
		#endif
	}	
}
