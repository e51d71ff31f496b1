/*
 * Shows one of two regions of the material's texture: One uses offset 0.45 and width 0.5, Two uses
 * offset 0 and width 0.45; None changes nothing.
 */
using UnityEngine;

public class Emoticon : MonoBehaviour {
	
	public enum EmoticonIcon { One, Two, None}; 
	EmoticonIcon emoticon = EmoticonIcon.None;
	
	public void ChangeTexture(EmoticonIcon icon)
	{
		Debug.Log (icon);
		emoticon = icon;
		if (emoticon == EmoticonIcon.One)
		{
			gameObject.renderer.material.mainTextureOffset = new Vector2(0.45f,0);
			gameObject.renderer.material.mainTextureScale = new Vector2(0.5f,1);
		}
		else if (emoticon == EmoticonIcon.Two)
		{
			gameObject.renderer.material.mainTextureOffset = new Vector2(0,0);
			gameObject.renderer.material.mainTextureScale = new Vector2(0.45f,1);
		}
		
	}
}
