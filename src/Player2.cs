/*
 * Same rear-wheel drive scheme as Player1, but on a HingeJoint2D. Update reads the arrow keys and
 * FixedUpdate sets the back wheel's motor. Right has priority, and the speed signs are swapped
 * relative to Player1.
 */
using UnityEngine;

public class Player2 : MonoBehaviour
{
    Rigidbody2D body2d;
    HingeJoint2D[] wheels;

    public HingeJoint2D backWheel;
    JointMotor2D backWheelMotorTemp;

    bool goRight, goLeft;

    public float carMotorSpeed = -1500f,
        carMaxMotorTorque = 1000f;

    // Use this for initialization
    void Start()
    {



        body2d = GetComponent<Rigidbody2D>();
        body2d.velocity = new Vector2(0f, 0f);

        wheels = this.GetComponents<HingeJoint2D>();

        // The motor is a struct copy, so it must be assigned back to backWheel.motor to take
        // effect.
        backWheelMotorTemp = backWheel.motor;
        backWheelMotorTemp.motorSpeed = 0f;
        backWheelMotorTemp.maxMotorTorque = carMaxMotorTorque;
        backWheel.motor = backWheelMotorTemp;

    }

    // Update is called once per frame
    void Update()
    {
        goRight = Input.GetKey(KeyCode.RightArrow);
        goLeft = Input.GetKey(KeyCode.LeftArrow);
    }

    void FixedUpdate()
    {
        if (goRight)
        {
            // Right negates carMotorSpeed, giving 1500 by default; left uses it as is, -1500.
            backWheelMotorTemp.motorSpeed = -1f * carMotorSpeed;
            backWheelMotorTemp.maxMotorTorque = carMaxMotorTorque;
            backWheel.motor = backWheelMotorTemp;
        }
        else if (goLeft)
        {
            backWheelMotorTemp.motorSpeed = carMotorSpeed;
            backWheelMotorTemp.maxMotorTorque = carMaxMotorTorque;
            backWheel.motor = backWheelMotorTemp;
        }
        else
        {
            // Idle keeps torque at 1 rather than 0, so the motor only weakly holds the wheel.
            backWheelMotorTemp.motorSpeed = 0f;
            backWheelMotorTemp.maxMotorTorque = 1f;
            backWheel.motor = backWheelMotorTemp;
        }

    }
}
