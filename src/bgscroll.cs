/*
 * Scrolls the background texture with the camera. The vertical offset is camera height times hor,
 * so y = 500 with the default 0.002 gives 1.0; the horizontal offset stays at 1.
 */
using UnityEngine;

public class bgscroll : MonoBehaviour 
{
	public float hor = 0.002f;
	
	private Transform camtrans;
	private Renderer _renderer;
	
	void Start ()
	{
		camtrans = Camera.main.transform;
		_renderer = renderer;
	}
	
	void LateUpdate ()
	{
		float my = camtrans.position.y * hor;
		_renderer.material.mainTextureOffset = new Vector2(1,my);
	}
}
