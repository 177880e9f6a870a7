/*
 * Empty component; attaching it adds no fields or behaviour.
 */
using UnityEngine;

public class MouseMoveOver : MonoBehaviour 
{


}
