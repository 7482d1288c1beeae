/*
 * Rear-wheel drive for a body with WheelJoint2D wheels. Update samples the arrow keys each frame,
 * and FixedUpdate applies the matching motor to backWheel. Right takes priority when both keys are
 * held.
 */
using UnityEngine;

public class Player1: MonoBehaviour
{
    Rigidbody2D body2d;
    WheelJoint2D[] wheels;

    public WheelJoint2D backWheel;
    JointMotor2D backWheelMotorTemp;

    bool goRight, goLeft;

    public float carMotorSpeed = -1500f, 
        carMaxMotorTorque=1000f;
    
    // Use this for initialization
    void Start()
    {
        


        body2d = GetComponent<Rigidbody2D>();
        body2d.velocity = new Vector2(0f, 0f);

        wheels = this.GetComponents<WheelJoint2D>();

        // JointMotor2D is a struct, so a copy is edited and then assigned back for the joint to
        // see the change.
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
            // Right uses carMotorSpeed as set, -1500 by default, and left uses its negation, 1500.
            backWheelMotorTemp.motorSpeed = carMotorSpeed;
            backWheelMotorTemp.maxMotorTorque = carMaxMotorTorque;
            backWheel.motor = backWheelMotorTemp;
        }
        else if (goLeft)
        {
            backWheelMotorTemp.motorSpeed = -1f * carMotorSpeed;
            backWheelMotorTemp.maxMotorTorque = carMaxMotorTorque;
            backWheel.motor = backWheelMotorTemp;
        }
        else
        {
            // With no key held the speed is 0 and the torque only 1, so the wheel is barely held
            // and can roll almost freely.
            backWheelMotorTemp.motorSpeed = 0f;
            backWheelMotorTemp.maxMotorTorque = 1f;
            backWheel.motor = backWheelMotorTemp;
        }
        
    }
}
