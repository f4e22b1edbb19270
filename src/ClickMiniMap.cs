/*
 * Converts a click on the minimap into map cell coordinates and passes them to Main through
 * miniMapClicked, mapclickedX and mapclickedY.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ClickMiniMap : MonoBehaviour, IPointerClickHandler {

    public void OnPointerClick(PointerEventData ED)
    {
		Vector3 localPos = transform.InverseTransformPoint((Vector3)ED.pressPosition);

		//get pos into map;;
		int xPositionOnMap = ((int)localPos.x + 160);
		// Shifting by 160 and dividing by 5 turns local x -160 into cell 0 and local x 0 into cell
		// 32.
		xPositionOnMap /= 5;
		int yPositionOnMap = ((int)localPos.y + 160);
		yPositionOnMap /= 5;

		int myMapWidth = Elvavel.Framework.map.width;
		int myMapHeight = Elvavel.Framework.map.height;

		//because the map is in center;
		int dif_x = (64-myMapWidth)/2;
		int dif_y = (64-myMapHeight)/2;

		// Removes the centering margin of a map narrower than 64 cells. For a 40-wide map the
		// margin is 12, so cell 32 becomes 32 - 12 + 1 = 21.
		xPositionOnMap += -dif_x + 1;
		yPositionOnMap += -dif_y - 1;

		// Results are clamped to the range 0 to width and 0 to height.
		if(xPositionOnMap < 0)
		xPositionOnMap = 0;

		if(xPositionOnMap > myMapWidth)
		xPositionOnMap = myMapWidth;
		
		if(yPositionOnMap < 0)
		yPositionOnMap = 0;

		if(yPositionOnMap > myMapHeight)
		yPositionOnMap = myMapHeight;

		Main.miniMapClicked = true;
		Main.mapclickedX = xPositionOnMap;
		Main.mapclickedY = yPositionOnMap;


    }
}
