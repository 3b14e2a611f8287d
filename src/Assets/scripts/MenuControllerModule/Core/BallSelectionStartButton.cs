/*
 * Menu button that triggers ball selection on release, with the inherited playSound flag cleared
 * when it starts.
 */
using UnityEngine;

public class BallSelectionStartButton : ButtonBase {
   
    [SerializeField]
    ScrollSelection ballScrollSelection;
    [SerializeField]
    BallSelection ballSelection;


    protected override void OnButtonStart()
    {
        playSound = false;
    }
    protected override void OnButtonUp()
    {
        ballSelection.SelectBall();
    }
       
}
