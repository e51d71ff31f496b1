/*
 * Declares an empty behaviour with no state or logic of its own.
 */
using UnityEngine;

public class ArrowControls : MonoBehaviour {
}
