/*
 * Empty component with no fields or methods.
 */
using UnityEngine;

public class obstacles_number : MonoBehaviour
{



}
