using UnityEngine;
using UnityEngine.UI;

public class TestFarsi1 : MonoBehaviour
{
    public string TEXT1;

    void Start()
    {

        Text mytext = GetComponent<Text>();

        // The Text must be on the same object, and TEXT1 passes through Fa.faConvert before
        // display.
        mytext.text = System.Collections.Fa.faConvert(TEXT1);


    }

    // Update is called once per frame
    void Update()
    {

    }
}
