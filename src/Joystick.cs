/*
 * Turns pointer presses on an on-screen button into InputManager drive flags: a press sets every
 * flag the button is marked for, and a release clears them, so a flag stays set while the pointer
 * is held.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.U2D;

public class Joystick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public InputManager myInputManager;

    //Bools
    public bool isGoFrontButton;
    public bool isGoBackButton;
    public bool isGoStopButton;
    public bool isGoNitroButton;

    public void OnPointerDown(PointerEventData pointData)
    {
        if (isGoFrontButton)
        {
            myInputManager.goFront = true;
        }

        if (isGoBackButton)
        {
            myInputManager.goBack = true;
        }

        if (isGoStopButton)
        {
            myInputManager.goStop = true;
        }

        if (isGoNitroButton)
        {
            myInputManager.goNitro = true;
        }
    }

    /// <summary>
    /// Clearing is per flag, so if two buttons share a flag, releasing either clears it while the
    /// other is still held.
    /// </summary>
    public void OnPointerUp(PointerEventData pointData)
    {
        if (isGoFrontButton)
        {
            myInputManager.goFront = false;
        }

        if (isGoBackButton)
        {
            myInputManager.goBack = false;
        }

        if (isGoStopButton)
        {
            myInputManager.goStop = false;
        }

        if (isGoNitroButton)
        {
            myInputManager.goNitro = false;
        }
    }
}
