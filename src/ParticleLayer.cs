/*
 * Each LateUpdate shows the particle camera's current target texture in this RawImage, so a
 * swapped texture is picked up.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RawImage))]
public class ParticleLayer : MonoBehaviour
{
    [SerializeField]
    private Camera _particleCamera;

    private RawImage _particleImage;

	void Awake ()
	{
	    _particleImage = GetComponent<RawImage>();
	}

	void LateUpdate ()
	{
	    _particleImage.texture = _particleCamera.targetTexture;
	}
}
