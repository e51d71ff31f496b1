// Stand-ins for the NGUI widgets and tweens that the scripts use: they keep what is set on them.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = new Color(1, 1, 1, 1);
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UISprite : UIWidget { }

public class UIPanel : MonoBehaviour { }

public class UIScrollBar : MonoBehaviour
{
	public float barSize = 1f;
}

public class UISpriteAnimation : MonoBehaviour { }

/// <summary>A tween that has no frames to run: it keeps whether it runs.</summary>
public class UITweener : MonoBehaviour
{
	public bool atStart = true;

	public void Reset() { atStart = true; }

	public void Play(bool forward)
	{
		atStart = false;
		enabled = true;
	}
}

public class TweenColor : UITweener
{
	public Color color = new Color(1, 1, 1, 1);
}

public class TweenScale : UITweener { }

public class TweenPosition : UITweener { }

public class TweenVolume : UITweener { }
