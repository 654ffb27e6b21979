// Stand-in for NGUI's UIButton: a click runs onClick.
using UnityEngine;
using System.Collections.Generic;

public class UIButton : MonoBehaviour {
	public List<EventDelegate> onClick = new List<EventDelegate>();

	public void OnClick () {
		EventDelegate.Execute(onClick);
	}
}
