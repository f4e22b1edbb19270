/*
 * Shows the saved name for slot myID. myID is 1-based, so myID 1 reads SlotName[0].
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UISlot : MonoBehaviour {

	[SerializeField] private TextMeshProUGUI myText;
	[SerializeField] private int myID;

	// Use this for initialization
	void Start () {
		myText.text = Main.SlotName[myID-1];
	}
}
