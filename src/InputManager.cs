/*
 * Polls the arrow, Z and X keys each frame into public drive flags; R feeds resetInput whatever
 * the input type.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InputManager : MonoBehaviour
{

    public bool keyboardInputType = true;
    public bool touchJoystickInputType = false;

    public bool resetInput;
    public bool goFront, goBack, goStop, goNitro;

    void Update()
    {
        // While true, these assignments overwrite any flag a touch button set.
        if (keyboardInputType)
        {
            goFront = Input.GetKey(KeyCode.RightArrow);
            goBack = Input.GetKey(KeyCode.LeftArrow);
            goStop = Input.GetKey(KeyCode.Z);
            //Nitro
            goNitro = Input.GetKey(KeyCode.X);

        }

        resetInput = Input.GetKey(KeyCode.R);


    }
}
