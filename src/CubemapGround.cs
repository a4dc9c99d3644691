using UnityEngine;

/// <summary>
/// Has no members, so attaching it does nothing at runtime.
/// </summary>
public class CubemapGround : MonoBehaviour {

}
