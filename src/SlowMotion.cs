/*
 * An empty behaviour, with no fields and no methods.
 */
using UnityEngine;

public class SlowMotion : MonoBehaviour
{
}
