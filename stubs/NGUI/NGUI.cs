// Stand-in for NGUI 2.x (the UI toolkit): widgets hold the state that is set (text, sprite name,
// colour, alpha, fill); nothing is drawn.
using UnityEngine;

[StandIn]
public abstract class UIWidget : MonoBehaviour
{
	Color mColor = Color.white;
	public Color color { get { return mColor; } set { mColor = value; } }
	public float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public Texture mainTexture { get; set; }
}

[StandIn]
public class UISprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled }
	public virtual Type type { get { return Type.Simple; } }
	public string spriteName { get; set; }
	public float fillAmount { get; set; } = 1f;
}

[StandIn] public class UISlicedSprite : UISprite { }

[StandIn]
public class UILabel : UIWidget
{
	public string text { get; set; } = string.Empty;
}

[StandIn] public class UITexture : UIWidget { }
[StandIn] public class UICheckbox : MonoBehaviour { }
[StandIn] public class UIPanel : MonoBehaviour { }
[StandIn] public class IgnoreTimeScale : MonoBehaviour { }

[StandIn]
public class UIGrid : MonoBehaviour
{
	/// <summary>
	/// Does nothing in this stub; NGUI's UIGrid lays its children out in rows or columns.
	/// </summary>
	public void Reposition() { }
}

[StandIn]
public class UIDraggablePanel : IgnoreTimeScale
{
	/// <summary>
	/// Does nothing in this stub; NGUI moves the panel's contents back to their start.
	/// </summary>
	public void ResetPosition() { }
}

[StandIn]
public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;
}

// Sends functionName to target (else its own object) when tapped.
[StandIn]
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		(target != null ? target : gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

public static class NGUITools
{
	public static void Destroy(GameObject obj)
	{
		if (obj == null) return;
		obj.transform.parent = null;
		Object.Destroy(obj);
	}
}
