using UnityEngine;

/// <summary>
/// Marks a picture book food entry as unlocked; FoodAttachTex enables it at the food's level.
/// </summary>
public class Food : MonoBehaviour {
}
