/*
 * Declares an empty Unity component that adds no members beyond MonoBehaviour.
 */
using UnityEngine;

public class VungleGUIManager : MonoBehaviour
{
}
