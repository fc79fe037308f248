/*
 * Behaves as UISlicedSprite but reports its sprite type as Tiled.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UITiledSprite : UISlicedSprite {
	public override Type type { get { return Type.Tiled; } }
}
