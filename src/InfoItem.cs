using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Attach in Object with Button
/// </summary>
public class InfoItem : MonoBehaviour {

	public TELNODOR.infoItem myType;

	/// <summary>
	/// Passes this component, with its myType, to the inventory info display.
	/// </summary>
	public void OnShowInfo()
	{
		InfoItem myIentify = gameObject.GetComponent<InfoItem>();
		UIInventory.instance.ShowInfoItem(myIentify);
	}

}
