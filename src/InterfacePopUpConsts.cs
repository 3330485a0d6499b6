/*
 * Interface anchor size that setUpScale treats as scale 1.
 */
using UnityEngine;

public class InterfacePopUpConsts : MonoBehaviour {

  public static readonly float HeightAnchorMapInterface = 156.0f;
  public static readonly float WidthAnchorMapInterface = 514.0f;

}
