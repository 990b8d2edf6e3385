/*
 * Points an orthographic camera at its own screen-sized render texture and destroys that texture
 * along with the component.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class ParticleCamera : MonoBehaviour {

	private RenderTexture _renderTexture;


	void Awake ()
	{
		if (!camera.isOrthoGraphic)
		{
			Debug.LogError("The particle camera must be orthographic in order to work.");
		}

		// Half the pixel height, so one world unit spans one pixel; integer division drops an odd
		// pixel.
		camera.orthographicSize = Screen.height / 2;
		_renderTexture = new RenderTexture(Screen.width, Screen.height, 16);

		camera.targetTexture = _renderTexture;
	}

	void OnDestroy ()
	{
		Destroy(_renderTexture);
	}
}
