/*
 * Carries an Item on a button object; the tavern's slot template gets one.
 */
using UnityEngine;

public class CustomButton : MonoBehaviour {
	public Item item;
}
