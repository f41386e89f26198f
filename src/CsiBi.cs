/*
 * Declares an empty component with no fields and no methods, so attaching it adds no behaviour.
 */
using UnityEngine;

public class CsiBi : MonoBehaviour {
}
