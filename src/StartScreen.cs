/*
 * An empty behaviour that only marks the start screen object held by CategoryManager.stScreen.
 */
using UnityEngine;

public class StartScreen : MonoBehaviour
{
}
