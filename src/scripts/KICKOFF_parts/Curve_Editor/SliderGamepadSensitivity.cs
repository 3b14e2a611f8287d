using UnityEngine;

public class SliderGamepadSensitivity : Slider{
	protected override void OnSliderChange(float newValue){
		//map value from -1 and 1 to 0 and 1
		newValue = (newValue + 1)/2f;

		// The result runs from 0 to 2, and the centre position gives 1.
		InputController.gamepadSensitivity = newValue * 2;

		DebugTORDALOR.Log("GPS Value: " + InputController.gamepadSensitivity);
	}
}
