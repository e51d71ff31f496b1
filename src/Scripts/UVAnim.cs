/*
 * Scrolls this object's main texture downward by animationSpeed units per second, leaving the
 * horizontal offset as it is.
 */
using UnityEngine;

public class UVAnim : MonoBehaviour {

	private GameObject _lava;
	public float animationSpeed = 0.3f;

	void Start ()
	{
		_lava = this.gameObject;
	}

	void Update ()
	{
		_lava.renderer.material.mainTextureOffset = new Vector2(_lava.renderer.material.mainTextureOffset.x,
                                                        _lava.renderer.material.mainTextureOffset.y - Time.deltaTime * animationSpeed);
	}

}
