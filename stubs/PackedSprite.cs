// Stand-in for SpriteManager 2's PackedSprite (a sprite renderer): keeps the colour, animation and
// frame it is given; nothing is drawn.
using UnityEngine;

[StandIn]
public class PackedSprite : MonoBehaviour
{
	Color mColor = Color.white;
	string mAnim;
	int mFrame;

	public void SetColor(Color c) { mColor = c; }
	public void DoAnim(string name) { mAnim = name; mFrame = 0; }
	public void PlayAnim(int index) { mAnim = index.ToString(); mFrame = 0; }
	public void SetCurFrame(int index) { mFrame = index; }
}
