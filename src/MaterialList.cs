/*
 * A component with no state or behavior beyond an empty public constructor.
 */
using UnityEngine;

public class MaterialList : MonoBehaviour 
{
	public MaterialList ()
	{
	}
}
