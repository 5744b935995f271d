/*
 * Button handlers that hand news and actions to the push service.
 */
using UnityEngine;

public class PN_CanvasCompatibility : MonoBehaviour {
    void OnEnable () {
    }
	
	public void NewsBtn() {
		// The push scene opens only when PSShowNews returns true.
		if(ObtavelPushService.Instance.PSShowNews(true)){
			SceneLoader.Instance.SwitchToScene(SceneLoader.Scenes.Push, SceneLoader.TransitionMethod.Default, -1f);
		}
	}
	
	public void ActionBtn() {
		Debug.Log("ActionBtn");
		ObtavelPushService.Instance.PSRunAction();
	}
}
