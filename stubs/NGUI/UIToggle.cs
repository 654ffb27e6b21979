// Stand-in for NGUI's UIToggle: a click flips value and runs onChange; setting value from code runs nothing.
using UnityEngine;
using System.Collections.Generic;

public class UIToggle : MonoBehaviour {
	public bool value;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	public void OnClick () {
		value = !value;
		EventDelegate.Execute(onChange);
	}
}
