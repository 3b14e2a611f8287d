/*
 * Pulses a uniform scale around a basic scale along a sine wave, using scaled or unscaled time.
 * The basic scale comes from SetBasicScale or, if it is still zero at Start, from the local scale
 * at that moment.
 */
using UnityEngine;

public class Wobble : MonoBehaviour 
{

	[SerializeField]
	private float speed;
	
	[SerializeField]
	private float amplitude;
	
	[SerializeField]
	private bool onlyGrowing = true;
	
	[SerializeField]
	private bool timeScaleIndependent;
	
	private float timer;
	
	
	private Vector3 basicScale = Vector3.zero;
	public void SetBasicScale(Vector3 newScale)
	{
		basicScale = newScale;
	}
	
	
	private void Start()
	{
		if(basicScale == Vector3.zero)
			SetBasicScale(transform.localScale);
	}
	private void Update()
	{
		if(!timeScaleIndependent)
        {
            timer += Time.deltaTime;   
        }
        else
        {
            timer += Time.unscaledDeltaTime;
        }
        if (onlyGrowing)
        {
            // In growing mode the offset is amplitude * (1 + sin), so the scale moves between base
            // and base + 2 * amplitude; for example, base 1 and amplitude 0.1 give 1 to 1.2. Only
            // basicScale.x is used, and the sign of the current X scale is applied to all three
            // axes.
            transform.localScale = Vector3.one *
                                        (basicScale.x +
                                        (1*amplitude + Mathf.Sin(timer*speed)*amplitude)) * Mathf.Sign(transform.localScale.x);
        }
        else
        {
            // In the other mode the scale swings evenly between base minus amplitude and base plus
            // amplitude.
            transform.localScale = Vector3.one *
                                        (basicScale.x +
                                        (1 * Mathf.Sin(timer * speed) * amplitude)) * Mathf.Sign(transform.localScale.x);
        }
	}
}
